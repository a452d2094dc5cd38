using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Management.Instrumentation;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using TorviTor.wmi;
using TorviTor.Properties;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TorviTor
{
    [ManagementEntity(Name = "TT_Importer")]
    [ManagementQualifier("Description", Value = "Provider class to help import Fenbefen VM.")]
    public class TtImporter
    {
        [ManagementKey (Name = "instanceId")]
        [ManagementQualifier("Description", Value = "Instance Id")]
        public string InstanceId { get; } = "1";
        #region Constructors

        public TtImporter(string instanceId)
        {
            InstanceId = instanceId;
        }

        #endregion Constructors

        #region WMI Managed Methods

        //Obtains an enumerator for all instances of TT_Importer class
        [ManagementEnumerator]
        public static IEnumerable EnumerateFenbefenImporters()
        {
            yield return new TtImporter("1");
        }

        //Obtains a single instance of TT_Importer from its keys
        [ManagementBind]
        public static TtImporter GetInstance([ManagementName("instanceId")] string instanceId)
        {
            return new TtImporter(instanceId);
        }

        //Adds VHD(X) disk to a multiple vms. 
        //This method calls powershell script file "addVhd.ps1"
        //The script file is embedded in the assembly resource file
        [ManagementTask]
        public string AddVhd(string vmId, string paths, char delimiter, char isScsi)
        {
            if (string.IsNullOrEmpty(vmId) || string.IsNullOrEmpty(paths))
                return "failed: Invalid Parameter(s) vmId: " + vmId + " paths: " + paths;

            string script = Encoding.UTF8.GetString(Resources.addVhd).Trim('\uFEFF', '\u200B');

            Hashtable parameters = new Hashtable
            {
                {"vmId", vmId }, {"vhdPaths", paths }, { "delim", delimiter }, { "isScsi", isScsi }
            };

            return TtHelpers.RunPsScript(script, parameters, bLogResult: true, bDisableVmEventing: false);
        }

        //Initiates checkpoints for multiple VMs.
        //This method will return after all VMs are moved to Mostly_Consistent state or a timeout period has been elapsed.
        //If a timeout has occurred, some VMs may have reached mostly consistent state.
        [ManagementTask]
        public string CreateSnapshot(string vmIds, int consistencyLevel, int timeoutinSeconds)
        {
            try
            {
                if (string.IsNullOrEmpty(vmIds))
                    return new TtResult(new ArgumentNullException(vmIds)).ToJson();

                if (!Enum.IsDefined(typeof (VirtualSystemSnapshotSettingData.ConsistencyLevelValues), consistencyLevel))
                    return new TtResult(new InvalidEnumArgumentException(nameof(consistencyLevel), consistencyLevel,
                            typeof (VirtualSystemSnapshotSettingData.ConsistencyLevelValues)))
                        .ToJson();

                TtResult result = new TtResult();
                var snapshotService = TtHelpers.GetSnapshotService(vmIds);
                var systemManagementService = TtHelpers.GetManagementService(vmIds);

                try
                {
                    var tasks = new ConcurrentBag<Task>();
                    foreach (var vmId in vmIds.Split(','))
                        tasks.Add(Task.Factory.StartNew(
                            () =>
                                TtHelpers.CreateCheckpoint(vmId,
                                    (VirtualSystemSnapshotSettingData.ConsistencyLevelValues)consistencyLevel, result,
                                    snapshotService, systemManagementService)));

                    //Wait for all checkpoints to either succeed/fail or timeout.                    
                    if (!Task.WaitAll(tasks.ToArray(), timeoutinSeconds * 1000))
                    {
                        string message = "At least one checkpoint operation timed out.";
                        TtHelpers.LogEvent(message, EventLogEntryType.Error, (int)EEventLogEventId.Error);
                        result.Result = new ExternalException(message, new TimeoutException());
                        foreach (var innerTask in tasks.Where(t => t.IsFaulted))
                            result.InnerExceptions.Add(innerTask.Exception);
                    }
                }
                catch (AggregateException ae)
                {
                    result.InnerExceptions = ae.InnerExceptions.ToList();
                }

                return result.ToJson();
            }
            catch (ManagementException mex)
            {
                return new TtResult(mex).ToJson();
            }
            catch (MethodInvocationException e)
            {
                string error = $"failed: Wmi method call failed. {e.Message} {e.StackTrace}";
                TtHelpers.LogEvent(error, EventLogEntryType.Error, (int)EEventLogEventId.Error);
                return error;
            }
            catch (Exception e)
            {
                string error = $"failed: {e.Message} {e.StackTrace}";
                TtHelpers.LogEvent(error, EventLogEntryType.Error, (int)EEventLogEventId.Error);
                return error;
            }
        }

        //Deletes checkpoints for multiple VMs.
        //This method waits for all the jobs to be completed before returning.
        //If an operation times out, some checkpoints may have been deleted.
        [ManagementTask]
        public string DestroySnapshot(string vmIds, int consistencyLevel)
        {
            try
            {
                if (string.IsNullOrEmpty(vmIds))
                    return new TtResult(new ArgumentException(string.Format("failed: Invalid Parameter(s) vmIds:{0}", vmIds))).ToJson();

                if (!Enum.IsDefined(typeof(VirtualSystemSnapshotSettingData.ConsistencyLevelValues), consistencyLevel))
                    return new TtResult(new InvalidEnumArgumentException(nameof(consistencyLevel), consistencyLevel, typeof(VirtualSystemSnapshotSettingData.ConsistencyLevelValues))).ToJson();

                TtResult result = new TtResult();

                var snapshotService = TtHelpers.GetSnapshotService(vmIds);

                try
                {
                    Parallel.ForEach(vmIds.Split(','), (vmId, state) => TtHelpers.DeleteCheckpoint(vmId, (VirtualSystemSnapshotSettingData.ConsistencyLevelValues)consistencyLevel, result, snapshotService));
                }
                catch (AggregateException ae)
                {
                    result.InnerExceptions = ae.InnerExceptions.ToList();
                }
                return result.ToJson();
            }
            catch (ManagementException mex)
            {
                return new TtResult(mex).ToJson();
            }
            catch (MethodInvocationException e)
            {
                string error = $"failed: Wmi method call failed. {e.Message} {e.StackTrace}";
                TtHelpers.LogEvent(error, EventLogEntryType.Error, (int)EEventLogEventId.Error);
                return error;
            }
            catch (Exception e)
            {
                string error = $"failed: {e.Message} {e.StackTrace}";
                TtHelpers.LogEvent(error, EventLogEntryType.Error, (int)EEventLogEventId.Error);
                return error;
            }
        }

        //Gets Storage Migration status
        [ManagementTask]
        public string GetStorageMigrationStatus(string instanceId)
        {
            try
            {
                if (string.IsNullOrEmpty(instanceId))
                    return "failed: Invalid Parameter(s) InstanceID: " + instanceId;

                var allMigrationJobs = MigrationJob.GetInstances($"InstanceID = '{EscapeWql(instanceId)}'");

                if (allMigrationJobs == null || allMigrationJobs.Count == 0)
                    return $"failed: Could not find migration job with id {instanceId}";

                var result = allMigrationJobs.Count > 1 ? "failed: multiple jobs!" : "passed: ";

                return result + JsonSerializer.ToJson(allMigrationJobs.OfType<MigrationJob>().FirstOrDefault());
            }
            catch (Exception e)
            {
                return $"failed: {e.Message}";
            }
        }

        //This method runs the import VM powershell script.
        [ManagementTask]
        public bool ImportVm(string configFilePath)
        {
            if (string.IsNullOrEmpty(configFilePath))
                return false;

            string script = string.Format(TtImporterPsScripts.ImportVmScript, configFilePath);
            string result = TtHelpers.RunPsScript(script, bLogResult: true, bDisableVmEventing: true);

            if (result.StartsWith("passed:"))
                return true;

            throw new InstrumentationException(result);
        }

        //This method runs the import VM powershell script.
        //This method has same functionality as ImportVm, but returns the script result as text.
        [ManagementTask]
        public string ImportVm2(string configFilePath)
        {
            if (string.IsNullOrEmpty(configFilePath))
                return "failed: Invalid Parameter(s) ConfigFilePath: " + configFilePath;

            string script = string.Format(TtImporterPsScripts.ImportVmScript, configFilePath);
            return TtHelpers.RunPsScript(script, bLogResult: true, bDisableVmEventing: true);
        }

        [ManagementTask]
        public string ImportVm3(bool copy, bool generateNewId, string path, string smartPagingFilePath, string snapshotFilePath, string vhdDestinationPath, string virtualMachinePath)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path) || string.IsNullOrEmpty(virtualMachinePath) ||
                    !Directory.Exists(virtualMachinePath) || string.IsNullOrEmpty(snapshotFilePath) ||
                    string.IsNullOrEmpty(vhdDestinationPath) || string.IsNullOrEmpty(smartPagingFilePath)
                ) {
                var invalidParameters = "failed: IsNullOrEmpty(" + path + "):" + string.IsNullOrEmpty(path) + " IsNullOrEmpty(" + virtualMachinePath + "):" + string.IsNullOrEmpty(virtualMachinePath) + " IsNullOrEmpty(" + snapshotFilePath + "):" + string.IsNullOrEmpty(snapshotFilePath) + " IsNullOrEmpty(" + vhdDestinationPath + "):" + string.IsNullOrEmpty(vhdDestinationPath) + " IsNullOrEmpty(" + smartPagingFilePath + "):" + string.IsNullOrEmpty(smartPagingFilePath) + " File.Exists(" + path + "):" + File.Exists(path) + " Directory.Exists(" + virtualMachinePath + "):" + Directory.Exists(virtualMachinePath);
                TtHelpers.LogEvent(invalidParameters, EventLogEntryType.Error, (int)EEventLogEventId.Error);
                return invalidParameters;
            }
            var service = VirtualSystemManagementService.GetInstances().OfType<VirtualSystemManagementService>().FirstOrDefault();
            if (service == null)
            {
                TtHelpers.LogEvent("could not get a reference to Virtual System Management Service or it is disabled.", EventLogEntryType.Error, (int)EEventLogEventId.Error);

                return "failed: could not get a reference to Virtual System Management Service or it is disabled.";
            }
            string error;
            string status = null;

            if (TtHelpers.Error(service.ImportSystemDefinition(generateNewId, snapshotFilePath, path, out ManagementPath plannedSystem, out var job), job, out error))
            {
                status = $"failed: ImportSystemDefinition. {error}";
            }
            else
            {
                var planedManagementObj = new ManagementObject(plannedSystem);
                var plannedSystemSettingsList = VirtualSystemSettingData.GetUnboundInstances(
                        null,
                        $"VirtualSystemIdentifier = '{planedManagementObj["Name"]}'",
                        null
                        )
                    .OfType<ManagementObject>()
                    .ToList();

                if (plannedSystemSettingsList.Count < 1) {
                    status = "failed: could not get vm settings for planned VM.";
                }
                else
                {
                    // Use the last part of the path as the VM name.
                    var trimmedPath = virtualMachinePath.TrimEnd('\\');
                    var vmName = trimmedPath.Substring(trimmedPath.LastIndexOf(@"\") + 1);

                    foreach (var plannedSystemSettings in plannedSystemSettingsList
                        .Where(setting =>
                            ((string)setting["VirtualSystemType"]
                             == @"Microsoft:Hyper-V:System:Planned" ||
                             (string)setting["VirtualSystemType"]
                             == @"Microsoft:Hyper-V:Snapshot:Planned" ||
                             (string)setting["VirtualSystemType"]
                             == @"Microsoft:Hyper-V:Snapshot:Recovery")))
                    {
                        if (null != plannedSystemSettings["ConfigurationDataRoot"])
                        {
                            var systemType = plannedSystemSettings["VirtualSystemType"]?.ToString();
                            if (systemType == @"Microsoft:Hyper-V:System:Planned")
                            {
                                plannedSystemSettings["ElementName"] = vmName;
                                plannedSystemSettings["ConfigurationDataRoot"] = virtualMachinePath;
                                plannedSystemSettings["SnapshotDataRoot"] = virtualMachinePath;
                                plannedSystemSettings["SwapFileDataRoot"] = smartPagingFilePath;

                            }
                            else
                            {
                                plannedSystemSettings["ConfigurationDataRoot"] = virtualMachinePath;
                            }
                        }

                        if (TtHelpers.Error(service.ModifySystemSettings(plannedSystemSettings.GetText(TextFormat.CimDtd20), out job), job, out error))
                        {
                            status = $"failed: ModifySystemSettings. {error}";
                            break;
                        }

                        var resources = plannedSystemSettings.GetRelated("Msvm_StorageAllocationSettingData", "Msvm_VirtualSystemSettingDataComponent", null, null, null, null, false, null);

                        var resourcesList = new List<string>();

                        foreach (var resource in resources.Cast<ManagementObject>())
                        {
                            if ((ushort)resource["ResourceType"] == 31 && (string)resource["ResourceSubType"] == "Microsoft:Hyper-V:Virtual Hard Disk")
                            {
                                // This extracts the path from snapshot.
                                var vhdPath = ((string[])resource["HostResource"])[0];

                                var vhdFile = Path.GetFileName(vhdPath);
                                if (vhdFile == null)
                                {
                                    status = $"failed to get filename from vhdPath{vhdPath}";
                                    break;
                                }

                                var vhdFilePath = Path.Combine(vhdDestinationPath, vhdFile);

                                if (File.Exists(vhdFilePath))
                                {
                                    resource["HostResource"] = new[] { vhdFilePath };
                                    resource["PoolId"] = "";
                                    resourcesList.Add(resource.GetText(TextFormat.CimDtd20));
                                }
                            }
                            else
                            {
                                resource.Dispose();
                            }
                        }

                        if (status != null)
                            break;

                        if (TtHelpers.Error(service.ModifyResourceSettings(resourcesList.ToArray(), out job, out ManagementPath[] resultingResources), job, out error))
                        {
                            status = $"failed: ModifyResourceSettings. {error}";
                            break;
                        }
                    }

                    if (status == null)
                    {
                        if (!TtHelpers.ValidatePlannedSystem(service, plannedSystem, out error))
                        {
                            status = $"failed: ValidatePlannedSystem. {error}";
                        }
                        else if (TtHelpers.Error(service.RealizePlannedSystem(plannedSystem, out job, out ManagementPath result), job, out error))
                        {
                            status = $"Failed to import VM: {error}";
                        }
                        else
                        {
                            var realisedSystemPath = result?.Path;

                            if (string.IsNullOrEmpty(realisedSystemPath))
                                realisedSystemPath += new ConcreteJob(new ManagementObject(job)).ToJson();

                            status = $"passed: Imported VM : {realisedSystemPath}";
                        }
                    }
                }
            }

            // Remove the planned VM when the import did not succeed.
            if (plannedSystem != null && !status.StartsWith("passed:", StringComparison.CurrentCultureIgnoreCase))
            {
                if (TtHelpers.Error(service.DestroySystem(plannedSystem, out job), job, out error))
                    status += $"Failed to Destroy Planned VM: {error}";
                else
                    status += $"Successfully Destroyed Planned VM: {plannedSystem.Path}.";
            }

            if (status.StartsWith("passed:", StringComparison.CurrentCultureIgnoreCase))
                TtHelpers.LogEvent(status, EventLogEntryType.Information, (int)EEventLogEventId.Debug);
            else
                TtHelpers.LogEvent(status, EventLogEntryType.Error, (int)EEventLogEventId.Error);

            return status;
        }

        //Moves storage for a given VM to a new location.
        [ManagementTask]
        public string MoveVmStorage(string vmId, string destinationStoragePath)
        {
            try
            {
                if (string.IsNullOrEmpty(vmId) || string.IsNullOrEmpty(destinationStoragePath))
                    return "failed: Invalid Parameter(s) vmId: " + vmId + " DestinationStoragePath:" + destinationStoragePath;

                string failedResourcesError = string.Empty;

                var migrationSettings = VirtualSystemMigrationSettingData.CreateUnboundInstance();
                migrationSettings["MigrationType"] = MigrationTypeValues.Storage;

                var vmObj = ComputerSystem.GetUnboundInstances(null, $"Name = '{EscapeWql(vmId)}'", null)
                                                .OfType<ManagementObject>().FirstOrDefault();

                var vmSettingData = VirtualSystemSettingData.GetUnboundInstances(null, $"VirtualSystemIdentifier = '{EscapeWql(vmId)}'", null)
                                            .OfType<ManagementObject>().FirstOrDefault();

                if (vmSettingData == null)
                    return $"failed: could not find VirtualSystemSettingData for VM with Id:{vmId}";

                var resources = vmSettingData.GetRelated("Msvm_StorageAllocationSettingData", "Msvm_VirtualSystemSettingDataComponent", null, null, null, null, false, null);

                var resourcesList = new List<string>();

                foreach (var resource in resources.Cast<ManagementObject>())
                {
                    if ((ushort)resource["ResourceType"] == 31 && (string)resource["ResourceSubType"] == "Microsoft:Hyper-V:Virtual Hard Disk")
                    {
                        // This extracts the path from snapshot.
                        var vhdPath = ((string[])resource["HostResource"])[0];

                        var vhdFile = Path.GetFileName(vhdPath);
                        if (vhdFile == null)
                        {
                            failedResourcesError += $"failed to get filename from vhdPath{vhdPath}";
                        }
                        else
                        {
                            var vhdFilePath = Path.Combine(Path.Combine(destinationStoragePath, "Virtual Hard Disks"), vhdFile);
                            resource["HostResource"] = new[] { vhdFilePath };
                        }

                        //Don't set the pool id.
                        resource["PoolId"] = "";
                        resourcesList.Add(resource.GetText(TextFormat.CimDtd20));
                    }
                    else
                    {
                        resource.Dispose();
                    }
                }

                vmSettingData["ConfigurationDataRoot"] = destinationStoragePath;
                vmSettingData["SnapshotDataRoot"] = destinationStoragePath;
                vmSettingData["SwapFileDataRoot"] = destinationStoragePath;

                var service = VirtualSystemMigrationService.GetInstances().OfType<VirtualSystemMigrationService>().FirstOrDefault();

                ManagementPath jobPath = null;

                if (service != null)
                {
                    var migrationResult = service.MigrateVirtualSystemToHost(
                        vmObj?.Path,
                        null,
                        migrationSettings.GetText(TextFormat.CimDtd20),
                        resourcesList.ToArray(),
                        vmSettingData.GetText(TextFormat.CimDtd20), out jobPath);

                    if (migrationResult != 4096)
                        failedResourcesError = $"failed: Storage Migration failed with {migrationResult}" + failedResourcesError;
                    else if (jobPath == null)
                        failedResourcesError = "failed: Storage Migration status is SUCCESS, but failed to get migration job" + failedResourcesError;
                    else
                        failedResourcesError = "passed: " + failedResourcesError;
                }
                else
                    failedResourcesError = "failed: could not get a reference to Virtual System Migration Service or it is disabled." + failedResourcesError;

                if (jobPath == null)
                    return failedResourcesError;

                var job = new MigrationJob(new ManagementObject(jobPath));

                failedResourcesError += job.ToJson();

                return failedResourcesError;
            }
            catch (MethodInvocationException e)
            {
                return $"failed: Wmi method call failed. {e.Message}";
            }
        }

        //Deletes VHD(X) disk from a multiple vms. 
        //This method calls powershell script file "removeVhd.ps1"
        //The script file is embedded in the assembly resource file
        [ManagementTask]
        public string RemoveVhd(string vmId, string paths, char delimiter, char isScsi)
        {
            if (string.IsNullOrEmpty(vmId) || string.IsNullOrEmpty(paths))
                return "failed: Invalid Parameter(s) vmId: " + vmId + " paths: " + paths;

            string script = Encoding.UTF8.GetString(Resources.RemoveVhd).Trim('\uFEFF', '\u200B');

            Hashtable parameters = new Hashtable
            {
                {"vmId", vmId }, {"vhdPaths", paths }, { "delim", delimiter }, { "isScsi", isScsi }
            };

            return TtHelpers.RunPsScript(script, parameters, bLogResult: true, bDisableVmEventing: false);
        }

        [ManagementTask]
        public string RequestMigrationJobStatusChange(string instanceId, ushort requestedState)
        {
            try
            {
                if (requestedState < 2)
                    return $"failed: Invalid Parameter(s) requestedState: {requestedState}";


                var allMigrationJobs = MigrationJob.GetInstances($"InstanceID = '{EscapeWql(instanceId)}'");

                if (allMigrationJobs == null || allMigrationJobs.Count == 0)
                    return $"failed: Could not find migration job with id {instanceId}";

                if (allMigrationJobs.Count > 1)
                    return "failed: multiple jobs!";

                var migrationJob = allMigrationJobs.OfType<MigrationJob>().FirstOrDefault();

                if (migrationJob == null)
                    return "failed: Could not locate migration job.";

                var result = migrationJob.RequestStateChange(requestedState, null);

                return result != 0 ? $"failed: State change request to {requestedState} failed with {result}" : "passed:";
            }
            catch (Exception e)
            {
                return $"failed: {e.Message}";
            }
        }

        [ManagementTask]
        public string RestoreNetworkSettings(string backupConfigPath, string currentVmId)
        {
            if (string.IsNullOrEmpty(backupConfigPath) || string.IsNullOrEmpty(currentVmId))
                return $"failed: Invalid Parameter(s) backupConfigPath: {backupConfigPath} currentVMId: {currentVmId}";

            string result;
            const int timeToWait = 300;
            if(!TtHelpers.WaitForStableStateVm(out result, currentVmId, timeToWait))
                return $"failed:VM needs to be in 'off' state for this operation. Current VM State:{result}";

            if (!result.StartsWith("passed:", StringComparison.CurrentCultureIgnoreCase))
                return result;

            var script = Encoding.UTF8.GetString(Resources.RestoreNetworkAdapters).Trim('\uFEFF', '\u200B');

            Hashtable parameters = new Hashtable
            {
                {"backupConfigPath", backupConfigPath }, {"currentVMId", currentVmId }
            };

            var restoreResult = TtHelpers.RunPsScript(script, parameters, bLogResult: true, bDisableVmEventing: false);
            var startResult = TtHelpers.RunPsScript(string.Format(TtImporterPsScripts.StartVmScript, currentVmId),
                bLogResult: true, bDisableVmEventing: true);

            if (restoreResult.StartsWith("failed:", StringComparison.CurrentCultureIgnoreCase) || startResult.StartsWith("failed:", StringComparison.CurrentCultureIgnoreCase))
                return $"failed: network setting restore {restoreResult} Start vm {startResult}";

            return $"passed: network setting restore {restoreResult} Start vm {startResult}";
        }

        //This method send the input script and its paramters to powershell
        //The return will be "passed" or "failed:..."
        [ManagementTask]
        public string RunTtPsScript(string script, string strJsonParams)
        {
            if (string.IsNullOrEmpty(script))
                return $"failed: script parameter is invalid.";

            if (string.IsNullOrEmpty(strJsonParams))
                return TtHelpers.RunPsScript(script, null, bLogResult: false, bDisableVmEventing: false);


            KeyValuePair<string, string>[] parameters;

            try
            {
                parameters = JsonDeserializer.FromJson<KeyValuePair<string, string>[]>(strJsonParams);
            }
            catch (Exception e)
            {
                return $"failed: script parameter is invalid.{e.Message}";
            }

            return TtHelpers.RunPsScript(script, parameters?.ToDictionary(item => item.Key, item => item.Value), bLogResult: false, bDisableVmEventing: false);
        }

        //This method takes in a JSON list of child-parent key-value pairs of virtual hard disks and links
        //each CHILD (AVHD/AVHDX) to its PARENT (VHD/VHDX). This is needed for snapshot recovery.
        //Snapshot files, created by a hyper-v snapshot operation, contains configuration and the vhds only abount persistent disk. Everythning 
        //else(including non-persistent disks) required for the vm, has to be recovered from a fenbefen snapshot. After creating a vm using the AVHDXs
        //in a snapshot, it must be linked to its parent disk. Otherwise the merging of AVHDS to its parent will fail.
        [ManagementTask]
        public string SetParentVirtualHardDisks(string strJsonChildParentList)
        {
            if (string.IsNullOrEmpty(strJsonChildParentList))
                return "failed: JSON input parameter is invalid.";

            try
            {
                var parameters = JsonDeserializer.FromJson<KeyValuePair<string, string>[]>(strJsonChildParentList);
                var service = ImageManagementService.GetInstances().OfType<ImageManagementService>().FirstOrDefault();
                if (service == null)
                {
                    TtHelpers.LogEvent("failed: could not get a reference to Image Management Service or it is disabled.", EventLogEntryType.Error, (int)EEventLogEventId.Error);

                    return "failed: could not get a reference to Image Management Service or it is disabled.";
                }

                foreach(var item in parameters)
                {
                    if(TtHelpers.Error(service.SetParentVirtualHardDisk(item.Key, true, null, item.Value, out ManagementPath job), job, out string jobError))
                    {
                        TtHelpers.LogEvent($"failed: SetParentVirtualHardDisk. {jobError}", EventLogEntryType.Error, (int)EEventLogEventId.Error);
                        return $"failed: SetParentVirtualHardDisk. {jobError}";
                    }
                }
                
            }
            catch (Exception e) {
                TtHelpers.LogEvent($"failed: script parameter is invalid.{e.Message}", EventLogEntryType.Error, (int)EEventLogEventId.Error);
                return $"failed: script parameter is invalid.{e.Message}";
                }

            TtHelpers.LogEvent("passed: SetParentVirtualHardDisk passed for all child-parent pairs.", EventLogEntryType.Information, (int)EEventLogEventId.Debug);
            return $"passed: SetParentVirtualHardDisk passed for all child-parent pairs.";


        }

        //This method runs the start VM powershell script.
        [ManagementTask]
        public string StartVm(string vmId)
        {
            if (string.IsNullOrEmpty(vmId))
                return "failed: Invalid Parameter(s) vmId: " + vmId;

            //Task won't be started if VM or its storage are in transition.
            string result;
            const int timeoutSeconds = 90;
            if (!TtHelpers.WaitForStableStateVm(out result, vmId, timeoutSeconds))
                return $"failed:VM needs to be in 'off' state for this operation. Current VM State:{result}";


            string script = string.Format(TtImporterPsScripts.StartVmScript, vmId);

            return TtHelpers.RunPsScript(script, bLogResult: true, bDisableVmEventing: true);
        }

        //This method runs the stop VM powershell script.
        [ManagementTask]
        public string StopVm(string vmId)
        {
            if (string.IsNullOrEmpty(vmId))
                return "failed: Invalid Parameter(s) vmId: " + vmId;

            string script = string.Format(TtImporterPsScripts.StopVmScript, vmId);

            return TtHelpers.RunPsScript(script, bLogResult: true, bDisableVmEventing: true);
        }

        #endregion

        private static string EscapeWql(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
