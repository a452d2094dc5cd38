/*
 * Wraps the WMI class Msvm_VirtualSystemMigrationSettingData in the ROOT\virtualization\v2
 * namespace as a typed object over System.Management. Every constructor and factory ends by
 * setting LateBoundObject, and each typed property reads or writes one named WMI property through
 * it. On a bound instance, setters call Put at once while AutoCommit is true, and Initialize turns
 * AutoCommit on. An instance is either bound, holding a ManagementObject with a scope and path, or
 * embedded, wrapping a ManagementBaseObject; in embedded mode Scope and Path return null and
 * commits do nothing. Static GetInstances overloads query the class, using StaticScope or a new
 * scope on the same namespace, and return a collection that wraps each result only when it is
 * read.
 */
namespace TorviTor.wmi {
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Collections;
    using System.Globalization;

    public class VirtualSystemMigrationSettingData : IDisposable
    {
        /// <summary>
        /// The numbers match the integers stored in the WMI TransportType property. NullEnumValue
        /// (0) is never stored: it stands for a null property, so the getter returns it when the
        /// property is unset and the setter writes null when given it.
        /// </summary>
        public enum TransportTypeValues : int
        {
            Tcp = 5,
            Smb = 32768,
            NullEnumValue = 0,
        }

        /// <summary>
        /// Set by InitializeObject or by the ManagementObject constructor and left null by the
        /// embedded constructor. The Scope, Path, setter, Reset and commit members check
        /// _isEmbedded before they use it.
        /// </summary>
        private ManagementObject _privateLateBoundObject;
        /// <summary>
        /// Assigned only when wrapping an embedded ManagementBaseObject, and in that case it is
        /// also the object LateBoundObject points at.
        /// </summary>
        private readonly ManagementBaseObject _embeddedObj;
        /// <summary>
        /// True selects embedded mode, in which Scope and Path return null and no Put is issued
        /// from any setter, Reset method or CommitObject.
        /// </summary>
        private bool _isEmbedded;
        /// <summary>
        /// Makes Dispose idempotent: once it is set, later calls return at once.
        /// </summary>
        private bool _disposedValue;

        public VirtualSystemMigrationSettingData() : base() {
            // With no path, InitializeObject skips the class check and creates an empty
            // ManagementObject with a null scope.
            InitializeObject(null, null, null);
        }

        public VirtualSystemMigrationSettingData(string keyInstanceId) : base() {
            // Builds the object path from the InstanceID key and checks its class name before
            // binding. For example, keyInstanceId abc gives
            // ROOT\virtualization\v2:Msvm_VirtualSystemMigrationSettingData.InstanceID="abc".
            InitializeObject(null, new ManagementPath(ConstructPath(keyInstanceId)), null);
        }

        public VirtualSystemMigrationSettingData(ManagementScope mgmtScope, string keyInstanceId) : base() {
            InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyInstanceId)), null);
        }

        public VirtualSystemMigrationSettingData(ManagementPath path, ObjectGetOptions getOptions) : base() {
            InitializeObject(null, path, getOptions);
        }

        public VirtualSystemMigrationSettingData(ManagementScope mgmtScope, ManagementPath path) : base() {
            InitializeObject(mgmtScope, path, null);
        }

        public VirtualSystemMigrationSettingData(ManagementPath path) : base() {
            InitializeObject(null, path, null);
        }

        /// <summary>
        /// Every path-based constructor goes through InitializeObject. It throws ArgumentException
        /// unless the path's class, or the class or ancestors of the object fetched for it, is
        /// Msvm_VirtualSystemMigrationSettingData.
        /// </summary>
        public VirtualSystemMigrationSettingData(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) : base() {
            InitializeObject(mgmtScope, path, getOptions);
        }

        public VirtualSystemMigrationSettingData(ManagementObject theObject) : base() {
            // Turns on AutoCommit and marks the wrapper as bound before the passed object is
            // checked and adopted.
            Initialize();
            // Accepts the object when its __CLASS matches without regard to case, or when the
            // class name appears in its __DERIVATION list, so instances of subclasses pass too.
            if ((CheckIfProperClass(theObject) == true)) {
                _privateLateBoundObject = theObject;
                SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
                // SystemProperties and LateBoundObject refer to the same passed-in object, so the
                // caller's own reference sees every change made through this wrapper.
                LateBoundObject = _privateLateBoundObject;
            }
            else {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        // <summary>
        // Constructor to wrap objects that are gotten via 
        // embedded properties and methods
        // </summary>
        public VirtualSystemMigrationSettingData(ManagementBaseObject theObject) : base() {
            // Initialize writes _isEmbedded false here; it becomes true only after the class check
            // passes below.
            Initialize();
            if ((CheckIfProperClass(theObject) == true)) {
                _embeddedObj = theObject;
                SystemProperties = new ManagementSystemProperties(theObject);
                // Embedded wrappers still read and write through LateBoundObject, but writes stay
                // in this in-memory object because embedded mode never calls Put.
                LateBoundObject = _embeddedObj;
                _isEmbedded = true;
            }
            else {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        public string OriginatingNamespace {
            get {
                // Returns a constant; it does not look at the scope of the bound object.
                return "ROOT\\virtualization\\v2";
            }
        }

        public string ManagementClassName {
            get {
                // Starts from the constant class name and then prefers the live object's __CLASS,
                // so an instance of a subclass reports its own class. A null or empty __CLASS
                // falls back to the constant.
                string strRet = _createdClassName;
                // During construction LateBoundObject is still null, so CheckIfProperClass
                // compares against the constant name.
                if ((LateBoundObject != null)) {
                    if ((LateBoundObject.ClassPath != null)) {
                        strRet = (string)(LateBoundObject["__CLASS"]);
                        if (((strRet == null) 
                                    || (strRet == string.Empty))) {
                            strRet = _createdClassName;
                        }
                    }
                }
                return strRet;
            }
        }

        /// <summary>
        /// Set once by each successful constructor, over the same underlying object as
        /// LateBoundObject.
        /// </summary>
        public ManagementSystemProperties SystemProperties {get; private set;}

        /// <summary>
        /// Every typed property indexes this object by WMI property name. It holds either the bound
        /// ManagementObject or the embedded base object.
        /// </summary>
        public ManagementBaseObject LateBoundObject {get; private set;}

        public ManagementScope Scope {
            get {
                if ((_isEmbedded == false)) {
                    // Embedded wrappers have no scope and report null.
                    return _privateLateBoundObject.Scope;
                }
                else {
                    return null;
                }
            }
            set {
                if ((_isEmbedded == false)) {
                    // On an embedded wrapper the assignment is ignored and no error is raised.
                    _privateLateBoundObject.Scope = value;
                }
            }
        }

        /// <summary>
        /// Initialize sets this to true, so by default each setter and Reset method writes straight
        /// to WMI with Put. Set it to false to gather several changes and then send them with a
        /// single CommitObject call.
        /// </summary>
        public bool AutoCommit {get; set;}

        public ManagementPath Path {
            get {
                if ((_isEmbedded == false)) {
                    return _privateLateBoundObject.Path;
                }
                else {
                    return null;
                }
            }
            set {
                if ((_isEmbedded == false)) {
                    // The new path must name this class, either directly or through a fetched
                    // object whose __CLASS or __DERIVATION matches. Otherwise the assignment
                    // throws and the old path stays in place.
                    if ((CheckIfProperClass(null, value, null) != true)) {
                        throw new System.ArgumentException("Class name does not match.");
                    }
                    _privateLateBoundObject.Path = value;
                }
            }
        }

        /// <summary>
        /// Shared by every static GetInstances overload and both factory methods when no scope is
        /// passed. While it is null, each of those calls builds a new scope on the virtualization
        /// v2 namespace.
        /// </summary>
        public static ManagementScope StaticScope {get; set;}

        /// <summary>
        /// Tells an unset Bandwidth apart from a stored 0, which the Bandwidth getter alone cannot
        /// do.
        /// </summary>
        public bool IsBandwidthNull {
            get {
                if ((LateBoundObject["Bandwidth"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        public ushort Bandwidth {
            get {
                if ((LateBoundObject["Bandwidth"] == null)) {
                    // An unset WMI value is reported as 0.
                    return System.Convert.ToUInt16(0);
                }
                else {
                    // The unboxing cast needs the value to be boxed as ushort; a value boxed as
                    // any other type makes it throw InvalidCastException.
                    return ((ushort)(LateBoundObject["Bandwidth"]));
                }
            }
        }

        public string BandwidthUnit {
            get {
                // Read-only string properties return whatever the object holds, including null
                // when the property is unset.
                return ((string)(LateBoundObject["BandwidthUnit"]));
            }
        }

        public string Caption {
            get {
                return ((string)(LateBoundObject["Caption"]));
            }
        }

        public string Description {
            get {
                return ((string)(LateBoundObject["Description"]));
            }
        }

        // For storage migration it will be NULL. For virtual system 
        // migration, client can provide a list of IP addresses of the 
        // destination host.
        //
        [System.ComponentModel.Description("For storage migration it will be NULL. For virtual system \nmigration, client can provide a list of IP addresses of the \ndestination host.")]
        public string[] DestinationIpAddressList {
            get {
                // Returns the array as stored in the object, or null when the property is unset.
                return ((string[])(LateBoundObject["DestinationIPAddressList"]));
            }
            set {
                // Writes into the local object first. The Put that follows sends the whole object
                // to WMI, but only for a bound wrapper with AutoCommit on.
                LateBoundObject["DestinationIPAddressList"] = value;
                if (((_isEmbedded == false) 
                            && (AutoCommit == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }

        // If we have a planned computer system at migration destination then 
        // DestinationPlannedVirtualSystemId could be set to
        // the GUID of the destination Planned VM where the VM needs to
        // migrate. This is useful for cases where user has created a
        // planned VM at the destination along with resource fixup, and
        // wants a VM from source to migrate into this planned VM.
        //
        [System.ComponentModel.Description("If we have a planned computer system at migration destination then DestinationPlannedVirtualSystemId could be set to\r\nthe GUID of the destination Planned VM where the VM needs to\r\nmigrate. This is useful for cases where user has created a\r\nplanned VM at the destination along with resource fixup, and\r\nwants a VM from source to migrate into this planned VM.")]
        public string DestinationPlannedVirtualSystemId {
            get {
                return ((string)(LateBoundObject["DestinationPlannedVirtualSystemId"]));
            }
            set {
                // Same sequence of write and optional Put as the other setters; assigning null
                // clears the property.
                LateBoundObject["DestinationPlannedVirtualSystemId"] = value;
                if (((_isEmbedded == false) 
                            && (AutoCommit == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }

        public string ElementName {
            get {
                return ((string)(LateBoundObject["ElementName"]));
            }
        }

        /// <summary>
        /// Tells an unset EnableCompression apart from a stored false.
        /// </summary>
        public bool IsEnableCompressionNull {
            get {
                if ((LateBoundObject["EnableCompression"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        // For live migration, this could be set to TRUE or FALSE to determine
        // whether to compress the live migration traffic or not.
        //
        [System.ComponentModel.Description("For live migration, this could be set to TRUE or FALSE to determine\nwhether to compress the live migration traffic or not.")]
        public bool EnableCompression {
            get {
                if ((LateBoundObject["EnableCompression"] == null)) {
                    // An unset value maps to false, because Convert.ToBoolean(0) is false.
                    return System.Convert.ToBoolean(0);
                }
                else {
                    return ((bool)(LateBoundObject["EnableCompression"]));
                }
            }
            set {
                LateBoundObject["EnableCompression"] = value;
                if (((_isEmbedded == false) 
                            && (AutoCommit == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }

        /// <summary>
        /// The key that ConstructPath puts into the object path; this wrapper gives it no setter.
        /// </summary>
        public string InstanceId {
            get {
                return ((string)(LateBoundObject["InstanceID"]));
            }
        }

        public bool IsMigrationTypeNull {
            get {
                if ((LateBoundObject["MigrationType"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        // MigrationType describes the type of migration operation to 
        // be performed.
        //
        [System.ComponentModel.Description("MigrationType describes the type of migration operation to \nbe performed.\n")]
        public MigrationTypeValues MigrationType {
            get {
                // An unset property maps to MigrationTypeValues.NullEnumValue, the same value the
                // setter turns back into null.
                if ((LateBoundObject["MigrationType"] == null)) {
                    return MigrationTypeValues.NullEnumValue;
                }
                else {
                    // Convert.ToInt32 accepts whichever integer type WMI boxed the value as, which
                    // a direct cast to the enum would not, and the result is then cast to the
                    // enum.
                    return ((MigrationTypeValues)(System.Convert.ToInt32(LateBoundObject["MigrationType"])));
                }
            }
            set {
                // NullEnumValue clears the property by writing null instead of storing its number.
                if ((value == MigrationTypeValues.NullEnumValue)) {
                    LateBoundObject["MigrationType"] = null;
                }
                else {
                    LateBoundObject["MigrationType"] = value;
                }
                if (((_isEmbedded == false) 
                            && (AutoCommit == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }

        public string OtherTransportType {
            get {
                return ((string)(LateBoundObject["OtherTransportType"]));
            }
        }

        public bool IsPriorityNull {
            get {
                if ((LateBoundObject["Priority"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Like Bandwidth, an unset Priority reads as 0; IsPriorityNull tells the two cases apart.
        /// </summary>
        public ushort Priority {
            get {
                if ((LateBoundObject["Priority"] == null)) {
                    return System.Convert.ToUInt16(0);
                }
                else {
                    return ((ushort)(LateBoundObject["Priority"]));
                }
            }
        }

        public bool IsRetainVhdCopiesOnSourceNull {
            get {
                if ((LateBoundObject["RetainVhdCopiesOnSource"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        // For storage migration, this could be set to TRUE or FALSE
        // to determine whether, at the end of a storage migration, when the
        // source host is beeing clean up, the read only VHDs should be removed
        // or not.
        //
        [System.ComponentModel.Description("For storage migration, this could be set to TRUE or FALSE\nto determine whether, at the end of a storage migration, when the\nsource host is beeing clean up, the read only VHDs should be removedor not.")]
        public bool RetainVhdCopiesOnSource {
            get {
                if ((LateBoundObject["RetainVhdCopiesOnSource"] == null)) {
                    // An unset value maps to false, so use IsRetainVhdCopiesOnSourceNull to tell
                    // an unset value from a stored false.
                    return System.Convert.ToBoolean(0);
                }
                else {
                    return ((bool)(LateBoundObject["RetainVhdCopiesOnSource"]));
                }
            }
            set {
                LateBoundObject["RetainVhdCopiesOnSource"] = value;
                if (((_isEmbedded == false) 
                            && (AutoCommit == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }

        public bool IsTransportTypeNull {
            get {
                if ((LateBoundObject["TransportType"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        // TransportType indicates the type of transport to be applied for a virtual system migration operation.
        // - 5(TCP) indicates the TCP transport type.
        // - 32768(SMB) indicates that the transport type to
        // be used is SMB for transfer the VM state.
        //
        [System.ComponentModel.Description("TransportType indicates the type of transport to be applied for a virtual system migration operation.\n- 5(TCP) indicates the TCP transport type.\n- 32768(SMB) indicates that the transport type to\nbe used is SMB for transfer the VM state.\n")]
        public TransportTypeValues TransportType {
            get {
                if ((LateBoundObject["TransportType"] == null)) {
                    return TransportTypeValues.NullEnumValue;
                }
                else {
                    // A stored 32768 becomes TransportTypeValues.Smb. A number with no named
                    // member still converts and gives an unnamed enum value.
                    return ((TransportTypeValues)(System.Convert.ToInt32(LateBoundObject["TransportType"])));
                }
            }
            set {
                if ((value 
                            == TransportTypeValues.NullEnumValue)) {
                    // NullEnumValue is written as null, so the property is cleared instead of
                    // being stored as 0.
                    LateBoundObject["TransportType"] = null;
                }
                else {
                    LateBoundObject["TransportType"] = value;
                }
                if (((_isEmbedded == false) 
                            && (AutoCommit == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }

        /// <summary>
        /// Takes the cheap route first: a path whose ClassName matches ManagementClassName, without
        /// regard to case, passes without contacting WMI. Otherwise it builds a ManagementObject
        /// from the scope, path and options, and checks that object's class and ancestors.
        /// </summary>
        private bool CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions optionsParam) {
            if (((path != null) 
                        && (string.Compare(path.ClassName, this.ManagementClassName, true, CultureInfo.InvariantCulture) == 0))) {
                return true;
            }
            else {
                // Reading __CLASS and __DERIVATION on this new object makes System.Management
                // fetch it from WMI.
                return CheckIfProperClass(new ManagementObject(mgmtScope, path, optionsParam));
            }
        }

        /// <summary>
        /// Checks __CLASS first and then walks __DERIVATION, the list of ancestor classes, so an
        /// object of a subclass also passes. The comparison ignores case and uses the invariant
        /// culture, so msvm_virtualsystemmigrationsettingdata matches.
        /// </summary>
        private bool CheckIfProperClass(ManagementBaseObject theObj) {
            if (((theObj != null) 
                        && (string.Compare(((string)(theObj["__CLASS"]))
                        , this.ManagementClassName, true, CultureInfo.InvariantCulture) == 0))) {
                return true;
            }
            else {
                System.Array parentClasses = ((System.Array)(theObj["__DERIVATION"]));
                if ((parentClasses != null)) {
                    int count = 0;
                    for (count = 0; (count < parentClasses.Length); count = (count + 1)) {
                        if ((string.Compare(((string)(parentClasses.GetValue(count)))
                                    , this.ManagementClassName, true, CultureInfo.InvariantCulture) == 0)) {
                            return true;
                        }
                    }
                }
            }
            // Reached when neither the class nor any ancestor matches, or when the object has no
            // __DERIVATION.
            return false;
        }

        /// <summary>
        /// The ShouldSerialize and Reset methods follow the naming rule that TypeDescriptor finds
        /// by reflection. Under it a property is reported as worth serializing only when its WMI
        /// value is not null.
        /// </summary>
        private bool ShouldSerializeBandwidth() {
            if ((this.IsBandwidthNull == false)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the value to null and, like the setters, commits at once for a bound wrapper with
        /// AutoCommit on.
        /// </summary>
        private void ResetDestinationIpAddressList() {
            LateBoundObject["DestinationIPAddressList"] = null;
            if (((_isEmbedded == false) 
                        && (AutoCommit == true))) {
                _privateLateBoundObject.Put();
            }
        }

        private void ResetDestinationPlannedVirtualSystemId() {
            LateBoundObject["DestinationPlannedVirtualSystemId"] = null;
            if (((_isEmbedded == false) 
                        && (AutoCommit == true))) {
                _privateLateBoundObject.Put();
            }
        }

        private bool ShouldSerializeEnableCompression() {
            if ((this.IsEnableCompressionNull == false)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setting null leaves the property unset, so IsEnableCompressionNull becomes true and the
        /// getter reads false.
        /// </summary>
        private void ResetEnableCompression() {
            LateBoundObject["EnableCompression"] = null;
            if (((_isEmbedded == false) 
                        && (AutoCommit == true))) {
                _privateLateBoundObject.Put();
            }
        }

        private bool ShouldSerializeMigrationType() {
            if ((this.IsMigrationTypeNull == false)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After this runs, the MigrationType getter returns NullEnumValue.
        /// </summary>
        private void ResetMigrationType() {
            LateBoundObject["MigrationType"] = null;
            if (((_isEmbedded == false) 
                        && (AutoCommit == true))) {
                _privateLateBoundObject.Put();
            }
        }

        /// <summary>
        /// Priority and Bandwidth have ShouldSerialize methods but no Reset methods, matching their
        /// read-only properties.
        /// </summary>
        private bool ShouldSerializePriority() {
            if ((this.IsPriorityNull == false)) {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeRetainVhdCopiesOnSource() {
            if ((this.IsRetainVhdCopiesOnSourceNull == false)) {
                return true;
            }
            return false;
        }

        private void ResetRetainVhdCopiesOnSource() {
            LateBoundObject["RetainVhdCopiesOnSource"] = null;
            if (((_isEmbedded == false) 
                        && (AutoCommit == true))) {
                _privateLateBoundObject.Put();
            }
        }

        private bool ShouldSerializeTransportType() {
            if ((this.IsTransportTypeNull == false)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After this runs, the TransportType getter returns NullEnumValue.
        /// </summary>
        private void ResetTransportType() {
            LateBoundObject["TransportType"] = null;
            if (((_isEmbedded == false) 
                        && (AutoCommit == true))) {
                _privateLateBoundObject.Put();
            }
        }

        // <summary>
        // Summary : Commits the object.
        // </summary>
        public void CommitObject() {
            // Explicit commit for use when AutoCommit is off. On an embedded wrapper it does
            // nothing, since there is no bound object to Put.
            if ((_isEmbedded == false)) {
                _privateLateBoundObject.Put();
            }
        }

        // <summary>
        // Summary : Commits the object.
        // </summary>
        public void CommitObject(PutOptions putOptions) {
            if ((_isEmbedded == false)) {
                // Same as the overload above, with caller-supplied PutOptions such as a PutType of
                // UpdateOnly or CreateOnly.
                _privateLateBoundObject.Put(putOptions);
            }
        }

        private void Initialize() {
            // Restores the default mode, bound and auto-committing; every constructor runs this
            // before anything else.
            AutoCommit = true;
            _isEmbedded = false;
        }

        private static string ConstructPath(string keyInstanceId) {
            string strPath = "ROOT\\virtualization\\v2:Msvm_VirtualSystemMigrationSettingData";
            // The key is wrapped in double quotes after .InstanceID=, and no characters inside the
            // key are escaped.
            strPath = string.Concat(strPath, string.Concat(".InstanceID=", string.Concat("\"", keyInstanceId + "\"")));
            return strPath;
        }

        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) {
            Initialize();
            // A null path skips validation and yields an unbound, empty ManagementObject.
            if ((path != null)) {
                if ((CheckIfProperClass(mgmtScope, path, getOptions) != true)) {
                    throw new System.ArgumentException("Class name does not match.");
                }
            }
            // A new ManagementObject is created here even when CheckIfProperClass built one for
            // its check, so the object used for the check is not reused.
            _privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            SystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
            LateBoundObject = _privateLateBoundObject;
        }

        // GET COLLECTION OF ALL CLASS INSTANCES
        public static VirtualSystemMigrationSettingDataCollection GetInstances() {
            // These overloads forward nulls to the three-argument query overload, which then
            // selects every property with no filter.
            return GetInstances(null, null, null);
        }

        public static VirtualSystemMigrationSettingDataCollection GetInstances(string condition) {
            return GetInstances(null, condition, null);
        }

        public static VirtualSystemMigrationSettingDataCollection GetInstances(string[] selectedProperties) {
            return GetInstances(null, null, selectedProperties);
        }

        public static VirtualSystemMigrationSettingDataCollection GetInstances(string condition, string[] selectedProperties) {
            return GetInstances(null, condition, selectedProperties);
        }

        /// <summary>
        /// Unlike the query-based overloads, this one lists the class directly through
        /// ManagementClass.GetInstances with the given options.
        /// </summary>
        public static VirtualSystemMigrationSettingDataCollection GetInstances(ManagementScope mgmtScope, EnumerationOptions enumOptions) {
            if ((mgmtScope == null)) {
                if ((StaticScope == null)) {
                    // The scope is chosen in order: the argument, then StaticScope, then a new
                    // scope on the virtualization v2 namespace.
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else {
                    mgmtScope = StaticScope;
                }
            }
            ManagementPath pathObj = new ManagementPath();
            pathObj.ClassName = "Msvm_VirtualSystemMigrationSettingData";
            pathObj.NamespacePath = "root\\virtualization\\v2";
            ManagementClass clsObject = new ManagementClass(mgmtScope, pathObj, null);
            if ((enumOptions == null)) {
                enumOptions = new EnumerationOptions();
                // Default options set EnsureLocatable, so the returned objects carry system
                // properties such as __PATH and __RELPATH and their Path stays usable.
                enumOptions.EnsureLocatable = true;
            }
            // Results are wrapped lazily: the collection turns each ManagementObject into a
            // wrapper only during enumeration or CopyTo.
            return new VirtualSystemMigrationSettingDataCollection(clsObject.GetInstances(enumOptions));
        }

        public static VirtualSystemMigrationSettingDataCollection GetInstances(ManagementScope mgmtScope, string condition) {
            return GetInstances(mgmtScope, condition, null);
        }

        public static VirtualSystemMigrationSettingDataCollection GetInstances(ManagementScope mgmtScope, string[] selectedProperties) {
            return GetInstances(mgmtScope, null, selectedProperties);
        }

        /// <summary>
        /// Builds a WQL SELECT on the class with an optional WHERE condition and property list. For
        /// example, condition Priority &gt; 0 with selectedProperties {InstanceID} selects only
        /// InstanceID from the matching rows.
        /// </summary>
        public static VirtualSystemMigrationSettingDataCollection GetInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties) {
            if ((mgmtScope == null)) {
                if ((StaticScope == null)) {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else {
                    mgmtScope = StaticScope;
                }
            }
            ManagementObjectSearcher ObjectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Msvm_VirtualSystemMigrationSettingData", condition, selectedProperties));
            EnumerationOptions enumOptions = new EnumerationOptions();
            // The caller cannot pass options here; every search uses a new EnumerationOptions with
            // EnsureLocatable set.
            enumOptions.EnsureLocatable = true;
            ObjectSearcher.Options = enumOptions;
            return new VirtualSystemMigrationSettingDataCollection(ObjectSearcher.Get());
        }

        private static readonly string _createdWmiNamespace = "ROOT\\virtualization\\v2";
        /// <summary>
        /// ManagementClassName and both factory methods use these constants; ConstructPath and
        /// GetInstances repeat the same text inline.
        /// </summary>
        private static readonly string _createdClassName = "Msvm_VirtualSystemMigrationSettingData";

        // Factory method for creating new instances of the Msvm_VirtualSystemMigrationSettingData class.
        public static VirtualSystemMigrationSettingData CreateInstance() {
            // Spawns a new, unsaved instance from the class definition and wraps it through the
            // ManagementObject constructor, so it is bound and auto-committing. It exists in WMI
            // only after a setter, a Reset method or CommitObject calls Put.
            ManagementScope mgmtScope = null;
            if ((StaticScope == null)) {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            else {
                mgmtScope = StaticScope;
            }
            ManagementPath newPath = new ManagementPath(_createdClassName);
            ManagementClass clsObject = new ManagementClass(mgmtScope, newPath, null);
            return new VirtualSystemMigrationSettingData(clsObject.CreateInstance());
        }

        // Factory method for creating a new unwrapped instance of the Msvm_VirtualSystemMigrationSettingData class.
        public static System.Management.ManagementObject CreateUnboundInstance() {
            // Same scope choice and spawning as CreateInstance, but returns the raw
            // ManagementObject without a wrapper.
            ManagementScope mgmtScope = null;
            if ((StaticScope == null)) {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            else {
                mgmtScope = StaticScope;
            }
            ManagementPath newPath = new ManagementPath(_createdClassName);
            ManagementClass clsObject = new ManagementClass(mgmtScope, newPath, null);
            return clsObject.CreateInstance();
        }

        // Delete object
        public void Delete() {
            // Removes the instance behind the bound object from WMI.
            _privateLateBoundObject.Delete();
        }

        protected virtual void Dispose(bool disposing) {
            if (_disposedValue) {
                return;
            }
            // Only the bound ManagementObject is disposed; the null-conditional call covers
            // embedded wrappers, where it is never set.
            _privateLateBoundObject?.Dispose();
            _disposedValue = true;
        }

        public void Dispose() {
            // The disposing flag does not change what Dispose(bool) does.
            Dispose(true);
        }

        // Summary: Wrapper class for the collection of WMI objects of type Msvm_VirtualSystemMigrationSettingData
        public class VirtualSystemMigrationSettingDataCollection : ICollection {
            /// <summary>
            /// The underlying WMI result set; Count, IsSynchronized, CopyTo and enumeration all go
            /// to it.
            /// </summary>
            private readonly ManagementObjectCollection _privColObj;

            public VirtualSystemMigrationSettingDataCollection(ManagementObjectCollection objCollection)  : base() {
                _privColObj = objCollection;
            }

            public virtual int Count => _privColObj.Count;

            public virtual bool IsSynchronized => _privColObj.IsSynchronized;

            /// <summary>
            /// Returns the wrapper itself, not the sync root of the inner collection.
            /// </summary>
            public virtual object SyncRoot => this;

            public virtual void CopyTo(System.Array array, int index) {
                // First fills the array with raw ManagementObjects, then replaces each slot from
                // index to index + Count - 1 with a wrapper. For example, index 2 and 3 results
                // rewrite slots 2, 3 and 4.
                _privColObj.CopyTo(array, index);
                for (int i = index; (i < index + _privColObj.Count); i = (i + 1)) {
                    array.SetValue(new VirtualSystemMigrationSettingData(((ManagementObject)(array.GetValue(i)))), i);
                }
            }

            public virtual IEnumerator GetEnumerator() {
                // Wraps the inner enumerator, so no conversion happens until Current is read.
                return new VirtualSystemMigrationSettingDataEnumerator(_privColObj.GetEnumerator());
            }

            public class VirtualSystemMigrationSettingDataEnumerator : IEnumerator {

                private readonly ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum;

                public VirtualSystemMigrationSettingDataEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)  : base() {
                    _privObjEnum = objEnum;
                }

                /// <summary>
                /// Each read of Current builds a new wrapper, so two reads at the same position
                /// give two distinct wrappers over the same ManagementObject.
                /// </summary>
                public virtual object Current => (new VirtualSystemMigrationSettingData(((ManagementObject)(_privObjEnum.Current))));

                public virtual bool MoveNext() {
                    // Moving and resetting only move the inner enumerator; no wrappers are created
                    // here.
                    return _privObjEnum.MoveNext();
                }

                public virtual void Reset() {
                    _privObjEnum.Reset();
                }
            }
        }

        // Summary: Custom Type Converter to handle Nullable, Enum, and Value types for WMI
        public class WmiValueTypeConverter : TypeConverter {
            /// <summary>
            /// The converter for the underlying type, looked up once in the constructor and used by
            /// every delegated call.
            /// </summary>
            private readonly TypeConverter _baseConverter;
            private readonly Type _baseType;
            public WmiValueTypeConverter(Type inBaseType) : base() {
                _baseConverter = TypeDescriptor.GetConverter(inBaseType);
                _baseType = inBaseType;
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) {
                // Every member except ConvertTo passes straight through to the converter of the
                // underlying type.
                return _baseConverter.CanConvertFrom(context, srcType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType) {
                return _baseConverter.CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
                return _baseConverter.ConvertFrom(context, culture, value);
            }

            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
                return _baseConverter.CreateInstance(context, dictionary);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
                return _baseConverter.GetCreateInstanceSupported(context);
            }

            public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributeVar) {
                return _baseConverter.GetProperties(context, value, attributeVar);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
                return _baseConverter.GetPropertiesSupported(context);
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                return _baseConverter.GetStandardValues(context);
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return _baseConverter.GetStandardValuesExclusive(context);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return _baseConverter.GetStandardValuesSupported(context);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType) {
                // For enum types, a value already of the destination type is returned unchanged. A
                // null value on a property that should not be serialized becomes the text
                // NULL_ENUM_VALUE, and everything else goes to the underlying converter.
                if ((_baseType.BaseType == typeof(Enum))) {
                    if ((value.GetType() == destinationType)) {
                        return value;
                    }
                    if (((value == null) 
                                && ((context != null) 
                                && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                        return "NULL_ENUM_VALUE";
                    }
                    return _baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                // For bool, a null value on a property that should not be serialized shows as an
                // empty string.
                if (((_baseType == typeof(bool)) 
                            && (_baseType.BaseType == typeof(ValueType)))) {
                    if (((value == null) 
                                && ((context != null) 
                                && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                        return "";
                    }
                    return _baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                // For any other type, the result is an empty string whenever the property reports
                // it should not be serialized, whatever the value is.
                if (((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                    return "";
                }
                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }
        }

        // System properties class
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties {
            /// <summary>
            /// Holds the same object the outer wrapper was built with, and reads its WMI system
            /// properties, whose names begin with a double underscore, on every access.
            /// </summary>
            private readonly ManagementBaseObject _privateLateBoundObject;

            public ManagementSystemProperties(ManagementBaseObject managedObject) {
                _privateLateBoundObject = managedObject;
            }

            public int Genus {
                get {
                    return (int)(_privateLateBoundObject["__GENUS"]);
                }
            }

            public string Class {
                get {
                    return (string)(_privateLateBoundObject["__CLASS"]);
                }
            }

            public string Superclass {
                get {
                    return (string)(_privateLateBoundObject["__SUPERCLASS"]);
                }
            }

            public string Dynasty {
                get {
                    return (string)(_privateLateBoundObject["__DYNASTY"]);
                }
            }

            public string Relpath {
                get {
                    return (string)(_privateLateBoundObject["__RELPATH"]);
                }
            }

            public int PropertyCount {
                get {
                    return (int)(_privateLateBoundObject["__PROPERTY_COUNT"]);
                }
            }

            public string[] Derivation {
                get {
                    // __DERIVATION lists the ancestor classes; it is the same array that
                    // CheckIfProperClass walks.
                    return (string[])(_privateLateBoundObject["__DERIVATION"]);
                }
            }

            public string Server {
                get {
                    return (string)(_privateLateBoundObject["__SERVER"]);
                }
            }

            public string Namespace {
                get {
                    return (string)(_privateLateBoundObject["__NAMESPACE"]);
                }
            }
            
            public string PATH {
                get {
                    // __PATH is the full object path, including server and namespace.
                    return (string)(_privateLateBoundObject["__PATH"]);
                }
            }
        }
    }
}
