#!/usr/bin/env bash
# Starts the stand-in servers (stubs/), then the program; under Xvfb when there is no display.
# The arguments go to the program (a station URL or playlist file plays as a temporary station).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RadioStreamPlayer.slnx -nologo -v q > /dev/null
export MONO_IOMAP=all
source stubs/start-stand-ins.sh
program=src/Radio_Stream_Player/bin/Debug/net48/Radio_Stream_Player.exe
if [ -n "${DISPLAY:-}" ]; then
    mono "$program" "$@"
else
    xvfb-run -a -s "-screen 0 1280x900x24" mono "$program" "$@"
fi
