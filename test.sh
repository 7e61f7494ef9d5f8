#!/usr/bin/env bash
# Builds the camera stand-in, Quabevel, GetRanges and the tests, then runs the tests in Xvfb with openbox.
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/liblucamapi.so stubs/lucamapi.c
dotnet build tests/Tests.csproj
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
export LD_LIBRARY_PATH=$PWD/stubs LUCAMAPI_CAMERAS=$PWD/stubs/cameras.txt
xvfb-run -a -s "-screen 0 1024x768x24" sh -c "openbox & sleep 1; mono '${packages}xunit.runner.console/2.9.3/tools/net48/xunit.console.exe' tests/bin/Debug/net48/Tests.dll"
