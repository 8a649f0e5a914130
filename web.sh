#!/usr/bin/env bash
# Starts the tours web site on 127.0.0.1: PostgreSQL, fastcgi-mono-server4 and nginx ("./web.sh stop" stops them).
cd "$(dirname "$0")"
SITE=$PWD/src/Journey RUN=$PWD/.run/web PGBIN=/usr/lib/postgresql/15/bin PGPORT=55433 FCGIPORT=9000 HTTPPORT=8080 AS= USER_LINE=
[ "$(id -u)" = 0 ] && { AS="runuser -u postgres --"; USER_LINE="user root;"; }
if [ "$1" = stop ]; then
	for f in "$RUN/nginx.pid" "$RUN/fcgi.pid"; do
		[ -f "$f" ] && P=$(cat "$f") && rm "$f" && kill "$P" && while kill -0 "$P" 2>/dev/null; do sleep 0.2; done
	done
	$AS $PGBIN/pg_ctl -D "$RUN/pg" -m fast -w stop
	exit 0
fi
mkdir -p "$RUN"
dotnet build -nologo -v q src/Web/Web.csproj || exit 1
if [ ! -d "$RUN/pg" ]; then
	mkdir -p "$RUN/pg" && chmod 700 "$RUN/pg"
	[ -n "$AS" ] && chown postgres "$RUN/pg"
	$AS $PGBIN/initdb -D "$RUN/pg" -U postgres --auth=trust >/dev/null || exit 1
fi
$AS $PGBIN/pg_ctl -D "$RUN/pg" status >/dev/null ||
	$AS $PGBIN/pg_ctl -D "$RUN/pg" -l "$RUN/pg/log.txt" -o "-c listen_addresses=127.0.0.1 -p $PGPORT -c unix_socket_directories=''" -w start >/dev/null || exit 1
PSQL="psql -h 127.0.0.1 -p $PGPORT -U postgres -q"
$PSQL -tc "SELECT 1 FROM pg_database WHERE datname='journey'" | grep -q 1 || $PSQL -c 'CREATE DATABASE journey' || exit 1
$PSQL -d journey -f "$SITE/Models/Database1Entities2.sql" 2>&1 | grep -v 'already exists, skipping'
if [ ! -f "$RUN/fcgi.pid" ] || ! kill -0 "$(cat "$RUN/fcgi.pid")" 2>/dev/null; then
	nohup fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:$FCGIPORT >"$RUN/fcgi.log" 2>&1 &
	echo $! >"$RUN/fcgi.pid"
fi
mkdir -p "$RUN/nginx"
cat >"$RUN/nginx.conf" <<CONF
$USER_LINE
pid $RUN/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
	access_log $RUN/nginx/access.log;
	client_body_temp_path $RUN/nginx/body;
	fastcgi_temp_path $RUN/nginx/fastcgi;
	proxy_temp_path $RUN/nginx/proxy;
	uwsgi_temp_path $RUN/nginx/uwsgi;
	scgi_temp_path $RUN/nginx/scgi;
	server {
		listen 127.0.0.1:$HTTPPORT;
		root $SITE;
		client_max_body_size 20m;
		location ~ ^/(bin|obj)/ { return 404; }
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$FCGIPORT;
		}
	}
}
CONF
if [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then nginx -c "$RUN/nginx.conf" -s reload; else nginx -c "$RUN/nginx.conf"; fi || exit 1
for i in $(seq 90); do [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:$HTTPPORT/)" = 200 ] && break; sleep 1; done
echo "http://127.0.0.1:$HTTPPORT/"
