#!/usr/bin/env bash
# Starts RA Update Manager with the stand-in database; arguments go to the program.
set -e
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build src -nologo -v q
cd src/bin/Debug/net48
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then x="xvfb-run -a"; fi
${x:-} mono RAUpdateManager.exe "$@"
