#!/usr/bin/env bash
# Builds every project and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build RadioStreamPlayer.slnx -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export XDG_DATA_HOME=$(mktemp -d) XDG_CONFIG_HOME=$(mktemp -d)
log=$(mktemp)
status=0
source stubs/start-stand-ins.sh
export LD_LIBRARY_PATH=$PWD/src/Radio_Stream_Player/bin/Debug/net48
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow 2>&1 | tee "$log" || status=$?
# The closing line in the plain form: N passed, N failed, N skipped
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/echo "$((\1-\2-\3-\4)) passed, $((\2+\3)) failed, \4 skipped"/p' "$log" | bash
exit $status
