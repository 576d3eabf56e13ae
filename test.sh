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
# Mono can crash in libgdiplus as it frees fonts at exit, after the results are written, and then
# hang until the timeout: the results file, not the runner's exit code, says whether the tests passed
RESULTS="$TMPDIR/results.xml"
timeout 1200 xvfb-run -a -s "-screen 0 1280x800x24" mono "$RUNNER" Talvevan.Tests.dll -noshadow -parallel none -appdomains denied -xml "$RESULTS" || true
grep -q '<assembly .* failed="0" .*errors="0"' "$RESULTS"
