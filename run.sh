#!/usr/bin/env bash
# Builds, tests and starts LARS_Extender here: Mono under Xvfb, PostgreSQL on localhost.
#   bash run.sh test                 build and pass the tests
#   bash run.sh start [FILE CHECKSUM] start the program (no argument: the main window)
#   bash run.sh checksum FILE        a result file's CRC-32, eight upper-case hex digits
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$here/src/bin/Debug/net48
pgdata=/var/tmp/lars-pgdata
export MONO_IOMAP=all PGHOST=localhost PGUSER=postgres

as_postgres() {
	if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

# PostgreSQL on localhost, initialised in a folder of its own; then the LarsIntegration
# database through src/install.bat.
start_database() {
	local bin
	bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
	if ! "$bin/pg_isready" -q -h localhost; then
		if [ ! -s "$pgdata/PG_VERSION" ]; then
			mkdir -p "$pgdata"
			[ "$(id -u)" != 0 ] || chown postgres "$pgdata"
			as_postgres "$bin/initdb" -D "$pgdata" -U postgres -A trust >/dev/null
		fi
		as_postgres "$bin/pg_ctl" -D "$pgdata" -l "$pgdata/server.log" -w \
			-o "-c listen_addresses=localhost -k /tmp" start >/dev/null
	fi
	"$out/install.bat" || { cat "$out/dbinstall.log"; exit 1; }
}

start_display() {
	if [ -z "${DISPLAY:-}" ]; then
		export DISPLAY=:99
		pgrep -f "Xvfb :99" >/dev/null || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
	fi
}

case "${1:-}" in
test)
	dotnet build "$here/tests/LARS_Extender.Tests" -v q -nologo
	start_database
	start_display
	dotnet test "$here/tests/LARS_Extender.Tests" --no-build --blame-hang-timeout 5m
	;;
start)
	shift
	dotnet build "$here/src" -v q -nologo >/dev/null
	start_database
	start_display
	[ $# -eq 0 ] || [ ! -e "$1" ] || set -- "$(realpath "$1")" "${@:2}"
	cd "$out"
	grep -q '^Name=' install.config 2>/dev/null ||
		printf 'Name=Service Technician\nID=12345678\nCountry=US\nLanguage=EN\n' > install.config
	exec mono LARS_Extender.exe "$@"
	;;
checksum)
	python3 -c 'import sys, zlib; print("%08X" % zlib.crc32(open(sys.argv[1], "rb").read()))' "$2"
	;;
*)
	sed -n '2,5p' "$0"
	exit 2
	;;
esac
