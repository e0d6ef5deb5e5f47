#!/usr/bin/env bash
# Builds and starts the SQL Server stand-in (stubs/TdsServer) on 127.0.0.1, port TDS_PORT (default 1433).
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/TdsServer/TdsServer.csproj
pkill -f TdsServer.exe || true
(setsid mono stubs/TdsServer/bin/Debug/TdsServer.exe > /tmp/tds-server.log 2>&1 &)
for i in $(seq 1 30); do
  (exec 3<>/dev/tcp/127.0.0.1/${TDS_PORT:-1433}) 2>/dev/null && break
  sleep 1
done
