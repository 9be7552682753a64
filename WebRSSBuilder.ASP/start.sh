#!/usr/bin/env bash
# Starts the site (built into src/bin) on http://127.0.0.1:PORT/ : fastcgi-mono-server4 behind nginx,
# both on 127.0.0.1. Makes the database from the schema if it is absent. Ctrl-C stops both.
# Usage: start.sh [PORT (8080)] [FASTCGI_PORT (9000)]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
site=$here/src
port=${1:-8080}
fcgi=${2:-9000}
[ -f "$site/App_Data/ASPNETDB.sqlite" ] || sqlite3 "$site/App_Data/ASPNETDB.sqlite" < "$site/App_Data/ASPNETDB.sql"
run=$(mktemp -d)
sed -e "s|@RUN@|$run|g; s|@SITE@|$site|g; s|@PORT@|$port|g; s|@FCGI@|$fcgi|g" "$here/nginx.conf" > "$run/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"$fcgi" &
nginx -e "$run/error.log" -c "$run/nginx.conf" &
echo "WebRSSBuilder: http://127.0.0.1:$port/ (Ctrl-C stops it)"
wait
