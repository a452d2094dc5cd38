namespace TorviTor.wmi
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;

    // An early bound class for the WMI class Msvm_VirtualSystemSnapshotService, with the members
    // that the provider uses.
    public class VirtualSystemSnapshotService
    {
        // Private property to hold the name of WMI class which created this class.
        private const string CreatedClassName = "Msvm_VirtualSystemSnapshotService";

        // Private property to hold the 'ManagementObject' object which is the base of this class.
        private readonly ManagementObject _privateLateBoundObject;

        public VirtualSystemSnapshotService(ManagementObject theObject)
        {
            _privateLateBoundObject = theObject;
        }

        // Values of the SnapshotType parameter of CreateSnapshot.
        public enum ESnapshotType
        {
            FullSnapshot = 2
        }

        public static IEnumerable<VirtualSystemSnapshotService> GetInstances()
        {
            ManagementScope mgmtScope = new ManagementScope();
            mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
            ManagementClass clsObject = new ManagementClass(mgmtScope, new ManagementPath(CreatedClassName), null);
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            return clsObject.GetInstances(enumOptions).OfType<ManagementObject>()
                .Select(obj => new VirtualSystemSnapshotService(obj)).ToList();
        }

        /// <summary>
        /// <para>Creates a checkpoint of affectedSystem with the embedded
        /// Msvm_VirtualSystemSnapshotSettingData snapshotSettings.</para>
        /// <param name="resultingSnapshot">Reference to the new checkpoint, when the call completes at once.</param>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint CreateSnapshot(ManagementPath affectedSystem, ref ManagementPath resultingSnapshot, string snapshotSettings, uint snapshotType, out ManagementPath job)
        {
            ManagementBaseObject inParams = _privateLateBoundObject.GetMethodParameters("CreateSnapshot");
            inParams["AffectedSystem"] = ((affectedSystem == null) ? null : affectedSystem.Path);
            inParams["ResultingSnapshot"] = ((resultingSnapshot == null) ? null : resultingSnapshot.Path);
            inParams["SnapshotSettings"] = snapshotSettings;
            inParams["SnapshotType"] = ((ushort)(snapshotType));
            ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("CreateSnapshot", inParams, null);
            resultingSnapshot = new ManagementPath((string)outParams["ResultingSnapshot"]);
            job = new ManagementPath((string)outParams["Job"]);
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }

        /// <summary>
        /// <para>Deletes the checkpoint affectedSnapshot.</para>
        /// <param name="job">Reference to the job (may be null if job completed).</param>
        /// </summary>
        public uint DestroySnapshot(ManagementPath affectedSnapshot, out ManagementPath job)
        {
            ManagementBaseObject inParams = _privateLateBoundObject.GetMethodParameters("DestroySnapshot");
            inParams["AffectedSnapshot"] = ((affectedSnapshot == null) ? null : affectedSnapshot.Path);
            ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("DestroySnapshot", inParams, null);
            job = new ManagementPath((string)outParams["Job"]);
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }
    }
}
