namespace TorviTor.wmi
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Management;
    using System.Reflection;

    // Functions ShouldSerialize<PropertyName> are functions used by VS property browser to check if a particular property has to be serialized. These functions are added for all ValueType properties (properties of type Int32, BOOL etc.. which cannot be set to null). These functions use Is<PropertyName>Null function. These functions are also used in the TypeConverter implementation for the properties to check for NULL value of properties so that the property could be serialized.

    // Functions Is<PropertyName>Null() are used to check if a property is NULL.

    // Datetime conversion functions ToDateTime and ToDmtfDateTime' are added to the class to convert DMTF datetime to System.DateTime and vice-versa.

    // An Early bound class generated for WMI class.Msvm_VirtualSystemManagementService
    public class VirtualSystemManagementService : System.IDisposable
    {
        
        // Private property to hold the WMI namespace in which the class resides.
        private static string _createdWmiNamespace = "ROOT\\virtualization\\v2";
        
        // Private property to hold the name of WMI class which created this class.
        private const string CreatedClassName = "Msvm_VirtualSystemManagementService";
        
        // Private property to hold the embedded property representing the WMI object.
        private System.Management.ManagementBaseObject _embeddedObj;
        
        // Flag indicating if the instance is an embedded object.
        private bool _isEmbedded;
        
        // Private property to hold the 'ManagementObject' object which is the base of this class.
        private System.Management.ManagementObject _privateLateBoundObject;
        
        // Indicates if the object has been disposed.
        private bool _disposedValue;
        
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {
            /// <summary>
            /// Reads the WMI system properties straight from the object it was given, so it always
            /// reflects that object's current state.
            /// </summary>
            private System.Management.ManagementBaseObject _privateLateBoundObject;

            public ManagementSystemProperties(System.Management.ManagementBaseObject managedObject)
            {
                _privateLateBoundObject = managedObject;
            }
            
            public string Class
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__CLASS"]));
                }
            }
            
            public string[] Derivation
            {
                get
                {
                    return ((string[])(_privateLateBoundObject["__DERIVATION"]));
                }
            }
            
            public string Dynasty
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__DYNASTY"]));
                }
            }
            
            public int Genus
            {
                get
                {
                    return ((int)(_privateLateBoundObject["__GENUS"]));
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
            
            public int PropertyCount
            {
                get
                {
                    return ((int)(_privateLateBoundObject["__PROPERTY_COUNT"]));
                }
            }
            
            public string Relpath
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__RELPATH"]));
                }
            }
            
            public string Server
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__SERVER"]));
                }
            }
            
            public string Superclass
            {
                get
                {
                    return ((string)(_privateLateBoundObject["__SUPERCLASS"]));
                }
            }
        }

        public VirtualSystemManagementService()
        {
            // Binds to no particular instance. Scope and Path can be set later through the
            // properties of those names.
            this.InitializeObject(null, null, null);
        }

        public VirtualSystemManagementService(string keyCreationClassName, string keyName, string keySystemCreationClassName, string keySystemName)
        {
            // The path is built from the four key values by ConstructPath, which names the
            // virtualization v2 namespace. Only the scope is left at its default.
            this.InitializeObject(null, new System.Management.ManagementPath(VirtualSystemManagementService.ConstructPath(keyCreationClassName, keyName, keySystemCreationClassName, keySystemName)), null);
        }

        public VirtualSystemManagementService(System.Management.ManagementScope mgmtScope, string keyCreationClassName, string keyName, string keySystemCreationClassName, string keySystemName)
        {
            this.InitializeObject(mgmtScope, new System.Management.ManagementPath(VirtualSystemManagementService.ConstructPath(keyCreationClassName, keyName, keySystemCreationClassName, keySystemName)), null);
        }

        public VirtualSystemManagementService(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            this.InitializeObject(null, path, getOptions);
        }

        public VirtualSystemManagementService(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
        {
            this.InitializeObject(mgmtScope, path, null);
        }

        public VirtualSystemManagementService(System.Management.ManagementPath path)
        {
            this.InitializeObject(null, path, null);
        }

        public VirtualSystemManagementService(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            this.InitializeObject(mgmtScope, path, getOptions);
        }

        /// <summary>
        /// Keeps a reference to the given ManagementObject, not a copy, so changes made through
        /// either reference are seen by both. It throws ArgumentException when neither the object's
        /// class nor any ancestor matches.
        /// </summary>
        public VirtualSystemManagementService(System.Management.ManagementObject theObject)
        {
            this.Initialize();
            if ((CheckIfProperClass(theObject) == true))
            {
                this._privateLateBoundObject = theObject;
                this.SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
                this.LateBoundObject = _privateLateBoundObject;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        public VirtualSystemManagementService(System.Management.ManagementBaseObject theObject)
        {
            // A plain ManagementBaseObject, such as a value embedded in method output, has no path
            // of its own, so it is marked embedded. Path and Scope then read null and their
            // setters do nothing. Every service method returns 0 without invoking anything, and
            // CommitObject writes nothing.
            this.Initialize();
            if ((CheckIfProperClass(theObject) == true))
            {
                this._embeddedObj = theObject;
                this.SystemProperties = new ManagementSystemProperties(theObject);
                this.LateBoundObject = _embeddedObj;
                this._isEmbedded = true;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }
        
        // Static scope property to hold the namespace path. This overrides the "CreatedWmiNamespace" static value.
        public static System.Management.ManagementScope StaticScope { get; set; }
        
        // Property to indicate if the managment object will be committed automatically.
        public bool AutoCommit { get; set; }
        
        #region Property AvailableRequestedStates
        public ushort[] AvailableRequestedStates
        {
            get
            {
                return ((ushort[])(LateBoundObject["AvailableRequestedStates"]));
            }
        }
        #endregion

        #region Property Caption
        public string Caption
        {
            get
            {
                return ((string)(LateBoundObject["Caption"]));
            }
        }
        #endregion

        #region Property CommunicationStatus
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort CommunicationStatus
        {
            get
            {
                // A missing value reads as 0, the same as a stored 0. IsCommunicationStatusNull
                // tells the two apart.
                if ((LateBoundObject["CommunicationStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["CommunicationStatus"]));
            }
        }
        #endregion

        #region Property CreationClassName
        public string CreationClassName
        {
            get
            {
                return ((string)(LateBoundObject["CreationClassName"]));
            }
        }
        #endregion

        #region Property Description
        public string Description
        {
            get
            {
                return ((string)(LateBoundObject["Description"]));
            }
        }
        #endregion

        #region Property DetailedStatus
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort DetailedStatus
        {
            get
            {
                // A missing value reads as 0; IsDetailedStatusNull tells it from a stored 0.
                if ((LateBoundObject["DetailedStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["DetailedStatus"]));
            }
        }
        #endregion

        #region Property ElementName
        public string ElementName
        {
            get
            {
                return ((string)(LateBoundObject["ElementName"]));
            }
        }
        #endregion

        #region Property EnabledDefault
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort EnabledDefault
        {
            get
            {
                // A missing value reads as 0; IsEnabledDefaultNull tells it from a stored 0.
                if ((LateBoundObject["EnabledDefault"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["EnabledDefault"]));
            }
        }
        #endregion

        #region Property EnabledState
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort EnabledState
        {
            get
            {
                // A missing value reads as 0; IsEnabledStateNull tells it from a stored 0.
                if ((LateBoundObject["EnabledState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["EnabledState"]));
            }
        }
        #endregion

        #region Property HealthState
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort HealthState
        {
            get
            {
                // A missing value reads as 0; IsHealthStateNull tells it from a stored 0.
                if ((LateBoundObject["HealthState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["HealthState"]));
            }
        }
        #endregion

        #region Property InstallDate
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public System.DateTime InstallDate
        {
            get
            {
                // A missing date reads as DateTime.MinValue. A present one must be a valid
                // 25-character DMTF string, or ToDateTime throws ArgumentOutOfRangeException.
                if ((LateBoundObject["InstallDate"] != null))
                {
                    return ToDateTime(((string)(LateBoundObject["InstallDate"])));
                }
                else
                {
                    return System.DateTime.MinValue;
                }
            }
        }
        #endregion

        #region Property InstanceID
        public string InstanceId
        {
            get
            {
                return ((string)(LateBoundObject["InstanceID"]));
            }
        }
        #endregion

        #region Property IsCommunicationStatusNull
        public bool IsCommunicationStatusNull
        {
            get
            {
                return LateBoundObject["CommunicationStatus"] == null;
            }
        }
        #endregion

        #region Property IsDetailedStatusNull
        public bool IsDetailedStatusNull
        {
            get
            {
                return LateBoundObject["DetailedStatus"] == null;
            }
        }
        #endregion

        #region Property IsEnabledDefaultNull
        public bool IsEnabledDefaultNull
        {
            get
            {
                return LateBoundObject["EnabledDefault"] == null;
            }
        }
        #endregion

        #region Property IsEnabledStateNull
        public bool IsEnabledStateNull
        {
            get
            {
                return LateBoundObject["EnabledState"] == null;
            }
        }
        #endregion

        #region Property IsHealthStateNull
        public bool IsHealthStateNull
        {
            get
            {
                return LateBoundObject["HealthState"] == null;
            }
        }
        #endregion

        #region Property IsInstallDateNull
        public bool IsInstallDateNull
        {
            get
            {
                return LateBoundObject["InstallDate"] == null;
            }
        }
        #endregion

        #region Property IsOperatingStatusNull
        public bool IsOperatingStatusNull
        {
            get
            {
                return LateBoundObject["OperatingStatus"] == null;
            }
        }
        #endregion

        #region Property IsPrimaryStatusNull
        public bool IsPrimaryStatusNull
        {
            get
            {
                return LateBoundObject["PrimaryStatus"] == null;
            }
        }
        #endregion

        #region Property IsRequestedStateNull
        public bool IsRequestedStateNull
        {
            get
            {
                return LateBoundObject["RequestedState"] == null;
            }
        }
        #endregion

        #region Property IsStartedNull
        public bool IsStartedNull
        {
            get
            {
                return LateBoundObject["Started"] == null;
            }
        }
        #endregion

        #region Property IsTimeOfLastStateChangeNull
        public bool IsTimeOfLastStateChangeNull
        {
            get
            {
                return LateBoundObject["TimeOfLastStateChange"] == null;
            }
        }
        #endregion

        #region Property IsTransitioningToStateNull
        public bool IsTransitioningToStateNull
        {
            get
            {
                return LateBoundObject["TransitioningToState"] == null;
            }
        }
        #endregion

        #region Property LateBoundObject
        public System.Management.ManagementBaseObject LateBoundObject { get; private set; }
        #endregion

        #region Property ManagementClassName
        public string ManagementClassName
        {
            get
            {
                // Prefers the bound object's __CLASS, so class checks use the instance's real
                // class, which may be derived. It falls back to the constant when nothing is
                // bound, when the object has no class path, or when __CLASS is null or empty.
                string strRet = CreatedClassName;
                if ((LateBoundObject != null))
                {
                    if ((LateBoundObject.ClassPath != null))
                    {
                        strRet = ((string)(LateBoundObject["__CLASS"]));
                        if (((strRet == null) 
                                    || (strRet == string.Empty)))
                        {
                            strRet = CreatedClassName;
                        }
                    }
                }
                return strRet;
            }
        }
        #endregion

        #region Property Name
        public string Name
        {
            get
            {
                return ((string)(LateBoundObject["Name"]));
            }
        }
        #endregion

        #region Property OperatingStatus
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort OperatingStatus
        {
            get
            {
                // A missing value reads as 0; IsOperatingStatusNull tells it from a stored 0.
                if ((LateBoundObject["OperatingStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["OperatingStatus"]));
            }
        }
        #endregion

        #region Property OperationalStatus
        public ushort[] OperationalStatus
        {
            get
            {
                return ((ushort[])(LateBoundObject["OperationalStatus"]));
            }
        }
        #endregion

        #region Property OriginatingNamespace
        public string OriginatingNamespace
        {
            get
            {
                // Always this fixed namespace, whatever scope the object was actually bound
                // through.
                return "ROOT\\virtualization\\v2";
            }
        }
        #endregion

        #region Property OtherEnabledState
        public string OtherEnabledState
        {
            get
            {
                return ((string)(LateBoundObject["OtherEnabledState"]));
            }
        }
        #endregion

        #region Property Path
        public System.Management.ManagementPath Path
        {
            get
            {
                // An embedded object has no path of its own, so null is returned for it.
                if ((_isEmbedded == false))
                {
                    return _privateLateBoundObject.Path;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // The new path is checked against the class before it is assigned, and the setter
                // does nothing at all on an embedded object.
                if ((_isEmbedded == false))
                {
                    if ((CheckIfProperClass(null, value, null) != true))
                    {
                        throw new System.ArgumentException("Class name does not match.");
                    }
                    _privateLateBoundObject.Path = value;
                }
            }
        }
        #endregion

        #region Property PrimaryOwnerContact
        public string PrimaryOwnerContact
        {
            get
            {
                return ((string)(LateBoundObject["PrimaryOwnerContact"]));
            }
        }
        #endregion

        #region Property PrimaryOwnerName
        public string PrimaryOwnerName
        {
            get
            {
                return ((string)(LateBoundObject["PrimaryOwnerName"]));
            }
        }
        #endregion

        #region Property PrimaryStatus
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort PrimaryStatus
        {
            get
            {
                // A missing value reads as 0; IsPrimaryStatusNull tells it from a stored 0.
                if ((LateBoundObject["PrimaryStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["PrimaryStatus"]));
            }
        }
        #endregion

        #region Property RequestedState
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort RequestedState
        {
            get
            {
                // A missing value reads as 0; IsRequestedStateNull tells it from a stored 0.
                if ((LateBoundObject["RequestedState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["RequestedState"]));
            }
        }
        #endregion

        #region Property Scope
        public System.Management.ManagementScope Scope
        {
            get
            {
                // Embedded objects report no scope, and assigning one to them is ignored.
                if ((_isEmbedded == false))
                {
                    return _privateLateBoundObject.Scope;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if ((_isEmbedded == false))
                {
                    _privateLateBoundObject.Scope = value;
                }
            }
        }
        #endregion

        #region Property Started
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public bool Started
        {
            get
            {
                // A missing value reads as false, because Convert.ToBoolean(0) is false.
                // IsStartedNull tells this apart from a stored false.
                if ((LateBoundObject["Started"] == null))
                {
                    return System.Convert.ToBoolean(0);
                }
                return ((bool)(LateBoundObject["Started"]));
            }
        }
        #endregion

        #region Property StartMode
        public string StartMode
        {
            get
            {
                return ((string)(LateBoundObject["StartMode"]));
            }
        }
        #endregion

        #region Property Status
        public string Status
        {
            get
            {
                return ((string)(LateBoundObject["Status"]));
            }
        }
        #endregion

        #region Property StatusDescriptions
        public string[] StatusDescriptions
        {
            get
            {
                return ((string[])(LateBoundObject["StatusDescriptions"]));
            }
        }
        #endregion

        #region Property SystemCreationClassName

        public string SystemCreationClassName
        {
            get
            {
                return ((string)(LateBoundObject["SystemCreationClassName"]));
            }
        }
        #endregion

        #region Property SystemName
        public string SystemName
        {
            get
            {
                return ((string)(LateBoundObject["SystemName"]));
            }
        }
        #endregion
        
        public ManagementSystemProperties SystemProperties { get; private set; }


		
        #region Property TimeOfLastStateChange
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public System.DateTime TimeOfLastStateChange
        {
            get
            {
                // A missing date reads as DateTime.MinValue. A present value goes through
                // ToDateTime and is shifted to the local time zone.
                if ((LateBoundObject["TimeOfLastStateChange"] != null))
                {
                    return ToDateTime(((string)(LateBoundObject["TimeOfLastStateChange"])));
                }
                else
                {
                    return System.DateTime.MinValue;
                }
            }
        }
        #endregion

        #region Property TransitioningToState
        [TypeConverterAttribute(typeof(WmiValueTypeConverter))]
        public ushort TransitioningToState
        {
            get
            {
                // A missing value reads as 0; IsTransitioningToStateNull tells it from a stored 0.
                if ((LateBoundObject["TransitioningToState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(LateBoundObject["TransitioningToState"]));
            }
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the WMI class.
        /// </summary>
        public static VirtualSystemManagementService CreateInstance()
        {
            // StaticScope, when set, wins over the default namespace. The instance is created only
            // in memory and exists in WMI after CommitObject calls Put.
            System.Management.ManagementScope mgmtScope = null;
            if ((StaticScope == null))
            {
                mgmtScope = new System.Management.ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            else
            {
                mgmtScope = StaticScope;
            }
            System.Management.ManagementPath mgmtPath = new System.Management.ManagementPath(CreatedClassName);
            System.Management.ManagementClass tmpMgmtClass = new System.Management.ManagementClass(mgmtScope, mgmtPath, null);
            return new VirtualSystemManagementService(tmpMgmtClass.CreateInstance());
        }

        // Different overloads of GetInstances() help in enumerating instances of the WMI class.
        public static VirtualSystemManagementServiceCollection GetInstances()
        {
            return GetInstances(null, null, null);
        }

        public static VirtualSystemManagementServiceCollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }

        public static VirtualSystemManagementServiceCollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }

        public static VirtualSystemManagementServiceCollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }

        /// <summary>
        /// Without a scope, StaticScope is used when set, otherwise the virtualization v2 namespace
        /// on the local machine. WMI namespace names ignore case, so this lowercase literal and the
        /// uppercase constant name the same namespace.
        /// </summary>
        public static VirtualSystemManagementServiceCollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
        {
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            System.Management.ManagementPath pathObj = new System.Management.ManagementPath();
            pathObj.ClassName = CreatedClassName;
            pathObj.NamespacePath = "root\\virtualization\\v2";
            System.Management.ManagementClass clsObject = new System.Management.ManagementClass(mgmtScope, pathObj, null);
            // Only a null enumOptions gets EnsureLocatable; options supplied by the caller are
            // used exactly as given. EnsureLocatable makes WMI return path information with each
            // instance, and method calls on the wrapped objects depend on it.
            if ((enumOptions == null))
            {
                enumOptions = new System.Management.EnumerationOptions();
                enumOptions.EnsureLocatable = true;
            }
            return new VirtualSystemManagementServiceCollection(clsObject.GetInstances(enumOptions));
        }

        public static VirtualSystemManagementServiceCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        {
            return GetInstances(mgmtScope, condition, null);
        }

        public static VirtualSystemManagementServiceCollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
        {
            return GetInstances(mgmtScope, null, selectedProperties);
        }

        public static VirtualSystemManagementServiceCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            // condition is the body of a WQL WHERE clause without the keyword, and null selects
            // every instance. When selectedProperties limits the columns, getters for other
            // properties return null or their substituted 0.
            System.Management.ManagementObjectSearcher objectSearcher = new System.Management.ManagementObjectSearcher(mgmtScope, new SelectQuery(CreatedClassName, condition, selectedProperties));
            System.Management.EnumerationOptions enumOptions = new System.Management.EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            return new VirtualSystemManagementServiceCollection(objectSearcher.Get());
        }

        /// <summary>
        /// Runs the same query as GetInstances but returns the raw ManagementObjects without
        /// wrapping or any class check.
        /// </summary>
        public static System.Management.ManagementObjectCollection GetUnboundInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            System.Management.ManagementObjectSearcher objectSearcher = new System.Management.ManagementObjectSearcher(mgmtScope, new SelectQuery(CreatedClassName, condition, selectedProperties));
            System.Management.EnumerationOptions enumOptions = new System.Management.EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            return objectSearcher.Get();
        }

        /// <summary>
        /// <para>Requests that an addition be made to the collection of one or more existing feature settings.</para>
        /// <para>Addition requests only supported when Msvm_VirtualSystemChangeFeatureSettingDataCapabilities.SupportedOperationTypes includes an element with a value of "Add" (2).</para>
        /// <param name="affectedConfiguration">Reference to the object representing the cluster resource group (RASD related to a Virtual System Setting Data instance associated with a Virtual System object) to which the features will be applied.</param>
        /// <param name="featureSettings">Array of SettingData objects not already in the AffectedConfiguration</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// <param name="resultingFeatureSettings">References to the new RASD instances which represent FeatureSettings, in the same order.</param>
        /// </summary>
        public uint AddFeatureSettings(System.Management.ManagementPath affectedConfiguration, string[] featureSettings, out System.Management.ManagementPath job, out System.Management.ManagementPath[] resultingFeatureSettings)
        {
            // Service methods need a bound, non-embedded instance. On an embedded object nothing
            // is invoked, every output is null and 0 is returned, the same value a success gives.
            // The same branch closes every method below.
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("AddFeatureSettings");
                // A null reference is sent as null. Otherwise the Path text is sent, since WMI
                // takes object references as strings.
                inParams["AffectedConfiguration"] = ((affectedConfiguration == null) 
                            ? null : affectedConfiguration.Path);
                inParams["FeatureSettings"] = featureSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("AddFeatureSettings", inParams, null);
                // job stays null when the output has no Job reference or an empty one, so test it
                // for null before waiting on it.
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                resultingFeatureSettings = null;
                if (((outParams == null) 
                            || (outParams.Properties["ResultingFeatureSettings"]?.Value == null)))
                {
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
                else
                {
                    // The service returns references as strings. Each one is turned into a
                    // ManagementPath in the order the service gave them. resultingFeatureSettings
                    // stays null when the output has no such property.
                    int arrLen = ((System.Array)(outParams.Properties["ResultingFeatureSettings"].Value)).Length;
                    resultingFeatureSettings = new System.Management.ManagementPath[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        resultingFeatureSettings[arrIndex] = new System.Management.ManagementPath(((System.Array)(outParams.Properties["ResultingFeatureSettings"].Value)).GetValue(arrIndex).ToString());
                    }
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
            }
            else
            {
                job = null;
                resultingFeatureSettings = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that an FC CHAP be added to the unit management FC hardware devices.  This will overwrite an existing CHAP, if present.  Library supported for clustered systems.</para>
        /// <param name="secretEncoding">Set to 1 to indicate SharedSecret is base64 encoded, otherwise 0.</param>
        /// <param name="sharedSecret">Shared secret byte array.</param>
        /// </summary>
        public uint AddFibreChannelChap(string[] fcPortSettings, byte secretEncoding, byte[] sharedSecret)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("AddFibreChannelChap");
                inParams["FcPortSettings"] = fcPortSettings;
                inParams["SecretEncoding"] = secretEncoding;
                inParams["SharedSecret"] = sharedSecret;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("AddFibreChannelChap", inParams, null);
                // Convert.ToUInt32 turns a null value into 0, so a call that yields no output
                // object also reports 0.
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Adds entries to the registry of a guest. Each guest has a registry key to store Key-Value Pair (KVP) items.</para>
        /// <para> These items are stored using name-Value pairs. The name and Value can have up to 512 bytes and 2048 bytes respectively.</para>
        /// <para>All entries are grouped within two subkeys, namely "HKLM\SOFTWARE\Microsoft\Virtual Machine\Auto" and</para>
        /// <para>"HKLM\SOFTWARE\Microsoft\Virtual Machine\External". The first subkey maintains entries added by the</para>
        /// <para>Virtualization Service and the second subkey maintains entries added by external management tools.</para>
        /// <param name="dataItems">Array of n strings, where n is always even. The strings are in "hexstring","datastring" pairs. "hexstring" represents the hex representation of the key name, which can be up to 512 bytes in length. "datastring" is the string representation of a value, and can be up to 2048 bytes.</param>
        /// </summary>
        public uint AddKvpItems(string[] dataItems, System.Management.ManagementPath targetSystem, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("AddKvpItems");
                // dataItems goes out unchanged. The even count and the byte limits described above
                // are not checked here, so the service is what rejects a malformed list.
                inParams["DataItems"] = dataItems;
                inParams["TargetSystem"] = ((targetSystem == null) 
                            ? null : targetSystem.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("AddKvpItems", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that a resource allocation be made to a cluster resource group/VirtualSystem.</para>
        /// <param name="resultingResourceSettings">References to the new RASD instances which represent ResourceSettings, in the same order.</param>
        /// <param name="resourceSettings">Array of SettingData objects not already in the AffectedSystem.  Note that AffectedSystem may be null, making ResourceSettings apply to the local system (for cluster resource group cases).</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// <param name="affectedConfiguration">Reference to the object representing the cluster resource group (RASD related to a Virtual System Setting Data instance associated with a Virtual System object) to which the resources will be added.</param>
        /// </summary>
        public uint AddResourceSettings(System.Management.ManagementPath affectedConfiguration, string[] resourceSettings, out System.Management.ManagementPath job, out System.Management.ManagementPath[] resultingResourceSettings)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("AddResourceSettings");
                inParams["AffectedConfiguration"] = ((affectedConfiguration == null) 
                            ? null : affectedConfiguration.Path);
                inParams["ResourceSettings"] = resourceSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("AddResourceSettings", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                resultingResourceSettings = null;
                if (((outParams == null) 
                            || (outParams.Properties["ResultingResourceSettings"]?.Value == null)))
                {
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
                else
                {
                    // Each returned reference string becomes a ManagementPath, keeping the
                    // service's order. The out array stays null when the property is absent.
                    int arrLen = ((System.Array)(outParams.Properties["ResultingResourceSettings"].Value)).Length;
                    resultingResourceSettings = new System.Management.ManagementPath[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        resultingResourceSettings[arrIndex] = new System.Management.ManagementPath(((System.Array)(outParams.Properties["ResultingResourceSettings"].Value)).GetValue(arrIndex).ToString());
                    }
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
            }
            else
            {
                job = null;
                resultingResourceSettings = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Commits the object
        /// </summary>
        public void CommitObject()
        {
            if ((this._isEmbedded == false))
            {
                // Put writes changed properties back to WMI. On an embedded object nothing is
                // written.
                this._privateLateBoundObject.Put();
            }
        }

        /// <summary>
        /// Commits the object with options
        /// </summary>
        public void CommitObject(PutOptions putOptions)
        {
            if ((this._isEmbedded == false))
            {
                // Same as CommitObject, with the caller's PutOptions passed through to Put.
                this._privateLateBoundObject.Put(putOptions);
            }
        }

        /// <summary>
        /// <para>Requests that the specified virtual system be defined as specified throughout the provided collection of resource allocations.</para>
        /// <para>Msvm_VirtualSystemManagementService SHALL represent a Virtual Systems on the local system.</para>
        /// <para>If successful, it MUST return zero ("0"). HyperV will return ReasonCode 32773, if the system was defined successfully but the startup RAM was greater than the maximum RAM for the system.</para>
        /// <param name="resultingSystem">Reference to the resulting Msvm_ComputerSystem instance.</param>
        /// <param name="resourceSettings">Optional array of Msvm_ResourceAllocationSettingData objects not already in the ComputerSystem.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// <param name="systemSettings">New computer system settings.</param>
        /// <param name="referenceConfiguration">Reference to the source Msvm_VirtualSystemSettingData. The referenced setting data MUST be associated with Msvm_VirtualSystemGlobalSettingData.</param>
        /// </summary>
        public uint DefineSystem(System.Management.ManagementPath referenceConfiguration, string[] resourceSettings, string systemSettings, out System.Management.ManagementPath job, out System.Management.ManagementPath resultingSystem)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("DefineSystem");
                // referenceConfiguration may be null. In that case no source setting data is named
                // and null is sent.
                inParams["ReferenceConfiguration"] = ((referenceConfiguration == null) 
                            ? null : referenceConfiguration.Path);
                inParams["ResourceSettings"] = resourceSettings;
                inParams["SystemSettings"] = systemSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("DefineSystem", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                resultingSystem = null;
                // resultingSystem stays null when the output has no reference or an empty one, the
                // same rule job follows above.
                if ((((outParams != null) 
                            && (outParams.Properties["ResultingSystem"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["ResultingSystem"].Value) != "")))
                {
                    resultingSystem = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["ResultingSystem"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                resultingSystem = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Deletes the object from the database
        /// </summary>
        public void Delete()
        {
            // Deletes the instance from WMI itself, not only this wrapper.
            this._privateLateBoundObject.Delete();
        }

        /// <summary>
        /// <para>Requests that AffectedSystem be destroyed (deleted).  This is only allowed for systems in a non-enabled initial state (reference DefineSystem and Msvm_ComputerSystem.RequestedState).  </para>
        /// <para>Upon successful invocation, AffectedSystem must no longer be present if the instance of the service was persistent (specifically, once the job reached Completed, Completed With Warnings, or Completed With Errors state).  </para>
        /// <param name="affectedSystem">Reference to object representing the system to be destroyed.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint DestroySystem(System.Management.ManagementPath affectedSystem, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("DestroySystem");
                inParams["AffectedSystem"] = ((affectedSystem == null) 
                            ? null : affectedSystem.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("DestroySystem", inParams, null);
                // In this branch job is always constructed, even from a null string. A missing Job
                // reference therefore gives a ManagementPath with an empty Path, not a null
                // reference, so callers must test the Path text.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that the source definition for an existing Planned or Realized System to be exported to the specified directory path.</para>
        /// <para>Upon successful invocation, all source files not on nor CSV Shared Storage will be copied into the specified export directory</para>
        /// <param name="exportSettingData">Optional argument specifying settings controlling how the export operation should be performed.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// <param name="computerSystem">Reference to the Planned or Realized system for which the source definition files are being exported.</param>
        /// <param name="exportDirectory">Fully qualified directory location.</param>
        /// </summary>
        public uint ExportSystemDefinition(System.Management.ManagementPath computerSystem, string exportDirectory, string exportSettingData, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ExportSystemDefinition");
                inParams["ComputerSystem"] = ((computerSystem == null) 
                            ? null : computerSystem.Path);
                inParams["ExportDirectory"] = exportDirectory;
                inParams["ExportSettingData"] = exportSettingData;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ExportSystemDefinition", inParams, null);
                // As in DestroySystem, job is never null in this branch; a missing Job reference
                // gives an empty path.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Converts error codes into text.
        /// </summary>
        public uint FormatError(string[] errors, out string errorMessage)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("FormatError");
                inParams["Errors"] = errors;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("FormatError", inParams, null);
                // Convert.ToString returns an empty string for null, so errorMessage is never null
                // in this branch.
                errorMessage = System.Convert.ToString(((outParams == null) 
                                ? null : outParams.Properties["ErrorMessage"].Value));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                errorMessage = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Generates a static WWPN request from the generator</para>
        /// <param name="numberOfWwpns">Number of WWPNs to generate.</param>
        /// <param name="generatedWwpn">Collection of WWPNs generated.</param>
        /// </summary>
        public uint GenerateWwpn(uint numberOfWwpns, out string[] generatedWwpn)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("GenerateWwpn");
                inParams["NumberOfWwpns"] = numberOfWwpns;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("GenerateWwpn", inParams, null);
                // A missing GeneratedWwpn casts to a null array, not an empty one.
                generatedWwpn = ((string[])(((outParams == null) 
                                ? null : outParams.Properties["GeneratedWwpn"].Value)));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                generatedWwpn = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Retrieves the current WWPN from the generator.</para>
        /// <param name="currentWwpn">Current WWPN of the generator.</param>
        /// <returns>returns 0 on success.  returns non-zero on failure.</returns>
        /// </summary>
        public uint GetCurrentWwpnFromGenerator(out string currentWwpn)
        {
            if ((_isEmbedded == false))
            {
                // This method takes no inputs, so null is passed as the parameter object.
                System.Management.ManagementBaseObject inParams = null;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("GetCurrentWwpnFromGenerator", inParams, null);
                // Convert.ToString returns an empty string for null, so a missing CurrentWwpn
                // reads as "" rather than null.
                currentWwpn = System.Convert.ToString(((outParams == null) 
                                ? null : outParams.Properties["CurrentWwpn"].Value));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                currentWwpn = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Requests data contained in definition files.
        /// </summary>
        public uint GetDefinitionFileSummaryInformation(string[] definitionFiles, out System.Management.ManagementBaseObject[] summaryInformation)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("GetDefinitionFileSummaryInformation");
                inParams["DefinitionFiles"] = definitionFiles;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("GetDefinitionFileSummaryInformation", inParams, null);
                summaryInformation = ((System.Management.ManagementBaseObject[])(((outParams == null) 
                                ? null : outParams.Properties["SummaryInformation"].Value)));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                summaryInformation = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests the size of the System's config files.</para>
        /// <para>This method doesn't change the resource of the system.</para>
        /// <para>The returned size value is rounded up to a convenient size that is a multiple of 1 MB.</para>
        /// <param name="vssd">Mandatory reference for the system for which the size of all files are queried.</param>
        /// <param name="size">The size required to host the system's configuration files in bytes.</param>
        /// </summary>
        public uint GetSizeOfSystemFiles(System.Management.ManagementPath vssd, out ulong size)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("GetSizeOfSystemFiles");
                inParams["Vssd"] = ((vssd == null) 
                            ? null : vssd.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("GetSizeOfSystemFiles", inParams, null);
                // Convert.ToUInt64 returns 0 for null, so a missing Size reads as zero bytes.
                // Check the return code before using size.
                size = System.Convert.ToUInt64(((outParams == null) 
                                ? null : outParams.Properties["Size"].Value));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                size = System.Convert.ToUInt64(0);
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Retrieves describing information for both systems and resource allocations. No attempt will be made to satisfy the entire request, rather a best-effort summary based on that information directly available from the referenced data.  The caller should check continued applicability of information.</para>
        /// <para>A caller should be prepared for a no-op answer from the Synthetic Virtualization Infrastructure to get Summary Information on a set of setting data which represents a specific system.  The expectation is all setting data which currently applies to a configuration will be known and as such, a higher level Summary Information call could be made.</para>
        /// <param name="settingData">An array of setting data objects to retrieve, ideally for a complete configuration at once.  Note, when this method is used to return summary information about a system, setting data used to provide information MAY include the associated Msvm_VirtualSystemSettingData objects.</param>
        /// <param name="summaryInformation">Summary information which may be accessed as a NumberOfSystemsAffected by considering the Length of the SettingData array returned due to the underlying MOF.  Only systems supported by the current OS/service (example: not supporting replication on WS2008 R1) will be included in the response array.  In other words, information can only be returned about elements supported on the current OS/service.  When used to return summary information about a system, SummaryInformation may contain elements other than Msvm_VirtualSystemSummaryInformation, notably Msvm_VirtualSystemSettingDataComponent instances.  This ensures compatibility with future capabilities such that a single system definition operation could result in multiple definition paths being used (example:  LM+Rep).  Additionally, newly defined systems which are above maximum memory defaults will be returned as if the start and maximum memory values are at max supported values.</param>
        /// <param name="requestedInformation"> Contains an array of element from Msvm_VirtualSystemManagementService.RequestedSummaryInformation. </param>
        /// </summary>
        public uint GetSummaryInformation(uint[] requestedInformation, ManagementPath[] settingData, out ManagementBaseObject[] summaryInformation)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("GetSummaryInformation");
                inParams["RequestedInformation"] = requestedInformation;
                // WMI takes references as strings, so each ManagementPath is sent as its Path text
                // in the same order. A null array sends null, and every element must be non-null.
                if ((settingData != null))
                {
                    int arrLen = settingData.Length;
                    string[] arrPaths = new string[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        arrPaths[arrIndex] = ((ManagementPath)(settingData.GetValue(arrIndex))).Path;
                    }
                    inParams["SettingData"] = arrPaths;
                }
                else
                {
                    inParams["SettingData"] = null;
                }
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("GetSummaryInformation", inParams, null);
                summaryInformation = ((System.Management.ManagementBaseObject[])(((outParams == null) 
                                ? null : outParams.Properties["SummaryInformation"].Value)));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                summaryInformation = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Retrieves BMP format data for the thumbnail of the virtual system.
        /// </summary>
        public uint GetVirtualSystemThumbnailImage(ushort heightPixels, System.Management.ManagementPath targetSystem, ushort widthPixels, out byte[] imageData)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("GetVirtualSystemThumbnailImage");
                inParams["HeightPixels"] = heightPixels;
                inParams["TargetSystem"] = ((targetSystem == null) 
                            ? null : targetSystem.Path);
                inParams["WidthPixels"] = widthPixels;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("GetVirtualSystemThumbnailImage", inParams, null);
                imageData = ((byte[])(((outParams == null) 
                                ? null : outParams.Properties["ImageData"].Value)));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                imageData = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Invokes import of system definitions associated with a planned system.</para>
        /// <para>The definitions are assumed to be present in the specified snapshot folder.</para>
        /// <param name="snapshotFolder">Path for the folder holding the snapshot files.</param>
        /// <param name="importedSnapshots">Array of snapshots created during the import operation.</param>
        /// <param name="plannedSystem">ManagementPath of the planned system for which snapshots must be imported.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint ImportSnapshotDefinitions(System.Management.ManagementPath plannedSystem, string snapshotFolder, out System.Management.ManagementPath[] importedSnapshots, out System.Management.ManagementPath job)
        {
            System.Management.ManagementBaseObject inParams;
            System.Management.ManagementBaseObject outParams;
            int arrLen;
            ManagementPath[] tempPaths;
            int arrIndex;
            if ((_isEmbedded == false))
            {
                inParams = _privateLateBoundObject.GetMethodParameters("ImportSnapshotDefinitions");
                inParams["PlannedSystem"] = ((plannedSystem == null) 
                            ? null : plannedSystem.Path);
                inParams["SnapshotFolder"] = snapshotFolder;
                // Invoke the method on the object and get back the output parameters

                outParams = _privateLateBoundObject.InvokeMethod("ImportSnapshotDefinitions", inParams, null);
                // importedSnapshots stays null when the output holds no array. Otherwise every
                // element becomes a ManagementPath in the order returned.
                importedSnapshots = null;
                if ((((outParams != null) 
                            && (outParams["ImportedSnapshots"] != null)) 
                            && (outParams["ImportedSnapshots"].ToString() != "")))
                {
                    arrLen = ((System.Array)(outParams["ImportedSnapshots"])).Length;
                    tempPaths = new ManagementPath[arrLen];
                    for (arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        tempPaths[arrIndex] = new System.Management.ManagementPath(((System.Array)(outParams["ImportedSnapshots"])).GetValue(arrIndex).ToString());
                    }
                    importedSnapshots = tempPaths;
                }
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                importedSnapshots = null;
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that a virtual system, prepared for migration or restoration,  be restored from resource allocations and definition storage files in the specified directory path.</para>
        /// <para>Upon successful invocation, new system Msvm_ComputerSystem will be  registered with the VSMS in an initial state</para>
        /// <param name="systemDefinitionFile">Path of the system definition file to import.</param>
        /// <param name="importedSystem">Reference to the imported system.</param>
        /// <param name="snapshotFolder">Folder with the system's snapshot files.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// <param name="generateNewSystemIdentifier">If yes, a new system identifier will be generated for the imported system overriding the source VM's identifier.  If no, the source VM's system identifier will be used directly on the target subject to not already being in use.</param>
        /// </summary>
        public uint ImportSystemDefinition(bool generateNewSystemIdentifier, string snapshotFolder, string systemDefinitionFile, out System.Management.ManagementPath importedSystem, out System.Management.ManagementPath job)
        {
            System.Management.ManagementBaseObject inParams;
            System.Management.ManagementBaseObject outParams; 
            if ((_isEmbedded == false))
            {
                inParams = _privateLateBoundObject.GetMethodParameters("ImportSystemDefinition");
                inParams["GenerateNewSystemIdentifier"] = generateNewSystemIdentifier;
                inParams["SnapshotFolder"] = snapshotFolder;
                inParams["SystemDefinitionFile"] = systemDefinitionFile;
                // Invoke the method on the object and get back the output parameters

                outParams = _privateLateBoundObject.InvokeMethod("ImportSystemDefinition", inParams, null);
                // importedSystem and job are both built even from null strings, so they are never
                // null in this branch. An empty Path means the output had no such reference.
                importedSystem = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["ImportedSystem"]))));
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                importedSystem = null;
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Requests that Disk Merge settings be modified. If successful, it MUST return zero ("0").
        /// </summary>
        public uint ModifyDiskMergeSettings(string settingData, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ModifyDiskMergeSettings");
                inParams["SettingData"] = settingData;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ModifyDiskMergeSettings", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that a modification be made to the collection of one or more existing feature settings.</para>
        /// <para>Modification requests only supported when Msvm_VirtualSystemChangeFeatureSettingDataCapabilities.SupportedOperationTypes includes an element with a value of "Modify" (3).</para>
        /// <param name="resultingFeatureSettings">References to the new RASD instances which represent FeatureSettings, in the same order.</param>
        /// <param name="featureSettings">Array of SettingData objects which contain the same InstanceID properties as existing objects, but have different values based on the operation..</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint ModifyFeatureSettings(string[] featureSettings, out System.Management.ManagementPath job, out System.Management.ManagementPath[] resultingFeatureSettings)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ModifyFeatureSettings");
                inParams["FeatureSettings"] = featureSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ModifyFeatureSettings", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                resultingFeatureSettings = null;
                if (((outParams == null) 
                            || (outParams.Properties["ResultingFeatureSettings"]?.Value == null)))
                {
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
                else
                {
                    // Same conversion as in AddFeatureSettings: the order is kept, and the result
                    // is null when the output has no ResultingFeatureSettings.
                    int arrLen = ((System.Array)(outParams.Properties["ResultingFeatureSettings"].Value)).Length;
                    resultingFeatureSettings = new System.Management.ManagementPath[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        resultingFeatureSettings[arrIndex] = new System.Management.ManagementPath(((System.Array)(outParams.Properties["ResultingFeatureSettings"].Value)).GetValue(arrIndex).ToString());
                    }
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
            }
            else
            {
                job = null;
                resultingFeatureSettings = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Modifies KVP items in the specified guest.</para>
        /// <para>For more information, reference AddKvpItems.</para>
        /// <param name="dataItems">Array of n strings, where n is always even. The strings are in "hexstring","datastring" pairs. "hexstring" represents the hex representation of the key name, which can be up to 512 bytes in length. "datastring" is the string representation of a value, and can be up to 2048 bytes.</param>
        /// </summary>
        public uint ModifyKvpItems(string[] dataItems, System.Management.ManagementPath targetSystem, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ModifyKvpItems");
                // dataItems goes out unchanged. The pair layout described under AddKvpItems is
                // left to the service to enforce.
                inParams["DataItems"] = dataItems;
                inParams["TargetSystem"] = ((targetSystem == null) 
                            ? null : targetSystem.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ModifyKvpItems", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that a modification be made to the collection of one or more existing resource settings.</para>
        /// <para>Modification requests should not be used to modify ResourceAllocationSettingData instances which include the AutomaticAllocation property set to True.  AddResourceSettings is generally used in cases where it is now known a ResourceAllocationSettingData instance is associated with a Virtual System Setting Data instance, such as after the system has been configured.  AddResourceSettings processes the setting data as defaults for what the actual system configuration will be when powered on.  The caller is then responsible for interacting with the modified Virtual System Setting Data instance.  The process of configuring VM resources in Hyper-V is documented at:  <a href="http://msdn.microsoft.com/en-us/library/cc768422(VS.85).aspx">http://msdn.microsoft.com/en-us/library/cc768422(VS.85).aspx</a>.</para>
        /// <para>Only non-journalled (aka, transient changes are not allowed).  For example, SCSI Controllers cannot be added to a VM without performing a reboot:  to perform such an operation, please reference AddResourceSettings.  Journaled capabilities concern actions like Start/Stop.</para>
        /// <param name="resultingResourceSettings">References to the new RASD instances which represent ResourceSettings, in the same order.</param>
        /// <param name="resourceSettings">Array of ResourceAllocationSettingData objects which contain the same InstanceID properties as existing objects, but have different values based on the operation.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint ModifyResourceSettings(string[] resourceSettings, out System.Management.ManagementPath job, out System.Management.ManagementPath[] resultingResourceSettings)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ModifyResourceSettings");
                inParams["ResourceSettings"] = resourceSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ModifyResourceSettings", inParams, null);
                // Unlike ModifyFeatureSettings, job is built here even without a Job reference, so
                // it is never null in this branch.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                resultingResourceSettings = null;
                if (((outParams == null) 
                            || (outParams["ResultingResourceSettings"] == null)))
                {
                    return System.Convert.ToUInt32(((outParams == null) 
                                    ? null : outParams.Properties["ReturnValue"].Value));
                }
                else
                {
                    // The array is read through the indexer rather than Properties, but the
                    // conversion and order match AddResourceSettings.
                    int arrLen = ((System.Array)(outParams["ResultingResourceSettings"])).Length;
                    resultingResourceSettings = new System.Management.ManagementPath[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        resultingResourceSettings[arrIndex] = new System.Management.ManagementPath(((System.Array)(outParams["ResultingResourceSettings"])).GetValue(arrIndex).ToString());
                    }
                    return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                }
            }
            else
            {
                job = null;
                resultingResourceSettings = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Requests that service setting data be modified.
        /// </summary>
        public uint ModifyServiceSettings(string settingData, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ModifyServiceSettings");
                inParams["SettingData"] = settingData;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ModifyServiceSettings", inParams, null);
                // job is never null in this branch; an empty Path means no Job reference came
                // back.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Requests that a modification be made to an existing virtual system's own settings.
        /// </summary>
        public uint ModifySystemSettings(string systemSettings, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ModifySystemSettings");
                inParams["SystemSettings"] = systemSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ModifySystemSettings", inParams, null);
                // job is never null in this branch; an empty Path means no Job reference came
                // back.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that the specified planned virtual system be realized.</para>
        /// <param name="plannedSystem">Reference to the Msvm_PlannedComputerSystem for which realization is being requested.</param>
        /// <param name="resultingSystem">Reference to the resulting Msvm_ComputerSystem instance.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint RealizePlannedSystem(System.Management.ManagementPath plannedSystem, out System.Management.ManagementPath job, out System.Management.ManagementPath resultingSystem)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("RealizePlannedSystem");
                inParams["PlannedSystem"] = ((plannedSystem == null) 
                            ? null : plannedSystem.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("RealizePlannedSystem", inParams, null);
                // Both job and resultingSystem are built even from null strings, so neither is
                // null in this branch. Check their Path text and the return code instead.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                resultingSystem = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["ResultingSystem"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                resultingSystem = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that a removal be made of one or more feature settings.</para>
        /// <para>Removal requests are only supported when Msvm_VirtualSystemChangeFeatureSettingDataCapabilities.SupportedOperationTypes includes an element with a value of "Remove" (4) and when Msvm_VirtualSystemChangeFeatureSettingDataCapabilities.PolicyOwnedFeatureOperationsAllowed includes an element with a value of Remove (2).</para>
        /// <param name="featureSettings">Array of references to existing FeatureSettings which will be removed. In the explicit empty argument case, removal of all feature settings should occur.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint RemoveFeatureSettings(System.Management.ManagementPath[] featureSettings, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("RemoveFeatureSettings");
                // An empty array is sent as an empty list, which is distinct from null. The
                // summary above gives the empty case the meaning of removing every feature
                // setting.
                if ((featureSettings != null))
                {
                    int arrLen = featureSettings.Length;
                    string[] arrPaths = new string[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        arrPaths[arrIndex] = ((System.Management.ManagementPath)(featureSettings.GetValue(arrIndex))).Path;
                    }
                    inParams["FeatureSettings"] = arrPaths;
                }
                else
                {
                    inParams["FeatureSettings"] = null;
                }
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("RemoveFeatureSettings", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Removes an FC CHAP from the specified FC port.  Library supported for clustered systems. </para> 
        /// </summary>
        public uint RemoveFibreChannelChap(string[] fcPortSettings)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("RemoveFibreChannelChap");
                inParams["FcPortSettings"] = fcPortSettings;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("RemoveFibreChannelChap", inParams, null);
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Removes KVP items from the specified guest.</para>
        /// <para>For more information, reference AddKvpItems.</para>
        /// <param name="dataItems">Array of strings, each of which is the key name in a key-value pair.  The key name can be up to 512 bytes in length.</param>
        /// </summary>
        public uint RemoveKvpItems(string[] dataItems, System.Management.ManagementPath targetSystem, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("RemoveKvpItems");
                // dataItems here holds key names only, not pairs, so its length may be odd.
                inParams["DataItems"] = dataItems;
                inParams["TargetSystem"] = ((targetSystem == null) 
                            ? null : targetSystem.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("RemoveKvpItems", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Requests that a removal be made of one or more resources.</para>
        /// <para>Removal requests are only supported when ResourceAllocationSettingData.AutomaticAllocation is false and ResourceAllocationSettingData.AutomaticDeallocation is true, as well as when Msvm_VirtualSystemChangeResourceSettingDataCapabilities.SupportedOperationTypes includes an element with a value of "Remove" (4).  Additionally, PolicyOwnedResourceOperationsAllowed must include an element with a value of Remove (3) for removal request to succeed.</para>
        /// <para>Non-journalled (transient modifications are not allowed).  For example, SCSI Controllers cannot be removed from a VM without performing a reboot:  to perform such an operation, reference RemoveResourceSettings and ensure the setting data removed is set to AutomaticDeallocation imposing a Remove before as documented at:  <a href="http://msdn.microsoft.com/en-us/library/cc768422(VS.85).aspx">http://msdn.microsoft.com/en-us/library/cc768422(VS.85).aspx</a>.</para>
        /// <param name="resourceSettings">Array of references to existing ResourceSettings which will be removed. In the explicit empty argument case, removal of all resources should occur.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint RemoveResourceSettings(System.Management.ManagementPath[] resourceSettings, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("RemoveResourceSettings");
                // An empty array is sent as an empty list, not null. The summary above says the
                // empty case removes all resources, so pass null when no list is meant.
                if ((resourceSettings != null))
                {
                    int arrLen = resourceSettings.Length;
                    string[] arrPaths = new string[arrLen];
                    for (int arrIndex = 0; (arrIndex < arrLen); arrIndex = (arrIndex + 1))
                    {
                        arrPaths[arrIndex] = ((System.Management.ManagementPath)(resourceSettings.GetValue(arrIndex))).Path;
                    }
                    inParams["ResourceSettings"] = arrPaths;
                }
                else
                {
                    inParams["ResourceSettings"] = null;
                }
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("RemoveResourceSettings", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Requests that the state of an element be changed to the value specified by the parameter RequestedState
        /// </summary>
        public uint RequestStateChange(ushort requestedState, System.DateTime timeoutPeriod, out System.Management.ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("RequestStateChange");
                inParams["RequestedState"] = requestedState;
                // TimeoutPeriod is sent as a DMTF string built by ToDmtfDateTime, so it carries
                // this machine's local zone offset rather than UTC.
                inParams["TimeoutPeriod"] = ToDmtfDateTime(timeoutPeriod);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("RequestStateChange", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Sets network configuration in the specified guest.</para>
        /// <param name="networkConfiguration">Subset of the following defines:
        ///  [ HYPERV_NIC_F_DHCP_ENABLED 0x00000001                     
        ///    HYPERV_NIC_F_USE_SPECIFIED_NAMESERVERS 0x00000002        
        ///    HYPERV_NIC_F_USE_SPECIFIED_GATEWAYS 0x00000004  
        ///    HYPERV_NIC_F_USE_SPECIFIED_WINS_SERVERS 0x00000008        
        ///    HYPERV_NIC_F_USE_SPECIFIED_NETWORK_ADDRESS 0x00000010  ]
        /// </param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint SetGuestNetworkAdapterConfiguration(System.Management.ManagementPath computerSystem, string[] networkConfiguration, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("SetGuestNetworkAdapterConfiguration");
                inParams["ComputerSystem"] = ((computerSystem == null) 
                            ? null : computerSystem.Path);
                inParams["NetworkConfiguration"] = networkConfiguration;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("SetGuestNetworkAdapterConfiguration", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Instructs the service to start.
        /// </summary>
        public uint StartService()
        {
            if ((_isEmbedded == false))
            {
                // StartService takes no inputs, so null is passed as the parameter object.
                System.Management.ManagementBaseObject inParams = null;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("StartService", inParams, null);
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Instructs the service to stop.
        /// </summary>
        public uint StopService()
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("StopService", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// Tests network connection.
        /// </summary>
        public uint TestNetworkConnection(uint isolationId, bool isSender, string receiverIp, string receiverMac, string senderIp, uint sequenceNumber, System.Management.ManagementPath targetNetworkAdapter, out System.Management.ManagementPath job, out uint roundTripTime)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("TestNetworkConnection");
                inParams["IsolationId"] = isolationId;
                inParams["IsSender"] = isSender;
                inParams["ReceiverIP"] = receiverIp;
                inParams["ReceiverMac"] = receiverMac;
                inParams["SenderIP"] = senderIp;
                inParams["SequenceNumber"] = sequenceNumber;
                inParams["TargetNetworkAdapter"] = ((targetNetworkAdapter == null) 
                            ? null : targetNetworkAdapter.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("TestNetworkConnection", inParams, null);
                job = null;
                if ((((outParams != null) 
                            && (outParams.Properties["Job"] != null)) 
                            && (System.Convert.ToString(outParams.Properties["Job"].Value) != "")))
                {
                    job = new System.Management.ManagementPath(System.Convert.ToString(outParams.Properties["Job"].Value));
                }
                // A missing RoundTripTime reads as 0 through Convert.ToUInt32, which matches the
                // value an embedded call returns.
                roundTripTime = System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["RoundTripTime"].Value));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                roundTripTime = System.Convert.ToUInt32(0);
                return System.Convert.ToUInt32(0);
            }
        }

        /// <summary>
        /// <para>Extensions of this class may wish to validate the PlannedSystem and potentially the up and coming RealizedSystem</para>
        /// <param name="plannedSystem">Reference to the Msvm_PlannedComputerSystem for which validation is being requested.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint ValidatePlannedSystem(System.Management.ManagementPath plannedSystem, out System.Management.ManagementPath job)
        {
            if ((_isEmbedded == false))
            {
                System.Management.ManagementBaseObject inParams = null;
                inParams = _privateLateBoundObject.GetMethodParameters("ValidatePlannedSystem");
                inParams["PlannedSystem"] = ((plannedSystem == null) 
                            ? null : plannedSystem.Path);
                // Invoke the method on the object and get back the output parameters

                System.Management.ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("ValidatePlannedSystem", inParams, null);
                // job is never null in this branch; an empty Path means no Job reference came
                // back.
                job = new System.Management.ManagementPath(((outParams == null) 
                                ? null : ((string)(outParams["Job"]))));
                return System.Convert.ToUInt32(((outParams == null) 
                                ? null : outParams.Properties["ReturnValue"].Value));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        // Enumerator implementation for enumerating instances of the class.
        public class VirtualSystemManagementServiceCollection : System.Collections.ICollection
        {
            
            /// <summary>
            /// Holds the raw WMI result, and no wrapper is built until items are enumerated or
            /// copied.
            /// </summary>
            private ManagementObjectCollection _privColObj;
            
            public VirtualSystemManagementServiceCollection(ManagementObjectCollection objCollection)
            {
                _privColObj = objCollection;
            }
            
            public virtual int Count
            {
                get
                {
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
                    // The wrapper itself is the lock object, not the inner collection's SyncRoot.
                    return this;
                }
            }
            
            public virtual void CopyTo(System.Array array, int index)
            {
                // After the raw copy, every copied slot is overwritten with a wrapper built from it. The
                // target array must therefore accept both ManagementObject and
                // VirtualSystemManagementService values, for example object[].
                _privColObj.CopyTo(array, index);
                int nCtr;
                for (nCtr = index; (nCtr < index + _privColObj.Count); nCtr = (nCtr + 1))
                {
                    array.SetValue(new VirtualSystemManagementService(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
                }
            }
            
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                // Enumeration goes straight to the WMI enumerator, and wrappers are made one at a
                // time as Current is read.
                return new VirtualSystemManagementServiceCollection.VirtualSystemManagementServiceEnumerator(_privColObj.GetEnumerator());
            }
            
            public class VirtualSystemManagementServiceEnumerator : System.Collections.IEnumerator
            {
                
                private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum;
                
                public VirtualSystemManagementServiceEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    _privObjEnum = objEnum;
                }
                
                public virtual object Current
                {
                    get
                    {
                        // Each read of Current builds a new wrapper around the same
                        // ManagementObject, so two reads are not the same reference. A wrapper for
                        // an object of another class throws ArgumentException.
                        return new VirtualSystemManagementService(((System.Management.ManagementObject)(_privObjEnum.Current)));
                    }
                }
                
                public virtual bool MoveNext()
                {
                    return _privObjEnum.MoveNext();
                }
                
                public virtual void Reset()
                {
                    _privObjEnum.Reset();
                }
            }
        }
        // TypeConverter to handle null values for ValueType properties
        public class WmiValueTypeConverter : TypeConverter
        {
            /// <summary>
            /// Wraps the default converter of the property's own type. Every member forwards to it
            /// except ConvertTo, which shows unset WMI values as blank text. Without this, a
            /// property grid would show the 0, false or MinValue that the getters substitute.
            /// </summary>
            private TypeConverter _baseConverter;
            
            private Type _baseType;
            

            /// <summary>
            /// The TypeConverterAttribute on each property names only this class. TypeDescriptor
            /// passes the property's type to this constructor, and the matching default converter
            /// is looked up once here.
            /// </summary>
            public WmiValueTypeConverter(Type inBaseType)
            {
                _baseConverter = TypeDescriptor.GetConverter(inBaseType);
                _baseType = inBaseType;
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

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // Enum-typed properties show the text "NULL_ENUM_VALUE" when unset, not an empty
                // string.
                if ((_baseType.BaseType == typeof(System.Enum)))
                {
                    if ((value.GetType() == destinationType))
                    {
                        return value;
                    }
                    else
                    {
                        if (((value == null) 
                                    && (context != null)))
                        {
                            // ShouldSerializeValue calls the private ShouldSerialize<Name> method
                            // of the owning class. That method returns false exactly when the WMI
                            // property is null.
                            if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                            {
                                return "NULL_ENUM_VALUE";
                            }
                        }
                        return _baseConverter.ConvertTo(context, culture, value, destinationType);
                    }
                }
                else
                {
                    // bool derives directly from ValueType, so this branch covers bool properties
                    // such as Started.
                    if (((_baseType == typeof(bool)) 
                                && (_baseType.BaseType == typeof(System.ValueType))))
                    {
                        if (((value == null) 
                                    && (context != null)))
                        {
                            if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                            {
                                return "";
                            }
                        }
                        return _baseConverter.ConvertTo(context, culture, value, destinationType);
                    }
                }
                // All other types, including ushort and DateTime, show an empty string when unset.
                // Without a context, the base converter's text is returned unchanged.
                if (((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return "";
                }
                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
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

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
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
        }

        // Builds the WMI object path from the key properties of the class.
        private static string ConstructPath(string keyCreationClassName, string keyName, string keySystemCreationClassName, string keySystemName)
        {
            // For keys "a", "b", "c" and "d", the result is
            // ROOT\virtualization\v2:Msvm_VirtualSystemManagementService.CreationClassName="a",Name="b",SystemCreationClassName="c",SystemName="d".
            // Each value is placed between double quotes exactly as given.
            string strPath = "ROOT\\virtualization\\v2:Msvm_VirtualSystemManagementService";
            strPath = string.Concat(strPath, string.Concat(".CreationClassName=", string.Concat("\"", string.Concat(keyCreationClassName, "\""))));
            strPath = string.Concat(strPath, string.Concat(",Name=", string.Concat("\"", string.Concat(keyName, "\""))));
            strPath = string.Concat(strPath, string.Concat(",SystemCreationClassName=", string.Concat("\"", string.Concat(keySystemCreationClassName, "\""))));
            strPath = string.Concat(strPath, string.Concat(",SystemName=", string.Concat("\"", string.Concat(keySystemName, "\""))));
            return strPath;
        }
		
		// Converts a given datetime in DMTF format to System.DateTime object.
        static System.DateTime ToDateTime(string dmtfDate)
        {
            // Parses a 25-character DMTF datetime of the form yyyymmddHHMMSS.mmmmmmsUUU. It has 14
            // digits of date and time, a dot, six digits of microseconds, a sign and three digits
            // of minutes from UTC. A field written entirely as asterisks is unspecified and keeps
            // the DateTime.MinValue default for that part: year 1, month 1, day 1, midnight and a
            // zero fraction.
            System.DateTime initializer = System.DateTime.MinValue;
            int year = initializer.Year;
            int month = initializer.Month;
            int day = initializer.Day;
            int hour = initializer.Hour;
            int minute = initializer.Minute;
            int second = initializer.Second;
            long ticks = 0;
            string dmtf = dmtfDate;
            System.DateTime datetime = System.DateTime.MinValue;
            string tempString = string.Empty;
            // Null, empty and any length other than 25 all raise ArgumentOutOfRangeException
            // before parsing starts, so a shortened or padded string is never read in part.
            if ((dmtf == null))
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((dmtf.Length == 0))
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((dmtf.Length != 25))
            {
                throw new System.ArgumentOutOfRangeException();
            }
            // Every parse failure in this block is rethrown as ArgumentOutOfRangeException
            // carrying the inner message, so callers handle one exception type. This includes the
            // negative-value check below.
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
                // Position 14 is the dot and is skipped, and positions 15 to 20 hold the
                // microseconds. One microsecond is ten ticks, so "000500" becomes 5,000 ticks.
                tempString = dmtf.Substring(15, 6);
                if (("******" != tempString))
                {
                    ticks = long.Parse(tempString) * 10;
                }
                // int.Parse accepts a leading minus sign, so a field such as "-1" parses. This
                // check turns negative parts into the same out-of-range failure.
                if (((((((year < 0) 
                                || (month < 0)) 
                                || (day < 0)) 
                                || (hour < 0)) 
                                || (minute < 0)) 
                                || ((minute < 0) 
                                || ((second < 0) 
                                || (ticks < 0)))))
                {
                    throw new System.ArgumentOutOfRangeException();
                }
            }
            catch(System.Exception e)
            {
                throw new System.ArgumentOutOfRangeException(null, e.Message);
            }
            // Milliseconds stay zero here and the fraction is added as ticks on the next line.
            // This keeps microsecond precision that the millisecond argument would lose. A month
            // or day outside the calendar throws ArgumentOutOfRangeException from this constructor
            // itself, outside the try block.
            datetime = new System.DateTime(year, month, day, hour, minute, second, 0);
            datetime = datetime.AddTicks(ticks);
            // This is the machine's own UTC offset for that moment, so the same DMTF string can
            // give different results on machines in different time zones.
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(datetime);
            // One minute is 600,000,000 ticks, so this gives whole minutes. An offset of +2 hours
            // is 72,000,000,000 ticks and gives 120.
            long UTCOffset = (tickOffset.Ticks / TimeSpan.TicksPerMinute);
            // Only the three digits after the sign are checked. "***" means the offset is
            // unspecified, and the value is returned as parsed with no shift to local time.
            tempString = dmtf.Substring(22, 3);
            if ((tempString == "***"))
            {
                return datetime;
            }
            // The sign is included so int.Parse gives a signed minute count: "+060" gives 60 and
            // "-300" gives -300.
            tempString = dmtf.Substring(21, 4);
            int UTCOffsetApplied = 0;
            try
            {
                UTCOffsetApplied = int.Parse(tempString);
            }
            catch(System.Exception e)
            {
                throw new System.ArgumentOutOfRangeException(null, e.Message);
            }
            // The value moves from the string's offset to the local one. A string offset of -300
            // with a local offset of +60 gives a diff of 360, so six hours are added. When both
            // offsets match, nothing changes.
            int diff = (((int)(UTCOffset)) 
                        - UTCOffsetApplied);
            datetime = datetime.AddMinutes(diff);
            return datetime;
        }
		
		// Converts a given System.DateTime object to DMTF datetime format.
        static string ToDmtfDateTime(System.DateTime date)
        {
            // Builds the 25-character DMTF form that ToDateTime reads back. It holds 14 digits of
            // date and time, a dot, six microsecond digits and a signed three-digit minute offset
            // taken from the local time zone.
            string utcString;
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(date);
            // Whole minutes of the local UTC offset at this date. One minute is 600,000,000 ticks.
            long UTCOffset = (tickOffset.Ticks / TimeSpan.TicksPerMinute);
            // Three digits hold at most 999 minutes. A larger offset cannot be written, so the
            // value is converted to UTC and stamped "+000" instead.
            if ((System.Math.Abs(UTCOffset) > 999))
            {
                date = date.ToUniversalTime();
                utcString = "+000";
            }
            else
            {
                if ((tickOffset.Ticks >= 0))
                {
                    // Positive offsets are zero-padded to three digits, so 60 minutes becomes
                    // "+060" and an offset of zero becomes "+000".
                    utcString = string.Concat("+", (tickOffset.Ticks / TimeSpan.TicksPerMinute).ToString().PadLeft(3, '0'));
                }
                else
                {
                    // The minus sign is cut from the number's text before padding and then written
                    // back. So -300 becomes "-300" and -30 becomes "-030", keeping the offset at
                    // four characters.
                    string strTemp = UTCOffset.ToString();
                    utcString = string.Concat("-", strTemp.Substring(1, (strTemp.Length - 1)).PadLeft(3, '0'));
                }
            }
            // Each part is zero-padded to its fixed width so every field lands where ToDateTime
            // slices it. A year of 5 becomes "0005" and a month of 3 becomes "03".
            string dmtfDateTime = ((((((date.Year.ToString().PadLeft(4, '0') 
                        + date.Month.ToString().PadLeft(2, '0')) 
                        + date.Day.ToString().PadLeft(2, '0')) 
                        + date.Hour.ToString().PadLeft(2, '0')) 
                        + date.Minute.ToString().PadLeft(2, '0')) 
                        + date.Second.ToString().PadLeft(2, '0')) 
                        + ".");
            // This is the same moment cut down to whole seconds. Subtracting it from the date
            // leaves only the sub-second ticks.
            System.DateTime dtTemp = new System.DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
            // Multiplying by 1000 and dividing by 10000 is the same as dividing the ticks by ten,
            // which gives microseconds with the remainder dropped. For example, 1,234,567 ticks
            // give 123,456 microseconds. Sub-second ticks stay below 10,000,000, so the result is
            // at most 999,999 and fits six digits.
            long microsec = ((date.Ticks - dtTemp.Ticks) 
                        * 1000);
            microsec /= TimeSpan.TicksPerMillisecond;
            string strMicrosec = microsec.ToString();
            if ((strMicrosec.Length > 6))
            {
                strMicrosec = strMicrosec.Substring(0, 6);
            }
            // The total is 14 digits, a dot, six fraction digits and four offset characters, which
            // is 25: exactly the length ToDateTime accepts.
            dmtfDateTime = (dmtfDateTime + (strMicrosec.PadLeft(6, '0') 
                        + utcString));
            return dmtfDateTime;
        }

        private bool  CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions optionsParam)
        {
            // A path whose class name matches, ignoring case, is accepted at once from the path
            // text alone. Otherwise a ManagementObject is built for the path and its __CLASS and
            // __DERIVATION are checked. This accepts paths that name only a key, as well as paths
            // to derived classes.
            if (((path != null) 
                        && (string.Compare(path.ClassName, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)))
            {
                return true;
            }
            else
            {
                return this.CheckIfProperClass(new ManagementObject(mgmtScope, path, optionsParam));
            }
        }

        private bool CheckIfProperClass(ManagementBaseObject theObj)
        {
            // Matches when the object's own class, or any ancestor listed in __DERIVATION, equals
            // ManagementClassName, ignoring case. A null object, or one with no derivation list
            // and a different class, gives false.
            if (((theObj != null) 
                        && (string.Compare(System.Convert.ToString(theObj["__CLASS"]), this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)))
            {
                return true;
            }
            else
            {
                System.Array parentClasses = ((theObj == null) 
                            ? null : ((System.Array)(theObj["__DERIVATION"])));
                if ((parentClasses != null))
                {
                    int count = 0;
                    for (count = 0; (count < parentClasses.Length); count = (count + 1))
                    {
                        if ((string.Compare(((string)(parentClasses.GetValue(count))), this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void Initialize()
        {
            // Every constructor runs this first. It resets the embedded flag so that only the
            // ManagementBaseObject constructor can set it.
            this.AutoCommit = true;
            this._isEmbedded = false;
        }

        private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            // The class check runs before the object is created, so a path to another class throws
            // ArgumentException and nothing is bound. A null path skips the check and gives an
            // unbound object, the same as the parameterless constructor.
            this.Initialize();
            if (((path != null) 
                        && (this.CheckIfProperClass(mgmtScope, path, getOptions) != true)))
            {
                throw new System.ArgumentException("Class name does not match.");
            }
            this._privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            this.SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
            this.LateBoundObject = _privateLateBoundObject;
        }

        // Different ShouldSerialize<PropertyName> methods used by VS designer property browser to determine if a property has to be serialized.
        private bool ShouldSerializeCommunicationStatus()
        {
            // TypeDescriptor finds these private methods by name, so each must match its
            // property's name exactly. If either side is renamed, an unset value appears as 0,
            // false or MinValue in a property grid instead of blank.
            return !IsCommunicationStatusNull;
        }
        private bool ShouldSerializeDetailedStatus()
        {
            return !IsDetailedStatusNull;
        }
        private bool ShouldSerializeEnabledDefault()
        {
            return !IsEnabledDefaultNull;
        }
        private bool ShouldSerializeEnabledState()
        {
            return !IsEnabledStateNull;
        }
        private bool ShouldSerializeHealthState()
        {
            return !IsHealthStateNull;
        }
        private bool ShouldSerializeInstallDate()
        {
            return !IsInstallDateNull;
        }
        private bool ShouldSerializeOperatingStatus()
        {
            return !IsOperatingStatusNull;
        }
        private bool ShouldSerializePrimaryStatus()
        {
            return !IsPrimaryStatusNull;
        }
        private bool ShouldSerializeRequestedState()
        {
            return !IsRequestedStateNull;
        }
        private bool ShouldSerializeStarted()
        {
            return !IsStartedNull;
        }
        private bool ShouldSerializeTimeOfLastStateChange()
        {
            return !IsTimeOfLastStateChangeNull;
        }
        private bool ShouldSerializeTransitioningToState()
        {
            return !IsTransitioningToStateNull;
        }
		
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call disposes the bound object; later calls only set the flag again.
            if ((this._disposedValue == false))
            {
                this._privateLateBoundObject?.Dispose();
            }
            this._disposedValue = true;
        }

        public void Dispose()
        {
            // No finalizer is declared, so the bound ManagementObject is released only when
            // Dispose is called.
            Dispose(true);
        }
    }
}
