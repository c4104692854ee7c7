#!/usr/bin/env bash
# Stops what start.sh started: nginx, fastcgi-mono-server4 and, if start.sh started it, PostgreSQL.
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s quit 2>/dev/null
[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
[ -f "$RUN/pg_started" ] && pg_ctlcluster 15 main stop && rm -f "$RUN/pg_started"
rm -f "$RUN/fastcgi.pid"
exit 0
