// Stand-in for WMI provider hosting (System.Management.Instrumentation), which only Windows has:
// plain types with the members that TorviTor uses. Nothing here registers with WMI; a host that
// plays WMI's part (example/) finds the provider's entry points through these attributes.
using System;

namespace System.Management.Instrumentation
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ManagementEntityAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ManagementQualifierAttribute : Attribute
    {
        public ManagementQualifierAttribute(string name) { Name = name; }
        public string Name { get; }
        public object Value { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ManagementKeyAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ManagementEnumeratorAttribute : Attribute
    {
    }

    /// <summary>Marks the static method that binds an instance from its key values.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ManagementBindAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ManagementNameAttribute : Attribute
    {
        public ManagementNameAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>Marks a method that WMI clients may invoke on a bound instance.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ManagementTaskAttribute : Attribute
    {
    }

    public class InstrumentationException : Exception
    {
        public InstrumentationException(string message) : base(message) { }
    }

    public class InstanceNotFoundException : InstrumentationException
    {
        public InstanceNotFoundException(string message) : base(message) { }
    }

    /// <summary>Registers the provider's schema with WMI on Windows; here there is nothing to register.</summary>
    public class DefaultManagementInstaller
    {
    }
}

