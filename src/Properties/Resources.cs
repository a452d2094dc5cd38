using System.IO;
using System.Reflection;

namespace TorviTor.Properties
{
    /// <summary>
    /// The assembly's resources: the PowerShell scripts embedded from Resources/*.ps1, read as
    /// bytes, and the names that the provider gives its checkpoints.
    /// </summary>
    internal static class Resources
    {
        internal static byte[] addVhd => Read("addVhd.ps1");
        internal static byte[] RemoveVhd => Read("RemoveVhd.ps1");
        internal static byte[] RestoreNetworkAdapters => Read("RestoreNetworkAdapters.ps1");

        internal const string TtImporter_FENBEFEN_STANDARD_CHECKPOINT = "Fenbefen Standard Checkpoint";
        internal const string TtImporter_FENBEFEN_PRODUCTION_CHECKPOINT = "Fenbefen Production Checkpoint";

        private static byte[] Read(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("TorviTor.Resources." + name))
            using (var bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
