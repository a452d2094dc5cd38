namespace TorviTor.wmi
{
    using System.Management;

    // An early bound class for the WMI class Msvm_ComputerSystem, with the members that the
    // provider uses.
    public class ComputerSystem
    {
        // Private property to hold the name of WMI class which created this class.
        private const string CreatedClassName = "Msvm_ComputerSystem";

        /// <summary>
        /// Runs a WQL query on Msvm_ComputerSystem in the virtualization v2 namespace and returns
        /// the raw ManagementObjects. condition is the body of the WHERE clause, null for all.
        /// </summary>
        public static ManagementObjectCollection GetUnboundInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if ((mgmtScope == null))
            {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
            }
            ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery(CreatedClassName, condition, selectedProperties));
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            return objectSearcher.Get();
        }
    }
}
