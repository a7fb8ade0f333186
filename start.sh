#!/usr/bin/env bash
# Builds, starts the HRMS server stand-in in the background, runs the app on the phone stand-in in
# the foreground, and stops the server when the phone ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/HrmsServer -nologo -v q '-clp:ErrorsOnly;NoSummary' >&2
dotnet build stubs/DeviceHost -nologo -v q '-clp:ErrorsOnly;NoSummary' >&2
dotnet stubs/HrmsServer/bin/Debug/net10.0/HrmsServer.dll > stubs/HrmsServer/bin/server.log 2>&1 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/localhost/5080) 2>/dev/null; do sleep 0.2; done
dotnet stubs/DeviceHost/bin/Debug/net10.0/DeviceHost.dll
