#!/usr/bin/env bash
# Builds, creates the database when it is absent, and serves the program with
# fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (8080) until stopped.
# WEBROOT (default PELVOZA) and NOBUILD=1 are used by test.sh.
set -e
cd "$(dirname "$0")"
REPO=$PWD
WEBROOT=${WEBROOT:-$REPO/PELVOZA}
PORT=${PORT:-8080}
FCGI=${FCGI:-$((PORT + 1000))}
[ -n "$NOBUILD" ] || dotnet build "$REPO/PELVOZA.csproj" -nologo -v q
DB=$WEBROOT/App_Data/PELVOZA.db
if [ ! -f "$DB" ]; then
    cat "$WEBROOT"/App_Data/*.sql | sqlite3 "$DB"
fi
mkdir -p "$WEBROOT/files" "$WEBROOT/profileimages" "$WEBROOT/screenshots" "$WEBROOT/resources" "$WEBROOT/attachments"
RUN=$(mktemp -d /tmp/pelvoza-run.XXXXXX)
chmod 755 "$RUN"  # nginx workers keep large request bodies there
sed -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI@|$FCGI|g" -e "s|@ROOT@|$WEBROOT|g" "$REPO/nginx.conf" > "$RUN/nginx.conf"
export MONO_IOMAP=all
# The mail server stand-in, on the port that Web.config's mail settings name.
SMTP_PORT=$(grep -o 'port="[0-9]*"' "$WEBROOT/Web.config" | grep -o '[0-9]*')
mcs -nologo -out:"$RUN/SmtpPickup.exe" "$REPO/stubs/smtp/SmtpPickup.cs"
mono "$RUN/SmtpPickup.exe" "$SMTP_PORT" "$WEBROOT/App_Data/mail" > "$RUN/smtp.log" 2>&1 &
SMTP_PID=$!
fastcgi-mono-server4 /applications=/:"$WEBROOT"/ /socket=tcp:127.0.0.1:$FCGI > "$RUN/mono.log" 2>&1 &
MONO_PID=$!
nginx -c "$RUN/nginx.conf" -e "$RUN/nginx-error.log" &
NGINX_PID=$!
trap 'kill $NGINX_PID $MONO_PID $SMTP_PID 2>/dev/null; wait; rm -rf "$RUN"' EXIT INT TERM
echo "PELVOZA on http://127.0.0.1:$PORT/Default.aspx"
wait -n $MONO_PID $NGINX_PID
