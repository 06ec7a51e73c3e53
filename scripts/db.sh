#!/usr/bin/env bash
# Starts a PostgreSQL cluster on 127.0.0.1 if none runs and creates a Jalbeno database from the schema.
# usage: scripts/db.sh DATABASE [keep]   (login jalbeno, password jalbeno, a member of SecurityAdmin)
# With "keep" an existing database stays as it is; without, it is made anew.
set -euo pipefail
db=${1:-jalbeno}
here=$(cd "$(dirname "$0")/.." && pwd)
if ! pg_lsclusters -h | grep -q online; then
    version=$(ls /usr/lib/postgresql | sort -n | tail -1)
    pg_lsclusters -h | grep -q . || pg_createcluster "$version" main -- --auth-local=peer --auth-host=scram-sha-256 >/dev/null
    cluster=$(pg_lsclusters -h | head -1 | awk '{print $1" "$2}')
    pg_ctlcluster $cluster start
fi
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='jalbeno'\"" | grep -q 1 || \
    su postgres -c "psql -qc \"CREATE ROLE jalbeno LOGIN PASSWORD 'jalbeno'\""
if [ "${2:-}" = keep ] && su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='$db'\"" | grep -q 1; then
    exit 0
fi
PGOPTIONS="-c client_min_messages=warning" su postgres -c "psql -qc 'DROP DATABASE IF EXISTS \"$db\"'"
su postgres -c "psql -qc 'CREATE DATABASE \"$db\" OWNER jalbeno'"
su postgres -c "psql -v ON_ERROR_STOP=1 -q -d \"$db\" -f -" < "$here/Jalbeno.Core/Database/schema.sql"
su postgres -c "psql -q -d \"$db\"" <<SQL
GRANT "SecurityAdmin" TO jalbeno;
GRANT ALL ON ALL TABLES IN SCHEMA public TO jalbeno;
GRANT ALL ON ALL SEQUENCES IN SCHEMA public TO jalbeno;
GRANT EXECUTE ON ALL FUNCTIONS IN SCHEMA public TO jalbeno;
INSERT INTO ts_user (login, fullusername) VALUES ('jalbeno', 'Jalbeno Administrator');
SQL
echo "database $db ready on 127.0.0.1 (user jalbeno, password jalbeno)"
