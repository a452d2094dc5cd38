/*
 * Wraps one Msvm_VirtualSystemSnapshotSettingData instance from root\virtualization\v2. The
 * instance is either a bound ManagementObject or an embedded ManagementBaseObject. Every
 * constructor and factory ends by storing the object in LateBoundObject and SystemProperties,
 * which the typed properties read by WMI property name. Without an explicit scope, the static
 * StaticScope is used if set, else a new scope on the local virtualization namespace. The nested
 * collection and enumerator wrap each ManagementObject they hand out in a new instance of this
 * class. The nested converter decides how unset enum and bool values turn into text.
 */
namespace TorviTor.wmi {
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Collections;
    using System.Reflection;
    
    
    // The base managed class
    public  class VirtualSystemSnapshotSettingData : System.IDisposable
    {
        // Key properties container
        private static string _createdWmiNamespace = "ROOT\\virtualization\\v2";
        
        /// <summary>
        /// Fallback for ManagementClassName and the class that CreateInstance and
        /// CreateUnboundInstance build from. ConstructPath and GetInstances spell the same class
        /// and namespace as literals, so a change must touch each of them.
        /// </summary>
        private static string _createdClassName = "Msvm_VirtualSystemSnapshotSettingData";
        
        // Private property to hold the WMI object which represents the managed object
        private System.Management.ManagementObject _privateLateBoundObject;
        
        // Private property to hold the embedded property representing the WMI object
        private System.Management.ManagementBaseObject _embeddedObj;
        
        // Flag indicating if the object is an embedded object.
        private bool _isEmbedded;
        
        // Property indicating if the object is disposed
        private bool _disposedValue;
		
		// Enumeration for ConsistencyLevel
		[System.Flags()]
		public enum ConsistencyLevelValues
		{
			
			/// <summary>
			/// Members take the implicit values 0 to 3. Unknown0 is 0 and DynamicBasedonVmSettings
			/// is 3, the value ConsistencyLevel returns when the WMI property is unset.
			/// </summary>
			Unknown0,
			
			ApplicationConsistent,
			
			CrashConsistent,
			
			DynamicBasedonVmSettings,
		}
		
        #region Private helper methods
       
        // Helper function to determine if this objapath
        // is of the specified class or one derived from the
        // specified class.
		private bool CheckIfProperClass(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions optionsParam)
		{
			// Fast path: a path whose class name equals ManagementClassName, ignoring case, passes
			// at once. Otherwise the object the path names is loaded so its class and ancestors
			// can be checked.
			if (((path != null) 
						&& (string.Compare(path.ClassName, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0))) {
				return true;
			}
			return CheckIfProperClass(new ManagementObject(mgmtScope, path, optionsParam));
		}
        
        private bool CheckIfProperClass(System.Management.ManagementBaseObject theObj)
        {
            // Accepts the object when its own __CLASS matches, ignoring case under the invariant
            // culture. Derived classes are handled by the __DERIVATION walk below.
            if (((theObj != null) 
                        && (string.Compare(((string)(theObj["__CLASS"])), this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0))) {
                return true;
            }
            // __DERIVATION lists ancestor class names. If any equals ManagementClassName the
            // object is accepted, so an instance of a subclass of
            // Msvm_VirtualSystemSnapshotSettingData passes. A null list or no match returns false.
            System.Array parentClasses = ((System.Array)(theObj["__DERIVATION"]));
            if ((parentClasses != null)) {
				int tempIndex = 0;
				while ((tempIndex < parentClasses.Length)) {
					if ((string.Compare(((string)(parentClasses.GetValue(tempIndex))), this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)) {
						return true;
					}
					tempIndex = (tempIndex + 1);
				}
            }
            return false;
        }
        
        // Helper function to return default value of IsConsistencyLevelNull
        private bool ShouldSerializeConsistencyLevel()
        {
            // Found by name through the ComponentModel ShouldSerialize convention.
            // PropertyDescriptor.ShouldSerializeValue in WmiValueTypeConverter therefore sees
            // ConsistencyLevel as set only when the raw WMI value is non-null.
            if ((this.IsConsistencyLevelNull == false)) {
                return true;
            }
			return false;
        }
        
        // Helper function to return default value of IsIgnoreNonSnapshottableDisksNull
        private bool ShouldSerializeIgnoreNonSnapshottableDisks()
        {
            // Same convention for IgnoreNonSnapshottableDisks: reports it as set only when the raw
            // WMI value is non-null.
            if ((this.IsIgnoreNonSnapshottableDisksNull == false)) {
                return true;
            }
            return false;
        }
        #endregion
        
        #region ManagementOperations
		public void CommitObject()
		{
			// Writes back through Put only for a bound object; on an embedded object the call is a
			// no-op.
			if ((_isEmbedded == false)) {
				_privateLateBoundObject.Put();
			}
		}
		
		public void CommitObject(System.Management.PutOptions putOptions)
		{
			// Same as CommitObject() but hands the caller's PutOptions to Put.
			if ((_isEmbedded == false)) {
				_privateLateBoundObject.Put(putOptions);
			}
		}
        
        // Sets AutoCommit to true, and _isEmbedded to false
        private void Initialize()
        {
            // Every constructor calls this first, so _isEmbedded starts false and only the
            // ManagementBaseObject constructor sets it to true afterwards.
            AutoCommit = true;
            _isEmbedded = false;
        }
        
        // Construct WMI path
		private static string ConstructPath(string keyInstanceId)
		{
			string path = "ROOT\\virtualization\\v2:Msvm_VirtualSystemSnapshotSettingData";
			// For keyInstanceId abc this yields
			// ROOT\virtualization\v2:Msvm_VirtualSystemSnapshotSettingData.InstanceID="abc", with
			// the id placed between double quotes as given.
			path = string.Concat(path, string.Concat(".InstanceID=", (string.Concat((@"""" + keyInstanceId), "\""))));
			return path;
		}
        
        // Constructor
		private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, 
		        System.Management.ObjectGetOptions getOptions)
		{
            // Initialize runs before the class check. LateBoundObject is still unset here, so
            // ManagementClassName falls back to the fixed class name for the comparison.
            Initialize();
            // A null path skips the check and yields an unbound ManagementObject, as the
            // parameterless constructor relies on.
            if (((path != null) 
                        && (CheckIfProperClass(mgmtScope, path, getOptions) != true))) {
                throw new System.ArgumentException("Class name does not match.");
            }
            // The object is built again from scope and path rather than reusing the one
            // CheckIfProperClass may have created.
            _privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
            // SystemProperties and LateBoundObject both refer to this one bound object, which
            // every typed property reads.
            SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
            LateBoundObject = _privateLateBoundObject;
        }
        #endregion
        
        #region Constructors

        // Different overloads of GetInstances() help in enumerating instances of the WMI class

		// Returns all instances in the WMI namespace
		public static VirtualSystemSnapshotSettingDataCollection GetInstances()
		{
			// Three nulls resolve to the condition and selected-properties overload, which selects
			// every instance with all properties from the default scope.
			return GetInstances(null, null, null);
		}
		
		// Returns instances filtered with a condition
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(string condition)
		{
			return GetInstances(null, condition, null);
		}
		
		// Returns instances with selected property values
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(string[] selectedProperties)
		{
			return GetInstances(null, null, selectedProperties);
		}
		
		// Returns instances filtered with a condition and with the selected property values
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(string condition, string[] selectedProperties)
		{
			return GetInstances(null, condition, selectedProperties);
		}

        // Returns all instances in the WMI namespace, with the options provided
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
		{
            // Scope order: an explicit scope wins, then StaticScope, then a new scope on the local
            // root\virtualization\v2 namespace.
            if ((mgmtScope == null)) {
                if ((StaticScope == null)) {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else {
                    mgmtScope = StaticScope;
                }
            }
            System.Management.ManagementPath pathObj = new System.Management.ManagementPath();
            pathObj.ClassName = "Msvm_VirtualSystemSnapshotSettingData";
            pathObj.NamespacePath = "root\\virtualization\\v2";
            // Enumerates the class's instances directly rather than through a query, so no
            // condition or property filter applies here.
            System.Management.ManagementClass clsObject = new System.Management.ManagementClass(mgmtScope, pathObj, null);
			// Only a null enumOptions gets EnsureLocatable set; caller-supplied options are used
			// unchanged.
			if ((enumOptions == null)) {
				enumOptions = new System.Management.EnumerationOptions();
				enumOptions.EnsureLocatable = true;
			}
            // The returned collection wraps each ManagementObject only when it is enumerated or
            // copied.
            return new VirtualSystemSnapshotSettingDataCollection(clsObject.GetInstances(enumOptions));
		}
		
		// Initializes a new instance of the VirtualSystemSnapshotSettingData class.
		public VirtualSystemSnapshotSettingData()
		{
			// All nulls create an unbound instance with no path, not tied to any stored WMI
			// object.
			InitializeObject(null, null, null);
		}
		
		// Initializes a new instance of the VirtualSystemSnapshotSettingData class.
		public VirtualSystemSnapshotSettingData(string keyInstanceId)
		{
			// The path from ConstructPath already names the class, so CheckIfProperClass accepts
			// it on its fast path without loading anything.
			InitializeObject(null, new System.Management.ManagementPath(ConstructPath(keyInstanceId)), null);
		}
		
		// Initializes a new instance of the VirtualSystemSnapshotSettingData class.
		public VirtualSystemSnapshotSettingData(System.Management.ManagementScope mgmtScope, string keyInstanceId)
		{
			InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(keyInstanceId)), null);
		}
        
		public VirtualSystemSnapshotSettingData(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
		{
            InitializeObject(null, path, getOptions);
        }
        
		public VirtualSystemSnapshotSettingData(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
		{
            InitializeObject(mgmtScope, path, null);
        }
        
		public VirtualSystemSnapshotSettingData(System.Management.ManagementPath path)
		{
            InitializeObject(null, path, null);
        }
        
		public VirtualSystemSnapshotSettingData(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
		{
            InitializeObject(mgmtScope, path, getOptions);
        }
        
        /// <summary>
        /// Takes an existing bound object as is after checking its class or ancestry. A mismatch
        /// throws ArgumentException.
        /// </summary>
        public VirtualSystemSnapshotSettingData(System.Management.ManagementObject theObject)
        {
            Initialize();
            if ((CheckIfProperClass(theObject) == true)) {
                _privateLateBoundObject = theObject;
                SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
                LateBoundObject = _privateLateBoundObject;
            }
            else {
                throw new System.ArgumentException("Class name does not match.");
            }
        }
        
        /// <summary>
        /// Overload resolution sends a ManagementObject to the constructor above, so only values
        /// typed as ManagementBaseObject arrive here. _privateLateBoundObject stays null, so Path
        /// and Scope return null and CommitObject does nothing.
        /// </summary>
        public VirtualSystemSnapshotSettingData(System.Management.ManagementBaseObject theObject)
        {
            Initialize();
            if ((CheckIfProperClass(theObject) == true)) {
                _embeddedObj = theObject;
                SystemProperties = new ManagementSystemProperties(theObject);
                LateBoundObject = _embeddedObj;
                _isEmbedded = true;
            }
            else {
                throw new System.ArgumentException("Class name does not match.");
            }
        }
        #endregion
        
        #region Static Methods
		// Returns all instances filtered with a condition and with the selected
		// property values
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
		{
			// The condition is the WQL WHERE text of the query built in the three-argument
			// overload.
			return GetInstances(mgmtScope, condition, null);
		}
		
		// Returns all instances filtered with a condition and with the selected
		// property values
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
		{
			return GetInstances(mgmtScope, null, selectedProperties);
		}
		
        // Returns all instances filtered with a condition, with the selected
        // property values, and the options provided
		public static VirtualSystemSnapshotSettingDataCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            // Same scope order as the enumeration overload above.
            if ((mgmtScope == null)) {
                if ((StaticScope == null)) {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else {
                    mgmtScope = StaticScope;
                }
            }
            // SelectQuery turns class, condition and selectedProperties into WQL. A null condition
            // selects every instance, and null selectedProperties returns all properties.
            System.Management.ManagementObjectSearcher ObjectSearcher = new System.Management.ManagementObjectSearcher(mgmtScope, new SelectQuery("Msvm_VirtualSystemSnapshotSettingData", condition, selectedProperties));
            System.Management.EnumerationOptions enumOptions = new System.Management.EnumerationOptions();
            // Unlike the enumeration overload, this always sets EnsureLocatable and accepts no
            // caller options.
            enumOptions.EnsureLocatable = true;
            ObjectSearcher.Options = enumOptions;
            return new VirtualSystemSnapshotSettingDataCollection(ObjectSearcher.Get());
        }
        
        // Returns a new instance of the WMI class
        public static VirtualSystemSnapshotSettingData CreateInstance()
        {
            // Same scope fallback as GetInstances, but the namespace comes from
            // _createdWmiNamespace.
            System.Management.ManagementScope mgmtScope = null;
            if ((StaticScope == null)) {
                mgmtScope = new System.Management.ManagementScope();
                mgmtScope.Path.NamespacePath = VirtualSystemSnapshotSettingData._createdWmiNamespace;
            }
            else {
                mgmtScope = StaticScope;
            }
            System.Management.ManagementPath mgmtPath = new System.Management.ManagementPath(_createdClassName);
            System.Management.ManagementClass tmpMgmtClass = new System.Management.ManagementClass(mgmtScope, mgmtPath, null);
            // ManagementClass.CreateInstance yields an in-memory instance that is stored in WMI
            // only once CommitObject calls Put. It is typed ManagementObject, so the bound
            // constructor receives it.
            return new VirtualSystemSnapshotSettingData(tmpMgmtClass.CreateInstance());
        }
        
        // Returns a new ManagementObject of the unbound WMI class
        public static System.Management.ManagementObject CreateUnboundInstance()
        {
            System.Management.ManagementScope mgmtScope = null;
            if ((StaticScope == null)) {
                mgmtScope = new System.Management.ManagementScope();
                mgmtScope.Path.NamespacePath = VirtualSystemSnapshotSettingData._createdWmiNamespace;
            }
            else {
                mgmtScope = StaticScope;
            }
            System.Management.ManagementPath mgmtPath = new System.Management.ManagementPath(_createdClassName);
            System.Management.ManagementClass tmpMgmtClass = new System.Management.ManagementClass(mgmtScope, mgmtPath, null);
            // Same as CreateInstance but returns the raw ManagementObject without the wrapper.
            return tmpMgmtClass.CreateInstance();
        }
        #endregion
        
        #region Cleanup methods
		public void Delete()
		{
			// Removes the instance from WMI through the bound object.
			_privateLateBoundObject.Delete();
		}
		
        protected virtual void Dispose(bool disposing)
        {
            // _disposedValue makes repeat calls harmless. Only the bound object is disposed, and
            // the null-conditional skips it for embedded instances.
            if ((_disposedValue == false)) {
                _privateLateBoundObject?.Dispose();
                _disposedValue = true;
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
        #region Properties
        // Path
        // Return the underlying ManagementPath object
		public System.Management.ManagementPath Path
		{
			get
			{
				// Embedded objects have no path of their own, so null is returned for them.
				if ((_isEmbedded == false)) {
					return _privateLateBoundObject.Path;
				}
				return null;
			}
			set
			{
				if ((_isEmbedded == false)) {
					// A new path must name this class or a subclass. The check uses the default
					// scope and options, so a path not naming the class directly is loaded to read
					// its ancestry.
					if ((CheckIfProperClass(null, value, null) != true)) {
						throw new System.ArgumentException("Class name does not match.");
					}
					_privateLateBoundObject.Path = value;
				}
			}
		}
		
		// The SystemProperties
		public ManagementSystemProperties SystemProperties { get; private set; }
		
        // LateBoundObject
        // Returns the underlying LateBoundObject
		public System.Management.ManagementBaseObject LateBoundObject { get; private set; }
		
		// Scope
		// Return the underlying ManagementScope object
		public System.Management.ManagementScope Scope
		{
			get
			{
				// Scope exists only for bound objects; setting it on an embedded object is
				// ignored.
				if ((_isEmbedded == false)) {
					return _privateLateBoundObject.Scope;
				}
				return null;
			}
			set
			{
				if ((_isEmbedded == false)) {
					_privateLateBoundObject.Scope = value;
				}
			}
		}
        
        // AutoCommit
        // Indicates if get/put/delete/methods are automatically invoked
		public bool AutoCommit { get; set; }
		
        // ManagementClassName
        // Returns the name of the WMI class that the managed class is bound
        // to
		public string ManagementClassName
		{
			get
			{
				string strRet = _createdClassName;
				// Once an object is stored, its real __CLASS is preferred, so a subclass instance
				// reports the subclass name. A null or empty __CLASS falls back to the fixed name.
				if ((null != LateBoundObject) 
						&& (null != LateBoundObject.ClassPath)) {
					strRet = ((string)(LateBoundObject["__CLASS"]));
					if (((null == strRet) 
								|| (string.Empty == strRet))) {
						strRet = _createdClassName;
					}
				}
				return strRet;
			}
		}
        
        // OriginatingNamespace
		public string OriginatingNamespace
		{
			get
			{
				// Fixed text that does not follow StaticScope or the scope an instance was loaded
				// from.
				return "ROOT\\virtualization\\v2";
			}
		}
        
        // StaticScope
		public static System.Management.ManagementScope StaticScope { get; set; }
        
		/// <summary>
		/// Text properties like this cast the raw value straight to string, so an unset property
		/// reads as null.
		/// </summary>
		public string Caption
		{
			get
			{
				return ((string)(LateBoundObject["Caption"]));
			}
		}
		
		// Indicates whether property 'ConsistencyLevel' was set
		public bool IsConsistencyLevelNull
		{
			get
			{
				// True when WMI left ConsistencyLevel unset, which is what
				// ShouldSerializeConsistencyLevel inverts.
				if ((LateBoundObject["ConsistencyLevel"] == null)) {
					return true;
				}
				else {
					return false;
				}
			}
		}
		
		[TypeConverter(typeof(WmiValueTypeConverter))]
		[Description("Consistency level of the snapshot.")]
		public ConsistencyLevelValues ConsistencyLevel
		{
			get
			{
				if ((LateBoundObject["ConsistencyLevel"] == null)) {
					// An unset value reads as 3, which is DynamicBasedonVmSettings. A set value
					// such as 1 passes through Convert.ToInt32 and becomes ApplicationConsistent.
					return ((ConsistencyLevelValues)(System.Convert.ToInt32(3)));
				}
				return ((ConsistencyLevelValues)(System.Convert.ToInt32(LateBoundObject["ConsistencyLevel"])));
			}
		}
		
		public string Description
		{
			get
			{
				return ((string)(LateBoundObject["Description"]));
			}
		}
		
		public string ElementName
		{
			get
			{
				return ((string)(LateBoundObject["ElementName"]));
			}
		}
		
		// Indicates whether property 'IgnoreNonSnapshottableDisks' was set
		public bool IsIgnoreNonSnapshottableDisksNull
		{
			get
			{
				if ((LateBoundObject["IgnoreNonSnapshottableDisks"] == null)) {
					return true;
				}
				else {
					return false;
				}
			}
		}
		
		[TypeConverter(typeof(WmiValueTypeConverter))]
		[Description("Specifies if non-snapshottable disks like passthrough disks and Fibre Channel Disks are to be ignored while creating the snapshot.")]
		public bool IgnoreNonSnapshottableDisks
		{
			get
			{
				// An unset value reads as false, since Convert.ToBoolean(0) is false. A set value
				// must already be a boxed bool for the cast below.
				if ((LateBoundObject["IgnoreNonSnapshottableDisks"] == null)) {
					return System.Convert.ToBoolean(0);
				}
				return ((bool)(LateBoundObject["IgnoreNonSnapshottableDisks"]));
			}
		}
		
		public string InstanceId
		{
			get
			{
				// Reads the InstanceID key, the same value ConstructPath quotes into an object
				// path.
				return ((string)(LateBoundObject["InstanceID"]));
			}
		}
        #endregion
		// Converter class to handle Enum and Boolean types
		public class WmiValueTypeConverter : TypeConverter
		{
			
			private TypeConverter _baseConverter;
			
			private Type _baseType;
			
			public WmiValueTypeConverter(Type inBaseType)
			{
				// ComponentModel builds this converter with the property's type, such as
				// ConsistencyLevelValues or bool. Every member except ConvertTo forwards straight
				// to the default converter for that type.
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
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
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
				// Enum properties: a value already of the target type comes back unchanged.
				if ((_baseType.BaseType == typeof(System.Enum))) {
					if (((value != null) 
								&& (value.GetType() == destinationType))) {
						return value;
					}
					// When the property reports nothing to serialize, an enum converts to the text
					// NULL_ENUM_VALUE rather than to a member name.
					if (((value == null) 
								&& ((context != null) 
								&& (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
						return "NULL_ENUM_VALUE";
					}
					return _baseConverter.ConvertTo(context, culture, value, destinationType);
				}
				// Bool properties: a null value that reports nothing to serialize converts to an
				// empty string rather than to False.
				if (((_baseType == typeof(bool)) 
							&& (_baseType.BaseType == typeof(System.ValueType)))) {
					if (((value == null) 
								&& ((context != null) 
								&& (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
						return "";
					}
					return _baseConverter.ConvertTo(context, culture, value, destinationType);
				}
				// Any other type converts to an empty string whenever its property reports nothing
				// to serialize, regardless of value.
				if (((context != null) 
							&& (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
					return "";
				}
				return _baseConverter.ConvertTo(context, culture, value, destinationType);
			}
		}
        
        // Embedded class to represent WMI system properties.
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public class ManagementSystemProperties
		{
			#region Properties
			/// <summary>
			/// Each property here reads a WMI system property, named with a leading double
			/// underscore, from the object given to the constructor. Genus and PropertyCount are
			/// cast straight to int.
			/// </summary>
			public int Genus
			{
				get
				{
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
					// The same ancestor list that CheckIfProperClass walks when matching
					// subclasses.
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
			#endregion

			private System.Management.ManagementBaseObject _privateLateBoundObject;
			
			/// <summary>
			/// Keeps a reference to the object passed; each property reads from it on access rather
			/// than from a copy.
			/// </summary>
			public ManagementSystemProperties(System.Management.ManagementBaseObject managedObject)
			{
				_privateLateBoundObject = managedObject;
			}
		}
        
		// Collection class for the managed object
		public class VirtualSystemSnapshotSettingDataCollection : System.Collections.ICollection
		{
            System.Management.ManagementObjectCollection _privColObj;

			/// <summary>
			/// Holds the raw WMI results; wrapping into VirtualSystemSnapshotSettingData happens
			/// only in CopyTo and in the enumerator.
			/// </summary>
			public VirtualSystemSnapshotSettingDataCollection(System.Management.ManagementObjectCollection objCollection)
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
					// Returns this wrapper itself, not the inner collection's SyncRoot.
					return this;
				}
			}

            public virtual void CopyTo(System.Array array, int index)
            {
                // The raw objects are copied first, then each copied slot is replaced with a wrapper
                // around the object it holds.
                _privColObj.CopyTo(array, index);
                int nCtr;
				// Example: index 2 with Count 3 rewrites slots 2, 3 and 4. The array must accept
				// the wrapper type, since wrappers replace the ManagementObject values.
				for (nCtr = index; (nCtr < index + _privColObj.Count); nCtr = (nCtr + 1)) {
					array.SetValue(new VirtualSystemSnapshotSettingData(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
				}
            }

			public virtual System.Collections.IEnumerator GetEnumerator()
			{
				// Each call returns a new enumerator over the inner collection, wrapped so items
				// come out as VirtualSystemSnapshotSettingData.
				return new VirtualSystemSnapshotSettingDataCollection.VirtualSystemSnapshotSettingDataEnumerator(_privColObj.GetEnumerator());
			}
            
			// Enumerator implementation for enumerating instances of the class
			public class VirtualSystemSnapshotSettingDataEnumerator : System.Collections.IEnumerator
			{
				
				private System.Management.ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum;
				
				public VirtualSystemSnapshotSettingDataEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
				{
					_privObjEnum = objEnum;
				}
				
				public virtual object Current
				{
					get
					{
						// Every read of Current builds a new wrapper, so two reads return distinct
						// objects around the same ManagementObject.
						return new VirtualSystemSnapshotSettingData(((System.Management.ManagementObject)(_privObjEnum.Current)));
					}
				}
				
				public virtual bool MoveNext()
				{
					// Advancing goes straight to the inner WMI enumerator; no wrapper is built
					// until Current is read.
					return _privObjEnum.MoveNext();
				}
				
				public virtual void Reset()
				{
					_privObjEnum.Reset();
				}
			}
		}
    }
}
