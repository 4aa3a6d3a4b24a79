#!/bin/sh
# Database install script that the setup form starts as <working folder>\install.bat and waits
# for: creates the LarsIntegration database when it is missing and runs LarsIntegration.sql
# through psql on the server of App.config (localhost, user postgres). Its output goes to
# dbinstall.log, which holds "successfully processed" when it worked.
cd "$(dirname "$0")" || exit 1
export PGHOST="${PGHOST:-localhost}" PGUSER="${PGUSER:-postgres}"
{
	psql -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'LarsIntegration'" | grep -q 1 ||
		createdb LarsIntegration &&
	psql -v ON_ERROR_STOP=1 -q -d LarsIntegration -f LarsIntegration.sql &&
	echo "LarsIntegration.sql successfully processed"
} > dbinstall.log 2>&1
