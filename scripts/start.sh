#!/usr/bin/env bash
# Builds and starts one program: bash scripts/start.sh XmlReader
set -e
cd "$(dirname "$0")/.."
bash scripts/install.sh
case "$1" in
  XmlReader)
    dotnet build XmlReader/XmlReader.csproj
    exec mono XmlReader/bin/Debug/XmlReader.exe ;;
  PrjManage)
    bash scripts/start-db.sh
    export BDP_HOSTNAME=${BDP_HOSTNAME:-localhost}
    dotnet build PrjManage/PrjManage.csproj
    exec mono PrjManage/bin/Debug/PrjManage.exe ;;
  InfoManagement)
    bash scripts/start-db.sh
    export BDP_HOSTNAME=${BDP_HOSTNAME:-localhost}
    dotnet build InfoManagement/InfoManagement.csproj
    exec mono InfoManagement/bin/Debug/InfoManagement.exe ;;
  web)
    bash scripts/start-db.sh
    bash scripts/start-tds.sh
    bash scripts/start-web.sh
    echo "serving http://localhost/WebForm1/WebForm1.aspx, http://localhost/HelloWorld/WebService1.asmx and http://localhost/store/LoginPage.aspx" ;;
  *)
    echo "usage: bash scripts/start.sh XmlReader|PrjManage|InfoManagement|web"; exit 2 ;;
esac
