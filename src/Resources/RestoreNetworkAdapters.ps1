# Gives the VM currentVMId the network adapters (switch and MAC address) of the VM configuration at
# backupConfigPath, which Compare-VM reads without importing it.
param($backupConfigPath, $currentVMId)
$ErrorActionPreference = 'Stop'

$vm = Get-VM -Id $currentVMId
$backup = (Compare-VM -Path $backupConfigPath).VM

Get-VMNetworkAdapter -VM $vm | Remove-VMNetworkAdapter
foreach ($adapter in Get-VMNetworkAdapter -VM $backup) {
    Add-VMNetworkAdapter -VM $vm -SwitchName $adapter.SwitchName -StaticMacAddress $adapter.MacAddress
}
