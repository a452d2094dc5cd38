/*
 * Gives names to the numeric job type codes that Hyper-V WMI jobs report, so code can compare and
 * print them instead of raw integers. Codes come in blocks by area, with gaps between the blocks.
 * The areas are machine lifecycle, resources, memory, disks, import and export, snapshots,
 * resource pools, replication, switches, planned machines, GPU and backup.
 */
namespace TorviTor.wmi {
    using System;
    using System.Management;
    
    
    /// <summary>
    /// <para>Enum to HyperV jobs set from https://docs.microsoft.com/en-us/previous-versions/windows/desktop/hypervwmi/msvm-virtualsystemmigrationservicesetting   </para>
    /// </summary>
    public enum JobTypeValues {
        
        /// <summary>
        /// Zero is named, so default(JobTypeValues) reads as Unknown0 rather than as an unnamed
        /// value.
        /// </summary>
        Unknown0 = 0,
        
        DefineVirtualMachine = 1,
        
        ModifyVirtualMachine = 2,
        
        DestroyVirtualMachine = 3,
        
        ModifyManagementServiceSettings = 4,
        
        /// <summary>
        /// Numbering jumps from 4 to 10. Casting a missing code such as 5 gives an unnamed value
        /// whose ToString is just the digits.
        /// </summary>
        InitializeVirtualMachine = 10,
        
        WaitingToStartVirtualMachine = 11,
        
        StartVirtualMachine = 12,
        
        PowerOffVirtualMachine = 13,
        
        SaveVirtualMachine = 14,
        
        RestoreVirtualMachine = 15,
        
        PauseVirtualMachine = 16,
        
        ResumeVirtualMachine = 17,
        
        ResetVirtualMachine = 18,
        
        AddVirtualMachineResources = 30,
        
        ModifyVirtualMachineResources = 31,
        
        RemoveVirtualMachineResources = 32,
        
        RequestInitialVirtualMachineMemory = 40,
        
        AddMemoryToVirtualMachine = 41,
        
        RemoveMemoryFromVirtualMachine = 42,
        
        /// <summary>
        /// Only 50 and 51 are named in this block; the next named code is 60.
        /// </summary>
        MergingVhdDisks = 50,
        
        CreateVssSnapshotInsideVirtualMachine = 51,
        
        GetImportSettingData = 60,
        
        ImportVirtualMachine = 61,
        
        ExportVirtualMachine = 62,
        
        RegisterConfiguration = 63,
        
        UnregisterConfiguration = 64,
        
        /// <summary>
        /// Codes 70 to 73 form the snapshot block: create, apply, delete and clear state.
        /// </summary>
        SnapshotVirtualMachine = 70,
        
        ApplyVirtualMachineSnapshot = 71,
        
        DeleteVirtualMachineSnapshot = 72,
        
        ClearVirtualMachineSnapshotState = 73,
        
        AddResourcesToResourcePool = 80,
        
        RemoveResourcesFromResourcePool = 81,
        
        /// <summary>
        /// Replication codes run without a gap from 90 to 124, the longest unbroken block in the
        /// enum.
        /// </summary>
        ModifyReplicationServerSettings = 90,
        
        CreateReplicationRelationship = 91,
        
        ModifyReplicationRelationshipSettings = 92,
        
        RemoveReplicationRelationship = 93,
        
        StartInbandInitialReplication = 94,
        
        ImportReplication = 95,
        
        ReplicateStateChange = 96,
        
        InitiateFailover = 97,
        
        RevertFailover = 98,
        
        CommitFailover = 99,
        
        InititateSyncedReplication = 100,
        
        CancelSyncedReplication = 101,
        
        InitiateTestReplica = 102,
        
        RemoveTestReplica = 103,
        
        ReverseReplication = 104,
        
        ReplicationSendingDelta = 105,
        
        ReplicationReceivingDelta = 106,
        
        Resynchronizing = 107,
        
        ApplyChangeLog = 108,
        
        StopInitialReplication = 109,
        
        StopResynchronizing = 110,
        
        GetReplicaStatistics = 111,
        
        PrepareForConsistencyChecker = 112,
        
        ConsistencyChecker = 113,
        
        StopConsistencyChecker = 114,
        
        TestReplicationConnection = 115,
        
        SendingInitialReplica = 116,
        
        StartResyncInitialReplication = 117,
        
        StartExportInitialReplication = 118,
        
        ResetReplicaStatistics = 119,
        
        ApplyRegisteredDeltas = 120,
        
        ResynchronizingExtendedReplication = 121,
        
        ReadingTestReplicaConfiguration = 122,
        
        ChangeTheReplicationModeToPrimary = 123,
        
        InitiateFailback = 124,
        
        /// <summary>
        /// Switch codes 130 to 135 follow replication, leaving 125 to 129 unnamed.
        /// </summary>
        DefineEthernetSwitch = 130,
        
        ModifyEthernetSwitchSettings = 131,
        
        DestroyEthernetSwitch = 132,
        
        AddEthernetSwitchResources = 133,
        
        ModifyEthernetSwitchResources = 134,
        
        RemoveEthernetSwitchResources = 135,
        
        ValidatePlannedVirtualMachine = 140,
        
        RealizingVirtualMachine = 141,
        
        CreatingAResourcePool = 150,
        
        ChangingTheParentResourcesOfAResourcePool = 151,
        
        ChangingTheNonAlloctionSettingsOfAResourcePool = 152,
        
        DeletingAResourcePool = 153,
        
        EnableRemoteFxGpu = 160,
        
        DisableRemoteFxGpu = 161,
        
        BackupVirtualMachine = 170,
        
        /// <summary>
        /// Sits at 171, one past BackupVirtualMachine, the largest job code here.
        /// </summary>
        NullEnumValue = 171,
    }
}
