#!/usr/bin/env bash
# Starts MariaDB (the stand-in for SQL Server) when it is not running, and loads every program's schema.
set -e
cd "$(dirname "$0")/.."
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
  (setsid mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
for schema in PrjManage/src/PrjManage/StuManage.sql InfoManagement/src/InfoManagement/InfoManagement.sql store/src/store/store.sql; do
  mysql < "$schema"
done
