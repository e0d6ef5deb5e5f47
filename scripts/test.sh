#!/usr/bin/env bash
# The one test command: installs, starts the services the tests need, builds the solution and runs every test under Xvfb.
set -e
cd "$(dirname "$0")/.."
bash scripts/install.sh
bash scripts/start-db.sh
bash scripts/start-tds.sh
bash scripts/start-web.sh
export BDP_HOSTNAME=${BDP_HOSTNAME:-localhost}
dotnet build Delphi.slnx
xvfb-run -a dotnet test Delphi.slnx --no-build
