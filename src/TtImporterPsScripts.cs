namespace TorviTor
{
    /// <summary>
    /// The event source and log that TtHelpers writes to, and the PowerShell scripts that the
    /// import, start and stop tasks run. The scripts are format strings: {0} is the VM
    /// configuration file's path or the VM id.
    /// </summary>
    internal static class TtImporterPsScripts
    {
        internal const string SSource = "TT_Importer";
        internal const string SLog = "TorviTor";

        internal const string ImportVmScript = "Import-VM -Path '{0}' | Select-Object -ExpandProperty Id";
        internal const string StartVmScript = "Get-VM -Id '{0}' | Start-VM";
        internal const string StopVmScript = "Get-VM -Id '{0}' | Stop-VM -Force";
    }

    /// <summary>
    /// Event ids of the entries that TtHelpers writes: 1 for information, 2 for errors.
    /// </summary>
    internal enum EEventLogEventId
    {
        Debug = 1,
        Error = 2
    }

    internal static class TtImporterProviderSample
    {
        internal enum eLogEvent
        {
            Exception = EEventLogEventId.Error
        }
    }

    /// <summary>
    /// The Msvm_VirtualSystemSettingData.UserSnapshotType values that VerifyCheckpointSupport
    /// checks: 2 means checkpoints are disabled, 5 means standard checkpoints only.
    /// </summary>
    internal enum ERecoverFromSnapshot : ushort
    {
        ApplyApplicationDataOnRecovery = 2,
        UseStandardCheckpointUploadApplicationData = 5
    }
}
