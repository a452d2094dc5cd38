/*
 * Checks how TtImporter refuses missing or malformed arguments: each job is called with empty,
 * null or unparsable input, and the exact refusal text or JSON it returns is compared. No VM is
 * changed. The importer is TestHost.Importer, the instance with key "1".
 */
using System.Linq;
using Xunit;
using static TorviTor.Tests.TestHost;

namespace TorviTor.Tests
{
    public class InputTests
    {
        [Fact]
        public void EnumeratorListsTheOneInstanceWithKeyOne()
        {
            // The enumeration yields exactly one importer, and its InstanceId is the same key that
            // TestHost.Importer passes to GetInstance.
            Assert.Equal("1", Assert.Single(TtImporter.EnumerateFenbefenImporters().Cast<TtImporter>()).InstanceId);
        }

        [Fact]
        public void EachJobRefusesMissingInputWithItsOwnMessage()
        {
            var importer = Importer;
            // Each refusal echoes the offending values after their parameter names, so null and
            // empty input produce the same text, as 34 and 35 show.
            Assert.Equal("failed: Invalid Parameter(s) vmId: ", importer.StopVm(""));
            Assert.Equal("failed: Invalid Parameter(s) vmId: ", importer.StartVm(null));
            Assert.Equal("failed: Invalid Parameter(s) vmId:  paths: a.vhdx", importer.AddVhd("", "a.vhdx", ';', '1'));
            Assert.Equal("failed: Invalid Parameter(s) vmId: x paths: ", importer.RemoveVhd("x", "", ';', '1'));
            // ImportVm reports bad input only through its bool return.
            Assert.False(importer.ImportVm(""));
            Assert.Equal("failed: Invalid Parameter(s) ConfigFilePath: ", importer.ImportVm2(null));
            Assert.Equal("failed: Invalid Parameter(s) backupConfigPath:  currentVMId: x", importer.RestoreNetworkSettings("", "x"));
            Assert.Equal("failed: script parameter is invalid.", importer.RunTtPsScript("", "[]"));
            Assert.Equal("failed: Invalid Parameter(s) vmId:  DestinationStoragePath:/new", importer.MoveVmStorage("", "/new"));
            Assert.Equal("failed: Invalid Parameter(s) InstanceID: ", importer.GetStorageMigrationStatus(""));
            // A known job id is still refused here, because the check is on requestedState.
            Assert.Equal("failed: Invalid Parameter(s) requestedState: 1", importer.RequestMigrationJobStatusChange("JOB-RUNNING", 1));
            Assert.Equal("failed: JSON input parameter is invalid.", importer.SetParentVirtualHardDisks(""));
        }

        [Fact]
        public void SnapshotJobsReportBadInputInTheirJson()
        {
            // Snapshot jobs put the exception's type name at the start of the JSON Result
            // property: empty ids give ArgumentNullException, and type 7 gives
            // InvalidEnumArgumentException.
            Assert.StartsWith("System.ArgumentNullException", ParseJson(Importer.CreateSnapshot("", 2, 10)).GetProperty("Result").GetString());
            Assert.StartsWith("System.ComponentModel.InvalidEnumArgumentException", ParseJson(Importer.CreateSnapshot("x", 7, 10)).GetProperty("Result").GetString());
            Assert.Contains("failed: Invalid Parameter(s) vmIds:", ParseJson(Importer.DestroySnapshot("", 2)).GetProperty("Result").GetString());
        }

        [Fact]
        public void JsonParametersThatDoNotParseAreInvalid()
        {
            Assert.StartsWith("failed: script parameter is invalid.", Importer.RunTtPsScript("'a'", "not json"));
            // JSON that does not parse gives the script-parameter message even for
            // SetParentVirtualHardDisks, whose empty-input message differs (45).
            Assert.StartsWith("failed: script parameter is invalid.", Importer.SetParentVirtualHardDisks("{\"key\":"));
        }
    }
}
