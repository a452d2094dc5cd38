// Stand-in for Hyper-V's WMI provider (namespace root\virtualization\v2): the WMI face of the one
// in-memory host model (HyperVHost). The System.Management stand-in asks it for instances,
// associations and method calls. Each method answers 0, or 4096 with a job that has already
// ended: Completed, or Exception with an error description.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace HyperVStandIn
{
    public static class HyperVWmi
    {
        private const uint JobStarted = 4096;
        private const string Vssd = "Msvm_VirtualSystemSettingData";
        private const string Sasd = "Msvm_StorageAllocationSettingData";

        private static readonly string[] Services =
        {
            "Msvm_VirtualSystemManagementService", "Msvm_VirtualSystemSnapshotService",
            "Msvm_VirtualSystemMigrationService", "Msvm_ImageManagementService"
        };

        private static HostFile State => HyperVHost.State;

        internal static string PathOf(string className, string key, string value)
        {
            return $"\\\\{Environment.MachineName}\\root\\virtualization\\v2:{className}.{key}=\"{value}\"";
        }

        private static string Upper(Guid id) => id.ToString().ToUpperInvariant();

        private static string SettingId(Guid id) => "Microsoft:" + Upper(id);

        private static ManagementObject Instance(string className, string key, object keyValue, Dictionary<string, object> values)
        {
            values[key] = keyValue;
            values["__CLASS"] = className;
            values["__DERIVATION"] = className == "Msvm_MigrationJob" ? new[] { "Msvm_ConcreteJob" } : new string[0];
            values["__PATH"] = PathOf(className, key, keyValue.ToString());
            values["__RELPATH"] = new ManagementPath((string)values["__PATH"]).RelativePath;
            return new ManagementObject((string)values["__PATH"], new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase));
        }

        private static ManagementObject SystemInstance(string className, VirtualMachine vm)
        {
            return Instance(className, "Name", Upper(vm.Id), new Dictionary<string, object>
            {
                ["ElementName"] = vm.Name,
                ["EnabledState"] = (ushort)(vm.State == VMState.Running ? 2 : 3)
            });
        }

        private static ManagementObject Setting(VirtualMachine vm, string type)
        {
            return Instance(Vssd, "InstanceID", SettingId(vm.Id), new Dictionary<string, object>
            {
                ["ElementName"] = vm.Name,
                ["VirtualSystemIdentifier"] = Upper(vm.Id),
                ["VirtualSystemType"] = type,
                ["ConfigurationDataRoot"] = vm.ConfigurationDataRoot,
                ["SnapshotDataRoot"] = vm.SnapshotDataRoot,
                ["SwapFileDataRoot"] = vm.SwapFileDataRoot,
                ["UserSnapshotType"] = vm.UserSnapshotType,
                ["Version"] = vm.Version,
                ["IsSaved"] = false
            });
        }

        private static ManagementObject Setting(VirtualMachine vm, Checkpoint checkpoint)
        {
            return Instance(Vssd, "InstanceID", SettingId(checkpoint.Id), new Dictionary<string, object>
            {
                ["ElementName"] = checkpoint.Name,
                ["VirtualSystemIdentifier"] = Upper(vm.Id),
                ["VirtualSystemType"] = "Microsoft:Hyper-V:Snapshot:Realized",
                ["ConsistencyLevel"] = checkpoint.ConsistencyLevel,
                ["IsSaved"] = checkpoint.IsSaved,
                ["Version"] = vm.Version
            });
        }

        private static IEnumerable<ManagementObject> Disks(VirtualMachine vm)
        {
            return vm.HardDrives.Select((drive, index) => Instance(Sasd, "InstanceID", $"{SettingId(vm.Id)}:{index}", new Dictionary<string, object>
            {
                ["ResourceType"] = (ushort)31,
                ["ResourceSubType"] = "Microsoft:Hyper-V:Virtual Hard Disk",
                ["HostResource"] = new[] { drive.Path },
                ["PoolId"] = string.Empty
            }));
        }

        private static readonly Dictionary<ushort, string> JobStatus = new Dictionary<ushort, string>
        {
            [5] = "Job is suspended.", [7] = "Job completed successfully.", [8] = "Job was terminated.", [9] = "Job was killed."
        };

        private static ManagementObject Job(HostJob job)
        {
            bool failed = job.JobState == 10;
            string status = failed ? job.ErrorDescription : JobStatus.TryGetValue(job.JobState, out var text) ? text : "Job is running.";
            var changed = job.TimeOfLastStateChange;
            var offset = (int)TimeZoneInfo.Local.GetUtcOffset(changed).TotalMinutes;
            return Instance(job.ClassName, "InstanceID", job.InstanceID, new Dictionary<string, object>
            {
                ["ElementName"] = job.ElementName,
                ["JobState"] = job.JobState,
                ["JobStatus"] = status,
                ["Status"] = failed ? "Error" : "OK",
                ["StatusDescriptions"] = new[] { status },
                ["PercentComplete"] = job.PercentComplete,
                ["ErrorCode"] = job.ErrorCode,
                ["ErrorDescription"] = job.ErrorDescription,
                ["TimeOfLastStateChange"] = changed.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture) +
                                            (offset < 0 ? "-" : "+") + Math.Abs(offset).ToString("000")
            });
        }

        private static IEnumerable<ManagementObject> Instances(string className)
        {
            switch (className.ToLowerInvariant())
            {
                case "msvm_computersystem":
                    return State.VMs.Select(vm => SystemInstance("Msvm_ComputerSystem", vm));
                case "msvm_plannedcomputersystem":
                    return HyperVHost.PlannedSystems.Select(vm => SystemInstance("Msvm_PlannedComputerSystem", vm));
                case "msvm_virtualsystemsettingdata":
                    return State.VMs.SelectMany(vm => new[] { Setting(vm, "Microsoft:Hyper-V:System:Realized") }
                            .Concat(vm.Checkpoints.Select(checkpoint => Setting(vm, checkpoint))))
                        .Concat(HyperVHost.PlannedSystems.Select(vm => Setting(vm, "Microsoft:Hyper-V:System:Planned")));
                case "msvm_storageallocationsettingdata":
                    return State.VMs.Concat(HyperVHost.PlannedSystems).SelectMany(Disks);
                case "msvm_concretejob":
                    return State.Jobs.Select(Job);
                case "msvm_migrationjob":
                    return State.Jobs.Where(job => job.ClassName == "Msvm_MigrationJob").Select(Job);
                default:
                    var service = Services.FirstOrDefault(name => string.Equals(name, className, StringComparison.OrdinalIgnoreCase));
                    if (service == null)
                        throw new ManagementException("Invalid class " + className);
                    return new[] { Instance(service, "Name", service.Substring("Msvm_".Length), new Dictionary<string, object>()) };
            }
        }

        /// <summary>The instances of a class that meet a WQL condition of the form Prop = 'value' [AND ...].</summary>
        internal static List<ManagementObject> Query(string className, string condition)
        {
            // Only Prop = 'value' terms are read and every one must match, so OR, LIKE, <> or any
            // other WQL operator in the condition is dropped or treated as AND, unlike real WMI,
            // which evaluates the whole WQL condition.
            var terms = Regex.Matches(condition ?? string.Empty, @"(\w+)\s*=\s*'((?:[^'\\]|\\.)*)'")
                .Cast<Match>()
                .Select(match => (Name: match.Groups[1].Value, Value: Regex.Unescape(match.Groups[2].Value)))
                .ToList();
            lock (HyperVHost.Sync)
            {
                return Instances(className)
                    .Where(obj => terms.All(term => string.Equals(Convert.ToString(obj[term.Name], CultureInfo.InvariantCulture), term.Value, StringComparison.OrdinalIgnoreCase)))
                    .ToList();
            }
        }

        internal static ManagementObject GetObject(string path)
        {
            var wanted = new ManagementPath(path);
            var found = Query(wanted.ClassName, null)
                .FirstOrDefault(obj => string.Equals((string)obj["__RELPATH"], wanted.RelativePath, StringComparison.OrdinalIgnoreCase));
            return found ?? throw new ManagementException("Not found");
        }

        internal static IEnumerable<ManagementObject> Related(string path, string relatedClass)
        {
            var source = GetObject(path);
            lock (HyperVHost.Sync)
            {
                // Only two associations are modeled: a job's affected settings when
                // Msvm_VirtualSystemSettingData is asked for, and for any other class the disk
                // settings of a VM's own settings. Real WMI instead returns the instances of the
                // class that is requested.
                if (string.Equals(relatedClass, Vssd, StringComparison.OrdinalIgnoreCase))
                {
                    var job = State.Jobs.FirstOrDefault(item => item.InstanceID == (string)source["InstanceID"]);
                    return job?.AffectedElement == null ? new ManagementObject[0] : new[] { GetObject(job.AffectedElement) };
                }
                var system = SystemOf((string)source["InstanceID"]);
                return system == null ? new ManagementObject[0] : Disks(system).ToList();
            }
        }

        private static Guid KeyOf(string path)
        {
            var match = Regex.Match(path ?? string.Empty, "=\"(?:Microsoft:)?([^\"]*)\"");
            return Guid.TryParse(match.Groups[1].Value, out var id) ? id : Guid.Empty;
        }

        private static VirtualMachine Vm(string path)
        {
            return State.VMs.FirstOrDefault(vm => vm.Id == KeyOf(path)) ?? throw new ArgumentException($"The virtual machine '{path}' was not found.");
        }

        private static VirtualMachine Planned(string path)
        {
            return HyperVHost.PlannedSystems.FirstOrDefault(vm => vm.Id == KeyOf(path)) ?? throw new ArgumentException($"The planned virtual machine '{path}' was not found.");
        }

        /// <summary>The VM or planned system whose own settings have this InstanceID.</summary>
        private static VirtualMachine SystemOf(string instanceId)
        {
            return State.VMs.Concat(HyperVHost.PlannedSystems).FirstOrDefault(vm => SettingId(vm.Id) == instanceId);
        }

        /// <summary>Reads an embedded instance that GetText(TextFormat.CimDtd20) wrote.</summary>
        private static Dictionary<string, object> Embedded(object text)
        {
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var property in XElement.Parse((string)text).Elements())
            {
                string type = (string)property.Attribute("TYPE");
                // Array properties stay string arrays whatever their TYPE attribute says, and only
                // scalars are converted through FromCim, whereas real WMI gives array elements
                // their declared CIM type.
                values[(string)property.Attribute("NAME")] = property.Name == "PROPERTY.ARRAY"
                    ? (object)property.Descendants("VALUE").Select(value => (string)value).ToArray()
                    : FromCim(type, (string)property.Element("VALUE"));
            }
            return values;
        }

        internal static string CimType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "boolean";
                case TypeCode.Byte: return "uint8";
                case TypeCode.UInt16: return "uint16";
                case TypeCode.UInt32: return "uint32";
                case TypeCode.UInt64: return "uint64";
                case TypeCode.Int16: return "sint16";
                case TypeCode.Int32: return "sint32";
                case TypeCode.Int64: return "sint64";
                case TypeCode.Double: return "real64";
                default: return "string";
            }
        }

        internal static string CimText(object value)
        {
            if (value is Enum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            return value is bool flag ? (flag ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromCim(string type, string text)
        {
            switch (type)
            {
                case "boolean": return bool.Parse(text);
                case "uint8": return byte.Parse(text, CultureInfo.InvariantCulture);
                case "uint16": return ushort.Parse(text, CultureInfo.InvariantCulture);
                case "uint32": return uint.Parse(text, CultureInfo.InvariantCulture);
                case "uint64": return ulong.Parse(text, CultureInfo.InvariantCulture);
                case "sint16": return short.Parse(text, CultureInfo.InvariantCulture);
                case "sint32": return int.Parse(text, CultureInfo.InvariantCulture);
                case "sint64": return long.Parse(text, CultureInfo.InvariantCulture);
                case "real64": return double.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }

        private static ManagementBaseObject Result(uint returnValue, params (string Name, object Value)[] outputs)
        {
            var result = new ManagementBaseObject("__PARAMETERS");
            result["ReturnValue"] = returnValue;
            foreach (var output in outputs)
                result[output.Name] = output.Value;
            return result;
        }

        /// <summary>
        /// Runs work as a job that has ended by the time the method returns: Completed, or
        /// Exception with the failure's message. work returns the path of what it made, if any,
        /// which becomes the job's affected element and the output named output.
        /// </summary>
        private static ManagementBaseObject Ended(string className, string elementName, Func<string> work, string output = null)
        {
            var job = new HostJob { ClassName = className, ElementName = elementName };
            string made = null;
            try
            {
                made = work();
                job.AffectedElement = made;
            }
            catch (Exception e) when (e is ArgumentException || e is IOException || e is InvalidOperationException)
            {
                job.JobState = 10;
                job.PercentComplete = 0;
                job.ErrorCode = 32768;
                job.ErrorDescription = e.Message;
            }
            State.Jobs.Add(job);
            return Result(JobStarted, ("Job", PathOf(className, "InstanceID", job.InstanceID)), (output ?? "Made", made));
        }

        private static ManagementBaseObject Ended(string elementName, Func<string> work, string output = null)
        {
            return Ended("Msvm_ConcreteJob", elementName, work, output);
        }

        internal static ManagementBaseObject Invoke(string path, string method, ManagementBaseObject inParams)
        {
            lock (HyperVHost.Sync)
            {
                switch (method)
                {
                    case "CreateSnapshot":
                        // The SnapshotType and ResultingSnapshot inputs are not read, so every
                        // call makes the same kind of checkpoint, while Hyper-V acts on the
                        // SnapshotType that it is given.
                        return Ended("Create checkpoint", () => CreateSnapshot(Vm((string)inParams["AffectedSystem"]), Embedded(inParams["SnapshotSettings"])));
                    case "DestroySnapshot":
                        return Ended("Delete checkpoint", () => DestroySnapshot(KeyOf((string)inParams["AffectedSnapshot"])));
                    case "ModifySystemSettings":
                        return Ended("Modify virtual machine settings", () => ModifySystemSettings(Embedded(inParams["SystemSettings"])));
                    case "ModifyResourceSettings":
                        var resources = ((string[])inParams["ResourceSettings"] ?? new string[0]).Select(Embedded).ToList();
                        var result = Ended("Modify resource settings", () => ModifyResourceSettings(resources));
                        result["ResultingResourceSettings"] = resources.Select(values => PathOf(Sasd, "InstanceID", (string)values["InstanceID"])).ToArray();
                        return result;
                    case "ImportSystemDefinition":
                        return Ended("Import virtual machine", () => ImportSystemDefinition((bool)inParams["GenerateNewSystemIdentifier"], (string)inParams["SystemDefinitionFile"]), "ImportedSystem");
                    case "ValidatePlannedSystem":
                        return Ended("Validate planned virtual machine", () => Validate(Planned((string)inParams["PlannedSystem"])));
                    case "RealizePlannedSystem":
                        return Ended("Realize planned virtual machine", () => Realize(Planned((string)inParams["PlannedSystem"])), "ResultingSystem");
                    case "DestroySystem":
                        return Ended("Destroy virtual machine", () => DestroySystem((string)inParams["AffectedSystem"]));
                    case "MigrateVirtualSystemToHost":
                        return Ended("Msvm_MigrationJob", "Storage migration", () => MoveStorage(Vm((string)inParams["ComputerSystem"]),
                            Embedded(inParams["NewSystemSettingData"]), ((string[])inParams["NewResourceSettingData"] ?? new string[0]).Select(Embedded)));
                    case "RequestStateChange":
                        return Result(RequestStateChange(State.Jobs.First(job => job.InstanceID == (string)GetObject(path)["InstanceID"]), (ushort)inParams["RequestedState"]));
                    case "SetParentVirtualHardDisk":
                        return Ended("Set parent virtual hard disk", () => SetParent((string)inParams["ChildPath"], (string)inParams["ParentPath"]));
                    default:
                        throw new ManagementException($"Method {method} is not implemented by the Hyper-V stand-in.");
                }
            }
        }

        private static string CreateSnapshot(VirtualMachine vm, Dictionary<string, object> settings)
        {
            if (vm.UserSnapshotType == 2)
                throw new InvalidOperationException($"Checkpoints are disabled for the virtual machine '{vm.Name}'.");
            ushort level = Convert.ToUInt16(settings.TryGetValue("ConsistencyLevel", out var value) ? value : 3);
            var checkpoint = new Checkpoint
            {
                Id = Guid.NewGuid(),
                Name = $"{vm.Name} - ({DateTime.Now.ToString(CultureInfo.InvariantCulture)})",
                ConsistencyLevel = level,
                IsSaved = vm.State == VMState.Running && level != 1
            };
            vm.Checkpoints.Add(checkpoint);
            return PathOf(Vssd, "InstanceID", SettingId(checkpoint.Id));
        }

        private static string DestroySnapshot(Guid checkpointId)
        {
            var owner = State.VMs.FirstOrDefault(vm => vm.Checkpoints.Any(checkpoint => checkpoint.Id == checkpointId))
                        ?? throw new ArgumentException($"The checkpoint {checkpointId} was not found.");
            owner.Checkpoints.RemoveAll(checkpoint => checkpoint.Id == checkpointId);
            return null;
        }

        private static string ModifySystemSettings(Dictionary<string, object> settings)
        {
            string instanceId = (string)settings["InstanceID"];
            var checkpoint = State.VMs.SelectMany(vm => vm.Checkpoints).FirstOrDefault(item => SettingId(item.Id) == instanceId);
            if (checkpoint != null)
            {
                checkpoint.Name = (string)settings["ElementName"];
                return null;
            }
            var system = SystemOf(instanceId) ?? throw new ArgumentException($"The virtual system settings '{instanceId}' were not found.");
            system.Name = (string)settings["ElementName"];
            SetDataRoots(system, settings);
            return null;
        }

        private static void SetDataRoots(VirtualMachine vm, Dictionary<string, object> settings)
        {
            vm.ConfigurationDataRoot = (string)settings["ConfigurationDataRoot"];
            vm.SnapshotDataRoot = (string)settings["SnapshotDataRoot"];
            vm.SwapFileDataRoot = (string)settings["SwapFileDataRoot"];
        }

        private static string ModifyResourceSettings(IEnumerable<Dictionary<string, object>> resources)
        {
            foreach (var resource in resources)
            {
                string instanceId = (string)resource["InstanceID"];
                var owner = SystemOf(instanceId.Substring(0, instanceId.LastIndexOf(':')))
                            ?? throw new ArgumentException($"The resource '{instanceId}' was not found.");
                int index = int.Parse(instanceId.Substring(instanceId.LastIndexOf(':') + 1), CultureInfo.InvariantCulture);
                // Only the first HostResource entry, the disk path, is applied, and every other
                // property of the embedded instance is ignored, while Hyper-V applies the changed
                // properties of each resource.
                owner.HardDrives[index].Path = ((string[])resource["HostResource"])[0];
            }
            return null;
        }

        private static string ImportSystemDefinition(bool generateNewSystemIdentifier, string file)
        {
            // The definition file is read as one VM of the JSON host model rather than as a
            // Hyper-V configuration file, which is the format the real ImportSystemDefinition
            // takes.
            var vm = HyperVHost.ReadConfiguration(file);
            if (generateNewSystemIdentifier)
                vm.Id = Guid.NewGuid();
            if (State.VMs.Concat(HyperVHost.PlannedSystems).Any(existing => existing.Id == vm.Id))
                throw new InvalidOperationException($"A virtual machine with identifier {vm.Id} already exists.");
            vm.State = VMState.Off;
            vm.ConfigurationDataRoot = vm.ConfigurationDataRoot ?? Path.GetDirectoryName(Path.GetFullPath(file));
            HyperVHost.PlannedSystems.Add(vm);
            return PathOf("Msvm_PlannedComputerSystem", "Name", Upper(vm.Id));
        }

        private static string Validate(VirtualMachine planned)
        {
            string missing = HyperVHost.MissingDisk(planned);
            if (missing != null)
                throw new FileNotFoundException($"The virtual hard disk '{missing}' of the planned virtual machine was not found.", missing);
            return null;
        }

        private static string Realize(VirtualMachine planned)
        {
            Validate(planned);
            HyperVHost.PlannedSystems.Remove(planned);
            State.VMs.Add(planned);
            return PathOf("Msvm_ComputerSystem", "Name", Upper(planned.Id));
        }

        private static string DestroySystem(string path)
        {
            var system = new ManagementPath(path).ClassName == "Msvm_PlannedComputerSystem" ? Planned(path) : Vm(path);
            HyperVHost.PlannedSystems.Remove(system);
            State.VMs.Remove(system);
            return null;
        }

        private static string MoveStorage(VirtualMachine vm, Dictionary<string, object> systemSettings, IEnumerable<Dictionary<string, object>> resources)
        {
            // No file is copied or moved here; only the paths in the model change, while a real
            // storage migration moves the VM's files to the new locations.
            ModifyResourceSettings(resources);
            SetDataRoots(vm, systemSettings);
            return null;
        }

        /// <summary>
        /// CIM_ConcreteJob.RequestStateChange: 2 start, 3 suspend, 4 terminate, 5 kill. A job that
        /// has ended answers 4097, invalid state transition; an unknown request answers 5.
        /// </summary>
        private static uint RequestStateChange(HostJob job, ushort requestedState)
        {
            if (job.JobState != 4 && job.JobState != 5)
                return 4097;
            switch (requestedState)
            {
                case 2: job.JobState = 4; break;
                case 3: job.JobState = 5; break;
                case 4: job.JobState = 8; break;
                case 5: job.JobState = 9; break;
                default: return 5;
            }
            job.TimeOfLastStateChange = DateTime.Now;
            return 0;
        }

        private static string SetParent(string childPath, string parentPath)
        {
            foreach (var file in new[] { childPath, parentPath })
                if (!File.Exists(file))
                    throw new FileNotFoundException($"The system cannot find the file '{file}'.", file);
            // Only the child-to-parent mapping is recorded and the child disk file is left as it
            // is, whereas Hyper-V rewrites the parent link stored in the differencing disk.
            HyperVHost.DiskParents[childPath] = parentPath;
            return null;
        }
    }
}
