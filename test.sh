#!/bin/bash
# Builds every project and runs the xunit tests under Mono on a screen of their own (Xvfb), so a
# DISPLAY that is set but has no server behind it does not fail them.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Dashboard.sln -nologo -v q
# the pipe of remote commands is a socket in the temp folder: each run gets a folder of its own
export TMPDIR="$(mktemp -d)"
trap 'rm -rf "$TMPDIR"' EXIT
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
cd tests/Talvevan.Tests/bin/Debug/net48
timeout 1200 xvfb-run -a -s "-screen 0 1280x800x24" mono "$RUNNER" Talvevan.Tests.dll -noshadow -parallel none -appdomains denied
