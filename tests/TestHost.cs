using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using TorviTor;
using Xunit;

// The Hyper-V stand-in's model is static and shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorviTor.Tests
{
    /// <summary>
    /// Points the Hyper-V stand-in at tests/host.json before any test runs, binds TT_Importer as
    /// WMI does, and makes the real files (VHDs, VM configurations) that the jobs read.
    /// </summary>
    internal static class TestHost
    {
        [ModuleInitializer]
        internal static void UseTestHost()
        {
            Environment.SetEnvironmentVariable("TORVITOR_HYPERV_HOST", Path.Combine(AppContext.BaseDirectory, "host.json"));
        }

        /// <summary>An id that no VM of tests/host.json has.</summary>
        internal const string Unknown = "00000000-0000-0000-0000-0000000000ff";

        internal static TtImporter Importer => TtImporter.GetInstance("1");

        internal static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "torvitor-tests", Guid.NewGuid().ToString())).FullName;
        }

        internal static string NewFile(string folder, string name, string text = "")
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        internal static string Run(string script) => Importer.RunTtPsScript(script, null);

        internal static JsonElement ParseJson(string text) => JsonDocument.Parse(text).RootElement;
    }
}
