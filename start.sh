#!/usr/bin/env bash
# Starts GetRanges under Mono on the stand-in's cameras; with no display, in Xvfb display :99 with openbox.
cd "$(dirname "$0")"
export LD_LIBRARY_PATH=$PWD/stubs LUCAMAPI_CAMERAS=${LUCAMAPI_CAMERAS:-$PWD/stubs/cameras.txt}
program=GetRanges/bin/Debug/net48/GetRanges.exe
[ -n "${DISPLAY:-}" ] && exec mono $program
exec xvfb-run -n 99 -s "-screen 0 1024x768x24 -ac" sh -c "openbox & exec mono $program"
