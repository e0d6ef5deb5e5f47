#!/usr/bin/env bash
# The one test command: installs, builds the solution and runs every test under Xvfb.
set -e
cd "$(dirname "$0")/.."
bash scripts/install.sh
dotnet build Delphi.slnx
xvfb-run -a dotnet test Delphi.slnx --no-build
