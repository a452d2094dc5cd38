namespace TorviTor.wmi
{
    using System;
    using System.Management;
    using System.Runtime.Serialization;

    // An early bound class for the WMI class Msvm_VirtualSystemSettingData, with the members that
    // the provider uses. It is a DataContract so that CreateSnapshot's JSON result names each
    // checkpoint it made.
    [DataContract()]
    public class VirtualSystemSettingData
    {
        // Private property to hold the name of WMI class which created this class.
        private const string CreatedClassName = "Msvm_VirtualSystemSettingData";

        // Base object on which the properties of this instance operate.
        private readonly ManagementObject _privateLateBoundObject;

        public VirtualSystemSettingData(ManagementObject theObject)
        {
            _privateLateBoundObject = theObject;
        }

        [DataMember()]
        public string InstanceID
        {
            get { return (string)_privateLateBoundObject["InstanceID"]; }
            protected set { throw new NotSupportedException(); }
        }

        [DataMember()]
        public string ElementName
        {
            get { return (string)_privateLateBoundObject["ElementName"]; }
            protected set { throw new NotSupportedException(); }
        }

        [DataMember()]
        public string VirtualSystemIdentifier
        {
            get { return (string)_privateLateBoundObject["VirtualSystemIdentifier"]; }
            protected set { throw new NotSupportedException(); }
        }

        [DataMember()]
        public string VirtualSystemType
        {
            get { return (string)_privateLateBoundObject["VirtualSystemType"]; }
            protected set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Runs a WQL query on Msvm_VirtualSystemSettingData in the virtualization v2 namespace
        /// and returns the raw ManagementObjects. condition is the body of the WHERE clause.
        /// </summary>
        public static ManagementObjectCollection GetUnboundInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if ((mgmtScope == null))
            {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
            }
            ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery(CreatedClassName, condition, selectedProperties));
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            return objectSearcher.Get();
        }
    }
}
