#!/usr/bin/env bash
# Installs and starts PostgreSQL with the Dashboard's database, and starts the stand-ins of stubs/ on 127.0.0.1:5100.
set -euo pipefail
cd "$(dirname "$0")/.."

if [ ! -x /usr/lib/postgresql/15/bin/postgres ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql-15
fi
pg_ctlcluster 15 main start >/dev/null 2>&1 || pg_ctlcluster 15 main status >/dev/null
runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'jalrono'" | grep -q 1 \
    || runuser -u postgres -- psql -c "CREATE ROLE jalrono LOGIN PASSWORD 'jalrono'"
runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'jalrono'" | grep -q 1 \
    || runuser -u postgres -- psql -c "CREATE DATABASE jalrono OWNER jalrono"
PGPASSWORD=jalrono PGOPTIONS=--client-min-messages=warning psql -q -h localhost -U jalrono -d jalrono -v ON_ERROR_STOP=1 -f db/schema.sql

stubs_up() { curl -sf "http://127.0.0.1:5100/token?userId=$(cat /proc/sys/kernel/random/uuid)" >/dev/null; }
if ! stubs_up; then
    mkdir -p stubs/kept
    dotnet build stubs -v q -nologo >/dev/null
    (cd stubs && exec nohup dotnet run --no-build --urls http://127.0.0.1:5100 >kept/stubs.log 2>&1 </dev/null) &
    for _ in $(seq 60); do
        stubs_up && exit 0
        sleep 1
    done
    echo "stand-ins did not start" >&2
    exit 1
fi
