#!/usr/bin/env bash
# Installs Debian's PostgreSQL where it is missing, starts the local cluster and sets the password
# of the user postgres that appsettings.json and the tests use. Run as root.
set -euo pipefail

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi

version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$version main " || pg_createcluster "$version" main
pg_ctlcluster "$version" main status >/dev/null 2>&1 || pg_ctlcluster "$version" main start
su postgres -c "psql -q -c \"ALTER USER postgres PASSWORD 'postgres';\""
