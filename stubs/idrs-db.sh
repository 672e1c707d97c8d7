#!/bin/bash
# Stands in for the device-management server's SQL Server (database IDRS): runs MariaDB from
# Debian's package (mariadbd) on a unix socket in a folder of the run's own,
# ${ASSETVIEWER_RUN:-/tmp/assetviewer} (socket mysqld.sock, data dir mariadb/, log mariadb.log).
#
#   stubs/idrs-db.sh start   initialise the data dir if needed, start the server if none answers
#                            on the socket, then load when there is no database IDRS yet
#   stubs/idrs-db.sh load    drop and recreate database IDRS from db/IDRS.sql and
#                            stubs/sample-data.sql
#   stubs/idrs-db.sh stop    stop the server
#
# Run it as root. root@localhost signs in through unix_socket authentication, which is how the
# program connects (Server=<socket>;Database=IDRS;User ID=<the account running it>, no password).
# The server runs with --lower-case-table-names=1 and IGNORE_SPACE in sql_mode, which the
# program's SQL needs.
set -euo pipefail

HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
SCHEMA="$HERE/../db/IDRS.sql"
SAMPLE="$HERE/sample-data.sql"

RUN="${ASSETVIEWER_RUN:-/tmp/assetviewer}"
DATADIR="$RUN/mariadb"
SOCKET="$RUN/mysqld.sock"
PIDFILE="$RUN/mariadb.pid"
LOG="$RUN/mariadb.log"
# MariaDB's default sql_mode plus IGNORE_SPACE (the program writes "COUNT (DeviceID)").
SQL_MODE="STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_AUTO_CREATE_USER,NO_ENGINE_SUBSTITUTION,IGNORE_SPACE"
WAIT_SECONDS=30

die() { echo "idrs-db: $*" >&2; exit 1; }

answers() {
    [ -S "$SOCKET" ] && mariadb-admin --socket="$SOCKET" --connect-timeout=2 ping >/dev/null 2>&1
}

client() {
    mariadb --socket="$SOCKET" "$@"
}

do_load() {
    answers || die "no server answers on $SOCKET (run: $0 start)"
    [ -r "$SCHEMA" ] || die "missing $SCHEMA"
    [ -r "$SAMPLE" ] || die "missing $SAMPLE"
    client -e "DROP DATABASE IF EXISTS IDRS; CREATE DATABASE IDRS CHARACTER SET utf8mb4;" \
        || die "could not recreate database IDRS"
    client IDRS < "$SCHEMA" || die "loading $SCHEMA failed"
    client IDRS < "$SAMPLE" || die "loading $SAMPLE failed"
    echo "idrs-db: database IDRS loaded (socket $SOCKET)"
}

do_start() {
    command -v mariadbd >/dev/null 2>&1 || [ -x /usr/sbin/mariadbd ] || die "mariadbd not installed"
    local mariadbd
    mariadbd="$(command -v mariadbd 2>/dev/null || echo /usr/sbin/mariadbd)"

    mkdir -p "$RUN"
    # mariadbd runs as mysql: it must reach the run folder and create its socket and pid file
    # there, so the folder belongs to group mysql and is group-writable.
    chgrp mysql "$RUN"
    chmod 775 "$RUN"

    if [ ! -d "$DATADIR/mysql" ]; then
        mkdir -p "$DATADIR"
        chown mysql:mysql "$DATADIR"
        chmod 750 "$DATADIR"
        mariadb-install-db --user=mysql --datadir="$DATADIR" \
            --auth-root-authentication-method=socket >>"$LOG" 2>&1 \
            || die "mariadb-install-db failed; see $LOG"
        chown -R mysql:mysql "$DATADIR"
    fi

    if ! answers; then
        rm -f "$SOCKET"
        nohup "$mariadbd" --no-defaults --user=mysql --datadir="$DATADIR" --socket="$SOCKET" \
            --skip-networking --lower-case-table-names=1 --sql-mode="$SQL_MODE" \
            --pid-file="$PIDFILE" >>"$LOG" 2>&1 </dev/null &
        local pid=$!
        local waited=0
        until answers; do
            if ! kill -0 "$pid" 2>/dev/null; then
                tail -n 20 "$LOG" >&2 || true
                die "mariadbd exited; see $LOG"
            fi
            if [ "$waited" -ge $((WAIT_SECONDS * 2)) ]; then
                tail -n 20 "$LOG" >&2 || true
                die "mariadbd did not answer on $SOCKET within ${WAIT_SECONDS}s; see $LOG"
            fi
            sleep 0.5
            waited=$((waited + 1))
        done
        echo "idrs-db: mariadbd running (pid $pid, socket $SOCKET)"
    fi

    client -e "USE IDRS" 2>/dev/null || do_load
}

do_stop() {
    if answers; then
        mariadb-admin --socket="$SOCKET" shutdown || die "shutdown failed"
    elif [ -f "$PIDFILE" ]; then
        local pid
        pid="$(cat "$PIDFILE")"
        if kill -0 "$pid" 2>/dev/null; then
            kill "$pid" || die "could not stop mariadbd (pid $pid)"
        fi
    else
        echo "idrs-db: no server running on $SOCKET"
        return 0
    fi
    local waited=0
    while [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE" 2>/dev/null)" 2>/dev/null; do
        [ "$waited" -ge $((WAIT_SECONDS * 2)) ] && die "mariadbd did not stop within ${WAIT_SECONDS}s"
        sleep 0.5
        waited=$((waited + 1))
    done
    echo "idrs-db: stopped"
}

case "${1:-}" in
    start) do_start ;;
    load)  do_load ;;
    stop)  do_stop ;;
    *) echo "usage: $0 start|load|stop" >&2; exit 2 ;;
esac
