/*
 * Wraps one instance of the WMI class Msvm_ConcreteJob in ROOT\virtualization\v2 as a typed object
 * in one of two modes. In bound mode it holds a ManagementObject with a scope and path, can run
 * the job's WMI methods and can be written back with Put. In embedded mode it holds a
 * ManagementBaseObject; Scope and Path read as null and GetError, GetErrorEx, KillJob and
 * RequestStateChange return 0 without calling WMI. Constructors given a path or object check the
 * class by path name, __CLASS or __DERIVATION, then store the object in LateBoundObject, which
 * every property getter reads late-bound. Null numeric, bool, date and interval values read as
 * zero, false, MinValue or Zero; IsXNull companions and ShouldSerializeX methods let
 * WmiValueTypeConverter show them blank. Static GetInstances and CreateInstance pick a scope from
 * the argument, StaticScope or a new default, ConcreteJobCollection wraps results as they are
 * read, and private helpers translate DMTF strings.
 */
namespace TorviTor.wmi
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Management;
    using System.Management.Instrumentation;
    using System.Runtime.Serialization;

    // Class is marked as DataContract, so it can be serialized with data-structure of client
    // The client may not have all the properties in the contract

    /// <summary>
    /// <para>The <see cref="ConcreteJob"/> class is a representation of a scheduled activity known as a concrete 
    /// job. Concrete jobs consume system resources. For example, a concrete job is associated with any type of action, such as formatting 
    /// a disk or exporting data from a database. Abstract or pseudo jobs, such as those created with the _Job class, do not consume system 
    /// resources. The ConcreteJob class is a generalization of the CIM_OSProcess class.
    /// </para>
    /// </summary>
    [DataContract()]
    public class ConcreteJob : IDisposable
    {
        // Private property to hold the WMI namespace in which the class resides.
        private static readonly string _createdWmiNamespace = "ROOT\\virtualization\\v2";

        // Private property to hold the name of WMI class which created this class.
        private static readonly string _createdClassName = "Msvm_ConcreteJob";

        // Private member variable to hold the ManagementObject which is wrapped
        // by this instance.
        private ManagementObject _privateLateBoundObject;

        /// <summary>
        /// Returns the name of the namespace the object resides in.
        /// </summary>
        public string OriginatingNamespace
        {
            // Returns a fixed literal rather than a value read from the wrapped object, so it
            // stays the same whatever scope the instance was fetched from.
            get { return "ROOT\\virtualization\\v2"; }
        }

        /// <summary>
        /// Returns the management class name.
        /// </summary>
        public string ManagementClassName
        {
            get
            {
                // Starts from the constant class name. LateBoundObject is only assigned after a
                // constructor's class check, so during construction CheckIfProperClass compares
                // against this constant.
                var result = _createdClassName;
                // Once an object is wrapped, its own __CLASS wins. A Path assigned later is
                // therefore compared with the class of the current object, which can be a subclass
                // name.
                if (null != LateBoundObject?.ClassPath)
                {
                    result = (String)LateBoundObject["__CLASS"];
                    // A null or empty __CLASS falls back to the constant, so the result is never
                    // null or empty.
                    if ((null == result) || (result.Equals(string.Empty)))
                    {
                        result = _createdClassName;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Readonly property to get the system properties of this managed object.
        /// </summary>
        public ManagementSystemProperties SystemProperties { get; private set; }

        // Private member variable to hold the ManagementBaseObject for embedded objects
        private ManagementBaseObject _embeddedObj;

        // Flag indicating if the instance is bound to a WMI object or is embedded
        private bool _isEmbedded;

        // Base object on which the properties of this instance operate.
        public ManagementBaseObject LateBoundObject { get; private set; }

        // Property to denote and control whether the managed object is committed
        // immediately after any of insert/update operations.
        public bool AutoCommit { get; set; }

        /// <summary>
        /// Default scope in which the managed object is to be managed.
        /// </summary>
        public static ManagementScope StaticScope { get; set; }

        /// <summary>
        /// Creates an unbound wrapper. With a null path InitializeObject skips the class check and
        /// wraps a fresh ManagementObject that has no path yet; one can be set later through Path.
        /// </summary>
        public ConcreteJob()
        {
            InitializeObject(null, null, null);
        }

        /// <summary>
        /// Builds an object path keyed on InstanceID in the fixed namespace (see ConstructPath).
        /// Because that path already names Msvm_ConcreteJob, the class check passes on the path's
        /// class name alone.
        /// </summary>
        public ConcreteJob(string keyInstanceId)
        {
            InitializeObject(null, new ManagementPath(ConstructPath(keyInstanceId)), null);
        }

        /// <summary>
        /// Same as the key constructor, but the wrapped ManagementObject gets the given scope. A
        /// null scope is passed through as null and is not replaced by StaticScope.
        /// </summary>
        public ConcreteJob(ManagementScope mgmtScope, string keyInstanceId)
        {
            InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyInstanceId)), null);
        }

        /// <summary>
        /// The path-based constructors all funnel into InitializeObject. When the path's class name
        /// is not Msvm_ConcreteJob, the check builds a ManagementObject for that path and inspects
        /// its __CLASS and __DERIVATION. A path to a subclass instance is accepted, and any other
        /// class raises ArgumentException.
        /// </summary>
        public ConcreteJob(ManagementPath path, ObjectGetOptions getOptions)
        {
            InitializeObject(null, path, getOptions);
        }

        public ConcreteJob(ManagementScope mgmtScope, ManagementPath path)
        {
            InitializeObject(mgmtScope, path, null);
        }

        public ConcreteJob(ManagementPath path)
        {
            InitializeObject(null, path, null);
        }

        public ConcreteJob(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            InitializeObject(mgmtScope, path, getOptions);
        }

        /// <summary>
        /// Wraps an existing bound object. Initialize runs first so the flags are reset before the
        /// check, and the object is accepted if its class or any ancestor in __DERIVATION is
        /// Msvm_ConcreteJob.
        /// </summary>
        public ConcreteJob(ManagementObject theObject)
        {
            Initialize();
            if ((CheckIfProperClass(theObject)))
            {
                // In bound mode _privateLateBoundObject and LateBoundObject refer to the same
                // object, so getters, Scope, Path, the method wrappers and CommitObject all act on
                // it.
                _privateLateBoundObject = theObject;
                SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
                LateBoundObject = _privateLateBoundObject;
            }
            else
            {
                throw new ArgumentException("Class name does not match.");
            }
        }

        /// <summary>
        /// A ManagementObject argument binds to the overload above at compile time, since it is the
        /// more specific type; only an argument statically typed as ManagementBaseObject reaches
        /// this one.
        /// </summary>
        public ConcreteJob(ManagementBaseObject theObject)
        {
            Initialize();
            if ((CheckIfProperClass(theObject)))
            {
                // The object is kept in _embeddedObj while _privateLateBoundObject stays null.
                // _isEmbedded then makes Scope and Path return null, the method wrappers return 0
                // without WMI calls, and CommitObject do nothing.
                _embeddedObj = theObject;
                // SystemProperties is built over the same embedded object, so system property
                // reads work in both modes.
                SystemProperties = new ManagementSystemProperties(theObject);
                LateBoundObject = _embeddedObj;
                _isEmbedded = true;
            }
            else
            {
                throw new ArgumentException("Class name does not match.");
            }
        }

        /// <summary>
        /// Scope of the bound WMI instance; null when the instance is embedded.
        /// </summary>
        public ManagementScope Scope
        {
            get
            {
                return _isEmbedded ? null : _privateLateBoundObject.Scope;
            }
            set
            {
                // On an embedded wrapper the assignment is dropped silently rather than throwing.
                if (!_isEmbedded)
                {
                    _privateLateBoundObject.Scope = value;
                }
            }
        }

        public ManagementPath Path
        {
            get
            {
                return _isEmbedded ? null : _privateLateBoundObject.Path;
            }
            set
            {
                // Like Scope, an embedded wrapper reports no path and ignores assignments.
                if (_isEmbedded)
                {
                    return;
                }
                // The new path is checked against ManagementClassName, which by now is the wrapped
                // object's own __CLASS. The path must name that class, or lead to an object of
                // that class or one derived from it.
                if (!CheckIfProperClass(null, value, null))
                {
                    throw new ArgumentException("Class name does not match.");
                }
                _privateLateBoundObject.Path = value;
            }
        }

        /// <summary>
        /// Each IsXNull property reports whether the raw WMI value is null. This separates a
        /// missing value from the zero, false or MinValue default that the matching typed property
        /// returns, and the ShouldSerializeX methods are built on it.
        /// </summary>
        public bool IsCancellableNull
        {
            get
            {
                return null == LateBoundObject["Cancellable"];
            }
        }

        /// <summary>
        /// <para>Indicates whether the job can be cancelled. The value of this property does not guarantee that a request to cancel the job 
        /// will succeed.</para>
        /// </summary>
        [Description("Indicates whether the job can be cancelled. The value of this property does not guarantee that a request to cancel the job will succeed.")]
        [TypeConverter(typeof(WmiValueTypeConverter))]
        public bool Cancellable
        {
            get
            {
                // A null Cancellable reads as false, indistinguishable from a real false unless
                // IsCancellableNull is checked.
                if ((null == LateBoundObject["Cancellable"]))
                {
                    return Convert.ToBoolean(0);
                }
                return (bool)LateBoundObject["Cancellable"];
            }
        }

        public string Caption
        {
            get
            {
                // String properties are cast directly, so a null WMI value comes back as null
                // rather than an empty string.
                return (string)LateBoundObject["Caption"];
            }
        }

        public bool IsCommunicationStatusNull
        {
            get
            {
                return null == LateBoundObject["CommunicationStatus"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort CommunicationStatus
        {
            get
            {
                // Numeric getters return 0 for a null value and otherwise unbox with an exact
                // cast. WMI must deliver the value boxed as that exact CLR type (here ushort), or
                // the unboxing throws InvalidCastException.
                if ((null == LateBoundObject["CommunicationStatus"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["CommunicationStatus"];
            }
        }

        public bool IsDeleteOnCompletionNull
        {
            get
            {
                return null == LateBoundObject["DeleteOnCompletion"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public bool DeleteOnCompletion
        {
            get
            {
                if ((null == LateBoundObject["DeleteOnCompletion"]))
                {
                    return Convert.ToBoolean(0);
                }
                return (bool)LateBoundObject["DeleteOnCompletion"];
            }
        }

        public string Description
        {
            get
            {
                return (string)LateBoundObject["Description"];
            }
        }

        public bool IsDetailedStatusNull
        {
            get
            {
                return null == LateBoundObject["DetailedStatus"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort DetailedStatus
        {
            get
            {
                if ((null == LateBoundObject["DetailedStatus"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["DetailedStatus"];
            }
        }

        public bool IsElapsedTimeNull
        {
            get
            {
                return null == LateBoundObject["ElapsedTime"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public TimeSpan ElapsedTime
        {
            get
            {
                if ((null == LateBoundObject["ElapsedTime"]))
                {
                    return TimeSpan.Zero;
                }
                // The interval is parsed by ToTimeSpan, so a string that is not a 25-character
                // DMTF interval throws ArgumentOutOfRangeException from the getter.
                return ToTimeSpan(((string)(LateBoundObject["ElapsedTime"])));
            }
        }

        public string ElementName
        {
            get
            {
                return (string)LateBoundObject["ElementName"];
            }
        }

        public bool IsErrorCodeNull
        {
            get
            {
                return null == LateBoundObject["ErrorCode"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort ErrorCode
        {
            get
            {
                if ((null == LateBoundObject["ErrorCode"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["ErrorCode"];
            }
        }

        [DataMember()]
        public string ErrorDescription
        {
            get
            {
                return (string)LateBoundObject["ErrorDescription"];
            }
            // The [DataMember] properties carry a protected setter that always throws
            // NotSupportedException. Their values can be read from the wrapped object but never
            // assigned through this class.
            protected set
            {
                throw new NotSupportedException();
            }
        }

        public string ErrorSummaryDescription
        {
            get
            {
                return (string)LateBoundObject["ErrorSummaryDescription"];
            }
        }

        public bool IsHealthStateNull
        {
            get
            {
                return null == LateBoundObject["HealthState"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort HealthState
        {
            get
            {
                if ((null == LateBoundObject["HealthState"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["HealthState"];
            }
        }

        public bool IsInstallDateNull
        {
            get
            {
                return null == LateBoundObject["InstallDate"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public DateTime InstallDate
        {
            get
            {
                // Datetime properties return DateTime.MinValue for null and otherwise parse the
                // DMTF string with ToDateTime. The result is shifted to local time when the string
                // carries a UTC offset.
                if ((null == LateBoundObject["InstallDate"]))
                {
                    return DateTime.MinValue;
                }
                return ToDateTime(((string)(LateBoundObject["InstallDate"])));
            }
        }

        [DataMember()]
        public string InstanceId
        {
            get
            {
                // Reads the WMI key property InstanceID, the same value that ConstructPath places
                // in an object path.
                return (string)LateBoundObject["InstanceID"];
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        public bool IsJobRunTimesNull
        {
            get
            {
                return null == LateBoundObject["JobRunTimes"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public uint JobRunTimes
        {
            get
            {
                if ((null == LateBoundObject["JobRunTimes"]))
                {
                    return Convert.ToUInt32(0);
                }
                return (uint)LateBoundObject["JobRunTimes"];
            }
        }

        public bool IsJobStateNull
        {
            get
            {
                return null == LateBoundObject["JobState"];
            }
        }

        [DataMember()]
        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort JobState
        {
            get
            {
                if ((null == LateBoundObject["JobState"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["JobState"];
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        [DataMember()]
        public string JobStatus
        {
            get
            {
                // Unlike most getters here, JobStatus and Status read through a null-conditional.
                // They return null instead of throwing NullReferenceException when LateBoundObject
                // was never assigned.
                return (string)LateBoundObject?["JobStatus"];
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        public bool IsJobTypeNull
        {
            get
            {
                return null == LateBoundObject["JobType"];
            }
        }

        /// <summary>
        /// <para>Indicates the type of Job being tracked by this object.</para>
        /// </summary>
        [Description("Indicates the type of Job being tracked by this object.")]
        [TypeConverter(typeof(WmiValueTypeConverter))]
        public JobTypeValues JobType
        {
            get
            {
                if ((null == LateBoundObject["JobType"]))
                {
                    // Unlike the other numeric properties, a null JobType does not map to zero but
                    // to NullEnumValue.
                    return JobTypeValues.NullEnumValue;
                }
                // Convert.ToInt32 accepts whichever integer type WMI returns before the cast to
                // the enum. The cast does not check that the number is a defined member, so an
                // unknown value becomes an unnamed enum value.
                return (JobTypeValues)Convert.ToInt32(LateBoundObject["JobType"]);
            }
        }

        public bool IsLocalOrUtcTimeNull
        {
            get
            {
                return null == LateBoundObject["LocalOrUtcTime"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort LocalOrUtcTime
        {
            get
            {
                if ((null == LateBoundObject["LocalOrUtcTime"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["LocalOrUtcTime"];
            }
        }

        public string Name
        {
            get
            {
                return (string)LateBoundObject["Name"];
            }
        }

        public string Notify
        {
            get
            {
                return (string)LateBoundObject["Notify"];
            }
        }

        public bool IsOperatingStatusNull
        {
            get
            {
                return null == LateBoundObject["OperatingStatus"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort OperatingStatus
        {
            get
            {
                if ((null == LateBoundObject["OperatingStatus"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["OperatingStatus"];
            }
        }

        public ushort[] OperationalStatus
        {
            get
            {
                // The array comes straight from the WMI value with no null handling, so a null
                // property gives a null array.
                return ((ushort[])(LateBoundObject["OperationalStatus"]));
            }
        }

        public string OtherRecoveryAction
        {
            get
            {
                return (string)LateBoundObject["OtherRecoveryAction"];
            }
        }

        public string Owner
        {
            get
            {
                return (string)LateBoundObject["Owner"];
            }
        }

        public bool IsPercentCompleteNull
        {
            get
            {
                if ((null == LateBoundObject["PercentComplete"]))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [DataMember()]
        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort PercentComplete
        {
            get
            {
                // A null PercentComplete reads as 0, so IsPercentCompleteNull is the only way to
                // tell it from a real zero.
                if ((null == LateBoundObject["PercentComplete"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["PercentComplete"];
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        public bool IsPrimaryStatusNull
        {
            get
            {
                return null == LateBoundObject["PrimaryStatus"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort PrimaryStatus
        {
            get
            {
                if ((null == LateBoundObject["PrimaryStatus"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["PrimaryStatus"];
            }
        }

        public bool IsPriorityNull
        {
            get
            {
                return null == LateBoundObject["Priority"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public uint Priority
        {
            get
            {
                if ((null == LateBoundObject["Priority"]))
                {
                    return Convert.ToUInt32(0);
                }
                return (uint)LateBoundObject["Priority"];
            }
        }

        public bool IsRecoveryActionNull
        {
            get
            {
                return null == LateBoundObject["RecoveryAction"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public ushort RecoveryAction
        {
            get
            {
                if ((null == LateBoundObject["RecoveryAction"]))
                {
                    return Convert.ToUInt16(0);
                }
                return (ushort)LateBoundObject["RecoveryAction"];
            }
        }

        public bool IsRunDayNull
        {
            get
            {
                return null == LateBoundObject["RunDay"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public sbyte RunDay
        {
            get
            {
                if ((null == LateBoundObject["RunDay"]))
                {
                    return Convert.ToSByte(0);
                }
                // RunDay and RunDayOfWeek unbox as sbyte and RunMonth as byte. Each cast must
                // match the boxed type exactly or it throws InvalidCastException.
                return (sbyte)LateBoundObject["RunDay"];
            }
        }

        public bool IsRunDayOfWeekNull
        {
            get
            {
                return null == LateBoundObject["RunDayOfWeek"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public sbyte RunDayOfWeek
        {
            get
            {
                if ((null == LateBoundObject["RunDayOfWeek"]))
                {
                    return Convert.ToSByte(0);
                }
                return (sbyte)LateBoundObject["RunDayOfWeek"];
            }
        }

        public bool IsRunMonthNull
        {
            get
            {
                return null == LateBoundObject["RunMonth"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public byte RunMonth
        {
            get
            {
                if ((null == LateBoundObject["RunMonth"]))
                {
                    return Convert.ToByte(0);
                }
                return (byte)LateBoundObject["RunMonth"];
            }
        }

        public bool IsRunStartIntervalNull
        {
            get
            {
                return null == LateBoundObject["RunStartInterval"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public TimeSpan RunStartInterval
        {
            get
            {
                if ((null == LateBoundObject["RunStartInterval"]))
                {
                    return TimeSpan.Zero;
                }
                // Interval properties all go through ToTimeSpan, so the 25-character rule
                // described for ElapsedTime applies here too.
                return ToTimeSpan(((string)(LateBoundObject["RunStartInterval"])));
            }
        }

        public bool IsScheduledStartTimeNull
        {
            get
            {
                return null == LateBoundObject["ScheduledStartTime"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public DateTime ScheduledStartTime
        {
            get
            {
                if ((null == LateBoundObject["ScheduledStartTime"]))
                {
                    return DateTime.MinValue;
                }
                return ToDateTime(((string)(LateBoundObject["ScheduledStartTime"])));
            }
        }

        public bool IsStartTimeNull
        {
            get
            {
                return null == LateBoundObject["StartTime"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public DateTime StartTime
        {
            get
            {
                if ((null == LateBoundObject["StartTime"]))
                {
                    return DateTime.MinValue;
                }
                return ToDateTime(((string)(LateBoundObject["StartTime"])));
            }
        }

        [DataMember()]
        public string Status
        {
            get
            {
                return (string)LateBoundObject?["Status"];
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        [DataMember()]
        public string[] StatusDescriptions
        {
            get
            {
                // StatusDescriptions returns an empty array only when there is no wrapped object.
                // When the object exists and the property is null, it returns null.
                if ((null == LateBoundObject))
                {
                    return new string[0];
                }
                return ((string[])(LateBoundObject["StatusDescriptions"]));
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        public bool IsTimeBeforeRemovalNull
        {
            get
            {
                return null == LateBoundObject["TimeBeforeRemoval"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public TimeSpan TimeBeforeRemoval
        {
            get
            {
                if ((null == LateBoundObject["TimeBeforeRemoval"]))
                {
                    return TimeSpan.Zero;
                }
                return ToTimeSpan(((string)(LateBoundObject["TimeBeforeRemoval"])));
            }
        }

        public bool IsTimeOfLastStateChangeNull
        {
            get
            {
                return null == LateBoundObject["TimeOfLastStateChange"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public DateTime TimeOfLastStateChange
        {
            get
            {
                if ((null == LateBoundObject["TimeOfLastStateChange"]))
                {
                    return DateTime.MinValue;
                }
                return ToDateTime(((string)(LateBoundObject["TimeOfLastStateChange"])));
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        public bool IsTimeSubmittedNull
        {
            get
            {
                return null == LateBoundObject["TimeSubmitted"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public DateTime TimeSubmitted
        {
            get
            {
                if ((null == LateBoundObject["TimeSubmitted"]))
                {
                    return DateTime.MinValue;
                }
                return ToDateTime(((string)(LateBoundObject["TimeSubmitted"])));
            }
        }

        public bool IsUntilTimeNull
        {
            get
            {
                return null == LateBoundObject["UntilTime"];
            }
        }

        [TypeConverter(typeof(WmiValueTypeConverter))]
        public DateTime UntilTime
        {
            get
            {
                if ((null == LateBoundObject["UntilTime"]))
                {
                    return DateTime.MinValue;
                }
                return ToDateTime(((string)(LateBoundObject["UntilTime"])));
            }
        }

        // Different overloads of GetInstances() help in enumerating instances of the WMI class.
        /// <summary>
        /// <para>Returns a collection of all instances of the WMI class residing in the current default scope 
        /// <see cref="StaticScope"/> (WMI namespace: \\.\ROOT\virtualization\v2).</para>
        /// </summary>
        public static ConcreteJobCollection GetInstances()
        {
            // The parameterless, condition and property-list overloads delegate to the
            // three-argument query overload with a null scope, so they all pick the scope the same
            // way.
            return GetInstances(null, null, null);
        }

        /// <summary>
        /// <para>Returns a collection of all instances of the WMI class residing in the current default scope 
        /// <see cref="StaticScope"/> (WMI namespace: \\.\ROOT\virtualization\v2) which satisfy the condition specified 
        /// in the the input parameter.</para>
        /// </summary>
        /// <param name="condition">
        /// <para>Specifies the criteria to retrieve a collection of instances of the WMI class residing in the current default scope. The 
        /// condition is a WHERE clause without the keyword WHERE, for example, Priority &lt; 5 AND Name = "MyClass". For more information, 
        /// see WQL Query Overview.</para>
        /// </param>
        public static ConcreteJobCollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }

        /// <summary>
        /// <para>Returns a collection containing an object for each instance of the WMI class residing in the current default scope 
        /// <see cref="StaticScope"/> (WMI namespace: \\.\ROOT\virtualization\v2) which satisfy the condition specified in the input parameter.</para>
        /// </summary>
        /// <param name='selectedProperties'>
        /// <para>A list of the desired properties of the WMI class.</para>
        /// </param>
        public static ConcreteJobCollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }

        /// <summary>
        /// <para>Returns a collection containing an object for each instance of the WMI class residing in the current default scope
        /// <see cref="StaticScope"/> (WMI namespace: \\.\ROOT\virtualization\v2) which satisfy the condition specified in the input parameter.</para>
        /// </summary>
        /// <param name="condition">
        /// <para>Specifies the criteria to retrieve an instance of the WMI class residing in the current default scope. The condition is 
        /// a WHERE clause without the keyword WHERE, for example, Priority &lt; 5 AND Name = "MyClass". For more information, see WQL Query Overview.</para>
        /// </param>
        /// <param name='selectedProperties'>
        /// <para>A list of the desired properties of the WMI class.</para>
        /// </param>
        public static ConcreteJobCollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }

        /// <summary>
        /// <para>Returns a collection containing an object for each instance of the WMI class residing in the scope specified
        /// by <paramref name="mgmtScope"/></para>
        /// </summary>
        public static ConcreteJobCollection GetInstances(ManagementScope mgmtScope, EnumerationOptions enumOptions)
        {
            // Scope order: an explicit scope wins, then StaticScope, then a new default scope
            // pointed at root\virtualization\v2. StaticScope itself is never changed here.
            if ((null == mgmtScope))
            {
                if ((null == StaticScope))
                {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            // The class path also carries the namespace, so the class is looked up in
            // root\virtualization\v2 together with the resolved scope.
            var pathObj = new ManagementPath();
            pathObj.ClassName = "Msvm_ConcreteJob";
            pathObj.NamespacePath = "root\\virtualization\\v2";
            var clsObject = new ManagementClass(mgmtScope, pathObj, null);
            // Default options are created only when none are passed. EnsureLocatable asks WMI to
            // return what is needed to locate each instance again, so the wrappers get usable
            // paths. Caller-supplied options are used exactly as given.
            if ((null == enumOptions))
            {
                enumOptions = new EnumerationOptions();
                enumOptions.EnsureLocatable = true;
            }
            // The WMI results are wrapped, not converted up front; each element becomes a
            // ConcreteJob only when the collection is enumerated or copied.
            return new ConcreteJobCollection(clsObject.GetInstances(enumOptions));
        }

        /// <summary>
        /// <para>Returns a collection containing an object for each instance of the WMI class residing in the scope specified
        /// by <paramref name="mgmtScope"/>, which satisfy the condition specified in the input parameter.</para>
        /// </summary>
        public static ConcreteJobCollection GetInstances(ManagementScope mgmtScope, string condition)
        {
            return GetInstances(mgmtScope, condition, null);
        }

        /// <summary>
        /// <para>Returns a collection containing an object for each instance of the WMI class residing in the scope specified by <paramref name="mgmtScope"/>, 
        /// which satisfy the condition specified in the input parameter.</para>
        /// </summary>
        public static ConcreteJobCollection GetInstances(ManagementScope mgmtScope, string[] selectedProperties)
        {
            return GetInstances(mgmtScope, null, selectedProperties);
        }

        /// <summary>
        /// <para>Returns a collection containing an object for each instance of the WMI class residing in the scope specified by <paramref name="mgmtScope"/>, 
        /// which satisfy the condition specified in the input parameter.</para>
        /// </summary>
        public static ConcreteJobCollection GetInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            // Same scope order as the EnumerationOptions overload above.
            if ((null == mgmtScope))
            {
                if ((null == StaticScope))
                {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            // SelectQuery builds the WQL from the class name, condition and property list. A null
            // condition adds no WHERE clause and a null list selects every property. For example,
            // condition InstanceID = 'abc' selects from Msvm_ConcreteJob where InstanceID = 'abc'.
            ManagementObjectSearcher ObjectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Msvm_ConcreteJob", condition, selectedProperties));
            // Unlike the EnumerationOptions overload, this one always uses its own options with
            // EnsureLocatable set; a caller cannot supply different options.
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            ObjectSearcher.Options = enumOptions;
            return new ConcreteJobCollection(ObjectSearcher.Get());
        }

        /// <summary>
        /// <para>Creates an object of the concerned WMI class.</para>
        /// </summary>
        // CreateInstance method - static method to create a new managment object and return 
        // a management object bound to it.
        public static ConcreteJob CreateInstance()
        {
            // Only StaticScope or a new scope on the fixed namespace is used, since no overload
            // takes a scope argument.
            var mgmtScope = StaticScope;
            if (null == mgmtScope)
            {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            ManagementPath mgmtPath = new ManagementPath(_createdClassName);
            var tmpMgmtClass = new ManagementClass(mgmtScope, mgmtPath, null);
            // ManagementClass.CreateInstance returns a new in-memory instance, and nothing exists
            // in WMI until CommitObject calls Put. The result goes through the bound-object
            // constructor, so the class check runs against the new instance's __CLASS.
            return new ConcreteJob(tmpMgmtClass.CreateInstance());
        }

        /// <summary>
        /// <para>Deletes the object from the WMI namespace.</para>
        /// </summary>
        public void Delete()
        {
            _privateLateBoundObject.Delete();
        }

        /// <summary>
        /// <para>Gets an error description that is not specific to the job type. Providers that 
        /// use this property MUST override the <see cref="ErrorDescription"/> property.</para>
        /// </summary>
        public uint GetError(out string error)
        {
            // On a bound instance the WMI method GetError is invoked with no input parameters, and
            // its out parameters are read by name.
            if ((!_isEmbedded))
            {
                var outParams = _privateLateBoundObject.InvokeMethod("GetError", null, null);
                // If InvokeMethod returned null, the null-conditional makes both reads null.
                // Convert.ToString then gives an empty string and Convert.ToUInt32 gives 0.
                error = Convert.ToString(outParams?.Properties["Error"].Value);
                return Convert.ToUInt32(outParams?.Properties["ReturnValue"].Value);
            }
            else
            {
                // Embedded wrappers make no WMI call: error is null and the return value is 0.
                error = null;
                return Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Gets a list of error descriptions that are not specific to the job type. Providers that use this 
        /// property MUST override the <see cref="ErrorDescription"/> property.</para>
        /// </summary>
        public uint GetErrorEx(out string[] errors)
        {
            if ((!_isEmbedded))
            {
                var outParams = _privateLateBoundObject.InvokeMethod("GetErrorEx", null, null);
                // The Errors value is cast to string[], which gives null when the out parameter or
                // the whole result is null.
                errors = (string[])(outParams?.Properties["Errors"].Value);
                return Convert.ToUInt32(outParams?.Properties["ReturnValue"].Value);
            }
            else
            {
                errors = null;
                return Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Terminates the job.</para>
        /// </summary>
        public uint KillJob(bool deleteOnKill)
        {
            // Embedded wrappers return 0 without contacting WMI.
            if (_isEmbedded)
            {
                return Convert.ToUInt32(0);
            }
            else
            {
                // GetMethodParameters supplies an object holding the method's declared input
                // parameters, and only DeleteOnKill is filled in before the call.
                var inParams = _privateLateBoundObject.GetMethodParameters("KillJob");
                inParams["DeleteOnKill"] = deleteOnKill;

                var outParams = _privateLateBoundObject.InvokeMethod("KillJob", inParams, null);

                // The ReturnValue out parameter is handed back as a uint without interpretation; a
                // null result object gives 0.
                return Convert.ToUInt32(outParams?.Properties["ReturnValue"].Value);
            }
        }

        /// <summary>
        /// <para>Requests a change in the job state. Configuration classes should override and implement this method.</para>
        /// </summary>
        public uint RequestStateChange(ushort requestedState, DateTime timeoutPeriod)
        {
            if (_isEmbedded)
            {
                return Convert.ToUInt32(0);
            }
            else
            {
                var inParams = _privateLateBoundObject.GetMethodParameters("RequestStateChange");
                inParams["RequestedState"] = requestedState;
                // The timeout is sent as a DMTF datetime string built by ToDmtfDateTime. For
                // example, on a machine at UTC offset +60 minutes the string ends in +060.
                inParams["TimeoutPeriod"] = ToDmtfDateTime(timeoutPeriod);

                var outParams = _privateLateBoundObject.InvokeMethod("RequestStateChange", inParams, null);

                return Convert.ToUInt32(outParams?.Properties["ReturnValue"].Value);
            }
        }

        /// <summary>
        /// Wraps the default TypeDescriptor converter for a property's type and forwards every
        /// operation to it, except ConvertTo. ConvertTo shows a value that should not be serialized
        /// as an empty string or a placeholder name. When this converter is named in a
        /// TypeConverter attribute, the component model passes the property's type to the Type
        /// constructor.
        /// </summary>
        public class WmiValueTypeConverter : TypeConverter
        {
            private TypeConverter _baseConverter;

            private Type _baseType;

            public WmiValueTypeConverter(Type inBaseType)
            {
                // The base converter is looked up once here and reused for every call.
                _baseConverter = TypeDescriptor.GetConverter(inBaseType);
                _baseType = inBaseType;
            }

            /// <summary>
            /// The Can*, ConvertFrom, CreateInstance, property and standard-value members all
            /// forward to the base converter, so parsing and editing behave exactly as for the
            /// plain type.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
            {
                return _baseConverter.CanConvertFrom(context, srcType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context,
                Type destinationType)
            {
                return _baseConverter.CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context,
                CultureInfo culture, object value)
            {
                return _baseConverter.ConvertFrom(context, culture, value);
            }

            public override object CreateInstance(ITypeDescriptorContext context,
                IDictionary dictionary)
            {
                return _baseConverter.CreateInstance(context, dictionary);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return _baseConverter.GetCreateInstanceSupported(context);
            }

            public override PropertyDescriptorCollection GetProperties(
                ITypeDescriptorContext context, object value, Attribute[] attributeVar)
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

            public override object ConvertTo(ITypeDescriptorContext context,
                CultureInfo culture, object value, Type destinationType)
            {
                // Enum-typed properties: a value already of the target type is returned unchanged.
                // A null value on a property that should not be serialized is shown as
                // NULL_ENUM_VALUE, and anything else goes to the enum's own converter.
                if ((_baseType.BaseType == typeof(Enum)))
                {
                    if ((null != value && value.GetType() == destinationType))
                    {
                        return value;
                    }
                    else if (((null == value)
                                && ((null != context)
                                && (false == context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))))
                    {
                        return "NULL_ENUM_VALUE";
                    }
                    else
                    {
                        return _baseConverter.ConvertTo(context, culture, value, destinationType);
                    }
                }
                // For bool properties, the empty string is used only when the value itself is null
                // and the property should not be serialized.
                if (((_baseType == typeof(bool))
                            && (_baseType.BaseType == typeof(System.ValueType))))
                {
                    if (((null == value)
                                && ((null != context)
                                && (false == context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))))
                    {
                        return "";
                    }
                    else
                    {
                        return _baseConverter.ConvertTo(context, culture, value, destinationType);
                    }
                }
                // For all other types, the empty string is returned whenever the property should
                // not be serialized, whatever value is passed, so a null ushort property shows
                // blank rather than 0. ShouldSerializeValue reaches ConcreteJob's private
                // ShouldSerializeX methods by the component model's naming convention.
                if (((null != context)
                            && (false == context.PropertyDescriptor.ShouldSerializeValue(context.Instance))))
                {
                    return "";
                }
                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// Read-only view of the WMI system properties (the names with two leading underscores) of
        /// the object it was built from. ExpandableObjectConverter lets a property grid expand it,
        /// and every read goes to the object again.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {
            // Private property to hold the ManagementBaseObject which represents this object
            private ManagementBaseObject _privateLateBoundObject;

            public ManagementSystemProperties(ManagementBaseObject managedObject)
            {
                _privateLateBoundObject = (managedObject);
            }

            public int Genus
            {
                get
                {
                    // __GENUS and __PROPERTY_COUNT are unboxed as int, so they must arrive as
                    // boxed Int32 values.
                    return ((int)(_privateLateBoundObject["__GENUS"]));
                }
            }

            public string Class
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__CLASS"]));
                }
            }

            public string Superclass
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__SUPERCLASS"]));
                }
            }

            public string Dynasty
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__DYNASTY"]));
                }
            }

            public string Relpath
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__RELPATH"]));
                }
            }

            public int PropertyCount
            {
                get
                {
                    return ((int)(_privateLateBoundObject["__PROPERTY_COUNT"]));
                }
            }

            public string[] Derivation
            {
                get
                {
                    return ((string[])(_privateLateBoundObject["__DERIVATION"]));
                }
            }

            public string Server
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__SERVER"]));
                }
            }

            public string Namespace
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__NAMESPACE"]));
                }
            }

            public string PATH
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__PATH"]));
                }
            }
        }

        /// <summary>
        /// The component model finds ShouldSerializeX methods by name even when they are private.
        /// Each returns true only when its WMI value is non-null, and that answer drives the
        /// ShouldSerializeValue checks in WmiValueTypeConverter.ConvertTo.
        /// </summary>
        private bool ShouldSerializeCancellable()
        {
            return (false == IsCancellableNull);
        }

        private bool ShouldSerializeCommunicationStatus()
        {
            return (false == IsCommunicationStatusNull);
        }

        private bool ShouldSerializeDeleteOnCompletion()
        {
            return (false == IsDeleteOnCompletionNull);
        }

        private bool ShouldSerializeDetailedStatus()
        {
            return (false == IsDetailedStatusNull);
        }

        /// <summary>
        /// Converts a 25-character DMTF datetime string into a DateTime. The layout is
        /// yyyymmddHHMMSS, a dot, six microsecond digits, a sign and three digits of UTC offset in
        /// minutes.
        /// </summary>
        private static DateTime ToDateTime(string dmtfDate)
        {
            // Any field the string gives as asterisks keeps the value from DateTime.MinValue: year
            // 1, month 1, day 1 and zero time.
            DateTime initializer = System.DateTime.MinValue;
            int year = initializer.Year;
            int month = initializer.Month;
            int day = initializer.Day;
            int hour = initializer.Hour;
            int minute = initializer.Minute;
            int second = initializer.Second;
            long ticks = 0;
            string dmtf = dmtfDate;
            // Null, empty and any length other than 25 all throw ArgumentOutOfRangeException
            // before any parsing.
            if ((dmtf == null))
            {
                throw new ArgumentOutOfRangeException();
            }
            if ((dmtf.Length == 0))
            {
                throw new ArgumentOutOfRangeException();
            }
            if ((dmtf.Length != 25))
            {
                throw new ArgumentOutOfRangeException();
            }
            string tempString;
            try
            {
                tempString = dmtf.Substring(0, 4);
                if (("****" != tempString))
                {
                    year = int.Parse(tempString);
                }
                tempString = dmtf.Substring(4, 2);
                if (("**" != tempString))
                {
                    month = int.Parse(tempString);
                }
                tempString = dmtf.Substring(6, 2);
                if (("**" != tempString))
                {
                    day = int.Parse(tempString);
                }
                tempString = dmtf.Substring(8, 2);
                if (("**" != tempString))
                {
                    hour = int.Parse(tempString);
                }
                tempString = dmtf.Substring(10, 2);
                if (("**" != tempString))
                {
                    minute = int.Parse(tempString);
                }
                tempString = dmtf.Substring(12, 2);
                if (("**" != tempString))
                {
                    second = int.Parse(tempString);
                }
                tempString = dmtf.Substring(15, 6);
                if (("******" != tempString))
                {
                    // Microseconds become ticks by multiplying by 10, since a tick is 100
                    // nanoseconds; 123456 microseconds gives 1234560 ticks.
                    ticks = long.Parse(tempString) * 10;
                }
                // int.Parse accepts a leading minus sign, so a two-character field such as -1
                // would parse. Negative components are therefore rejected here.
                if (year < 0
                    || (month < 0
                    || (day < 0
                    || (hour < 0
                    || (minute < 0
                    || (minute < 0
                    || (second < 0
                    || (ticks < 0))))))))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
                // Parse failures and the negative check all surface as ArgumentOutOfRangeException
                // carrying the original message.
                throw new ArgumentOutOfRangeException(null, e.Message);
            }
            // The DateTime constructor still rejects impossible values such as month 13 with its
            // own exception, and that one is not wrapped.
            var value = new DateTime(year, month, day, hour, minute, second, 0);
            value = value.AddTicks(ticks);
            // The local machine's UTC offset for that moment, in minutes, is compared below with
            // the offset written in the string.
            var tempSpan = TimeZone.CurrentTimeZone.GetUtcOffset(value);
            long UTCOffset = tempSpan.Ticks / TimeSpan.TicksPerMinute;
            // When the three offset digits are asterisks, no adjustment is made and the value
            // stays as written.
            tempString = dmtf.Substring(22, 3);
            if ((tempString != "***"))
            {
                // The sign is included so that int.Parse yields a signed minute count: +060 gives
                // 60 and -300 gives -300.
                tempString = dmtf.Substring(21, 4);
                int UTCOffsetInMin = 0;
                try
                {
                    UTCOffsetInMin = int.Parse(tempString);
                }
                catch (Exception e)
                {
                    throw new ArgumentOutOfRangeException(null, e.Message);
                }
                // Adding local offset minus string offset moves the value into local time. On a
                // machine at +120, a string at +000 gets 120 minutes added and one at +060 gets
                // 60.
                int OffsetToBeAdjusted = ((int)(UTCOffset - UTCOffsetInMin));
                value = value.AddMinutes(OffsetToBeAdjusted);
            }
            // The DateTime built above has Kind Unspecified, and the Add calls keep that Kind.
            return value;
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
                // Example: 00000001020304.000500:000 gives 1 day, 2 hours, 3 minutes and 4
                // seconds, plus 500 microseconds, which is 5000 ticks. The dot and the last four
                // characters are not read.
                return new TimeSpan(int.Parse(dmtfTimespan.Substring(0, 8)), int.Parse(dmtfTimespan.Substring(8, 2)),
                        int.Parse(dmtfTimespan.Substring(10, 2)), int.Parse(dmtfTimespan.Substring(12, 2)))
                    .Add(TimeSpan.FromTicks(long.Parse(dmtfTimespan.Substring(15, 6)) * 10));
            }
            catch (Exception e)
            {
                throw new ArgumentOutOfRangeException(null, e.Message);
            }
        }

        /// <summary>
        /// Formats a DateTime as a DMTF datetime string using the local machine's UTC offset for
        /// that date, the reverse of ToDateTime. With a four-digit year the result is 25
        /// characters.
        /// </summary>
        private static string ToDmtfDateTime(DateTime date)
        {
            string UTCString;
            var tickOffset = TimeZone.CurrentTimeZone.GetUtcOffset(date);
            var UTCOffset = tickOffset.Ticks / TimeSpan.TicksPerMinute;
            // DMTF holds only three digits of offset minutes. Offsets beyond 999 minutes are
            // avoided by converting the date to UTC and writing +000.
            if ((Math.Abs(UTCOffset) > 999))
            {
                date = date.ToUniversalTime();
                UTCString = "+000";
            }
            else
            {
                if ((tickOffset.Ticks >= 0))
                {
                    // Non-negative offsets are padded to three digits, so 60 minutes gives +060.
                    UTCString = "+" + (tickOffset.Ticks / TimeSpan.TicksPerMinute).ToString().PadLeft(3, '0');
                }
                else
                {
                    // For negative offsets the minus sign is stripped from the number, the digits
                    // are padded, and the sign is put back: -330 stays -330 and -60 becomes -060.
                    UTCString = System.Convert.ToString(UTCOffset);
                    UTCString = "-" + UTCString.Substring(1, UTCString.Length - 1).PadLeft(3, '0');
                }
            }
            // Each date and time field is zero-padded to a fixed width, so every position lines up
            // with what ToDateTime reads.
            string dmtfDateTime = date.Year.ToString().PadLeft(4, '0')
                        + date.Month.ToString().PadLeft(2, '0')
                        + date.Day.ToString().PadLeft(2, '0')
                        + date.Hour.ToString().PadLeft(2, '0')
                        + date.Minute.ToString().PadLeft(2, '0')
                        + date.Second.ToString().PadLeft(2, '0')
                        + ".";
            var wholeSeconds = new System.DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
            // Ticks past the whole second are multiplied by 1000 and divided by the 10000 ticks in
            // a millisecond, giving whole microseconds; 1234567 ticks gives 123456.
            long microseconds = (date.Ticks - wholeSeconds.Ticks) * 1000 / TimeSpan.TicksPerMillisecond;
            string strMicrosec;
            strMicrosec = microseconds.ToString();
            if ((strMicrosec.Length > 6))
            {
                strMicrosec = strMicrosec.Substring(0, 6);
            }
            // The microseconds are left-padded to six digits (500 becomes 000500) before the
            // offset suffix is appended.
            dmtfDateTime = dmtfDateTime + strMicrosec.PadLeft(6, '0') + UTCString;
            return dmtfDateTime;
        }

        /// <summary>
        /// These ShouldSerializeX methods follow the same rule as the ones above: true only when
        /// the matching WMI value is non-null.
        /// </summary>
        private bool ShouldSerializeElapsedTime()
        {
            if ((false == IsElapsedTimeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeErrorCode()
        {
            if ((false == IsErrorCodeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeHealthState()
        {
            if ((false == IsHealthStateNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeInstallDate()
        {
            if ((false == IsInstallDateNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeJobRunTimes()
        {
            if ((false == IsJobRunTimesNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeJobState()
        {
            if ((false == IsJobStateNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeJobType()
        {
            if ((false == IsJobTypeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeLocalOrUtcTime()
        {
            if ((false == IsLocalOrUtcTimeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeOperatingStatus()
        {
            if ((false == IsOperatingStatusNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializePercentComplete()
        {
            if ((false == IsPercentCompleteNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializePrimaryStatus()
        {
            if ((false == IsPrimaryStatusNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializePriority()
        {
            if ((false == IsPriorityNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeRecoveryAction()
        {
            if ((false == IsRecoveryActionNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeRunDay()
        {
            if ((false == IsRunDayNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeRunDayOfWeek()
        {
            if ((false == IsRunDayOfWeekNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeRunMonth()
        {
            if ((false == IsRunMonthNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeRunStartInterval()
        {
            if ((false == IsRunStartIntervalNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeScheduledStartTime()
        {
            if ((false == IsScheduledStartTimeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeStartTime()
        {
            if ((false == IsStartTimeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeTimeBeforeRemoval()
        {
            if ((false == IsTimeBeforeRemovalNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeTimeOfLastStateChange()
        {
            if ((false == IsTimeOfLastStateChangeNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeTimeSubmitted()
        {
            if ((false == IsTimeSubmittedNull))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeUntilTime()
        {
            if ((false == IsUntilTimeNull))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A path is checked cheaply first: a case-insensitive, culture-invariant match of its
        /// class name with ManagementClassName needs no WMI call. Otherwise a ManagementObject is
        /// built for the path, and the overload below reads its properties, which makes WMI fetch
        /// that instance.
        /// </summary>
        private bool CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions optionsParam)
        {
            if (((null != path)
                        && (0 == string.Compare(path.ClassName, ManagementClassName, true, CultureInfo.InvariantCulture))))
            {
                return true;
            }
            else
            {
                return CheckIfProperClass(new ManagementObject(mgmtScope, path, optionsParam));
            }
        }

        // Private method to compare the proper type 
        private bool CheckIfProperClass(ManagementBaseObject theObj)
        {
            // The object matches when its own __CLASS equals ManagementClassName, ignoring case.
            if (((null != theObj)
                        && (0 == string.Compare(((string)(theObj["__CLASS"])), ManagementClassName, true, CultureInfo.InvariantCulture))))
            {
                return true;
            }
            // Otherwise each ancestor listed in __DERIVATION is compared, so subclass instances
            // pass too; an object whose __CLASS differs but whose __DERIVATION contains
            // Msvm_ConcreteJob is accepted.
            var parentClasses = ((Array)(theObj["__DERIVATION"]));
            if ((null != parentClasses))
            {
                for (int count = 0; (count < parentClasses.Length); count = (count + 1))
                {
                    if ((0 == string.Compare(((string)(parentClasses.GetValue(count))), ManagementClassName, true, CultureInfo.InvariantCulture)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // Commits the changes that have been made to the object in the WMI namespace.
        public void CommitObject()
        {
            // Put writes the wrapped instance's current property values to WMI. Since this class's
            // own setters all throw or are absent, changes come through LateBoundObject's indexer.
            // On an embedded wrapper nothing is written or reported.
            if ((false == _isEmbedded))
            {
                _privateLateBoundObject.Put();
            }
        }

        // Commits the changes that have been made to the object in the WMI namespace.
        public void CommitObject(PutOptions putOptions)
        {
            if ((false == _isEmbedded))
            {
                // PutOptions go to Put unchanged, for example to choose update-only or create-only
                // behaviour.
                _privateLateBoundObject.Put(putOptions);
            }
        }


        // Private method to do the object initializations
        private void Initialize()
        {
            // Every constructor runs this first, either directly or through InitializeObject, so
            // each wrapper starts out bound with AutoCommit true.
            AutoCommit = true;
            _isEmbedded = false;
        }

        private static string ConstructPath(string keyInstanceId)
        {
            // Example: keyInstanceId abc gives
            // ROOT\virtualization\v2:Msvm_ConcreteJob.InstanceID="abc", with the id inserted
            // between double quotes as given.
            string path = "ROOT\\virtualization\\v2:Msvm_ConcreteJob";
            path = path + ".InstanceID=" + "\"" + keyInstanceId + "\"";
            return path;
        }

        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            Initialize();
            // Only a non-null path is checked; a null path yields an unbound ManagementObject with
            // no class check.
            if ((null != path))
            {
                if ((false == CheckIfProperClass(mgmtScope, path, getOptions)))
                {
                    throw new ArgumentException("Class name does not match.");
                }
            }
            // This ManagementObject is created after the check and is separate from any object the
            // check itself built for a mismatched class name.
            _privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
            LateBoundObject = _privateLateBoundObject;
        }

        /// <summary>
        /// Exposes a WMI result collection as an ICollection of ConcreteJob wrappers. It keeps a
        /// reference to that collection, and each element is wrapped only when read through the
        /// enumerator or CopyTo.
        /// </summary>
        public class ConcreteJobCollection : ICollection
        {
            private ManagementObjectCollection _privColObj;

            public ConcreteJobCollection(ManagementObjectCollection objCollection)
            {
                _privColObj = objCollection;
            }

            public virtual int Count
            {
                get
                {
                    // Count and IsSynchronized come from the underlying collection, while SyncRoot
                    // is this wrapper itself.
                    return _privColObj.Count;
                }
            }

            public virtual bool IsSynchronized
            {
                get
                {
                    return _privColObj.IsSynchronized;
                }
            }

            public virtual object SyncRoot
            {
                get
                {
                    return this;
                }
            }

            public virtual void CopyTo(Array array, int index)
            {
                // Elements are first copied as ManagementObject, then each copied slot is overwritten
                // with a wrapper. The array must therefore accept both types, e.g. object[]; a
                // ConcreteJob[] cannot take the first copy.
                _privColObj.CopyTo(array, index);
                int nCtr;
                // The loop rewraps exactly the slots just copied; with index 2 and three elements,
                // slots 2, 3 and 4 are replaced.
                for (nCtr = index; (nCtr < index + _privColObj.Count); nCtr = (nCtr + 1))
                {
                    array.SetValue(new ConcreteJob(((ManagementObject)(array.GetValue(nCtr)))), nCtr);
                }
            }

            public virtual IEnumerator GetEnumerator()
            {
                return new ConcreteJobEnumerator(_privColObj.GetEnumerator());
            }

            /// <summary>
            /// Each read of Current builds a new ConcreteJob, so two reads at one position give two
            /// wrappers over the same ManagementObject. Every read repeats the class check, which
            /// throws ArgumentException for an element of another class.
            /// </summary>
            public class ConcreteJobEnumerator : IEnumerator
            {
                private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum;

                public ConcreteJobEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    _privObjEnum = objEnum;
                }

                public virtual object Current
                {
                    get
                    {
                        return new ConcreteJob(((ManagementObject)(_privObjEnum.Current)));
                    }
                }

                public virtual bool MoveNext()
                {
                    // MoveNext and Reset forward unchanged, and the position lives only in the
                    // wrapped enumerator.
                    return _privObjEnum.MoveNext();
                }

                public virtual void Reset()
                {
                    _privObjEnum.Reset();
                }
            }
        }

        /// <summary>
        /// Frees resources associated with WMI connection.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second call returns at once. Only the bound ManagementObject is disposed; an
            // embedded wrapper's ManagementBaseObject is not disposed here.
            if (this._disposedValue) return;
            _privateLateBoundObject?.Dispose();
            this._disposedValue = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool _disposedValue;
    }
}
