/*
 * Names the numeric states a WMI job can report, from New at 2 through Service at 11. No member
 * has value 0 or 1.
 */
namespace TorviTor.wmi {
    using System;
    using System.Management;
    
    public enum JobState {
        
        New = 2,
        
        Starting = 3,
        
        Running = 4,
        
        Suspended = 5,
        
        ShuttingDown = 6,
        
        Completed = 7,
        
        Terminated = 8,
        
        Killed = 9,
        
        Exception = 10,
        
        Service = 11,
    }
}
