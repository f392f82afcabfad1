#!/bin/bash
# Installs what is missing, builds the site, loads the database when it is not there yet and
# starts PostgreSQL, fastcgi-mono-server4 and nginx. Running it again while the site runs is harmless.
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-complete mono-fastcgi-server4 nginx-light curl > /dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light curl
fi
dotnet build src/StudentHostel.csproj
# A socket lock left by a server that no longer runs stops the start when its pid now belongs to another process.
if ! service postgresql status > /dev/null; then
    rm -f /var/run/postgresql/.s.PGSQL.5432.lock
fi
service postgresql start
if [ -z "$(su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'studenthostel'\"")" ]; then
    su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'studenthostel'\"" | grep -q 1 \
        || su postgres -c "psql -c \"CREATE ROLE studenthostel LOGIN PASSWORD 'studenthostel'\""
    su postgres -c "psql -c 'CREATE DATABASE studenthostel OWNER studenthostel'"
    PGPASSWORD=studenthostel psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U studenthostel -d studenthostel -f src/Database/StudentHostel.sql
fi
if ! pgrep -f fastcgi-mono-server4 > /dev/null; then
    nohup fastcgi-mono-server4 /applications=/:"$(pwd)/src" /socket=tcp:127.0.0.1:9000 > /tmp/studenthostel-mono.log 2>&1 &
fi
if ! kill -0 "$(cat /tmp/studenthostel-nginx.pid 2> /dev/null)" 2> /dev/null; then
    nginx -p "$(pwd)" -c nginx.conf
fi
URL=http://127.0.0.1:8080/ManagementBills.aspx
for i in $(seq 1 120); do
    if [ "$(curl -s -o /dev/null -w '%{http_code}' $URL)" = 200 ]; then
        echo "The bills page runs at $URL"
        exit 0
    fi
    sleep 1
done
echo "The page did not answer; see /tmp/studenthostel-mono.log" >&2
exit 1
