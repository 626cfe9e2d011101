#!/usr/bin/env bash
# Starts PostgreSQL, (re)creates the database from db/, builds ZYBLL, fills web/bin,
# starts the ASP.NET host (fastcgi-mono-server4 behind nginx) and the stand-ins of stubs/.
# ZYAERS_DB, ZYAERS_PORT, ZYAERS_MONO_PORT change the database name (the site then runs from a copy of web/) and the ports.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
DB=${ZYAERS_DB:-zyaers}
PORT=${ZYAERS_PORT:-8080}
MONO_PORT=${ZYAERS_MONO_PORT:-9000}
RUN=$ROOT/run/$PORT
export PGOPTIONS='-c client_min_messages=warning'
scripts/stop.sh
mkdir -p "$RUN/tmp"

# PostgreSQL
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }
ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$ver main" || pg_createcluster "$ver" main
pg_ctlcluster "$ver" main status >/dev/null || pg_ctlcluster "$ver" main start
as_pg psql -qX -v ON_ERROR_STOP=1 -c "DO \$\$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'zyaers')
    THEN CREATE ROLE zyaers LOGIN PASSWORD 'zyaers'; END IF; END\$\$"
as_pg dropdb --if-exists --force "$DB"
as_pg createdb -O zyaers "$DB"
# public.to_date (db/schema.sql) keeps the time of day as Oracle's does: it must come before pg_catalog's
as_pg psql -qX -c "ALTER DATABASE \"$DB\" SET search_path = \"\$user\", public, pg_catalog"
PGPASSWORD=zyaers psql -qX -v ON_ERROR_STOP=1 -h 127.0.0.1 -U zyaers -d "$DB" -f db/schema.sql -f db/seed.sql >/dev/null
# the seed's addresses of the stand-ins (BasisConfig DZKJKurl, YXJKurl, JKUrl: port 8080) follow ZYAERS_PORT
PGPASSWORD=zyaers psql -qX -v ON_ERROR_STOP=1 -h 127.0.0.1 -U zyaers -d "$DB" -c "UPDATE SYSCONFIG_PAGE
    SET CONFIG_VALUE = replace(CONFIG_VALUE, 'http://127.0.0.1:8080/stubs/', 'http://127.0.0.1:$PORT/stubs/')
    WHERE CONFIG_NAME = 'BasisConfig'" >/dev/null

# Build and copy ZYBLL.dll with the package dlls to web/bin
dotnet build ZYBLL.csproj -c Release -nologo -v q
mkdir -p web/bin
cp bin/Release/net48/*.dll web/bin/

# Web host: Mono's FastCGI server for web/ and, as the application /stubs, the stand-ins for outside servers
# (stubs/*.asmx web services); nginx in front; another database or port gets a copy of web/ naming them
WEB=$ROOT/web
if [ "$DB" != zyaers ] || [ "$PORT" != 8080 ]; then
    WEB=$RUN/web
    rm -rf "$WEB" && cp -r web "$WEB"
    sed -i -e "s/Database=zyaers;/Database=$DB;/" -e "s|http://127.0.0.1:8080/stubs/|http://127.0.0.1:$PORT/stubs/|" "$WEB/Web.config"
fi
nohup fastcgi-mono-server4 /applications=/:"$WEB/",/stubs:"$ROOT/stubs/" /socket=tcp:127.0.0.1:"$MONO_PORT" \
    /logfile="$RUN/mono.log" >"$RUN/mono.out" 2>&1 &
echo $! >"$RUN/mono.pid"
sed -e "s|@RUN@|$RUN|g" -e "s|@WEB@|$WEB|g" -e "s|@PORT@|$PORT|g" -e "s|@MONO_PORT@|$MONO_PORT|g" \
    scripts/nginx.conf >"$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" -p "$RUN" -e "$RUN/nginx.log"

for i in $(seq 60); do
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/" || true)
    case $code in 000|502|504) sleep 1 ;; *) echo "ZYAERS at http://127.0.0.1:$PORT/ (database $DB)"; exit 0 ;; esac
done
echo "web host did not answer: see $RUN/mono.out $RUN/nginx.log" >&2
exit 1
