#!/usr/bin/env bash
# Starts the SQL Server stand-in, fastcgi-mono-server4 and nginx on 127.0.0.1 (bash start.sh),
# or stops them (bash start.sh stop). Ports: SQL_PORT (14330, as in src/Web.config), FASTCGI_PORT, HTTP_PORT.
set -eu
cd "$(dirname "$0")"
ROOT=$PWD RUN=$PWD/run
SQL_PORT=${SQL_PORT:-14330} FASTCGI_PORT=${FASTCGI_PORT:-9001} HTTP_PORT=${HTTP_PORT:-8088}

stop() {
  for p in nginx fastcgi sqlserver; do
    [ -f "$RUN/$p.pid" ] || continue
    pid=$(cat "$RUN/$p.pid")
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    rm -f "$RUN/$p.pid"
  done
}
wait_port() {
  for _ in $(seq 1 120); do (echo >"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.5; done
  echo "nothing answers on 127.0.0.1:$1" >&2; return 1
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi

stop
dotnet build -nologo -v q src/NetsisEntegrasyon.csproj >/dev/null
dotnet build -nologo -v q stubs/SqlServer/SqlServer.csproj >/dev/null
mkdir -p "$RUN"
dotnet stubs/SqlServer/bin/SqlServer.dll "$SQL_PORT" "$RUN/NetsisEntegrasyon.db" sql/NetsisEntegrasyon.sql >"$RUN/sqlserver.log" 2>&1 &
echo $! >"$RUN/sqlserver.pid"
wait_port "$SQL_PORT"
(cd "$RUN" && exec fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" >"$RUN/fastcgi.log" 2>&1) &
echo $! >"$RUN/fastcgi.pid"
wait_port "$FASTCGI_PORT"
sed -e "s|@RUN@|$RUN|g; s|@WEB@|$ROOT/src|g; s|@HTTP_PORT@|$HTTP_PORT|g; s|@FASTCGI_PORT@|$FASTCGI_PORT|g" host/nginx.conf >"$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf"
wait_port "$HTTP_PORT"
echo "NetsisService answers at http://127.0.0.1:$HTTP_PORT/NetsisService.asmx (database: $RUN/NetsisEntegrasyon.db)"
