#!/usr/bin/env bash
# Installs (when missing) and starts a local MariaDB, creates the databases bpoconsig and
# bpoaceconsig and the application user, and loads db/. Safe to run twice.
# Same settings as IXTEREN.Dados.FactoryDados:
#   IXTEREN_DB_HOST (127.0.0.1), IXTEREN_DB_PORT (3306), IXTEREN_DB_USER (ixteren), IXTEREN_DB_PASSWORD (ixteren)
# A host other than 127.0.0.1/localhost is taken as an existing server where the databases and
# the user already exist: only db/ is loaded there.
set -e

DB_HOST="${IXTEREN_DB_HOST:-127.0.0.1}"
DB_PORT="${IXTEREN_DB_PORT:-3306}"
DB_USER="${IXTEREN_DB_USER:-ixteren}"
DB_PASSWORD="${IXTEREN_DB_PASSWORD:-ixteren}"
DB_MAIN=bpoconsig
DB_ACESSO=bpoaceconsig

DIR="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
LOG="$(mktemp)"
trap 'rm -f "$LOG"' EXIT

SUDO=""
if [ "$(id -u)" -ne 0 ]; then SUDO="sudo"; fi

fail() {
    echo "db/setup.sh: $*" >&2
    if [ -s "$LOG" ]; then tail -n 40 "$LOG" >&2; fi
    exit 1
}

have() { command -v "$1" >/dev/null 2>&1 || [ -x "/usr/sbin/$1" ] || [ -x "/usr/bin/$1" ]; }
bin() { command -v "$1" 2>/dev/null || { [ -x "/usr/sbin/$1" ] && echo "/usr/sbin/$1"; } || echo "/usr/bin/$1"; }

ADMIN="$(bin mariadb-admin)"; have mariadb-admin || ADMIN="$(bin mysqladmin)"

ping_server() {
    "$ADMIN" --no-defaults --protocol=tcp -h "$DB_HOST" -P "$DB_PORT" -u "$DB_USER" --connect-timeout=2 ping >/dev/null 2>&1
}

case "$DB_HOST" in
    127.0.0.1|localhost|::1) LOCAL=1 ;;
    *) LOCAL=0 ;;
esac

if [ "$LOCAL" = 1 ]; then
    # 1. Install.
    if ! have mariadbd && ! have mysqld; then
        export DEBIAN_FRONTEND=noninteractive
        $SUDO apt-get update >"$LOG" 2>&1 || fail "apt-get update failed"
        $SUDO apt-get install -y mariadb-server >"$LOG" 2>&1 || fail "apt-get install mariadb-server failed"
        ADMIN="$(bin mariadb-admin)"; have mariadb-admin || ADMIN="$(bin mysqladmin)"
    fi

    # 2. Start without systemd.
    if ! ping_server; then
        DATADIR=/var/lib/mysql
        if [ ! -d "$DATADIR/mysql" ]; then
            INSTALL_DB="$(bin mariadb-install-db)"; have mariadb-install-db || INSTALL_DB="$(bin mysql_install_db)"
            $SUDO "$INSTALL_DB" --user=mysql --datadir="$DATADIR" >"$LOG" 2>&1 || fail "mariadb-install-db failed"
        fi
        $SUDO mkdir -p /run/mysqld
        $SUDO chown mysql:mysql /run/mysqld
        if have mysqld_safe; then
            $SUDO nohup setsid "$(bin mysqld_safe)" --user=mysql --datadir="$DATADIR" --port="$DB_PORT" >/dev/null 2>&1 &
        else
            SERVER="$(bin mariadbd)"; have mariadbd || SERVER="$(bin mysqld)"
            $SUDO nohup setsid "$SERVER" --user=mysql --datadir="$DATADIR" --port="$DB_PORT" >/dev/null 2>&1 &
        fi
        for _ in $(seq 1 60); do
            if ping_server; then break; fi
            sleep 1
        done
        ping_server || fail "MariaDB did not answer on $DB_HOST:$DB_PORT within 60 s"
    fi

    # 3. Databases and user (root through the local socket).
    ROOTSQL="$(bin mariadb)"; have mariadb || ROOTSQL="$(bin mysql)"
    SQLPW="${DB_PASSWORD//\\/\\\\}"; SQLPW="${SQLPW//\'/\\\'}"
    $SUDO "$ROOTSQL" --no-defaults -u root >"$LOG" 2>&1 <<SQL || fail "creating databases/user failed (run as root)"
CREATE DATABASE IF NOT EXISTS \`$DB_MAIN\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE IF NOT EXISTS \`$DB_ACESSO\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$SQLPW';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$SQLPW';
ALTER USER '$DB_USER'@'localhost' IDENTIFIED BY '$SQLPW';
ALTER USER '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$SQLPW';
GRANT ALL PRIVILEGES ON \`$DB_MAIN\`.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON \`$DB_MAIN\`.* TO '$DB_USER'@'127.0.0.1';
GRANT ALL PRIVILEGES ON \`$DB_ACESSO\`.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON \`$DB_ACESSO\`.* TO '$DB_USER'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
fi

# 4. Load db/ as the application user, over the same host/port the code uses.
CLIENT="$(bin mariadb)"; have mariadb || CLIENT="$(bin mysql)"
load() { # database file
    MYSQL_PWD="$DB_PASSWORD" "$CLIENT" --no-defaults --protocol=tcp -h "$DB_HOST" -P "$DB_PORT" -u "$DB_USER" \
        --default-character-set=utf8mb4 "$1" <"$2" >"$LOG" 2>&1 || fail "loading $2 into $1 failed"
}

if [ -f "$DIR/schema.sql" ]; then load "$DB_MAIN" "$DIR/schema.sql"; fi
if [ -f "$DIR/acesso_schema.sql" ]; then load "$DB_ACESSO" "$DIR/acesso_schema.sql"; fi
count=0
for f in "$DIR"/procedures/*.sql; do
    [ -e "$f" ] || continue
    case "$(basename "$f")" in
        Acesso*) load "$DB_ACESSO" "$f" ;;
        *) load "$DB_MAIN" "$f" ;;
    esac
    count=$((count + 1))
done

echo "db/setup.sh: MariaDB ready at $DB_HOST:$DB_PORT (databases $DB_MAIN, $DB_ACESSO; user $DB_USER; $count procedure file(s) loaded)"
