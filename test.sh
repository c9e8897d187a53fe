#!/usr/bin/env bash
# Builds WPFExcelReport and runs its tests against the IntexReptServ replacement on PostgreSQL.
set -eu
cd "$(dirname "$0")"

missing=""
command -v mono >/dev/null || missing="mono-complete"
command -v pg_ctlcluster >/dev/null || missing="$missing postgresql"
if [ -n "$missing" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi

# PostgreSQL and the INTEX sample database
cluster="$(ls /usr/lib/postgresql | tail -n 1) main"
if ! pg_isready -q; then
    # lock and pid files left by a machine image taken while it ran
    rm -f /var/run/postgresql/.s.PGSQL.*.lock /var/lib/postgresql/*/main/postmaster.pid
    pg_ctlcluster $cluster start
fi
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
DROP DATABASE IF EXISTS intex;
DROP ROLE IF EXISTS intex;
CREATE ROLE intex LOGIN PASSWORD 'intex';
CREATE DATABASE intex OWNER intex;
SQL
PGPASSWORD=intex psql -q -h localhost -U intex -d intex -v ON_ERROR_STOP=1 -f stubs/IntexReptServ/intex.sql

dotnet build WPFExcelReport.slnx

# the report-server replacement, stopped again whatever the tests give
mono stubs/IntexReptServ/bin/Debug/net48/IntexReptServ.exe &
server=$!
trap 'kill $server' EXIT
for i in $(seq 30); do
    (echo > /dev/tcp/localhost/8733) 2>/dev/null && break
    sleep 1
done

dotnet test tests/WPFExcelReport.Tests --no-build
