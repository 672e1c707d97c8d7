#!/usr/bin/env bash
# Builds and starts the asset viewer on the stand-ins; an argument is its UniqueID filter.
set -e
cd "$(dirname "$0")"
. stubs/standins.sh
dotnet build src -nologo -v q
if [ -n "$DISPLAY" ]; then
  exec mono src/bin/Debug/net48/AssetViewer.exe "$@"
fi
exec xvfb-run -a mono src/bin/Debug/net48/AssetViewer.exe "$@"
