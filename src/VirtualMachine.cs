/*
 * Drives Hyper-V checkpoints for a VM through WMI services and PowerShell, and writes failures to
 * the Windows event log before throwing. Callers get the snapshot and management services from
 * GetSnapshotService and GetManagementService, then pass them to CreateCheckpoint or
 * DeleteCheckpoint together with a result object whose InnerResults collects each outcome. Every
 * WMI method return code goes through Error, which waits on asynchronous jobs by polling
 * IsJobComplete, so those calls complete before the caller continues. RunPsScript runs a script in
 * a fresh runspace with the Hyper-V module and returns its output prefixed "passed:" or "failed:".
 * WaitForStableStateVm relies on that prefix when it polls VM state on a timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Management.Instrumentation;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using TorviTor.Exceptions;
using TorviTor.Properties;
using TorviTor.wmi;

// IMPORTANT: override the default InstallationClass, since this is for pre-installation
// required by System.Management.Instrumentation
[RunInstaller(true)]
public class MyInstaller : DefaultManagementInstaller
{
    /// <summary>
    /// Public parameterless constructor through which installer tools create this class when they
    /// find the RunInstaller attribute; the base class does the installation work.
    /// </summary>
    public MyInstaller()
    {
    }
}

namespace TorviTor
{
    /// <summary>
    /// Holds no static fields; each method opens its own runspace or WMI objects, and both LogEvent
    /// and the direct WriteEntry calls write under the event source named by
    /// TtImporterPsScripts.SSource.
    /// </summary>
    static class TtHelpers
    {
        #region constants
        /// <summary>
        /// Return code a WMI method gives when it has started an asynchronous job whose path comes
        /// back in an out parameter; Error then waits on that job instead of treating the code as a
        /// failure.
        /// </summary>
        private const uint SJobStarted = 0x00001000;
        /// <summary>
        /// Immediate success code; any other code except SJobStarted is reported by Error as a
        /// failure.
        /// </summary>
        private const uint SSucceeded = 0x0000;
        /// <summary>
        /// Default upper bound, in seconds, that WaitForStableStateVm waits for the VM to reach
        /// Off.
        /// </summary>
        private const double WaitStableTimeInSeconds = 300;
        /// <summary>
        /// Longest message LogEvent writes; longer text is cut to this many characters after the
        /// user name has been appended.
        /// </summary>
        private const int MaxEventLength = 31839;
        /// <summary>
        /// JobState values: IsJobComplete keeps polling while the job is in either of the first
        /// two, and accepts only the third as success.
        /// </summary>
        private const ushort JobStateStarting = 3;
        private const ushort JobStateRunning = 4;
        private const ushort JobStateCompleted = 7;
        /// <summary>
        /// Compared through ToString against the State text that Get-VM prints, so the member names
        /// must match that output exactly.
        /// </summary>
        private enum EVmState
        {
            Off = 0,
            OffCritical = 1
        }
        #endregion

        /// <summary>
        /// Returns true and fills error when a WMI call failed; returns false with error null on
        /// success. For SJobStarted it blocks in IsJobComplete until the job leaves the starting
        /// and running states, so true here means the job ended in a state other than Completed.
        /// Example: result 5 skips the job branch and yields "error code: 5".
        /// </summary>
        internal static bool Error(uint result, ManagementPath jobPath, out string error)
        {
            if (result == SJobStarted)
            {
                if (!IsJobComplete(jobPath, out error))
                {
                    return true;
                }
            }
            // Delete / Rename / Job are synchronous calls
            else if (result != SSucceeded)
            {
                error = String.Format("error code: {0}", result);
                return true;
            }

            error = null;
            return false;
        }

        /// <summary>
        /// Returns the script's concatenated output prefixed "passed:", or "failed:" plus error
        /// text when the error stream has entries or a RuntimeException is thrown. psParams bind to
        /// the script's parameters. bLogResult controls whether output and error-stream text are
        /// logged, but the RuntimeException handler logs regardless. bDisableVmEventing prepends
        /// Disable-VMEventing so that it runs first in the same script.
        /// </summary>
        public static string RunPsScript(string script,IDictionary psParams = null, bool bLogResult = true, bool bDisableVmEventing = true)
        {
            string returnString = null;
            using (PowerShell powerShell = PowerShell.Create())
            {
                try
                {
                    // Note that we need to add Hyper-V module to import since we're running in 32-bit process

                    var defaultIss = InitialSessionState.CreateDefault();
                    // Importing the module at session-state level makes the Hyper-V cmdlets
                    // available before the script's first command runs.
                    defaultIss.ImportPSModule(new[] { "Hyper-V" });
                    // The using declaration disposes the runspace when the try block exits,
                    // including when a RuntimeException leaves it.
                    using var runspace = RunspaceFactory.CreateRunspace(defaultIss);
                    runspace.Open();
                    powerShell.Runspace = runspace;

                    var finalScript = script;

                    if (bDisableVmEventing)
                    {
                        // The semicolon makes it a separate statement, and any error it reports
                        // lands in the same error stream, which marks the whole run as failed:
                        // below.
                        finalScript = "Disable-VMEventing -Force ; " + finalScript;
                    }
                    // Registers the event source on first use so that LogEvent and the WriteEntry
                    // calls have a source to write under.
                    if (!EventLog.SourceExists(TtImporterPsScripts.SSource))
                    {
                        EventLog.CreateEventSource(TtImporterPsScripts.SSource, // eventlog source - unique string
                            TtImporterPsScripts.SLog // eventlog name
                        );
                    }
                    StringBuilder errorLog = new StringBuilder();
                    powerShell.AddScript(finalScript);

                    // Add parameters if any.
                    if (psParams != null)
                        powerShell.AddParameters(psParams);

                    // Output objects are concatenated with no separator, starting from null.
                    // Example: outputs "Off" and "Running" give "OffRunning". With no output,
                    // returnString stays null and success yields just "passed:".
                    returnString = powerShell.Invoke().Aggregate<PSObject, string>(null,
                        (current, result) => current + result);

                    if (bLogResult && !(string.IsNullOrEmpty(returnString)))
                    {
                        LogEvent(returnString, EventLogEntryType.Information, (int) EEventLogEventId.Debug);
                    }

                    // Closed before the error check; the error stream is read from the PowerShell
                    // object, not from the runspace.
                    runspace.Close();

                    // Non-terminating errors do not throw, so they are caught here. Any entry
                    // makes the result failed: even if output was produced, and the output is
                    // replaced by the error text.
                    if (powerShell.Streams.Error.Count > 0)
                    {
                        errorLog.Clear();
                        errorLog.Append("Powershell exception:\n");
                        foreach (ErrorRecord e in powerShell.Streams.Error)
                        {
                            errorLog.Append(e);
                        }
                        if (bLogResult)
                            LogEvent(errorLog.ToString(), EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
                        returnString = "failed:" + errorLog;
                    }
                    else
                    {
                        // Callers test this prefix with StartsWith, as WaitForStableStateVm does.
                        returnString = "passed:" + returnString;
                    }
                }
                catch (RuntimeException ex)
                {
                    // If Invoke itself threw, returnString is still null, so the result is
                    // "failed:" followed by the invocation name, message and position text.
                    returnString = "failed:" + returnString;
                    var sb = new StringBuilder();
                    sb.Append("Runtime exception:").Append(ex.ErrorRecord.InvocationInfo?.InvocationName);
                    sb.Append(ex.Message).Append('\n');
                    sb.Append(ex.ErrorRecord.InvocationInfo?.PositionMessage);
                    string returnMessage = sb.ToString();
                    LogEvent(returnMessage, EventLogEntryType.Error, (int)TtImporterProviderSample.eLogEvent.Exception);
                    returnString += returnMessage;
                }
            }
            return returnString;
        }
        /// <summary>
        /// Appends "User: \n" and the current Windows account name directly to the message, then
        /// truncates to MaxEventLength. Example: a 40,000-character message gets the suffix and is
        /// cut to its first 31,839 characters, which drops the user name. Nothing is written when
        /// SSource is null.
        /// </summary>
        internal static void LogEvent(string returnString, EventLogEntryType type, int eventId)
        {
            returnString += "User: \n" + WindowsIdentity.GetCurrent()?.Name;
            if (TtImporterPsScripts.SSource != null)
            {
                EventLog.WriteEntry(TtImporterPsScripts.SSource,
                    returnString.Length <= MaxEventLength
                        ? returnString
                        : returnString.Substring(0, MaxEventLength), type, eventId);
            }
        }

        /// <summary>
        /// Polls the VM's State through Get-VM every 15 seconds, starting at once. Returns true
        /// only if a poll sees a state ending in Off within dWaitSeconds, and vmState receives the
        /// last raw poll result with its prefix. The id is escaped for a single-quoted PowerShell
        /// literal, and null becomes an empty id. Example: with the default 300 seconds, a VM that
        /// stays OffCritical is polled about 20 times before the wait returns false.
        /// </summary>
        public static bool WaitForStableStateVm(out string vmState,string vmId,double dWaitSeconds=WaitStableTimeInSeconds)
        {
            string vmStateScript = "Get-VM -Id '" +
                System.Management.Automation.Language.CodeGeneration.EscapeSingleQuotedStringContent(vmId ?? string.Empty) +
                "' | select -ExpandProperty State";
            //Wait for State to Change
            var autoEvent = new AutoResetEvent(false);
            string currentVmState = string.Empty;
            bool bWaitSuccess = false;
            var timer = new System.Threading.Timer((e) =>
             {
                 // bLogResult is false so that routine polls do not fill the event log; eventing
                 // is still disabled before each Get-VM.
                 currentVmState = RunPsScript(vmStateScript, null, false);
                 currentVmState = currentVmState.Trim();
                 if (currentVmState.StartsWith(
                     "passed:"))
                 {
                     // "OffCritical" does not end with "Off", so only a plain Off state counts as
                     // success.
                     if (currentVmState.EndsWith(EVmState.Off.ToString()))
                     {
                         bWaitSuccess = true;
                         autoEvent.Set();
                         return;
                     }
                 }

                 // A failed: result ends the wait at once with false and logs the text after the
                 // first colon.
                 if (!currentVmState.StartsWith("passed:", StringComparison.CurrentCultureIgnoreCase))
                 {
                     EventLog.WriteEntry(
                         TtImporterPsScripts.SSource,
                         string.Format("Getting VM with VMId: {0} failed with,\n{1}", vmId,
                             currentVmState.Substring(currentVmState.IndexOf(':') + 1)),
                         EventLogEntryType.Warning, (int)EEventLogEventId.Error);
                     autoEvent.Set();
                     return;
                 }
                 // Any other readable state, such as Running, also ends the wait with false; only
                 // OffCritical falls through, which leaves the timer to poll again.
                 if (!currentVmState.EndsWith(EVmState.OffCritical.ToString()))
                 {
                     EventLog.WriteEntry(
                             TtImporterPsScripts.SSource,
                             string.Format("Ignoring Start-VM for VM with VMId: {0}, since it's state is {1}",
                                 vmId,
                                 currentVmState.Substring(currentVmState.IndexOf(':') + 1)),
                             EventLogEntryType.Warning, (int) EEventLogEventId.Error
                         );
                     autoEvent.Set();
                     return;
                 }
             }
            , autoEvent,0 , System.Convert.ToUInt32(TimeSpan.FromSeconds(15).TotalMilliseconds));
            // The return value is ignored: whether a poll signalled or the timeout elapsed,
            // bWaitSuccess alone decides the result.
            autoEvent.WaitOne(System.Convert.ToInt32(TimeSpan.FromSeconds(dWaitSeconds).TotalMilliseconds),false);
            // Waits until no poll is still running, so the state read below is not being written.
            using (var timerDisposed = new ManualResetEvent(false))
            {
                timer.Dispose(timerDisposed);
                timerDisposed.WaitOne();
            }
            vmState = currentVmState;
            return bWaitSuccess;
        }

        /// <summary>
        /// Returns the first Msvm_VirtualSystemSnapshotService instance WMI reports; it logs and
        /// throws ManagementException when there is none.
        /// </summary>
        internal static VirtualSystemSnapshotService GetSnapshotService(string vmIds)
        {
            VirtualSystemSnapshotService snapshotService = VirtualSystemSnapshotService.GetInstances()
                .OfType<VirtualSystemSnapshotService>()
                .FirstOrDefault();
            if (snapshotService != null) return snapshotService;
            LogEvent("failed: service Msvm_VirtualSystemSnapshotService not found!",
                EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
            throw new ManagementException("failed: service Msvm_VirtualSystemSnapshotService not found!");
        }
        /// <summary>
        /// Polls the job every 5 seconds, re-reading it with Get, for as long as JobState is
        /// Starting or Running. Returns true only for Completed. Any other end state returns false,
        /// with the job serialized to JSON in error for diagnosis.
        /// </summary>
        private static bool IsJobComplete(ManagementPath jobPath, out string error)
        {
            var job = new ManagementObject(jobPath);
            while ((ushort)job["JobState"] == JobStateStarting ||
                (ushort)job["JobState"] == JobStateRunning)
            {
                Thread.Sleep(5000);
                job.Get();
            }

            if ((ushort)job["JobState"] != JobStateCompleted)
            {
                error = String.Format("failed: Please check below job state for more information : {0}",
                    JsonSerializer.ToJson<ConcreteJob>(new ConcreteJob(job)));

                return false;
            }

            error = null;
            return true;
        }
        /// <summary>
        /// Runs ValidatePlannedSystem on the given planned VM through Error, so an asynchronous
        /// validation is waited for. Returns true with a null error on success, or false with the
        /// detail prefixed by "failed: ValidatePlannedSystem.".
        /// </summary>
        internal static bool ValidatePlannedSystem(VirtualSystemManagementService systemManagementService,
            ManagementPath plannedSystemPath, out string error)
        {

            ManagementPath jobPath;
            if (!Error(systemManagementService.ValidatePlannedSystem(plannedSystemPath, out jobPath), jobPath, out error))
            {
                error = null;
                return true;
            }

            error = String.Format("failed: ValidatePlannedSystem. {0}", error);
            return false;
        }
        /// <summary>
        /// Throws NotSupportedException, after logging, when the VM's settings cannot give the
        /// requested consistency level; returning normally means the checkpoint may be attempted.
        /// On OS major version 10 or later it checks UserSnapshotType. Below that, only
        /// ApplicationConsistent requests are refused and crash-consistent ones pass.
        /// </summary>
        private static void VerifyCheckpointSupport(string vmId, VirtualSystemSnapshotSettingData.ConsistencyLevelValues checkpointConsistencyLevel, ManagementObject vmsetting)
        {
            if (Environment.OSVersion.Version.Major >= 10)
            {
                // UserSnapshotType is read as a ushort and mapped onto ERecoverFromSnapshot;
                // values that match neither case below pass without further checks.
                switch ((ERecoverFromSnapshot)(ushort)vmsetting["UserSnapshotType"])
                {
                    // This value is treated as checkpoints being disabled and is refused for every
                    // consistency level.
                    case ERecoverFromSnapshot.ApplyApplicationDataOnRecovery:
                        var errorMessage =
                            $"{vmId}: Checkpoint are disabled! Please enable checkpoints on this VM to enable Fenbefen VM-Consistent snapshot functionality.";
                        LogEvent(errorMessage,
                            EventLogEntryType.Error, (int)TtImporterProviderSample.eLogEvent.Exception);
                        throw new NotSupportedException(errorMessage);
                    case ERecoverFromSnapshot.UseStandardCheckpointUploadApplicationData:
                        // With this type, an ApplicationConsistent request always throws; the
                        // version decides only which message is given. Example: Version "5.0"
                        // yields the upgrade message and "9.0" the set-checkpoint-type message,
                        // while a crash-consistent request breaks out and passes.
                        if (checkpointConsistencyLevel ==
                            VirtualSystemSnapshotSettingData.ConsistencyLevelValues.ApplicationConsistent)
                        {
                            // Version is parsed with the invariant culture, so a value like "9.0"
                            // reads the same whatever the host's decimal separator.
                            if (System.Convert.ToDouble(vmsetting["Version"], System.Globalization.CultureInfo.InvariantCulture) < 7.0d)

                            {
                                // version of vm is not high enough to allow production checkpoints.
                                var versionErrorMessage = $"{vmId}: This API does not support VM consistent snapshot for VM versions lower than 7.x" +
                                                   $" VmVersion: {System.Convert.ToDouble(vmsetting["Version"], System.Globalization.CultureInfo.InvariantCulture)} CheckpointType: {vmsetting["UserSnapshotType"]} " +
                                                   $"Please upgrade the version of vm by running powershell command\"get-vm -Id '{vmId}' | Update-VMVersion\" on host {Environment.MachineName}";
                                LogEvent(versionErrorMessage,
                                    EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
                                throw new NotSupportedException(versionErrorMessage);
                            }

                            //VM is not configured to support production checkpoints. Change the VM setting to allow production checkpoints
                            var checkpointTypeErrorMessage = $"{vmId}: VM only supports standard checkpoints." +
                                                $" VmVersion: {System.Convert.ToDouble(vmsetting["Version"], System.Globalization.CultureInfo.InvariantCulture)} CheckpointType: {vmsetting["UserSnapshotType"]} " +
                                                $"Please set the checkpoint type of vm to Production Checkpoint by running powershell " +
                                                $"command{string.Format("\"get-vm -Id '{0}' | set-vm -CheckpointType Production\" on host {1}", vmId, Environment.MachineName)}";
                            LogEvent(checkpointTypeErrorMessage,
                                EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
                            throw new NotSupportedException(checkpointTypeErrorMessage);

                        }
                        break;
                    default:
                        break;
                }
            }
            else if (checkpointConsistencyLevel ==
                     VirtualSystemSnapshotSettingData.ConsistencyLevelValues.ApplicationConsistent)
            {
                //Old windows do not support production checkpoints. Failing the backup
                var errorMessage = string.Format(
                    "{0}: Production checkpoints not supported on Server 2012 R2 and below!", vmId);
                LogEvent(errorMessage,
                    EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
                throw new NotSupportedException(errorMessage);
            }
        }
        /// <summary>
        /// Renames a freshly created checkpoint to the standard or production resource name, chosen
        /// by its IsSaved flag. If the rename fails, it tries to destroy the checkpoint and then
        /// throws in either case. When the removal also fails, it throws a dedicated exception so
        /// callers can tell that manual cleanup is needed.
        /// </summary>
        private static void RenameCheckpoint(string vmId, VirtualSystemSnapshotService snapshotService,
            VirtualSystemManagementService systemManagementService, ManagementObject snapshotSettingsObj,
             string exception)
        {
            ManagementPath jobPath;
            string error=null;
            UInt32 retVal = 0;
            // The original name is kept for the manual Remove-VMSnapshot command, because
            // ElementName is overwritten on the next line.
            var checkpointName = snapshotSettingsObj["ElementName"];
            snapshotSettingsObj["ElementName"] = (bool)snapshotSettingsObj["IsSaved"] ?
                Resources.TtImporter_FENBEFEN_STANDARD_CHECKPOINT :
                Resources.TtImporter_FENBEFEN_PRODUCTION_CHECKPOINT;

            // ModifySystemSettings takes the changed object as embedded instance text in CIM DTD
            // 2.0 form, which is why it is serialized with GetText.
            retVal = systemManagementService.ModifySystemSettings(
                snapshotSettingsObj.GetText(TextFormat.CimDtd20), out jobPath);

            if (!Error(retVal, jobPath, out error)) return;

            // Error returns false here when the destroy succeeded, so this branch is the
            // cleaned-up case; its message reports the rename's return code.
            if (!Error(snapshotService.DestroySnapshot(snapshotSettingsObj.Path, out jobPath),jobPath, out error))
            {
                var errorMessage = string.Format("{0}: Production Checkpoint rename failed with {1}, but the checkpoint was deleted successfully.", vmId, retVal);
                LogEvent(errorMessage,
                    EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
                throw new SystemException(errorMessage);
            }
            else
            {
                // The removal failed too, so the message gives the destroy error and a PowerShell
                // command that uses the checkpoint's original name.
                var errorMessage = string.Format("{0}: User intervention required to delete partially created Fenbefen checkpoint: {1}. ", vmId, error) +
                    string.Format("Please run this powershell command \"get-vm -id '{0}' | ", vmId) +
                    string.Format("Remove-VMSnapshot -Name '{0}'\" on host {1}", checkpointName, Environment.MachineName);

                LogEvent(errorMessage,
                    EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);

                throw new FenbefenRenameCheckpointDeletionException(errorMessage);
            }
            
        }

        /// <summary>
        /// Escapes a value for a single-quoted WQL string literal. Backslashes are doubled before
        /// quotes are escaped, because the other order would double the backslash just added for
        /// each quote. Example: a\b'c becomes a\\b\'c. Null stays null, which string.Format renders
        /// as an empty literal.
        /// </summary>
        private static string EscapeWql(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Creates a full checkpoint of the VM at the requested consistency level, names it, and
        /// adds its settings object to result.InnerResults. The steps run in order: find the VM and
        /// its settings by vmId, verify support, create the snapshot, resolve the new snapshot from
        /// the job, then rename. Any failure throws before the result is added.
        /// </summary>
        internal static void CreateCheckpoint(string vmId,
            VirtualSystemSnapshotSettingData.ConsistencyLevelValues checkpointConsistencyLevel, TtResult result, VirtualSystemSnapshotService snapshotService,
            VirtualSystemManagementService systemManagementService)
        {
            try
            {
                string exception = null;
                // Both lookups take the first object whose identifying property equals the escaped
                // vmId.
                var vmObj = ComputerSystem.GetUnboundInstances(null, String.Format("Name = '{0}'", EscapeWql(vmId)), null)
                          .OfType<ManagementObject>()
                          .FirstOrDefault();

                var vmsetting = VirtualSystemSettingData.GetUnboundInstances(null, String.Format("VirtualSystemIdentifier = '{0}'", EscapeWql(vmId)), null)
                          .OfType<ManagementObject>()
                          .FirstOrDefault();
                // VerifyCheckpointSupport reads UserSnapshotType and Version from this object, so
                // it must be present before that call.
                if (vmsetting == null)
                {
                    var errorMessage = string.Format("{0}: Failed to get msvm_VirtualSystemSettingData for VM.", vmId);
                    LogEvent(errorMessage, EventLogEntryType.Error,
                        (int) TtImporterProviderSample.eLogEvent.Exception);
                    throw new InstanceNotFoundException(errorMessage);
                }

                //Check to ensure Production checkpoints are supported in the VM
                VerifyCheckpointSupport(vmId, checkpointConsistencyLevel, vmsetting);

                var snapshotSettingsObj = VirtualSystemSnapshotSettingData.CreateUnboundInstance();
                snapshotSettingsObj["ConsistencyLevel"] = checkpointConsistencyLevel;
                snapshotSettingsObj["IgnoreNonSnapshottableDisks"] = true;

                ManagementPath snapshotSettingsPath = null;
                ManagementPath jobPath;
                string error;

                // Error waits for the creation job to finish, so when this returns false the
                // snapshot exists and jobPath still names the finished job used below.
                if (Error(snapshotService.CreateSnapshot(vmObj?.Path, ref snapshotSettingsPath,
                    snapshotSettingsObj.GetText(TextFormat.CimDtd20),
                    (uint) VirtualSystemSnapshotService.ESnapshotType.FullSnapshot, out jobPath), jobPath, out error))
                {
                    var errorMessage = string.Format("{0}: Checkpoint creation failed: {1}",
                        vmId, error);
                    LogEvent(errorMessage,
                        EventLogEntryType.Error, (int) TtImporterProviderSample.eLogEvent.Exception);
                    throw new CheckpointCreationException(errorMessage);
                }

                // The new checkpoint is found through the job's association to a
                // Msvm_VirtualSystemSettingData object, taking the first one.
                var preEventSnapshotObj =
                    new ManagementObject(jobPath).GetRelated("Msvm_VirtualSystemSettingData")
                        .OfType<ManagementObject>().FirstOrDefault();

                if (preEventSnapshotObj == null) // Sanity
                {
                    var errorMessage = string.Format("{0}: failed to get new snapshot object with path {1}", vmId,
                        jobPath);
                    LogEvent(errorMessage, EventLogEntryType.Error,
                        (int) TtImporterProviderSample.eLogEvent.Exception);
                    throw new CheckpointCreationException(errorMessage);
                }

                //Production snapshots do not allow custom names until the checkpoint has been completed. Rename the created snapshot.
                RenameCheckpoint(vmId, snapshotService, systemManagementService, preEventSnapshotObj, exception);
                result.InnerResults.Add(new VirtualSystemSettingData(preEventSnapshotObj));

            }
            catch (Exception ex)
            {
                // Any type not listed here, including a ManagementException from a WMI call, is
                // logged again below with the vmId prefix and replaced by a SystemException that
                // carries only its message.
                if (ex is FenbefenRenameCheckpointDeletionException || ex is NotSupportedException ||
                    ex is CheckpointCreationException || ex is InstanceNotFoundException)
                {
                    // Exception is already logged at throw.
                    throw;
                }
                else
                {
                    var errorMessage = string.Format("{0}: failed - {1}", vmId, ex.Message);
                    LogEvent(errorMessage, EventLogEntryType.Error,
                        (int) TtImporterProviderSample.eLogEvent.Exception);
                    throw new SystemException(errorMessage);
                }
            }
        }
        /// <summary>
        /// Destroys those of the VM's settings objects whose ElementName equals one of the two
        /// checkpoint resource names picked by consistencyLevel, and adds a passed message to
        /// result.InnerResults for each deletion. Throws InstanceNotFoundException when the query
        /// finds nothing, and SystemException on the first failed deletion, which leaves earlier
        /// deletions in place.
        /// </summary>
        internal static void DeleteCheckpoint(string vmId, VirtualSystemSnapshotSettingData.ConsistencyLevelValues consistencyLevel, TtResult result, VirtualSystemSnapshotService snapshotService)
        {
            try
            {
                // Every settings object with this VirtualSystemIdentifier is fetched and then
                // filtered by name below.
                var snapshotObjs = VirtualSystemSettingData
                                 .GetUnboundInstances(null, String.Format("VirtualSystemIdentifier = '{0}'", EscapeWql(vmId)), null)
                                 .OfType<ManagementObject>().ToList();
                if (snapshotObjs.Count == 0) // Throw if we are unable to find the checkpoint information
                {
                    var errorMessage = string.Format("{0}: Failed to get msvm_VirtualSystemSettingData for VM.", vmId);
                    LogEvent(errorMessage, EventLogEntryType.Error,
                        (int)TtImporterProviderSample.eLogEvent.Exception);
                    throw new InstanceNotFoundException(errorMessage);
                }
                // An object is deleted if its name matches either of the two tests below. Traced
                // by flags: ApplicationConsistent alone deletes only production-named objects,
                // CrashConsistent alone deletes only standard-named ones, and both flags or
                // neither delete both names. An object with any other name is skipped.
                foreach (var snapshotObj in snapshotObjs)
                {
                    if (snapshotObj == null)
                        continue;

                    // Delete only Consistent checkpoints
                    if (((string)snapshotObj["ElementName"]) != ((consistencyLevel & VirtualSystemSnapshotSettingData.ConsistencyLevelValues.ApplicationConsistent)
                        == VirtualSystemSnapshotSettingData.ConsistencyLevelValues.ApplicationConsistent ?
                        Resources.TtImporter_FENBEFEN_PRODUCTION_CHECKPOINT : Resources.TtImporter_FENBEFEN_STANDARD_CHECKPOINT))//We support consolidated backups for only one level. Delete one level
                    {
                        //Only one type of backups is supported auto-magically by the backup program. 
                        if (((string)snapshotObj["ElementName"]) != (((consistencyLevel & VirtualSystemSnapshotSettingData.ConsistencyLevelValues.CrashConsistent)
                            == VirtualSystemSnapshotSettingData.ConsistencyLevelValues.CrashConsistent) ?
                            Resources.TtImporter_FENBEFEN_STANDARD_CHECKPOINT : Resources.TtImporter_FENBEFEN_PRODUCTION_CHECKPOINT))
                            continue;
                    }
                    // __PATH gives the full WMI path of the settings object, which DestroySnapshot
                    // takes as the snapshot to remove.
                    ManagementPath jobpath = null;
                    string error;
                    // Error waits for the destroy job, so each deletion finishes before the next
                    // object is examined.
                    if (Error(snapshotService.DestroySnapshot(new ManagementPath(snapshotObj["__PATH"].ToString()),out jobpath), jobpath, out error))
                    {
                        var errorMessage = string.Format("{0}: Checkpoint deletion failed: {1}",
                            vmId, error);
                        LogEvent(errorMessage, EventLogEntryType.Error,
                            (int) TtImporterProviderSample.eLogEvent.Exception);
                        throw new SystemException(errorMessage);
                    }
                    else
                    {
                        result.InnerResults.Add(new TtResult(String.Format("{0}: passed: deleting production checkpoint with path : {1}", vmId,
                            snapshotObj["__PATH"])));
                    }
                }
            }
            catch (Exception ex)
            {
                // ManagementException derives from SystemException, so WMI failures are also
                // rethrown here unchanged and without a vmId-prefixed log entry.
                if (ex is SystemException || ex is InstanceNotFoundException)
                {
                    // Exception is already logged at throw.
                    throw;
                }
                else
                {
                    var errorMessage = string.Format("{0}: failed - {1}", vmId, ex.Message);
                    LogEvent(errorMessage, EventLogEntryType.Error,
                        (int) TtImporterProviderSample.eLogEvent.Exception);
                    throw new SystemException(errorMessage);
                }
            }
        }
        /// <summary>
        /// Returns the first Msvm_VirtualSystemManagementService instance WMI reports; it logs and
        /// throws ManagementException when there is none.
        /// </summary>
        internal static VirtualSystemManagementService GetManagementService(string vmIds)
        {
            VirtualSystemManagementService systemManagementService = VirtualSystemManagementService.GetInstances()
                .OfType<VirtualSystemManagementService>()
                .FirstOrDefault();
            if (systemManagementService != null) return systemManagementService;
            LogEvent("failed: service Msvm_VirtualSystemManagementService not found!",
                EventLogEntryType.Error, (int)TtImporterProviderSample.eLogEvent.Exception);
            throw new ManagementException("failed: service Msvm_VirtualSystemManagementService not found!");
        }
    }
}
