#!/usr/bin/env bash
# Builds everything, starts the stand-ins and the web app, then runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Restoran.slnx
bash stubs/SqlServer/start.sh --reset
bash stubs/WebServices/start.sh
bash stubs/GuestCheck/start.sh
bash 002_GarsonWebYeni/start.sh
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  export DISPLAY=:99
  sleep 1
fi
# Mono 6.8 maps C:\ paths under MONO_IOMAP=all for file opens (the C:\ELogs logs and gw.txt need it)
# but not for Directory.CreateDirectory, so the backup chain runs without it, as literal names.
MONO_IOMAP=all dotnet test tests/Lib.Tests/Lib.Tests.csproj --filter "FullyQualifiedName!~AutoYedek"
dotnet test tests/Lib.Tests/Lib.Tests.csproj --no-build --filter "FullyQualifiedName~AutoYedek"
