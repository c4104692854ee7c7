#!/usr/bin/env bash
# Starts the site: PostgreSQL, role and databases, schema and seed, build, fastcgi-mono-server4
# and nginx on 127.0.0.1. Usage: ./start.sh   (PORT=8080 FCGI_PORT=9000 by default)
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=$ROOT/.run
DB_USER=gim
DB_PASS=gim
mkdir -p "$RUN"

# PostgreSQL cluster
if ! pg_lsclusters -h | grep -q online; then
    pg_ctlcluster 15 main start
    touch "$RUN/pg_started"
fi
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
psql_su() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtA $*"; }
if [ -z "$(psql_su -c "\"select 1 from pg_roles where rolname='$DB_USER'\"")" ]; then
    psql_su -c "\"create role $DB_USER login password '$DB_PASS'\""
fi
export PGPASSWORD=$DB_PASS PGOPTIONS='--client-min-messages=warning'
db() { psql -v ON_ERROR_STOP=1 -qtA -h 127.0.0.1 -U $DB_USER "$@"; }
for d in gim gim_test; do
    if [ -z "$(psql_su -c "\"select 1 from pg_database where datname='$d'\"")" ]; then
        psql_su -c "\"create database $d owner $DB_USER\""
    fi
    # the maker's library stand-in: its own tables and seed
    db -d $d -f "$ROOT/stubs/SteamWare/SteamWare_schema.sql" >/dev/null
    db -d $d -f "$ROOT/stubs/SteamWare/SteamWare_seed.sql" >/dev/null
done
# the app's scripts above the recorded version, in both databases
for d in gim gim_test; do
    act=$(db -d $d -c "select coalesce(max(versione), -1) from app_versione" 2>/dev/null || echo -1)
    for f in $(ls "$ROOT"/src/sql/GIM_*.sql | sort); do
        n=$((10#$(basename "$f" .sql | sed 's/GIM_//')))
        if [ "$n" -gt "$act" ]; then echo "applying $(basename "$f") to $d"; db -d $d -f "$f" >/dev/null; fi
    done
done

# build when needed
if [ ! -f "$ROOT/src/bin/GIM_site.dll" ]; then dotnet build "$ROOT/GIM.slnx" -nologo -v q; fi

# fastcgi-mono-server4 and nginx
if [ -f "$RUN/fastcgi.pid" ] && kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null; then kill "$(cat "$RUN/fastcgi.pid")"; sleep 1; fi
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FCGI_PORT \
    /logfile="$RUN/fastcgi.log" /loglevels=Standard >"$RUN/fastcgi.out" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
for i in $(seq 60); do (echo >/dev/tcp/127.0.0.1/$FCGI_PORT) 2>/dev/null && break; sleep 1; done
sed -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" -e "s|@WEBROOT@|$ROOT/src|g" \
    "$ROOT/nginx.conf" > "$RUN/nginx.conf"
if [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then nginx -c "$RUN/nginx.conf" -s reload
else nginx -c "$RUN/nginx.conf"; fi
echo "GIM is served at http://127.0.0.1:$PORT/"
