/*
 * Wraps one WMI object of class Msvm_MigrationJob in the root\virtualization\v2 namespace. The
 * backing object is either a live ManagementObject, bound by path or instance ID, or an embedded
 * ManagementBaseObject taken from another object. Each job property reads from LateBoundObject on
 * every access: a null becomes 0, false, DateTime.MinValue or TimeSpan.Zero, and DMTF text goes
 * through the private converters into DateTime or TimeSpan. Constructors run Initialize, then a
 * class-name check against __CLASS or __DERIVATION whenever a path or object is supplied, and only
 * then store the backing object. Static GetInstances queries return a collection that wraps each
 * result as it is copied or enumerated. CommitObject and the WMI method calls act only on live
 * objects and return defaults for embedded ones.
 */
namespace TorviTor.wmi
{
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only the properties marked DataMember take part in data-contract serialization:
    /// ErrorDescription, InstanceId, JobState, JobStatus, PercentComplete, Status,
    /// StatusDescriptions and TimeOfLastStateChange. Writing one out reads the current WMI values
    /// through the getters. Each of those setters throws NotSupportedException, so only the reading
    /// direction produces values.
    /// </summary>
    [DataContract]
    public class MigrationJob : IDisposable
    {

        // Private property to hold the WMI namespace in which the class resides.
        private static readonly string _createdWmiNamespace = "root\\virtualization\\v2";

        // Private property to hold the name of WMI class which created this class.
        private static readonly string _createdClassName = "Msvm_MigrationJob";

        //Underlying lateBound WMI object.
        private System.Management.ManagementObject _privateLateBoundObject;

        // SPECIAL: embedded object should be kept as ManagementBaseObject as oppose to ManagementObject.
        //Member variable to hold the embedded object wrapped by this object.
        // This would be non null if this object was constructed from an enclosing ManagementObject rather
        // than being backed by a live object.
        private readonly ManagementBaseObject _embeddedObj;

        //Flag to indicate if this object represents an embedded object or a WMI object.
        private bool _isEmbedded;

        // Flag: Has Dispose already been called? 
        private bool _disposedValue;

        // Property to provide the namespace in which the class is available.
        public string OriginatingNamespace
        {
            get
            {
                // Returns the same literal that _createdWmiNamespace holds, whatever scope the
                // backing object was actually bound in, so a wrapper bound through a different
                // scope still reports this namespace.
                return "root\\virtualization\\v2";
            }
        }

        public string ManagementClassName
        {
            get
            {
                // Starts from the constant class name, so a usable value exists even before any
                // WMI object is attached.
                var retval = _createdClassName;
                // Constructors call CheckIfProperClass, and so this getter, before LateBoundObject
                // is assigned. The null-conditional keeps that case on the fallback, so
                // constructors compare incoming objects against "Msvm_MigrationJob". Once an
                // object with a ClassPath is attached, its own __CLASS is reported instead, which
                // may be a subclass name.
                if (this.LateBoundObject?.ClassPath != null)
                {
                    var tmp = (string)this.LateBoundObject["__CLASS"];
                    // A null or empty __CLASS, as on an object not yet bound, keeps the constant
                    // rather than returning an empty name.
                    if (tmp != null && tmp != string.Empty)
                    {
                        retval = tmp;
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Assigned in every constructor together with LateBoundObject and built over the same
        /// underlying object, so the double-underscore system values describe the object the job
        /// properties read from.
        /// </summary>
        public ManagementSystemProperties SystemProperties { get; private set; }

        // The ManagementScope property is used when dynamic binding is used to manage instances of wmi class. 
        // It represents the scope (namespace) in which the dynamic binding should be done reltive to the path.
        // This property is relevant only when the ManagementPath property of this object is set in which case, the path 
        // specifies a relative path. In this case, while binding, this management scope is used to construct the absolute path
        // along with the namespace and the server information picked up from path.
        // If this is not set, it defaults to root\cimv2 namespace and local system for absolute paths.
        public ManagementScope Scope
        {
            get
            {
                // An embedded wrapper has no ManagementObject to scope, so the getter yields null
                // and the setter ignores the value without raising an error.
                if (this._isEmbedded == false)
                {
                    return this._privateLateBoundObject.Scope;

                }
                return null;
            }
            set
            {
                if (this._isEmbedded == false)
                {
                    this._privateLateBoundObject.Scope = value;
                }
            }
        }

        /// <summary>
        /// Initialize sets this to true for each constructed wrapper.
        /// </summary>
        public bool AutoCommit { get; set; }

        // The ManagementPath property is used when dynamic binding is used to manage instances of wmi class. 
        // The path specifies the relative path (RELPATH) to be used for dynamic binding objects.
        // Use this to set the key property(s) of the instance that need to be bound to. GetRelativePath could be used for
        // the same as well, this is a more friendly way by providing parameterized methods.
        public ManagementPath Path
        {
            get
            {
                // Follows the Scope rule: an embedded wrapper has no path and reports null.
                return this._isEmbedded ? null : this._privateLateBoundObject.Path;
            }
            set
            {
                // Assigning a path to an embedded wrapper does nothing and raises no error.
                if (this._isEmbedded)
                {
                    return;
                }

                // Validation runs before the assignment, so a failed check leaves the current path
                // untouched. When the path names this class directly, the check is only a string
                // comparison. Otherwise it builds a ManagementObject from the path, with no scope
                // or options, and reads that object's __CLASS and __DERIVATION, which binds to the
                // path.
                if (CheckIfProperClass(null, value, null) != true)
                {
                    throw new ArgumentException("Class name does not match.");
                }

                this._privateLateBoundObject.Path = value;
            }
        }

        // "Static" scope property which is used when the dynamic binding is used without specifying
        // a scope. This scope is applied "Static"ally across all instances of the class.
        // It is also possible to set scope for each instance using the normal "Scope" property. However, scope specified in 
        // a particular instance takes predecence over the static scope specified 
        // here and is applicable for that instance alone.
        public static ManagementScope StaticScope { get; set; }

        #region Property definitions
        /// <summary>
        /// The value getters substitute 0, false, DateTime.MinValue or TimeSpan.Zero for a missing
        /// property, so a stored zero and an absent value look the same. Each IsXNull getter
        /// reports which case applies, and the matching private ShouldSerializeX method returns its
        /// negation.
        /// </summary>
        public bool IsCancellableNull
        {
            get
            {
                if ((this.LateBoundObject["Cancellable"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [Description("Indicates whether the job can be canceled. The value of this property does not guarantee that " +
         "a request to cancel the job will succeed.")]
        public bool Cancellable
        {
            get
            {
                if ((this.LateBoundObject["Cancellable"] == null))
                {
                    // Convert.ToBoolean(0) is false, so a missing Cancellable reads exactly like
                    // an explicit false.
                    return Convert.ToBoolean(0);
                }
                // A direct unboxing cast: it succeeds only when the boxed value is exactly a bool.
                return ((bool)(this.LateBoundObject["Cancellable"]));
            }
        }

        public string Caption => ((string)(this.LateBoundObject["Caption"]));

        public bool IsCommunicationStatusNull
        {
            get
            {
                if ((this.LateBoundObject["CommunicationStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort CommunicationStatus
        {
            get
            {
                if ((this.LateBoundObject["CommunicationStatus"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                // The unboxing cast requires the boxed value to be exactly ushort; a boxed value
                // of any other integer type would throw InvalidCastException here rather than
                // convert.
                return ((ushort)(this.LateBoundObject["CommunicationStatus"]));
            }
        }

        public bool IsDeleteOnCompletionNull
        {
            get
            {
                if ((this.LateBoundObject["DeleteOnCompletion"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool DeleteOnCompletion
        {
            get
            {
                if ((this.LateBoundObject["DeleteOnCompletion"] == null))
                {
                    return Convert.ToBoolean(0);
                }
                return ((bool)(this.LateBoundObject["DeleteOnCompletion"]));
            }
        }

        public string Description => ((string)(this.LateBoundObject["Description"]));

        [Description("Hostname the destination virtualization platform where the virtual system is migrating. " +
          "It will be NULL for storage migration.")]
        public string DestinationHost => ((string)(this.LateBoundObject["DestinationHost"]));

        public bool IsDetailedStatusNull
        {
            get
            {
                if ((this.LateBoundObject["DetailedStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort DetailedStatus
        {
            get
            {
                if ((this.LateBoundObject["DetailedStatus"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["DetailedStatus"]));
            }
        }

        public bool IsElapsedTimeNull
        {
            get
            {
                if ((this.LateBoundObject["ElapsedTime"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public TimeSpan ElapsedTime
        {
            get
            {
                if ((this.LateBoundObject["ElapsedTime"] != null))
                {
                    // Present text is parsed as a DMTF interval. For example,
                    // "00000000000130.000000:000" reads as zero days, zero hours, one minute and
                    // thirty seconds.
                    return ToTimeSpan(((string)(this.LateBoundObject["ElapsedTime"])));
                }
                else
                {
                    // A missing interval reads as TimeSpan.Zero. Present values go through
                    // ToTimeSpan, which throws ArgumentOutOfRangeException unless the text is a
                    // 25-character DMTF interval.
                    return TimeSpan.Zero;
                }
            }
        }

        public string ElementName => ((string)(this.LateBoundObject["ElementName"]));

        /// <summary>
        /// JobType casts the raw number straight to this enum, so each member's value equals the
        /// raw value it names. NullEnumValue is what JobType returns when the property is null.
        /// </summary>
        public enum JobTypeValues
        {
            Unknown0 = 0,
            CreatingRemoteVirtualMachine = 300,
            CheckingVirtualMachineCompatibility = 301,
            CheckingVirtualMachineAndStorageCompatibility = 302,
            CheckingStorageCompatibility = 303,
            CheckingStorageMigration = 304,
            MovingVirtualMachine = 305,
            MovingVirtualMachineAndStorage = 306,
            MovingStorage = 307,
            NullEnumValue = 308,
        }

        /// <summary>
        /// A one-line form of the same null test the other IsXNull getters spell out with if/else.
        /// </summary>
        public bool IsErrorCodeNull => this.LateBoundObject["ErrorCode"] == null;

        public ushort ErrorCode
        {
            get
            {
                // The null test is written the other way round from the other getters, with the
                // same outcome: a missing ErrorCode reads as 0.
                if ((this.LateBoundObject["ErrorCode"] != null))
                {
                    return ((ushort)(this.LateBoundObject["ErrorCode"]));
                }
                else
                {
                    return Convert.ToUInt16(0);
                }
            }
        }

        [DataMember]
        public string ErrorDescription
        {
            // Returns null when WMI holds no description; the cast passes null through rather than
            // substituting text.
            get => ((string)(this.LateBoundObject["ErrorDescription"]));
            // The setter gives this DataMember property a set accessor; any assignment, including
            // one made by a data-contract deserializer, throws NotSupportedException.
            protected set => throw new System.NotSupportedException();
        }

        public string ErrorSummaryDescription => ((string)(this.LateBoundObject["ErrorSummaryDescription"]));

        public bool IsHealthStateNull
        {
            get
            {
                if ((this.LateBoundObject["HealthState"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort HealthState
        {
            get
            {
                if ((this.LateBoundObject["HealthState"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["HealthState"]));
            }
        }

        public bool IsInstallDateNull
        {
            get
            {
                if ((this.LateBoundObject["InstallDate"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime InstallDate
        {
            get
            {
                if ((this.LateBoundObject["InstallDate"] == null))
                {
                    // DateTime.MinValue stands for an absent date. Present text goes through
                    // ToDateTime, which shifts it into this machine's local time zone.
                    return DateTime.MinValue;
                }
                else
                {
                    return ToDateTime(((string)(this.LateBoundObject["InstallDate"])));
                }
            }
        }

        [DataMember]
        public string InstanceId
        {
            // Reads the WMI property "InstanceID", the same key that ConstructPath writes when a
            // wrapper is bound by instance ID.
            get => ((string)(this.LateBoundObject["InstanceID"]));
            protected set => throw new System.NotSupportedException();
        }

        public bool IsJobRunTimesNull
        {
            get
            {
                if ((this.LateBoundObject["JobRunTimes"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public uint JobRunTimes
        {
            get
            {
                if ((this.LateBoundObject["JobRunTimes"] == null))
                {
                    return Convert.ToUInt32(0);
                }
                return ((uint)(this.LateBoundObject["JobRunTimes"]));
            }
        }

        public bool IsJobStateNull
        {
            get
            {
                if ((this.LateBoundObject["JobState"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        // To make compatible with generic V1 job state.
        [DataMember]
        public ushort JobState
        {
            get
            {
                // A missing JobState returns 0, the same value a raw 2 maps to below; only
                // IsJobStateNull tells the two apart.
                if ((this.LateBoundObject["JobState"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                // Maps the raw value onto a smaller numbering: 2→0, 4/5/6→1, 7→2, 10/11→3, 8/9→4
                // and 3→6. Any unlisted raw value, for example 12, falls to the default and also
                // yields 3. No raw value produces 5. For example, a job whose raw state is 9
                // reports 4.
                switch ((ushort)(this.LateBoundObject["JobState"]))
                {
                    case 2:
                        return 0;
                    case 4:
                    case 5:
                    case 6:
                        return 1;
                    case 7:
                        return 2;
                    case 10:
                    case 11:
                        return 3;
                    case 8:
                    case 9:
                        return 4;
                    case 3:
                        return 6;
                    default:
                        return 3;
                }
            }
            protected set => throw new System.NotSupportedException();
        }


        [DataMember]
        public string JobStatus
        {
            // JobStatus, Status and StatusDescriptions use null-aware access, so they return null,
            // or an empty array, when LateBoundObject is null. The other getters index
            // LateBoundObject directly.
            get => ((string)this.LateBoundObject?["JobStatus"]);
            protected set => throw new System.NotSupportedException();
        }

        public bool IsJobTypeNull
        {
            get
            {
                if ((this.LateBoundObject["JobType"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [Description("Indicates the type of Job being tracked by this object.")]
        public JobTypeValues JobType
        {
            get
            {
                if ((this.LateBoundObject["JobType"] == null))
                {
                    // A null JobType maps to NullEnumValue (308) rather than Unknown0, so callers
                    // can tell a missing type from a reported 0.
                    return JobTypeValues.NullEnumValue;
                }
                // Convert.ToInt32 widens any boxed integer type. A raw value with no named member,
                // such as 299, still casts and yields an enum value that has no name.
                return ((JobTypeValues)(System.Convert.ToInt32(this.LateBoundObject["JobType"])));
            }
        }

        public bool IsLocalOrUtcTimeNull
        {
            get
            {
                if ((this.LateBoundObject["LocalOrUtcTime"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort LocalOrUtcTime
        {
            get
            {
                if ((this.LateBoundObject["LocalOrUtcTime"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["LocalOrUtcTime"]));
            }
        }

        public bool IsMigrationTypeNull
        {
            get
            {
                if ((this.LateBoundObject["MigrationType"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [Description("The migration type as defined in Msvm_VirtualSystemMigrationSettingData.MigrationType. This can be" +
         "used to identify the type of migration the job represents.")]
        public ushort MigrationType
        {
            get
            {
                if ((this.LateBoundObject["MigrationType"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["MigrationType"]));
            }
        }

        public string Name => ((string)(this.LateBoundObject["Name"]));

        [Description("For Live Migration this must be set to NULL. For Storage Migration, it will specify the virtual " +
         "machine's virtual hard drives which moved and where they moved. If not NULL, NewResourceSettingData will contain " +
         "an array of embedded instances of resource allocation setting data (RASD) which represent VHDs. " +
         "Destination location will be provided using Connection property of RASD.")]
        public string[] NewResourceSettingData => ((string[])(this.LateBoundObject["NewResourceSettingData"]));

        [Description("For Live Migration this will be set to NULL. For Storage Migration, it will indicate the new path " +
         "for virtual machine data (ExternalDataRoot, SnapshotDataRoot and SwapFileDataRoot).  This being " +
         "NULL indicates that virtual machine's data roots are not moving.  Otherwise NewSystemSettingData will be " +
         "instance of Msvm_VirtualSystemGlobalSettingData containing properties ExternalDataRoot, SnapshotDataRoot and " +
         "SwapFileDataRoot. If not NULL, ExternalDataRoot property will specify new location of virtual machine's current " +
         "configuration and saved state. If not NULL, SnapshotDataRoot property will specify new location for snapshots data. " +
         "If not NULL, SwapFileDataRoot property will specify new location of virtual machine's Smart Paging files ")]
        public string NewSystemSettingData => ((string)(this.LateBoundObject["NewSystemSettingData"]));

        public string Notify => ((string)(this.LateBoundObject["Notify"]));

        public bool IsOperatingStatusNull
        {
            get
            {
                if ((this.LateBoundObject["OperatingStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort OperatingStatus
        {
            get
            {
                if ((this.LateBoundObject["OperatingStatus"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["OperatingStatus"]));
            }
        }

        /// <summary>
        /// There is no IsXNull companion for this array, so a null result is how a missing property
        /// shows up; callers must test for it.
        /// </summary>
        public ushort[] OperationalStatus => ((ushort[])(this.LateBoundObject["OperationalStatus"]));

        public string OtherRecoveryAction => ((string)(this.LateBoundObject["OtherRecoveryAction"]));

        public string Owner => ((string)(this.LateBoundObject["Owner"]));

        public bool IsPercentCompleteNull
        {
            get
            {
                if ((this.LateBoundObject["PercentComplete"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [DataMember]
        public ushort PercentComplete
        {
            get
            {
                if ((this.LateBoundObject["PercentComplete"] == null))
                {
                    // Reads 0 both when no progress is stored and when the property is missing;
                    // IsPercentCompleteNull separates the two.
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["PercentComplete"]));
            }
            protected set => throw new System.NotSupportedException();
        }

        public bool IsPrimaryStatusNull
        {
            get
            {
                if ((this.LateBoundObject["PrimaryStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort PrimaryStatus
        {
            get
            {
                if ((this.LateBoundObject["PrimaryStatus"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["PrimaryStatus"]));
            }
        }

        public bool IsPriorityNull
        {
            get
            {
                if ((this.LateBoundObject["Priority"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public uint Priority
        {
            get
            {
                if ((this.LateBoundObject["Priority"] == null))
                {
                    return Convert.ToUInt32(0);
                }
                return ((uint)(this.LateBoundObject["Priority"]));
            }
        }

        public bool IsRecoveryActionNull
        {
            get
            {
                if ((this.LateBoundObject["RecoveryAction"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ushort RecoveryAction
        {
            get
            {
                if ((this.LateBoundObject["RecoveryAction"] == null))
                {
                    return Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["RecoveryAction"]));
            }
        }

        public bool IsRunDayNull
        {
            get
            {
                if ((this.LateBoundObject["RunDay"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public sbyte RunDay
        {
            get
            {
                if ((this.LateBoundObject["RunDay"] == null))
                {
                    return Convert.ToSByte(0);
                }
                // The unboxing cast requires the boxed value to be exactly sbyte; the
                // Convert.ToSByte(0) above only covers the null case.
                return ((sbyte)(this.LateBoundObject["RunDay"]));
            }
        }

        public bool IsRunDayOfWeekNull
        {
            get
            {
                if ((this.LateBoundObject["RunDayOfWeek"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public sbyte RunDayOfWeek
        {
            get
            {
                if ((this.LateBoundObject["RunDayOfWeek"] == null))
                {
                    return Convert.ToSByte(0);
                }
                return ((sbyte)(this.LateBoundObject["RunDayOfWeek"]));
            }
        }

        public bool IsRunMonthNull
        {
            get
            {
                if ((this.LateBoundObject["RunMonth"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public byte RunMonth
        {
            get
            {
                if ((this.LateBoundObject["RunMonth"] == null))
                {
                    return Convert.ToByte(0);
                }
                return ((byte)(this.LateBoundObject["RunMonth"]));
            }
        }

        public bool IsRunStartIntervalNull
        {
            get
            {
                if ((this.LateBoundObject["RunStartInterval"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public TimeSpan RunStartInterval
        {
            get
            {
                if ((this.LateBoundObject["RunStartInterval"] != null))
                {
                    // Same path as ElapsedTime: null becomes TimeSpan.Zero, and present text is
                    // parsed by ToTimeSpan.
                    return ToTimeSpan(((string)(this.LateBoundObject["RunStartInterval"])));
                }
                else
                {
                    return TimeSpan.Zero;
                }
            }
        }

        public bool IsScheduledStartTimeNull
        {
            get
            {
                if ((this.LateBoundObject["ScheduledStartTime"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime ScheduledStartTime
        {
            get
            {
                if ((this.LateBoundObject["ScheduledStartTime"] != null))
                {
                    return ToDateTime(((string)(this.LateBoundObject["ScheduledStartTime"])));
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        public bool IsStartTimeNull
        {
            get
            {
                if ((this.LateBoundObject["StartTime"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime StartTime
        {
            get
            {
                if ((this.LateBoundObject["StartTime"] != null))
                {
                    return ToDateTime(((string)(this.LateBoundObject["StartTime"])));
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        [DataMember]
        public string Status
        {
            get => ((string)this.LateBoundObject?["Status"]);
            protected set => throw new System.NotSupportedException();
        }

        [DataMember]
        public string[] StatusDescriptions
        {
            // The empty array appears only when there is no backing object at all. A present
            // object whose property is null still yields null from the cast.
            get => this.LateBoundObject != null ? ((string[])(this.LateBoundObject["StatusDescriptions"])) : new string[0];
            protected set => throw new System.NotSupportedException();
        }

        public bool IsTimeBeforeRemovalNull => this.LateBoundObject["TimeBeforeRemoval"] == null;

        public TimeSpan TimeBeforeRemoval
        {
            get
            {
                if ((this.LateBoundObject["TimeBeforeRemoval"] != null))
                {
                    return ToTimeSpan(((string)(this.LateBoundObject["TimeBeforeRemoval"])));
                }
                else
                {
                    return TimeSpan.Zero;
                }
            }
        }

        public bool IsTimeOfLastStateChangeNull
        {
            get
            {
                if ((this.LateBoundObject["TimeOfLastStateChange"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [DataMember]
        public DateTime TimeOfLastStateChange
        {
            get
            {
                // Part of the serialized data; a missing value serializes as DateTime.MinValue,
                // because the getter supplies that default.
                if ((this.LateBoundObject["TimeOfLastStateChange"] == null))
                {
                    return DateTime.MinValue;
                }
                else
                {
                    return ToDateTime(((string)(this.LateBoundObject["TimeOfLastStateChange"])));
                }
            }
            protected set => throw new System.NotSupportedException();
        }

        public bool IsTimeSubmittedNull
        {
            get
            {
                if ((this.LateBoundObject["TimeSubmitted"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime TimeSubmitted
        {
            get
            {
                if ((this.LateBoundObject["TimeSubmitted"] != null))
                {
                    return ToDateTime(((string)(this.LateBoundObject["TimeSubmitted"])));
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        public bool IsUntilTimeNull
        {
            get
            {
                if ((this.LateBoundObject["UntilTime"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime UntilTime
        {
            get
            {
                if ((this.LateBoundObject["UntilTime"] != null))
                {
                    return ToDateTime(((string)(this.LateBoundObject["UntilTime"])));
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        [Description("GUID of the affected virtual system.")]
        public string VirtualSystemName => ((string)(this.LateBoundObject["VirtualSystemName"]));
        #endregion
        // Property pointing to an embedded object to get System.Management.ManagementBaseObject object.
        public ManagementBaseObject LateBoundObject { get; private set; }

        #region Constructors

        public MigrationJob()
        {
            // A null path skips class validation entirely and produces a ManagementObject with no
            // path, which can later be given one through the Path setter.
            this.InitializeObject(null, null, null);
        }

        public MigrationJob(string keyInstanceId)
        {
            // For key abc this builds root\virtualization\v2:Msvm_MigrationJob.InstanceID="abc".
            // The key is inserted verbatim between the double quotes. With a null scope, the
            // namespace written into the path decides where the object binds.
            this.InitializeObject(null, new ManagementPath(ConstructPath(keyInstanceId)), null);
        }

        public MigrationJob(ManagementScope mgmtScope, string keyInstanceId)
        {
            // The same instance path, bound through the caller's scope instead of a null one.
            this.InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyInstanceId)), null);
        }

        public MigrationJob(ManagementPath path, ObjectGetOptions getOptions)
        {
            // This overload and the ones after it differ only in which of scope, path and options
            // the caller supplies; each one left out is passed to InitializeObject as null.
            this.InitializeObject(null, path, getOptions);
        }

        public MigrationJob(ManagementScope mgmtScope, ManagementPath path)
        {
            this.InitializeObject(mgmtScope, path, null);
        }

        public MigrationJob(ManagementPath path)
        {
            this.InitializeObject(null, path, null);
        }

        public MigrationJob(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            this.InitializeObject(mgmtScope, path, getOptions);
        }

        public MigrationJob(ManagementObject theObject)
        {
            // Initialize runs first so AutoCommit and _isEmbedded are set before the check. The
            // check reads ManagementClassName, which uses the constant here because
            // LateBoundObject is still unset.
            this.Initialize();
            if (this.CheckIfProperClass(theObject) == true)
            {
                // The caller's object is stored by reference. Dispose on this wrapper disposes
                // that same ManagementObject, and Put, Delete and method calls act on it.
                this._privateLateBoundObject = theObject;
                this.SystemProperties = new ManagementSystemProperties(this._privateLateBoundObject);
                this.LateBoundObject = this._privateLateBoundObject;
            }
            else
            {
                // On a mismatch nothing has been stored, and the constructor throws
                // ArgumentException.
                throw new ArgumentException("Class name does not match.");
            }
        }

        //This constructor must be used to construct objects backed by embedded objects
        public MigrationJob(ManagementBaseObject theObject)
        {
            // Overload resolution selects this constructor only when the argument's static type is
            // ManagementBaseObject; a ManagementObject argument selects the live-object
            // constructor instead and is not treated as embedded.
            this.Initialize();
            if (this.CheckIfProperClass(theObject) == true)
            {
                // _privateLateBoundObject stays null for embedded wrappers. That is why Scope,
                // Path, CommitObject and the WMI method calls test _isEmbedded before touching it.
                this._embeddedObj = theObject;
                this.SystemProperties = new ManagementSystemProperties(theObject);
                this.LateBoundObject = this._embeddedObj;
                // The flag is set only after the class check has passed and both references are
                // stored; a failed check throws first and leaves the Initialize value of false.
                this._isEmbedded = true;
            }
            else
            {
                throw new ArgumentException("Class name does not match.");
            }
        }

        #endregion

        #region ConvertDateTimeToDmtfAndviceVersa methods
        /// <summary>
        /// The fast path compares the path's ClassName case-insensitively under the invariant
        /// culture, so "MSVM_MIGRATIONJOB" matches. When the name differs, for example because it
        /// names a subclass, the method builds a ManagementObject from the same three arguments and
        /// defers to the object overload, which reads __CLASS and __DERIVATION from WMI.
        /// </summary>
        private bool CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions optionsParam)
        {
            if (path != null && string.Compare(path.ClassName, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                return true;
            }

            return CheckIfProperClass(new ManagementObject(mgmtScope, path, optionsParam));
        }

        private bool CheckIfProperClass(ManagementBaseObject theObj)
        {
            // An exact class-name match is tried first, case-insensitively under the invariant
            // culture.
            if (theObj != null && string.Compare((string)theObj["__CLASS"], this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                return true;
            }
            else
            {
                // __DERIVATION lists the object's ancestor classes. An instance whose __CLASS
                // names a subclass passes when Msvm_MigrationJob appears anywhere in that list.
                var array = (string[])theObj["__DERIVATION"];
                if (array != null)
                {
                    for (int i = 0; i < array.Length; ++i)
                    {
                        if (string.Compare(array[i], this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #region ShouldSerialize methods

        /// <summary>
        /// Component-model property descriptors find methods named ShouldSerialize followed by a
        /// property name by reflection, even when they are private. WmiValueTypeConverter.ConvertTo
        /// reaches them through PropertyDescriptor.ShouldSerializeValue when it decides whether to
        /// show an empty string.
        /// </summary>
        private bool ShouldSerializeCancellable()
        {
            if ((this.IsCancellableNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeCommunicationStatus()
        {
            if ((this.IsCommunicationStatusNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeDeleteOnCompletion()
        {
            if ((this.IsDeleteOnCompletionNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeDetailedStatus()
        {
            if ((this.IsDetailedStatusNull == false))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     <para>Converts <see cref='T:System.DateTime'/> to date time in DMTF format.
        ///          Can be ManagementDateTimeConverter.ToDmtfDateTime(new DateTime(2004,1,15,0,0,0)) which is
        ///          equal to 20040115000000.000000+000.
        ///    </para>
        /// </summary>
        /// <param name='date'>The DateTime object to convert.</param>
        /// <returns>
        ///    <para>The converted <see langword='string'/> object.</para>
        /// </returns>
        /// <exception cref='System.ArgumentOutOfRangeException'>If date is smaller than minimum DateTime supported or larger than maximum DateTime supported.</exception>
        private static string ToDmtfDateTime(DateTime date)
        {
            var dmtfDateTime = string.Empty;
            var utcString = string.Empty;

            // Add UTC part as the .net TimeSpan's miliseconds resolution is too low so that 6 digit microseconds could not be accurrate.
            TimeSpan timespan = TimeZone.CurrentTimeZone.GetUtcOffset(date);
            // The UTC offset in whole minutes. For example, UTC+05:30 gives 330 and the suffix
            // "+330"; UTC-05:00 gives -300.
            var tmpMinute = timespan.Ticks / TimeSpan.TicksPerMinute;
            DateTime newDate;
            long microsec;
            string strMicrosec;

            // The DMTF offset field holds three digits, so an offset beyond 999 minutes cannot be
            // written. The date is converted to UTC instead and tagged "+000".
            if (Math.Abs(tmpMinute) > 999)
            {
                date = date.ToUniversalTime();
                utcString = "+000";
            }
            else
            {
                if (timespan.Ticks >= 0)
                {
                    utcString = '+' + ((timespan.Ticks) / TimeSpan.TicksPerMinute).ToString().PadLeft(3, '0');
                }
                else
                {
                    var strTemp = tmpMinute.ToString();
                    // For a negative offset the minus sign is stripped from the text, for example
                    // "-300" to "300", padded to three digits and prefixed with '-'. An offset of
                    // -60 therefore becomes "-060".
                    utcString = '-' + (strTemp.Substring(1, strTemp.Length - 1)).PadLeft(3, '0');
                }
            }

            // Each date and time field is zero-padded to its fixed width: four digits for the year
            // and two for each of the others. This gives the fourteen digits before the dot.
            dmtfDateTime = date.Year.ToString().PadLeft(4, '0');
            dmtfDateTime += date.Month.ToString().PadLeft(2, '0');
            dmtfDateTime += date.Day.ToString().PadLeft(2, '0');
            dmtfDateTime += date.Hour.ToString().PadLeft(2, '0');
            dmtfDateTime += date.Minute.ToString().PadLeft(2, '0');
            dmtfDateTime += date.Second.ToString().PadLeft(2, '0');
            dmtfDateTime += ".";

            // Construct a DateTime that has total ticks of microsends to the second part of the date
            newDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
            // Ticks past the whole second are scaled to microseconds: ticks × 1000 / 10000. A
            // remainder of 1234567 ticks (0.1234567 s) gives 123456, and the last tick digit is
            // truncated.
            microsec = ((date.Ticks - newDate.Ticks) * 1000) / System.TimeSpan.TicksPerMillisecond;

            // Make the microseconds format to 6 digits by consistently adding zeros
            strMicrosec = microsec.ToString();
            if (strMicrosec.Length > 6)
            {
                strMicrosec = strMicrosec.Substring(0, 6);
            }

            // For example, 15 January 2004 10:30:45.1234567 at a local offset of +60 minutes gives
            // "20040115103045.123456+060".
            return dmtfDateTime + strMicrosec.PadLeft(6, '0') + utcString;
        }

        /// <summary>
        ///     <para>Converts string in DMTF format to <see cref='T:System.DateTime'/>. Can be
        ///          ToDateTime("20040115000000.000000+000").
        ///    </para>
        /// </summary>
        /// <param name='dmtfDate'>The DateTime object to convert.</param>
        /// <returns>
        ///    <para>The converted <see cref='T:System.DateTime'/> object.</para>
        /// </returns>
        /// <exception cref='System.ArgumentOutOfRangeException'>If date is smaller than minimum DateTime supported or larger than maximum DateTime supported.</exception>            
        private static DateTime ToDateTime(string dmtfDate)
        {
            // The fields start from DateTime.MinValue's parts (year 1, month 1, day 1, 00:00:00).
            // A field written as asterisks in the DMTF text keeps that default.
            DateTime returnDateTime = DateTime.MinValue;
            var year = DateTime.MinValue.Year;
            var month = DateTime.MinValue.Month;
            var day = DateTime.MinValue.Day;
            var hour = DateTime.MinValue.Hour;
            var minute = DateTime.MinValue.Minute;
            var second = DateTime.MinValue.Second;
            long ticks = 0;
            string dmtf = dmtfDate;
            string tempString = string.Empty;

            if (dmtf == null)
                throw new ArgumentOutOfRangeException();
            if (dmtf.Length == 0)
                throw new ArgumentOutOfRangeException();
            // Only exactly 25 characters are accepted; the two checks before this one cover null
            // and empty input separately.
            if (dmtf.Length != 25)
                throw new ArgumentOutOfRangeException();

            try
            {
                // Fixed positions: year 0–3, month 4–5, day 6–7, hour 8–9, minute 10–11, second
                // 12–13, microseconds 15–20. The character at 14 is not checked.
                tempString = dmtf.Substring(0, 4);
                if (("****") != tempString)
                    year = int.Parse(tempString);
                tempString = dmtf.Substring(4, 2);
                if (("**") != tempString)
                    month = int.Parse(tempString);
                tempString = dmtf.Substring(6, 2);
                if (("**") != tempString)
                    day = int.Parse(tempString);
                tempString = dmtf.Substring(8, 2);
                if (("**") != tempString)
                    hour = int.Parse(tempString);
                tempString = dmtf.Substring(10, 2);
                if (("**") != tempString)
                    minute = int.Parse(tempString);
                tempString = dmtf.Substring(12, 2);
                if (("**") != tempString)
                    second = int.Parse(tempString);
                tempString = dmtf.Substring(15, 6);
                if (("******") != tempString)
                    ticks = long.Parse(tempString) * 10;

                // int.Parse accepts a leading minus sign, as in "-1", so negative fields are
                // rejected here. This throw is itself caught just below and rewrapped.
                if (((((((((year < 0) || (month < 0)) || (day < 0)) || (hour < 0)) || (minute < 0)) || (minute < 0)) || (second < 0)) || (ticks < 0)))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
                // Any parse or sign failure becomes ArgumentOutOfRangeException carrying the
                // original message. The original exception is not attached as InnerException.
                throw new ArgumentOutOfRangeException(null, e.Message);
            }

            // Components out of calendar range, such as month 13 or 31 February, throw
            // ArgumentOutOfRangeException from the DateTime constructor itself, outside the try.
            returnDateTime = new System.DateTime(year, month, day, hour, minute, second, 0);
            returnDateTime = returnDateTime.AddTicks(ticks);

            // Get the Local timezone offset to convert the time to local time
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(returnDateTime);

            // Now check to see whether the UTC offset was already added to the returnDateTime,
            // if so we need to bring that back to zero, because the timesetamp that we got from WMI is more
            // likely local time.
            int UTCOffset = 0;
            int OffsetToBeAdjusted = 0;

            //returns time differnce in form of Ticks
            long OffsetMins = tickOffset.Ticks / System.TimeSpan.TicksPerMinute;
            // Characters 22–24 hold the offset digits and character 21 its sign. "***" means no
            // offset, and the value is returned unshifted. Otherwise all four characters, such as
            // "+060" or "-300", are parsed as a signed minute count.
            tempString = dmtf.Substring(22, 3);
            if (tempString != "***")
            {
                tempString = dmtf.Substring(21, 4);
                try
                {
                    UTCOffset = int.Parse(tempString);
                }
                catch (Exception e)
                {
                    throw new ArgumentOutOfRangeException(null, e.Message);
                }
                // Shifts from the string's offset to this machine's offset, taken at the unshifted
                // moment. With a local offset of +120 and "+060" in the text, 60 minutes are
                // added, so 10:30:45 becomes 11:30:45. With "-300", 420 minutes are added.
                OffsetToBeAdjusted = (int)(OffsetMins - UTCOffset);
                returnDateTime = returnDateTime.AddMinutes(OffsetToBeAdjusted);
            }
            return returnDateTime;
        }

        /// <summary>
        /// Parses a 25-character DMTF interval laid out as ddddddddHHMMSS.mmmmmm:000: eight digits
        /// of days, two digits each for hours, minutes and seconds, a dot and six digits of
        /// microseconds. Any failure throws ArgumentOutOfRangeException.
        /// </summary>
        private static TimeSpan ToTimeSpan(string dmtfTimespan)
        {
            try
            {
                // For example, "00000001020304.500000:000" gives 1 day, 2 hours, 3 minutes and 4
                // seconds, plus 500000 × 10 ticks = 0.5 s. Only characters 0–20 are read. A
                // shorter string makes Substring throw, which is rewrapped below.
                return new TimeSpan(int.Parse(dmtfTimespan.Substring(0, 8)), int.Parse(dmtfTimespan.Substring(8, 2)),
                        int.Parse(dmtfTimespan.Substring(10, 2)), int.Parse(dmtfTimespan.Substring(12, 2)))
                    .Add(TimeSpan.FromTicks(long.Parse(dmtfTimespan.Substring(15, 6)) * 10));
            }
            catch (Exception e)
            {
                throw new ArgumentOutOfRangeException(null, e.Message);
            }
        }
        #endregion

        #region Private shouldSerialize methods

        /// <summary>
        /// Same pattern as the earlier ShouldSerialize methods: true exactly when the matching
        /// IsXNull getter is false.
        /// </summary>
        private bool ShouldSerializeElapsedTime()
        {
            if ((this.IsElapsedTimeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeErrorCode()
        {
            if ((this.IsErrorCodeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeHealthState()
        {
            if ((this.IsHealthStateNull == false))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A shorter expression form of the same negation.
        /// </summary>
        private bool ShouldSerializeInstallDate()
        {
            return (this.IsInstallDateNull == false);
        }

        private bool ShouldSerializeJobRunTimes()
        {
            return (this.IsJobRunTimesNull == false);
        }

        private bool ShouldSerializeJobState()
        {
            return (this.IsJobStateNull == false);
        }

        private bool ShouldSerializeJobType()
        {
            if ((this.IsJobTypeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeLocalOrUtcTime()
        {
            if ((this.IsLocalOrUtcTimeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeMigrationType()
        {
            if ((this.IsMigrationTypeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeOperatingStatus()
        {
            if ((this.IsOperatingStatusNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializePercentComplete()
        {
            if ((this.IsPercentCompleteNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializePrimaryStatus()
        {
            if ((this.IsPrimaryStatusNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializePriority()
        {
            if ((this.IsPriorityNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeRecoveryAction()
        {
            if ((this.IsRecoveryActionNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeRunDay()
        {
            if ((this.IsRunDayNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeRunDayOfWeek()
        {
            if ((this.IsRunDayOfWeekNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeRunMonth()
        {
            if ((this.IsRunMonthNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeRunStartInterval()
        {
            if ((this.IsRunStartIntervalNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeScheduledStartTime()
        {
            if ((this.IsScheduledStartTimeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeStartTime()
        {
            if ((this.IsStartTimeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeTimeBeforeRemoval()
        {
            if ((this.IsTimeBeforeRemovalNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeTimeOfLastStateChange()
        {
            if ((this.IsTimeOfLastStateChangeNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeTimeSubmitted()
        {
            if ((this.IsTimeSubmittedNull == false))
            {
                return true;
            }

            return false;
        }

        private bool ShouldSerializeUntilTime()
        {
            if ((this.IsUntilTimeNull == false))
            {
                return true;
            }

            return false;
        }
        #endregion

        public void CommitObject()
        {
            // Writes the live object back to WMI through Put. A new instance from CreateInstance
            // exists only locally until this is called. Embedded wrappers have nothing to put and
            // skip the call.
            if ((this._isEmbedded == false))
            {
                this._privateLateBoundObject.Put();
            }
        }

        public void CommitObject(PutOptions putOptions)
        {
            if ((this._isEmbedded == false))
            {
                // Same as the parameterless overload, but the caller's PutOptions control how Put
                // runs.
                this._privateLateBoundObject.Put(putOptions);
            }
        }
        #endregion

        #region Private functions, delegates and constructors

        private void Initialize()
        {
            // The shared first step of every constructor: AutoCommit becomes true and _isEmbedded
            // false. The embedded constructor sets the flag to true only after its class check
            // passes.
            this.AutoCommit = true;

            this._isEmbedded = false;
        }

        private static string ConstructPath(string keyInstanceId)
        {
            // Yields the namespace-qualified class path; the InstanceID key clause is appended
            // next, with its value wrapped in double quotes.
            var strPath = "root\\virtualization\\v2:Msvm_MigrationJob";
            strPath = string.Concat(strPath, (".InstanceID="));
            strPath = string.Concat(strPath, ("\"" + keyInstanceId + "\""));
            return strPath;
        }

        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            this.Initialize();

            // Validation happens only when a path is given. When the path's class name differs,
            // the check can itself bind to WMI.
            if ((path != null))
            {
                if (CheckIfProperClass(mgmtScope, path, getOptions) != true)
                {
                    throw new ArgumentException("Class name does not match.");
                }
            }

            // A fresh ManagementObject is built from the same three arguments after validation, so
            // the object the check may have created is not reused.
            this._privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            this.SystemProperties = new ManagementSystemProperties(this._privateLateBoundObject);
            this.LateBoundObject = this._privateLateBoundObject;
        }

        public static MigrationJobCollection GetInstances()
        {
            return GetInstances(null, null, null);
        }

        public static MigrationJobCollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }

        public static MigrationJobCollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }

        public static MigrationJobCollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }

        public static MigrationJobCollection GetInstances(ManagementScope mgmtScope, EnumerationOptions enumOptions)
        {
            // Scope is resolved in this order: the caller's argument, then StaticScope, then a new
            // scope for root\virtualization\v2 on the default (local) server.
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }

            var pathObj = new ManagementPath();
            pathObj.ClassName = "Msvm_MigrationJob";
            pathObj.NamespacePath = "root\\virtualization\\v2";
            // Enumerates instances of the class through ManagementClass; unlike the query
            // overloads, no WQL condition or property list is applied.
            var clsObject = new ManagementClass(mgmtScope, pathObj, null);
            if ((enumOptions == null))
            {
                enumOptions = new EnumerationOptions();
                // EnsureLocatable is set only when the caller passes no options; caller-supplied
                // options are used exactly as given. The flag asks WMI to return objects that
                // carry their own paths.
                enumOptions.EnsureLocatable = true;
            }

            // Results are not wrapped here; the collection wraps each one when it is enumerated or
            // copied.
            return new MigrationJobCollection(clsObject.GetInstances(enumOptions));
        }

        public static MigrationJobCollection GetInstances(ManagementScope mgmtScope, string condition)
        {
            return GetInstances(mgmtScope, condition, null);
        }

        public static MigrationJobCollection GetInstances(ManagementScope mgmtScope, string[] selectedProperties)
        {
            return GetInstances(mgmtScope, null, selectedProperties);
        }

        public static MigrationJobCollection GetInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }

            // SelectQuery builds WQL from its parts. For example, condition "JobState = 7" with
            // properties {"Name","Status"} gives SELECT Name,Status FROM Msvm_MigrationJob WHERE
            // JobState = 7. A null condition omits WHERE, and null properties select every
            // property.
            var objectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Msvm_MigrationJob", condition, selectedProperties));
            var enumOptions = new EnumerationOptions();
            // This overload takes no options parameter, so EnsureLocatable is always set for query
            // results.
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            return new MigrationJobCollection(objectSearcher.Get());
        }

        public static MigrationJob CreateInstance()
        {
            ManagementScope mgmtScope = null;
            // The same fallback as GetInstances: StaticScope if set, otherwise a new scope for the
            // class's namespace.
            if ((StaticScope == null))
            {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            else
            {
                mgmtScope = StaticScope;
            }

            var mgmtPath = new ManagementPath(_createdClassName);
            var tmpMgmtClass = new ManagementClass(mgmtScope, mgmtPath, null);
            // ManagementClass.CreateInstance returns a ManagementObject, so the live-object
            // constructor is chosen and the wrapper is not embedded. The instance stays local
            // until CommitObject puts it.
            return new MigrationJob(tmpMgmtClass.CreateInstance());
        }

        public void Delete()
        {
            // Removes the instance from WMI through the live ManagementObject this wrapper holds.
            this._privateLateBoundObject.Delete();
        }

        public class WmiValueTypeConverter : TypeConverter
        {
            private readonly TypeConverter _baseConverter;
            private readonly Type _baseType;
            
            public WmiValueTypeConverter(Type inBaseType)
            {
                // The wrapped converter is whatever TypeDescriptor supplies for the given type.
                // Every member except ConvertTo forwards to it unchanged.
                this._baseConverter = TypeDescriptor.GetConverter(inBaseType);
                this._baseType = inBaseType;
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
            {
                return _baseConverter.CanConvertFrom(context, srcType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return _baseConverter.CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return _baseConverter.ConvertFrom(context, culture, value);
            }

            public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary)
            {
                return _baseConverter.CreateInstance(context, dictionary);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return _baseConverter.GetCreateInstanceSupported(context);
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar)
            {
                return _baseConverter.GetProperties(context, value, attributeVar);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return _baseConverter.GetPropertiesSupported(context);
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return _baseConverter.GetStandardValues(context);
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return _baseConverter.GetStandardValuesExclusive(context);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return _baseConverter.GetStandardValuesSupported(context);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // Enum case: a value already of the destination type comes back unchanged. A null
                // value whose descriptor reports nothing to serialize becomes "NULL_ENUM_VALUE".
                // Anything else goes to the base converter.
                if (this._baseType.BaseType == typeof(Enum))
                {
                    if (value != null && value.GetType() == destinationType)
                    {
                        return value;
                    }

                    if ((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                    {
                        return "NULL_ENUM_VALUE";
                    }

                    return _baseConverter.ConvertTo(context, culture, value, destinationType);
                }

                // bool case: only a null value with nothing to serialize becomes ""; a non-null
                // bool always converts normally.
                if (((this._baseType == typeof(bool)) && (this._baseType.BaseType == typeof(ValueType))))
                {
                    if ((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                    {
                        return "";
                    }

                    return _baseConverter.ConvertTo(context, culture, value, destinationType);
                }

                // For every other type, "" is returned whenever the descriptor reports nothing to
                // serialize, even for a non-null value. For example, a missing PercentComplete,
                // whose getter returns 0, shows as "" rather than "0".
                if ((context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                {
                    return "";
                }

                return this._baseConverter.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// ExpandableObjectConverter lets property browsers expand this object into its members.
        /// Each getter reads the system property from the wrapped object on every access.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {
            private readonly ManagementBaseObject _privateLateBoundObject;

            public ManagementSystemProperties(ManagementBaseObject managedObject)
            {
                this._privateLateBoundObject = managedObject;
            }

            public int Genus => ((int)(this._privateLateBoundObject["__GENUS"]));

            public string Class => ((string)(this._privateLateBoundObject["__CLASS"]));

            public string Superclass => ((string)(this._privateLateBoundObject["__SUPERCLASS"]));

            public string Dynasty => ((string)(this._privateLateBoundObject["__DYNASTY"]));

            public string Relpath => ((string)(this._privateLateBoundObject["__RELPATH"]));

            public int PropertyCount => ((int)(this._privateLateBoundObject["__PROPERTY_COUNT"]));

            public string[] Derivation => ((string[])(this._privateLateBoundObject["__DERIVATION"]));

            public string Server => ((string)(this._privateLateBoundObject["__SERVER"]));

            public string Namespace => ((string)(this._privateLateBoundObject["__NAMESPACE"]));

            public string PATH => ((string)(this._privateLateBoundObject["__PATH"]));
        }
        #endregion

        //Enumerator implementation for enumerating instances of the class.
        public class MigrationJobCollection : System.Collections.ICollection
        {
            private readonly ManagementObjectCollection _privColObj;

            public MigrationJobCollection(ManagementObjectCollection objCollection)
            {
                this._privColObj = objCollection;
            }

            public virtual int Count => this._privColObj.Count;

            public virtual bool IsSynchronized => this._privColObj.IsSynchronized;

            /// <summary>
            /// Returns this wrapper, not the inner collection's SyncRoot.
            /// </summary>
            public virtual object SyncRoot => this;

            public virtual void CopyTo(System.Array array, int index)
            {
                // Works in two phases: the inner CopyTo fills the slots with raw
                // ManagementObjects, and the loop then replaces each slot with a wrapper. With
                // index 2 and Count 3, slots 2, 3 and 4 end up as MigrationJob. The array must
                // accept both types: an object[] works, while SetValue on a ManagementObject[]
                // throws InvalidCastException.
                this._privColObj.CopyTo(array, index);
                int nCtr;
                for (nCtr = index; (nCtr < index + this._privColObj.Count); nCtr = (nCtr + 1))
                {
                    array.SetValue(new MigrationJob(((ManagementObject)(array.GetValue(nCtr)))), nCtr);
                }
            }

            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                // Wraps the inner enumerator so each element comes back as a MigrationJob instead
                // of a raw ManagementObject.
                return new MigrationJobEnumerator(this._privColObj.GetEnumerator());
            }

            public class MigrationJobEnumerator : System.Collections.IEnumerator
            {
                private readonly ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum;

                public MigrationJobEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    this._privObjEnum = objEnum;
                }

                /// <summary>
                /// Builds a new wrapper, including its class check, on every read. Two reads of
                /// Current at the same position give two distinct MigrationJob objects over the
                /// same ManagementObject.
                /// </summary>
                public virtual object Current => new MigrationJob(((ManagementObject)(this._privObjEnum.Current)));

                public virtual bool MoveNext()
                {
                    return this._privObjEnum.MoveNext();
                }

                public virtual void Reset()
                {
                    this._privObjEnum.Reset();
                }
            }
        }

        #region Custom method
        public uint GetError(out string error)
        {
            if ((this._isEmbedded != true))
            {
                ManagementBaseObject inParams = null;

                // GetError takes no input parameters, so null is passed for them. Convert.ToString
                // turns a null "Error" into an empty string, and ReturnValue is converted to uint.
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("GetError", inParams, null);
                error = System.Convert.ToString(outParams.Properties["Error"].Value);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }

            // An embedded wrapper makes no WMI call: error is null and the result is 0, which
            // looks the same as a zero return value from WMI.
            error = null;
            return System.Convert.ToUInt32(0);
        }

        public uint GetErrorEx(out string[] errors)
        {
            if ((this._isEmbedded != true))
            {
                ManagementBaseObject inParams = null;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("GetErrorEx", inParams, null);

                // The string[] cast passes a null Errors value through as null.
                errors = ((string[])(outParams.Properties["Errors"].Value));
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }

            errors = null;
            return System.Convert.ToUInt32(0);
        }

        public uint KillJob(bool deleteOnKill)
        {
            if ((this._isEmbedded != true))
            {
                ManagementBaseObject inParams = null;

                // The method's parameter object is fetched from WMI first, so DeleteOnKill can be
                // filled in before the invocation.
                inParams = (this._privateLateBoundObject.GetMethodParameters("KillJob"));
                inParams["DeleteOnKill"] = deleteOnKill;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("KillJob", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }

            return System.Convert.ToUInt32(0);
        }

        public uint RequestStateChange(ushort requestedState, Nullable<DateTime> timeoutPeriod)
        {
            if ((this._isEmbedded != true))
            {
                ManagementBaseObject inParams = null;

                inParams = (this._privateLateBoundObject.GetMethodParameters("RequestStateChange"));
                inParams["RequestedState"] = requestedState;
                if ((timeoutPeriod != null))
                {
                    // The timeout is sent as DMTF date-time text built by ToDmtfDateTime with this
                    // machine's UTC offset. A null timeout leaves the parameter unset.
                    inParams["TimeoutPeriod"] = ToDmtfDateTime(((DateTime)(timeoutPeriod)));
                }
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("RequestStateChange", inParams, null);

                // A null outParams falls through to 0, the same result an embedded wrapper gets.
                if ((outParams != null))
                {
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
            }

            return System.Convert.ToUInt32(0);
        }
        #endregion

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposedValue)
            {
                // Releases the live object only on the first call. Embedded wrappers hold null
                // here, so nothing is disposed for them; the flag is set in either case.
                this._privateLateBoundObject?.Dispose();
            }

            this._disposedValue = true;
        }

        public void Dispose()
        {
            // The class has no finalizer, so this explicit call is the only path into
            // Dispose(bool).
            Dispose(true);
        }
        #endregion
    }
}
