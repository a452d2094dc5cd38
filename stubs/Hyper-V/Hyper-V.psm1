# Stand-in for the Hyper-V PowerShell module, which only a Windows Hyper-V host has: the cmdlets and
# parameters that TorviTor's scripts call, each a thin call into the in-memory host model
# [HyperVStandIn.HyperVHost] (stubs/HyperV/HyperVHost.cs). The build copies this folder to
# $PSHOME/Modules/Hyper-V, where Import-Module finds it by name.

function Get-VM {
    [CmdletBinding()]
    param([Parameter(Position = 0)][string[]]$Name, [Guid]$Id)
    $vmId = if ($PSBoundParameters.ContainsKey('Id')) { $Id } else { $null }
    [HyperVStandIn.HyperVHost]::GetVM($vmId, $Name)
}

function Start-VM {
    [CmdletBinding()]
    param([Parameter(Mandatory, ValueFromPipeline, Position = 0)][HyperVStandIn.VirtualMachine[]]$VM)
    process { foreach ($item in $VM) { [HyperVStandIn.HyperVHost]::StartVM($item) } }
}

function Stop-VM {
    [CmdletBinding()]
    param([Parameter(Mandatory, ValueFromPipeline, Position = 0)][HyperVStandIn.VirtualMachine[]]$VM, [switch]$Force)
    process { foreach ($item in $VM) { [HyperVStandIn.HyperVHost]::StopVM($item) } }
}

function Import-VM {
    [CmdletBinding()]
    param([Parameter(Mandatory, Position = 0)][string]$Path)
    [HyperVStandIn.HyperVHost]::ImportVM($Path)
}

# Reads a VM configuration without importing it; the report's VM holds what the file describes.
function Compare-VM {
    [CmdletBinding()]
    param([Parameter(Mandatory, Position = 0)][string]$Path)
    [pscustomobject]@{ VM = [HyperVStandIn.HyperVHost]::ReadConfiguration($Path); Incompatibilities = @() }
}

function Disable-VMEventing {
    [CmdletBinding()]
    param([switch]$Force)
    [HyperVStandIn.HyperVHost]::DisableEventing()
}

function Get-VMHardDiskDrive {
    [CmdletBinding()]
    param([Parameter(Mandatory, Position = 0)][HyperVStandIn.VirtualMachine]$VM, [ValidateSet('IDE', 'SCSI')][string]$ControllerType)
    $VM.HardDrives.ToArray() | Where-Object { -not $ControllerType -or $_.ControllerType -eq $ControllerType }
}

function Add-VMHardDiskDrive {
    [CmdletBinding()]
    param([Parameter(Mandatory, Position = 0)][HyperVStandIn.VirtualMachine]$VM, [ValidateSet('IDE', 'SCSI')][string]$ControllerType = 'IDE', [Parameter(Mandatory)][string]$Path)
    [HyperVStandIn.HyperVHost]::AddHardDiskDrive($VM, $ControllerType, $Path)
}

function Remove-VMHardDiskDrive {
    [CmdletBinding()]
    param([Parameter(Mandatory, ValueFromPipeline, Position = 0)][HyperVStandIn.HardDiskDrive[]]$VMHardDiskDrive)
    process { foreach ($drive in $VMHardDiskDrive) { [HyperVStandIn.HyperVHost]::RemoveHardDiskDrive($drive) } }
}

function Get-VMNetworkAdapter {
    [CmdletBinding()]
    param([Parameter(Mandatory, Position = 0)][HyperVStandIn.VirtualMachine]$VM)
    $VM.NetworkAdapters.ToArray()
}

function Add-VMNetworkAdapter {
    [CmdletBinding()]
    param([Parameter(Mandatory, Position = 0)][HyperVStandIn.VirtualMachine]$VM, [string]$SwitchName, [string]$StaticMacAddress)
    [HyperVStandIn.HyperVHost]::AddNetworkAdapter($VM, $SwitchName, $StaticMacAddress)
}

function Remove-VMNetworkAdapter {
    [CmdletBinding()]
    param([Parameter(Mandatory, ValueFromPipeline, Position = 0)][HyperVStandIn.VMNetworkAdapter[]]$VMNetworkAdapter)
    process { foreach ($adapter in $VMNetworkAdapter) { [HyperVStandIn.HyperVHost]::RemoveNetworkAdapter($adapter) } }
}

Export-ModuleMember -Function *-VM, *-VMEventing, *-VMHardDiskDrive, *-VMNetworkAdapter
