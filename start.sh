#!/bin/bash
# Builds everything and starts Dashboard from its output folder, under the current DISPLAY or
# under xvfb-run when there is none.
set -e
cd "$(dirname "$0")"
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1920x1080x24" bash start.sh "$@"
fi
export MONO_IOMAP=all
dotnet build Dashboard.sln -nologo -v q
# the simulated controllers (stubs/DeviceSim) answer on 127.0.0.1 while Dashboard runs: the
# controller at zone 1 and the pedestal controller at zone 2 of the serial stand-in's bus, or
# with DEVICESIM_DATA="Quad.txt --data Quad2.txt --data Quad3.txt --data Quad4.txt" the four
# pedestal controllers of the Quad page (and Modbus TCP)
(cd stubs/DeviceSim/bin/Debug/net48 && exec mono DeviceSim.exe --data ${DEVICESIM_DATA:-DeviceSim.txt --data Pedestal.txt} --modbus ModbusTCP.csv) &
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
# with QUAD_ETHERNET=1, the Quad page's four controllers also answer as Ethernet devices on
# 127.0.0.11 to 127.0.0.14, for UDP streaming (EthernetNodes.txt adds those addresses)
if [ -n "$QUAD_ETHERNET" ]; then
    for n in 1 2 3 4; do
        (cd stubs/DeviceSim/bin/Debug/net48 && exec mono DeviceSim.exe --address 127.0.0.1$n --data $([ $n = 1 ] && echo Quad.txt || echo Quad$n.txt)) &
        QUADSIMS="$QUADSIMS $!"
    done
    trap 'kill $SIM $ETHSIM $TFTPD $QUADSIMS 2>/dev/null' EXIT
fi
cd 002_Talvevan/bin/Debug/net48
mono Dashboard.exe "$@"
