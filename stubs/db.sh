#!/usr/bin/env bash
# Stand-in for the SQL Server instance that holds the host ERP's system database (CoSystem) and
# its company database: a private MariaDB server (mariadbd) on 127.0.0.1, run in MSSQL sql_mode
# with lower-case table names, loaded from stubs/host-seed.sql.
#
# Usage: stubs/db.sh start|seed|stop
#   start  start the server unless something already answers on the port, create the SQL
#          logins the program uses (coexecutive, coreadonly; empty passwords), and seed the
#          databases when CoSystem does not exist yet
#   seed   drop and recreate CoSystem and the company database from stubs/host-seed.sql
#   stop   shut the server down
#
# Environment:
#   ECM_DB_PORT  TCP port (default 3307)
#   ECM_DB_DIR   folder for the data, socket, pid and log (default /tmp/ecm-mariadb-$ECM_DB_PORT)

set -u

PORT="${ECM_DB_PORT:-3307}"
DIR="${ECM_DB_DIR:-/tmp/ecm-mariadb-$PORT}"
DATA="$DIR/data"
SOCK="$DIR/mariadbd.sock"
PID="$DIR/mariadbd.pid"
LOG="$DIR/mariadbd.log"
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
SEED="$HERE/host-seed.sql"

fail() {
    echo "db.sh: $*" >&2
    exit 1
}

need() {
    command -v "$1" >/dev/null 2>&1 || fail "$1 not found (install the Debian package mariadb-server)"
}

# True when something accepts TCP connections on 127.0.0.1:$PORT.
answering() {
    timeout 3 bash -c "exec 3<>/dev/tcp/127.0.0.1/$PORT" >/dev/null 2>&1
}

# Runs the mariadb client as the database's root: through our own socket when we started the
# server, otherwise over TCP.
as_root() {
    if [ -S "$SOCK" ]; then
        mariadb --no-defaults --socket="$SOCK" -u root "$@"
    else
        mariadb --no-defaults --protocol=TCP -h 127.0.0.1 -P "$PORT" --skip-ssl -u root "$@"
    fi
}

create_logins() {
    as_root <<'SQL' || fail "could not create the SQL logins (see $LOG)"
CREATE USER IF NOT EXISTS 'coexecutive'@'127.0.0.1' IDENTIFIED BY '';
CREATE USER IF NOT EXISTS 'coexecutive'@'localhost' IDENTIFIED BY '';
CREATE USER IF NOT EXISTS 'coreadonly'@'127.0.0.1' IDENTIFIED BY '';
CREATE USER IF NOT EXISTS 'coreadonly'@'localhost' IDENTIFIED BY '';
GRANT ALL PRIVILEGES ON *.* TO 'coexecutive'@'127.0.0.1';
GRANT ALL PRIVILEGES ON *.* TO 'coexecutive'@'localhost';
GRANT SELECT ON *.* TO 'coreadonly'@'127.0.0.1';
GRANT SELECT ON *.* TO 'coreadonly'@'localhost';
FLUSH PRIVILEGES;
SQL
}

seed() {
    [ -f "$SEED" ] || fail "seed file $SEED not found"
    answering || fail "no server answers on 127.0.0.1:$PORT (run: $0 start)"
    as_root --default-character-set=utf8mb4 < "$SEED" || fail "loading $SEED failed"
}

start() {
    need mariadbd
    need mariadb-install-db
    need mariadb
    need mariadb-admin

    if ! answering; then
        mkdir -p "$DIR" || fail "cannot create $DIR"
        if [ ! -d "$DATA/mysql" ]; then
            mariadb-install-db --no-defaults --user=root --datadir="$DATA" \
                --auth-root-authentication-method=socket --skip-test-db \
                --lower-case-table-names=1 \
                --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
                >"$DIR/install-db.log" 2>&1 \
                || fail "mariadb-install-db failed (see $DIR/install-db.log)"
        fi
        rm -f "$SOCK"
        mariadbd --no-defaults --user=root --datadir="$DATA" \
            --bind-address=127.0.0.1 --port="$PORT" \
            --socket="$SOCK" --pid-file="$PID" --log-error="$LOG" \
            --lower-case-table-names=1 --sql-mode=MSSQL \
            --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
            --skip-name-resolve --skip-log-bin \
            --innodb-buffer-pool-size=128M \
            </dev/null >/dev/null 2>&1 &
        local pid=$!
        local i
        for i in $(seq 1 120); do
            if [ -S "$SOCK" ] && answering \
                && mariadb-admin --no-defaults --socket="$SOCK" -u root ping >/dev/null 2>&1; then
                break
            fi
            if ! kill -0 "$pid" 2>/dev/null; then
                fail "mariadbd exited during start-up (see $LOG)"
            fi
            sleep 0.5
        done
        answering || fail "mariadbd did not answer on 127.0.0.1:$PORT within 60 s (see $LOG)"
    fi

    create_logins

    local have
    have="$(as_root -N -B -e "SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME='cosystem'")" \
        || fail "could not query the server"
    if [ "$have" = "0" ]; then
        seed
    fi
}

stop() {
    if ! answering; then
        return 0
    fi
    if [ -S "$SOCK" ]; then
        mariadb-admin --no-defaults --socket="$SOCK" -u root shutdown \
            || fail "shutdown failed"
    else
        mariadb-admin --no-defaults --protocol=TCP -h 127.0.0.1 -P "$PORT" --skip-ssl -u root shutdown \
            || fail "shutdown failed (the server on port $PORT was not started from $DIR)"
    fi
    local i
    for i in $(seq 1 60); do
        answering || return 0
        sleep 0.5
    done
    fail "the server on port $PORT is still answering after shutdown"
}

case "${1:-}" in
    start) start ;;
    seed) seed ;;
    stop) stop ;;
    *) echo "usage: $0 start|seed|stop" >&2; exit 2 ;;
esac
