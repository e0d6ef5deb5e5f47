#!/usr/bin/env bash
# Builds and starts one program: bash scripts/start.sh XmlReader
set -e
cd "$(dirname "$0")/.."
bash scripts/install.sh
case "$1" in
  XmlReader)
    dotnet build 005_Assets/XmlReader.csproj
    exec mono 005_Assets/bin/Debug/XmlReader.exe ;;
  *)
    echo "usage: bash scripts/start.sh XmlReader"; exit 2 ;;
esac
