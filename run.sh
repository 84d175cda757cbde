#!/usr/bin/env bash
# LorriRix: ./run.sh start  -> builds and serves the site at http://localhost:$PORT until Ctrl-C
#           ./run.sh test   -> the same on a fresh database, runs the tests, stops, exits non-zero on failure
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${PORT:-8080}            # the site, through nginx
FASTCGI_PORT=${FASTCGI_PORT:-9000}
DB_PORT=5433                  # as in src/Web.config
PGDATA=${PGDATA:-/var/tmp/lorririx-pg}
RUN=$ROOT/.run
PG=/usr/lib/postgresql/15/bin
PIDS=()

install() {
  local missing=
  for f in /usr/bin/mono /usr/lib/mono/4.5/fastcgi-mono-server4.exe /usr/lib/mono/4.5/Microsoft.Web.Infrastructure.dll /usr/sbin/nginx $PG/postgres /usr/lib/mono/4.5/System.Web.dll; do
    [ -e "$f" ] || missing=1
  done
  if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 \
      libmono-microsoft-web-infrastructure1.0-cil nginx-light postgresql
  fi
}

stop() {
  for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
  for pid in "${PIDS[@]}"; do while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done; done
  PIDS=()
}

database() {  # $1 = fresh: drop the database first
  if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA" && chown postgres "$PGDATA"
    runuser -u postgres -- $PG/initdb -D "$PGDATA" --auth=trust >/dev/null
  fi
  runuser -u postgres -- $PG/pg_ctl -D "$PGDATA" -o "-p $DB_PORT -k /tmp" -l "$PGDATA/log" -w start >/dev/null
  PIDS+=("$(head -1 "$PGDATA/postmaster.pid")")
  local psql="$PG/psql -h localhost -p $DB_PORT -U postgres -v ON_ERROR_STOP=1 -q"
  [ "${1:-}" = fresh ] && $psql -c "DROP DATABASE IF EXISTS lorririx" postgres
  if [ -z "$($psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'lorririx'" postgres)" ]; then
    $psql -c "CREATE DATABASE lorririx" postgres
    $psql -f src/App_Data/schema.sql lorririx
  fi
}

site() {
  mkdir -p "$RUN"
  cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN; fastcgi_temp_path $RUN; proxy_temp_path $RUN; uwsgi_temp_path $RUN; scgi_temp_path $RUN;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
CONF
  fastcgi-mono-server4 --applications=/:"$ROOT/src" --socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
  PIDS+=($!)
  nginx -c "$RUN/nginx.conf" -g "daemon off;" &
  PIDS+=($!)
  for i in $(seq 120); do
    curl -s -o /dev/null "http://localhost:$PORT/" && return 0
    sleep 1
  done
  echo "the site did not answer at http://localhost:$PORT/" >&2
  return 1
}

install
trap stop EXIT
trap "exit 130" INT TERM
case "${1:-start}" in
  start)
    dotnet build src/LorriRix.csproj
    database
    site
    echo "LorriRix at http://localhost:$PORT/ (Ctrl-C stops it)"
    wait
    ;;
  test)
    dotnet build src/LorriRix.csproj
    dotnet build tests/LorriRix.Tests.csproj
    database fresh
    site
    status=0
    LORRIRIX_URL="http://localhost:$PORT/" mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
      tests/bin/LorriRix.Tests.dll -noshadow | tee "$RUN/test.log" || status=$?
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$RUN/test.log" |
      { read total errors failed skipped && echo "$((total - failed - skipped)) passed, $failed failed, $skipped skipped"; } || true
    exit $status
    ;;
  *) echo "usage: $0 [start|test]" >&2; exit 2 ;;
esac
