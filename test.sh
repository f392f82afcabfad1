#!/bin/bash
# Reloads the database from src/Database/StudentHostel.sql, starts the site and runs the tests against it.
set -e
cd "$(dirname "$0")"
service postgresql start
su postgres -c "psql -c 'DROP DATABASE IF EXISTS studenthostel WITH (FORCE)'"
# The site's pooled connections went with the database: the host starts anew.
pkill -f fastcgi-mono-server4 || true
while pgrep -f fastcgi-mono-server4 > /dev/null; do
    sleep 1
done
./start.sh
dotnet test tests/StudentHostel.Tests
