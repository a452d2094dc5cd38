namespace TorviTor.wmi
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;

    // An early bound class for the WMI class Msvm_VirtualSystemMigrationService, with the members
    // that the provider uses.
    public class VirtualSystemMigrationService
    {
        // Private property to hold the name of WMI class which created this class.
        private const string CreatedClassName = "Msvm_VirtualSystemMigrationService";

        // Private property to hold the 'ManagementObject' object which is the base of this class.
        private readonly ManagementObject _privateLateBoundObject;

        public VirtualSystemMigrationService(ManagementObject theObject)
        {
            _privateLateBoundObject = theObject;
        }

        public static IEnumerable<VirtualSystemMigrationService> GetInstances()
        {
            ManagementScope mgmtScope = new ManagementScope();
            mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
            ManagementClass clsObject = new ManagementClass(mgmtScope, new ManagementPath(CreatedClassName), null);
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            return clsObject.GetInstances(enumOptions).OfType<ManagementObject>()
                .Select(obj => new VirtualSystemMigrationService(obj)).ToList();
        }

        /// <summary>
        /// <para>Migrates computerSystem to destinationHost; for a storage migration the host is
        /// null and the new setting data names the new locations.</para>
        /// <param name="job">Reference to the Msvm_MigrationJob (may be null if job completed).</param>
        /// </summary>
        public uint MigrateVirtualSystemToHost(ManagementPath computerSystem, string destinationHost, string migrationSettingData, string[] newResourceSettingData, string newSystemSettingData, out ManagementPath job)
        {
            ManagementBaseObject inParams = _privateLateBoundObject.GetMethodParameters("MigrateVirtualSystemToHost");
            inParams["ComputerSystem"] = ((computerSystem == null) ? null : computerSystem.Path);
            inParams["DestinationHost"] = destinationHost;
            inParams["MigrationSettingData"] = migrationSettingData;
            inParams["NewResourceSettingData"] = newResourceSettingData;
            inParams["NewSystemSettingData"] = newSystemSettingData;
            ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("MigrateVirtualSystemToHost", inParams, null);
            job = ((outParams["Job"] == null) ? null : new ManagementPath((string)outParams["Job"]));
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }
    }
}
