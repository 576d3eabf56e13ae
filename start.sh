#!/bin/bash
# Builds everything and starts Dashboard from its output folder, under the current DISPLAY or
# under xvfb-run when there is none.
set -e
cd "$(dirname "$0")"
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x800x24" bash start.sh "$@"
fi
export MONO_IOMAP=all
dotnet build Dashboard.sln -nologo -v q
# the simulated controller (stubs/DeviceSim) answers on 127.0.0.1 while Dashboard runs
(cd stubs/DeviceSim/bin/Debug/net48 && exec mono DeviceSim.exe) &
trap 'kill $! 2>/dev/null' EXIT
SIM=$!
# the simulated Ethernet bus, an RMA gateway, answers on 127.0.0.2 (EthernetNodes.txt), and
# tftpd-hpa serves the gateway's files on TFTP_PORT (6969 unless set)
export TFTP_PORT=${TFTP_PORT:-6969}
(cd stubs/DeviceSim/bin/Debug/net48 && exec mono DeviceSim.exe --address 127.0.0.2 --data DeviceSimEthernet.txt) &
ETHSIM=$!
in.tftpd -4 -L -s -a :$TFTP_PORT -m "$PWD/stubs/DeviceSim/tftpd.remap" "$PWD/stubs/DeviceSim/TftpRoot" &
TFTPD=$!
trap 'kill $SIM $ETHSIM $TFTPD 2>/dev/null' EXIT
cd 002_Talvevan/bin/Debug/net48
# Mono's libgdiplus lays out text without a lock, and the splash has its own UI thread
# (Program.cs), so a start can crash at once; it is started again when that happens.
for try in 1 2 3 4 5; do
    set +e; mono Dashboard.exe "$@"; rc=$?; set -e
    [ $rc -eq 134 ] || [ $rc -eq 139 ] || exit $rc
    echo "start.sh: Mono crashed while starting, starting again" >&2
done
