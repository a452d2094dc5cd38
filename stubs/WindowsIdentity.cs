// Stand-in for the Windows identity (the framework's own WindowsIdentity throws
// PlatformNotSupportedException on Linux): the name is the current user's.
namespace System.Security.Principal
{
    public sealed class WindowsIdentity
    {
        private WindowsIdentity(string name) { Name = name; }

        public string Name { get; }

        public static WindowsIdentity GetCurrent() => new WindowsIdentity(Environment.UserName);
    }
}
