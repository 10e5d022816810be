#!/usr/bin/env bash
# Builds, serves a copy of the web root with a fresh database on a free port,
# runs the tests against it and stops the host.
set -e
cd "$(dirname "$0")"
dotnet build PELVOZA.csproj -nologo -v q
WORK=$(mktemp -d /tmp/pelvoza-test.XXXXXX)
cp -r PELVOZA "$WORK/web"
rm -rf "$WORK"/web/App_Data/PELVOZA.db* "$WORK"/web/App_Data/mail
PORT=$((20000 + RANDOM % 20000))
sed -i "s/port=\"[0-9]*\"/port=\"$((PORT + 2000))\"/" "$WORK/web/Web.config"
WEBROOT="$WORK/web" PORT=$PORT NOBUILD=1 ./run.sh > "$WORK/run.log" 2>&1 &
HOST=$!
trap 'kill $HOST 2>/dev/null; wait $HOST 2>/dev/null || true; rm -rf "$WORK"' EXIT
for i in $(seq 120); do
    curl -s -o /dev/null -m 60 "http://127.0.0.1:$PORT/Default.aspx" && break
    sleep 1
done
PELVOZA_URL="http://127.0.0.1:$PORT/" PELVOZA_DB="$WORK/web/App_Data/PELVOZA.db" PELVOZA_WEB="$WORK/web" \
    dotnet test tests/PELVOZA.Tests "$@" || { tail -50 "$WORK/run.log"; exit 1; }
