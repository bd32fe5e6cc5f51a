#!/usr/bin/env bash
# Installs what the program and its tests need, starts MariaDB and loads the stand-in code tables.
set -e
cd "$(dirname "$0")/.."
need=""
for p in mono-complete xvfb xauth mariadb-server; do
	dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
	service mariadb start || (mysqld_safe >/dev/null 2>&1 &)
	for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb < stubs/codetables.sql
