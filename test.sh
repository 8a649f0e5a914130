#!/usr/bin/env bash
# Builds everything and runs all tests; the site's tests get a throwaway PostgreSQL on 127.0.0.1:55432 (tests/Web.Tests/App.config).
cd "$(dirname "$0")"
PGBIN=/usr/lib/postgresql/15/bin PORT=55432 TMP=$(mktemp -d) AS=
chmod 755 "$TMP"
[ "$(id -u)" = 0 ] && { AS="runuser -u postgres --"; chown postgres "$TMP"; }
$AS $PGBIN/initdb -D "$TMP/pg" -U postgres --auth=trust >/dev/null || exit 1
$AS $PGBIN/pg_ctl -D "$TMP/pg" -l "$TMP/pg.log" -o "-c listen_addresses=127.0.0.1 -p $PORT -c unix_socket_directories=''" -w start >/dev/null || { cat "$TMP/pg.log"; exit 1; }
trap '$AS $PGBIN/pg_ctl -D "$TMP/pg" -m fast -w stop >/dev/null; rm -rf "$TMP"' EXIT
psql -h 127.0.0.1 -p $PORT -U postgres -qc 'CREATE DATABASE journey' &&
psql -h 127.0.0.1 -p $PORT -U postgres -d journey -q -f src/Journey/Models/Database1Entities2.sql || exit 1
MONO_IOMAP=all xvfb-run -a dotnet test "${1:-Journey.sln}"
