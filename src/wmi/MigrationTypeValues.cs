/*
 * Names migration kinds as consecutive codes from 32768, with Unknown0 at 0 and NullEnumValue one
 * past StorageDeepCheck.
 */
namespace TorviTor.wmi {
    using System.Management;
    
    
    public enum MigrationTypeValues {
        
        Unknown0 = 0,
        
        VirtualSystem = 32768,
        
        Storage = 32769,
        
        Staged = 32770,
        
        VirtualSystemAndStorage = 32771,
        
        StorageDeepCheck = 32772,
        
        NullEnumValue = 32773,
    }
}
