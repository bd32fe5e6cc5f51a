#!/usr/bin/env bash
# Starts RA Update Manager with the stand-in database and update server; arguments go to the program.
set -e
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build src -nologo -v q
dotnet build stubs/UpdateServer -nologo -v q
mono stubs/UpdateServer/bin/Debug/net48/UpdateServer.exe 8085 stubs/UpdateServer &
trap "kill $!" EXIT
cd src/bin/Debug/net48
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then x="xvfb-run -a"; fi
${x:-} mono RAUpdateManager.exe "$@"
