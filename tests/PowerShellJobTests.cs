/*
 * Drives TtImporter's PowerShell-backed VM jobs against the host model that TestHost configures.
 * Each effect is checked by running a follow-up script through RunTtPsScript, which answers
 * "passed:" plus the script output or "failed:" plus a reason. The model is shared and tests run
 * one at a time, so VM state changed by one call is what the next check reads. Files that the jobs
 * read are real, created by TestHost in fresh temporary folders.
 */
using System.Diagnostics;
using System.Management.Instrumentation;
using Xunit;
using static TorviTor.Tests.TestHost;

namespace TorviTor.Tests
{
    public class PowerShellJobTests
    {
        /// <summary>
        /// Each of these VM ids is used by a single test here, so state left by one test does not
        /// bleed into another in this class.
        /// </summary>
        private const string StopStart = "00000000-0000-0000-0000-0000000000a1";
        private const string Disks = "00000000-0000-0000-0000-0000000000a2";
        private const string Restore = "00000000-0000-0000-0000-0000000000a3";

        /// <summary>
        /// Returns "passed:" followed by the VM's state name, for example "passed:Off", or a
        /// "failed:" text when the id is unknown.
        /// </summary>
        private static string State(string vmId) => Run($"Get-VM -Id '{vmId}' | select -ExpandProperty State");

        [Fact]
        public void StopVmThenStartVm()
        {
            Assert.Equal("passed:", Importer.StopVm(StopStart));
            Assert.Equal("passed:Off", State(StopStart));
            Assert.Equal("passed:", Importer.StartVm(StopStart));
            Assert.Equal("passed:Running", State(StopStart));
        }

        [Fact]
        public void AddVhdThenRemoveVhdLeavesTheOtherDisk()
        {
            string folder = NewFolder();
            string first = NewFile(folder, "first.vhdx"), second = NewFile(folder, "second.vhdx");
            // Lists every drive of the VM as "ControllerType=Path;" joined without separators, so
            // the expected strings below also check drive order.
            string drives = $"Get-VMHardDiskDrive -VM (Get-VM -Id '{Disks}') | % {{ $_.ControllerType + '=' + $_.Path + ';' }}";

            // Both paths are joined with '|', which is the separator passed in. The last argument
            // '1' attaches the disks on SCSI and '0' attaches them on IDE, as the listings at 97
            // and 101 show.
            Assert.Equal("passed:", Importer.AddVhd(Disks, first + "|" + second, '|', '1'));
            Assert.Equal($"passed:SCSI={first};SCSI={second};", Run(drives));
            // Only the named path is removed, and the first disk stays attached.
            Assert.Equal("passed:", Importer.RemoveVhd(Disks, second, '|', '1'));
            Assert.Equal($"passed:SCSI={first};", Run(drives));
            Assert.Equal("passed:", Importer.AddVhd(Disks, second, '|', '0'));
            Assert.Equal($"passed:SCSI={first};IDE={second};", Run(drives));
        }

        [Fact]
        public void ImportVmRegistersTheConfiguration()
        {
            string folder = NewFolder();
            string disk = NewFile(folder, "imported.vhdx");
            // The configuration references a disk file that really exists, which the import needs;
            // the second configuration has no disks at all.
            string first = NewFile(folder, "first.json", "{ \"Id\": \"00000000-0000-0000-0000-0000000000c1\", \"Name\": \"first\", \"HardDrives\": [ { \"Path\": \"" + disk + "\" } ] }");
            string second = NewFile(folder, "second.json", "{ \"Id\": \"00000000-0000-0000-0000-0000000000c2\", \"Name\": \"second\" }");

            // ImportVm2 answers with the imported VM's id, while ImportVm answers only true or
            // false.
            Assert.Equal("passed:00000000-0000-0000-0000-0000000000c1", Importer.ImportVm2(first));
            Assert.True(Importer.ImportVm(second));
            Assert.Equal("passed:Off", State("00000000-0000-0000-0000-0000000000c2"));
        }

        [Fact]
        public void RestoreNetworkSettingsCopiesTheBackedUpAdaptersAndStartsTheVm()
        {
            string backup = NewFile(NewFolder(), "backup.json", "{ \"Id\": \"00000000-0000-0000-0000-0000000000c3\", \"Name\": \"backup\", " +
                "\"NetworkAdapters\": [ { \"SwitchName\": \"Backup\", \"MacAddress\": \"00155D0A0B0C\" } ] }");

            // The answer prefixes the restore's own "passed:" text, and the adapter listing then
            // has to match the backup's switch name and MAC address.
            Assert.StartsWith("passed: network setting restore passed:", Importer.RestoreNetworkSettings(backup, Restore));
            Assert.Equal("passed:Backup=00155D0A0B0C", Run($"Get-VMNetworkAdapter -VM (Get-VM -Id '{Restore}') | % {{ $_.SwitchName + '=' + $_.MacAddress }}"));
            Assert.Equal("passed:Running", State(Restore));
        }

        [Fact]
        public void RunTtPsScriptPassesItsJsonParametersToTheScript()
        {
            // A null parameter list is accepted. In 132, each key/value pair binds to the script's
            // param block by name.
            Assert.Equal("passed:a-b", Importer.RunTtPsScript("'a','b' -join '-'", null));
            Assert.Equal("passed:Hello world", Importer.RunTtPsScript("param($greeting, $name) \"$greeting $name\"",
                "[{\"key\":\"greeting\",\"value\":\"Hello\"},{\"key\":\"name\",\"value\":\"world\"}]"));
        }

        [Fact]
        public void AFailingScriptFailsDropsItsOutputAndClosesItsRunspace()
        {
            // The script writes output and then an error. The error text is kept and the output is
            // dropped, so a failing script never returns partial results.
            string result = Run("'output'; Write-Error 'broken'");
            Assert.StartsWith("failed:Powershell exception:", result);
            Assert.Contains("broken", result);
            Assert.DoesNotContain("output", result);

            // A parse error and a thrown exception are both reported as runtime exceptions, unlike
            // the error stream at 139.
            Assert.StartsWith("failed:Runtime exception:", Run("'unclosed"));
            // AppDomain data outlives the run, so the runspace stored before the throw can be
            // inspected by the next run at 146. Its Closed state shows the runspace is closed even
            // when the script throws.
            Assert.StartsWith("failed:Runtime exception:", Run("[AppDomain]::CurrentDomain.SetData('thrown', [runspace]::DefaultRunspace); throw 'stop'"));
            Assert.Equal("passed:Closed", Run("[AppDomain]::CurrentDomain.GetData('thrown').RunspaceStateInfo.State"));
        }

        [Fact]
        public void JobsOnAnUnknownVmOrAMissingFileFail()
        {
            // The folder is new, so nothing under "missing" exists.
            string missing = NewFolder() + "/missing";
            Assert.StartsWith("failed:", Importer.StopVm(Unknown));
            Assert.StartsWith("failed:", Importer.StartVm(Unknown));
            Assert.StartsWith("failed:", Importer.AddVhd(Disks, missing + ".vhdx", ';', '0'));
            Assert.StartsWith("failed:", Importer.RemoveVhd(Disks, missing + ".vhdx", ';', '0'));
            Assert.StartsWith("failed:", Importer.ImportVm2(missing + ".json"));
            // Unlike ImportVm2, a missing file makes ImportVm throw instead of returning false.
            Assert.Throws<InstrumentationException>(() => Importer.ImportVm(missing + ".json"));
            Assert.StartsWith("failed: network setting restore failed:", Importer.RestoreNetworkSettings(missing + ".json", Disks));
        }

        [Fact]
        public void WaitForStableStateVmPassesAnOffVmAndRefusesARunningOneAtOnce()
        {
            // An Off VM counts as stable, so the call returns true with the state in the usual
            // "passed:" form.
            Assert.True(TtHelpers.WaitForStableStateVm(out string state, "00000000-0000-0000-0000-0000000000a4", 60));
            Assert.Equal("passed:Off", state);

            var clock = Stopwatch.StartNew();
            Assert.False(TtHelpers.WaitForStableStateVm(out state, "00000000-0000-0000-0000-0000000000a5", 60));
            Assert.Equal("passed:Running", state);
            // A Running VM is refused long before the 60 argument would expire, so the call does
            // not poll until timeout.
            Assert.True(clock.Elapsed.TotalSeconds < 15);
        }
    }
}
