# Attaches each VHD(X) of vhdPaths, split on delim, to the VM vmId: on a SCSI controller when
# isScsi is '1', else on IDE.
param($vmId, $vhdPaths, $delim, $isScsi)
$ErrorActionPreference = 'Stop'

$vm = Get-VM -Id $vmId
$controllerType = if ($isScsi -eq '1') { 'SCSI' } else { 'IDE' }

foreach ($path in $vhdPaths.Split([char]$delim)) {
    if ($path) {
        Add-VMHardDiskDrive -VM $vm -ControllerType $controllerType -Path $path
    }
}
