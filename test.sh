#!/bin/bash
# Starts the site, reloads the database from src/Database/StudentHostel.sql and runs the tests against it.
set -e
cd "$(dirname "$0")"
./start.sh
su postgres -c "psql -c 'DROP DATABASE IF EXISTS studenthostel WITH (FORCE)'"
# The site's pooled connections went with the database: the host starts anew.
pkill -f fastcgi-mono-server4 || true
while pgrep -f fastcgi-mono-server4 > /dev/null; do
    sleep 1
done
./start.sh
dotnet test tests/StudentHostel.Tests
