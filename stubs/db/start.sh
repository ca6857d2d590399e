#!/bin/bash
# Stand-in for the ERP's database server: starts the local PostgreSQL cluster, creates the role and
# database that the example's default connection string names, and loads schema.sql afresh.
set -e
cd "$(dirname "$0")"
wersja=$(pg_lsclusters -h | awk '{print $1; exit}')
pg_ctlcluster "$wersja" main start >/dev/null 2>&1 || pg_ctlcluster "$wersja" main status >/dev/null
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname = 'importer'\"" | grep -q 1 ||
	su postgres -c "psql -qc \"CREATE ROLE importer LOGIN PASSWORD 'importer'\""
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname = 'importer'\"" | grep -q 1 ||
	su postgres -c "createdb -O importer importer"
PGPASSWORD=importer PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h localhost -U importer -d importer -f schema.sql
