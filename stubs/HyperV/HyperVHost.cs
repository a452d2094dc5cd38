// Stand-in for a Hyper-V host, which Linux lacks: ONE in-memory model of the host (its VMs with
// state, version, checkpoint type, folders, disks, network adapters and checkpoints, its planned
// systems, and its jobs), loaded on first use from the host file that the environment variable
// TORVITOR_HYPERV_HOST names; no file means a host with no VMs. Both faces of the stand-in work on
// this model: the PowerShell module stubs/Hyper-V and the System.Management stand-in (HyperVWmi).
// VM configuration files have the shape of one VM of the host file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace HyperVStandIn
{
    public enum VMState
    {
        Running = 2,
        Off = 3,
        Stopping = 4,
        Saved = 6,
        Paused = 9,
        Starting = 10,
        OffCritical = 13
    }

    public class HardDiskDrive
    {
        public string Path { get; set; }
        public string ControllerType { get; set; } = "IDE";
        [JsonIgnore] public VirtualMachine VM { get; set; }
    }

    public class VMNetworkAdapter
    {
        public string SwitchName { get; set; }
        public string MacAddress { get; set; }
        [JsonIgnore] public VirtualMachine VM { get; set; }
    }

    public class Checkpoint
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ushort ConsistencyLevel { get; set; }
        public bool IsSaved { get; set; }
    }

    public class VirtualMachine
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public VMState State { get; set; } = VMState.Off;
        public string Version { get; set; } = "9.0";
        /// <summary>Msvm_VirtualSystemSettingData.UserSnapshotType: 2 disabled, 3 production, 4 production only, 5 standard.</summary>
        public ushort UserSnapshotType { get; set; } = 3;
        public string ConfigurationDataRoot { get; set; }
        public string SnapshotDataRoot { get; set; }
        public string SwapFileDataRoot { get; set; }
        public List<HardDiskDrive> HardDrives { get; set; } = new List<HardDiskDrive>();
        public List<VMNetworkAdapter> NetworkAdapters { get; set; } = new List<VMNetworkAdapter>();
        public List<Checkpoint> Checkpoints { get; set; } = new List<Checkpoint>();

        internal VirtualMachine Linked()
        {
            HardDrives.ForEach(drive => drive.VM = this);
            NetworkAdapters.ForEach(adapter => adapter.VM = this);
            return this;
        }
    }

    /// <summary>A Msvm_ConcreteJob or, with that ClassName, a Msvm_MigrationJob.</summary>
    public class HostJob
    {
        public string ClassName { get; set; } = "Msvm_ConcreteJob";
        public string InstanceID { get; set; } = Guid.NewGuid().ToString().ToUpperInvariant();
        public string ElementName { get; set; }
        public ushort JobState { get; set; } = 7;
        public ushort PercentComplete { get; set; } = 100;
        public ushort ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public DateTime TimeOfLastStateChange { get; set; } = DateTime.Now;
        /// <summary>The Msvm_VirtualSystemSettingData path of the element the job made, if any.</summary>
        [JsonIgnore] public string AffectedElement { get; set; }
    }

    public class HostFile
    {
        public List<VirtualMachine> VMs { get; set; } = new List<VirtualMachine>();
        public List<HostJob> Jobs { get; set; } = new List<HostJob>();
    }

    public static class HyperVHost
    {
        public const string HostFileVariable = "TORVITOR_HYPERV_HOST";

        /// <summary>Every read or change of the model holds this lock.</summary>
        public static readonly object Sync = new object();

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private static HostFile _state;

        internal static HostFile State
        {
            get
            {
                lock (Sync)
                {
                    if (_state == null)
                    {
                        var file = Environment.GetEnvironmentVariable(HostFileVariable);
                        _state = string.IsNullOrEmpty(file) || !File.Exists(file)
                            ? new HostFile()
                            : JsonSerializer.Deserialize<HostFile>(File.ReadAllText(file), Options);
                        _state.VMs.ForEach(vm => vm.Linked());
                    }
                    return _state;
                }
            }
        }

        /// <summary>Systems imported through WMI and not yet realized.</summary>
        internal static readonly List<VirtualMachine> PlannedSystems = new List<VirtualMachine>();

        /// <summary>Child disk path to parent disk path, as SetParentVirtualHardDisk records it.</summary>
        public static readonly Dictionary<string, string> DiskParents = new Dictionary<string, string>();

        public static bool EventingEnabled { get; private set; } = true;

        /// <summary>Reads a VM configuration file; a missing file fails as Hyper-V does.</summary>
        public static VirtualMachine ReadConfiguration(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new FileNotFoundException($"The configuration file '{path}' was not found.", path);
            return JsonSerializer.Deserialize<VirtualMachine>(File.ReadAllText(path), Options).Linked();
        }

        internal static string MissingDisk(VirtualMachine vm)
        {
            return vm.HardDrives.Select(drive => drive.Path).FirstOrDefault(path => !File.Exists(path));
        }

        public static VirtualMachine[] GetVM(Guid? id, string[] names)
        {
            lock (Sync)
            {
                var found = State.VMs.Where(vm => (id == null || vm.Id == id) &&
                    (names == null || names.Contains(vm.Name, StringComparer.OrdinalIgnoreCase))).ToArray();
                if (found.Length == 0 && (id != null || names != null))
                    throw new ArgumentException($"Hyper-V was unable to find a virtual machine with {(id != null ? "id " + id : "name " + string.Join(",", names))}.");
                return found;
            }
        }

        public static void StartVM(VirtualMachine vm)
        {
            lock (Sync)
            {
                if (vm.State == VMState.Running)
                    throw new InvalidOperationException($"'{vm.Name}' failed to change state. The operation cannot be performed while the object is in its current state.");
                vm.State = VMState.Running;
            }
        }

        public static void StopVM(VirtualMachine vm)
        {
            lock (Sync)
                vm.State = VMState.Off;
        }

        /// <summary>Registers the VM of a configuration file in place, keeping its id.</summary>
        public static VirtualMachine ImportVM(string path)
        {
            var vm = ReadConfiguration(path);
            lock (Sync)
            {
                if (State.VMs.Any(existing => existing.Id == vm.Id))
                    throw new InvalidOperationException($"Failed to import '{path}': a virtual machine with identifier {vm.Id} already exists.");
                string missing = MissingDisk(vm);
                if (missing != null)
                    throw new FileNotFoundException($"Failed to import '{path}': the virtual hard disk '{missing}' was not found.", missing);
                vm.State = VMState.Off;
                State.VMs.Add(vm);
                return vm;
            }
        }

        public static void AddHardDiskDrive(VirtualMachine vm, string controllerType, string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException($"Failed to add device 'Virtual Hard Disk': the file '{path}' was not found.", path);
            lock (Sync)
                vm.HardDrives.Add(new HardDiskDrive { Path = path, ControllerType = controllerType, VM = vm });
        }

        public static void RemoveHardDiskDrive(HardDiskDrive drive)
        {
            lock (Sync)
                drive.VM.HardDrives.Remove(drive);
        }

        public static void AddNetworkAdapter(VirtualMachine vm, string switchName, string macAddress)
        {
            lock (Sync)
                vm.NetworkAdapters.Add(new VMNetworkAdapter { SwitchName = switchName, MacAddress = macAddress, VM = vm });
        }

        public static void RemoveNetworkAdapter(VMNetworkAdapter adapter)
        {
            lock (Sync)
                adapter.VM.NetworkAdapters.Remove(adapter);
        }

        public static void DisableEventing()
        {
            EventingEnabled = false;
        }
    }
}
