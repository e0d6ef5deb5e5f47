#!/usr/bin/env bash
# Builds the sites and starts the ASP.NET host: nginx on port 80 in front of fastcgi-mono-server4.
# /HelloWorld is the web service, /WebForm1 the page that calls it, /store the store site.
set -e
cd "$(dirname "$0")/.."
ROOT=$(pwd)
dotnet build WebForm1/WebForm1.csproj
dotnet build store/store.csproj
APPS="/HelloWorld:$ROOT/WebService1,/WebForm1:$ROOT/WebForm1,/store:$ROOT/store/src/store"
pkill -f fastcgi-mono-server4 || true
[ -f /run/delphi-nginx.pid ] && nginx -c "$ROOT/web/nginx.conf" -s quit 2>/dev/null || true
nginx -s quit 2>/dev/null || true
sleep 1
(setsid fastcgi-mono-server4 --applications="$APPS" --socket=tcp:127.0.0.1:9000 > /tmp/fastcgi-mono.log 2>&1 &)
nginx -c "$ROOT/web/nginx.conf"
for i in $(seq 1 60); do
  curl -s -o /dev/null -w '%{http_code}' http://localhost/HelloWorld/WebService1.asmx 2>/dev/null | grep -q 200 && break
  sleep 1
done
