#!/usr/bin/env bash
# Builds everything, starts the stand-ins and the web app, then runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Restoran.slnx
bash stubs/SqlServer/start.sh --reset
bash stubs/WebServices/start.sh
bash stubs/GuestCheck/start.sh
bash 002_GarsonWebYeni/start.sh
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  export DISPLAY=:99
fi
dotnet test tests/Lib.Tests/Lib.Tests.csproj
