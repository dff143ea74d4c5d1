#!/usr/bin/env bash
# Sourced by start.sh and test.sh: points the host names at this machine and starts the stand-in
# servers in the background (logs in $STAND_IN_LOGS, else /tmp/stand-ins); they stop when the
# sourcing script exits. Crash reports and shared lists are kept in /tmp/stand-in-crash and -share.
"$(dirname "${BASH_SOURCE[0]}")/hosts.sh"
stand_in_logs=${STAND_IN_LOGS:-/tmp/stand-ins}
mkdir -p "$stand_in_logs"
stand_in_pids=()
for mode in web crash share; do
    mono "$(dirname "${BASH_SOURCE[0]}")/Servers/bin/Debug/net48/StandInServers.exe" $mode > "$stand_in_logs/$mode.log" 2>&1 &
    stand_in_pids+=($!)
done
trap 'kill "${stand_in_pids[@]}" 2> /dev/null' EXIT
