/*
 * Exercises TtImporter's WMI-style jobs: checkpoints, planned-VM import, storage moves,
 * migration-job control and parent-disk changes. Snapshot jobs answer with JSON holding an
 * InnerResults array of created or deleted items and an InnerExceptions array of messages, which
 * the two helpers unpack. The other jobs answer "passed: " or "failed: ", with any job JSON after
 * that prefix. Each outcome is confirmed by querying the VM again through RunTtPsScript.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using TorviTor.Properties;
using Xunit;
using static TorviTor.Tests.TestHost;

namespace TorviTor.Tests
{
    public class WmiJobTests
    {
        private const string SnapA = "00000000-0000-0000-0000-0000000000b1";
        private const string SnapB = "00000000-0000-0000-0000-0000000000b2";
        private const string Levels = "00000000-0000-0000-0000-0000000000b3";
        private const string Move = "00000000-0000-0000-0000-0000000000b4";

        /// <summary>
        /// Reads the InnerResults array, one element per checkpoint created or deleted, from a
        /// snapshot job's JSON answer.
        /// </summary>
        private static JsonElement[] InnerResults(string json) => ParseJson(json).GetProperty("InnerResults").EnumerateArray().ToArray();

        private static string[] InnerExceptions(string json) =>
            ParseJson(json).GetProperty("InnerExceptions").EnumerateArray().Select(item => item.GetString()).ToArray();

        [Fact]
        public void CreateSnapshotThenDestroySnapshot()
        {
            // Several VMs go in one comma-separated list, and each successful VM adds one element
            // to InnerResults.
            var created = InnerResults(Importer.CreateSnapshot($"{SnapA},{SnapB}", 2, 60));
            // The ids are lowercased and sorted, so the check depends on neither the case nor the
            // order in which the job returns them.
            Assert.Equal(new[] { SnapA, SnapB }, created.Select(item => item.GetProperty("VirtualSystemIdentifier").GetString().ToLowerInvariant()).OrderBy(id => id));
            Assert.All(created, item => Assert.Equal(Resources.TtImporter_FENBEFEN_STANDARD_CHECKPOINT, item.GetProperty("ElementName").GetString()));

            string destroyed = Importer.DestroySnapshot($"{SnapA},{SnapB}", 2);
            Assert.Equal(2, InnerResults(destroyed).Length);
            Assert.Empty(InnerExceptions(destroyed));
            // A second destroy finds nothing left to delete and returns no results rather than an
            // error.
            Assert.Empty(InnerResults(Importer.DestroySnapshot($"{SnapA},{SnapB}", 2)));
        }

        [Fact]
        public void AnUnknownVmFailsThatVmAlone()
        {
            // A failure on one VM does not stop the others: SnapA still yields its single result,
            // and the unknown id adds a message naming itself.
            string result = Importer.CreateSnapshot($"{SnapA},{Unknown}", 2, 60);
            Assert.Single(InnerResults(result));
            Assert.Contains(InnerExceptions(result), message => message.Contains(Unknown + ": Failed to get msvm_VirtualSystemSettingData"));
            Assert.Contains(InnerExceptions(Importer.DestroySnapshot(Unknown, 2)), message => message.Contains(Unknown));
            // Level 3 removes every checkpoint left on SnapA, so later tests on the shared model
            // start without it.
            Importer.DestroySnapshot(SnapA, 3);
        }

        [Fact]
        public void ApplicationConsistentCheckpointsAreRefusedOnThisHost()
        {
            string result = Importer.CreateSnapshot(SnapB, 1, 60);
            Assert.Empty(InnerResults(result));
            // Type 1 is refused before anything is created, with one NotSupportedException message
            // prefixed by the VM id.
            Assert.Equal($"System.NotSupportedException: {SnapB}: Production checkpoints not supported on Server 2012 R2 and below!", Assert.Single(InnerExceptions(result)));
        }

        [Fact]
        public void DestroySnapshotDeletesOnlyTheCheckpointsOfTheRequestedLevel()
        {
            // Creates two checkpoints with the same type argument, first while the VM runs and
            // then while it is off, giving one checkpoint of each kind.
            void MakeStandardAndProduction()
            {
                Importer.StartVm(Levels);
                Importer.CreateSnapshot(Levels, 2, 60);
                Importer.StopVm(Levels);
                Importer.CreateSnapshot(Levels, 2, 60);
            }

            // Stopping first gives the helper a known starting state.
            Importer.StopVm(Levels);
            MakeStandardAndProduction();
            // Level 1 and level 2 each match exactly one of the two checkpoints, and repeating
            // either finds none. Level 3 at 295 matches both.
            Assert.Single(InnerResults(Importer.DestroySnapshot(Levels, 1)));
            Assert.Empty(InnerResults(Importer.DestroySnapshot(Levels, 1)));
            Assert.Single(InnerResults(Importer.DestroySnapshot(Levels, 2)));
            Assert.Empty(InnerResults(Importer.DestroySnapshot(Levels, 2)));

            MakeStandardAndProduction();
            Assert.Equal(2, InnerResults(Importer.DestroySnapshot(Levels, 3)).Length);
        }

        [Fact]
        public void ImportVm3RealizesThePlannedVmOrDestroysIt()
        {
            string folder = NewFolder();
            string vmFolder = Directory.CreateDirectory(Path.Combine(folder, "vm")).FullName;
            NewFile(folder, "vhd/disk.vhdx");
            string good = NewFile(folder, "good.json", "{ \"Id\": \"00000000-0000-0000-0000-0000000000d1\", \"Name\": \"good\", \"HardDrives\": [ { \"Path\": \"/elsewhere/disk.vhdx\" } ] }");
            string bad = NewFile(folder, "bad.json", "{ \"Id\": \"00000000-0000-0000-0000-0000000000d2\", \"Name\": \"bad\", \"HardDrives\": [ { \"Path\": \"/elsewhere/lost.vhdx\" } ] }");
            // The last argument is the folder the VM is placed in; the vhd folder argument is
            // where the import looks for disks by file name.
            string Import(string file, string vmPath = null) => Importer.ImportVm3(false, false, file, Path.Combine(folder, "paging"), folder, Path.Combine(folder, "vhd"), vmPath ?? vmFolder);

            // A placement folder that does not exist is refused by an IsNullOrEmpty check before
            // any import happens.
            Assert.StartsWith("failed: IsNullOrEmpty(", Import(good, Path.Combine(folder, "missing")));
            Assert.StartsWith("passed: Imported VM : ", Import(good));
            // The configured path "/elsewhere/disk.vhdx" is replaced by the file of the same name
            // in the vhd folder, and the VM arrives Off.
            Assert.Equal($"passed:Off {folder}/vhd/disk.vhdx",
                Run("Get-VM -Id '00000000-0000-0000-0000-0000000000d1' | % { [string]$_.State + ' ' + $_.HardDrives[0].Path }"));

            // lost.vhdx exists nowhere, so validation of the planned VM fails, the planned VM is
            // destroyed, and 316 confirms no VM with that id remains.
            string failed = Import(bad);
            Assert.StartsWith("failed: ValidatePlannedSystem.", failed);
            Assert.Contains("Successfully Destroyed Planned VM", failed);
            Assert.StartsWith("failed:", Run("Get-VM -Id '00000000-0000-0000-0000-0000000000d2'"));
        }

        [Fact]
        public void MoveVmStorageMovesTheFoldersAndDisks()
        {
            string result = Importer.MoveVmStorage(Move, "/new");
            Assert.StartsWith("passed: ", result);
            // The text after "passed: " is the job's JSON, and JobState 2 is what this host
            // reports for a completed move.
            Assert.Equal(2, ParseJson(result.Substring("passed: ".Length)).GetProperty("JobState").GetInt32());
            // The configuration, snapshot and swap roots all become the destination, and each disk
            // goes into a "Virtual Hard Disks" folder under it.
            Assert.Equal("passed:/new /new /new /new/Virtual Hard Disks/move.vhdx",
                Run($"Get-VM -Id '{Move}' | % {{ $_.ConfigurationDataRoot, $_.SnapshotDataRoot, $_.SwapFileDataRoot, $_.HardDrives[0].Path -join ' ' }}"));
            Assert.StartsWith("failed: could not find VirtualSystemSettingData", Importer.MoveVmStorage(Unknown, "/new"));
        }

        [Fact]
        public void MigrationJobStatusAndStateChanges()
        {
            string Status() => ParseJson(Importer.GetStorageMigrationStatus("JOB-RUNNING").Substring("passed: ".Length)).GetProperty("JobStatus").GetString();

            Assert.Equal("Job is running.", Status());
            // State 3 suspends the job, and state 4 is accepted afterwards; state 2 then fails
            // with the job's 4097 return code carried in the message.
            Assert.Equal("passed:", Importer.RequestMigrationJobStatusChange("JOB-RUNNING", 3));
            Assert.Equal("Job is suspended.", Status());
            Assert.Equal("passed:", Importer.RequestMigrationJobStatusChange("JOB-RUNNING", 4));
            Assert.Equal("failed: State change request to 2 failed with 4097", Importer.RequestMigrationJobStatusChange("JOB-RUNNING", 2));
            // Unknown job ids give the same message from both calls.
            Assert.Equal("failed: Could not find migration job with id nope", Importer.GetStorageMigrationStatus("nope"));
            Assert.Equal("failed: Could not find migration job with id nope", Importer.RequestMigrationJobStatusChange("nope", 4));
        }

        [Fact]
        public void SetParentVirtualHardDisksNeedsBothFiles()
        {
            string folder = NewFolder();
            string child = NewFile(folder, "child.avhdx"), parent = NewFile(folder, "parent.vhdx");
            string Pair(string key, string value) => $"[{{\"key\":\"{key}\",\"value\":\"{value}\"}}]";

            Assert.Equal("passed: SetParentVirtualHardDisk passed for all child-parent pairs.", Importer.SetParentVirtualHardDisks(Pair(child, parent)));

            // The missing parent does not stop the call from returning. The failing job's JSON
            // follows the message and starts at its first '{', with JobState 10 and an
            // ErrorDescription naming the missing file.
            string failed = Importer.SetParentVirtualHardDisks(Pair(child, folder + "/lost.vhdx"));
            Assert.StartsWith("failed: SetParentVirtualHardDisk. failed: Please check below job state for more information : ", failed);
            var job = ParseJson(failed.Substring(failed.IndexOf('{')));
            Assert.Equal(10, job.GetProperty("JobState").GetInt32());
            Assert.Contains("lost.vhdx", job.GetProperty("ErrorDescription").GetString());
        }
    }
}
