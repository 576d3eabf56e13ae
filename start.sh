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
# (DEVICESIM_DATA=Pedestals.txt: the four pedestal controllers of the Quad and Dual pages instead)
(cd stubs/DeviceSim/bin/Debug/net48 && exec mono DeviceSim.exe ${DEVICESIM_DATA:+--data $DEVICESIM_DATA}) &
trap 'kill $! 2>/dev/null' EXIT
cd 002_Talvevan/bin/Debug/net48
mono Dashboard.exe "$@"
