#!/usr/bin/env bash
# Installs what the build, the programs and the tests need: Debian's packages (the .NET SDK is on the machine).
set -e
PACKAGES="mono-complete xvfb xauth mariadb-server nginx-light mono-fastcgi-server4 curl"
missing=""
for p in $PACKAGES; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
