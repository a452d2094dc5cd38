# Detaches the drives whose paths are in vhdPaths, split on delim, from the VM vmId: from its SCSI
# controllers when isScsi is '1', else from IDE.
param($vmId, $vhdPaths, $delim, $isScsi)
$ErrorActionPreference = 'Stop'

$vm = Get-VM -Id $vmId
$controllerType = if ($isScsi -eq '1') { 'SCSI' } else { 'IDE' }

foreach ($path in $vhdPaths.Split([char]$delim)) {
    if ($path) {
        $drives = @(Get-VMHardDiskDrive -VM $vm -ControllerType $controllerType | Where-Object Path -eq $path)
        if ($drives.Count -eq 0) {
            Write-Error "No $controllerType drive of VM '$($vm.Name)' has the path '$path'."
        }
        $drives | Remove-VMHardDiskDrive
    }
}
