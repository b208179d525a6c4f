#!/usr/bin/env bash
# Starts MariaDB when it is not running and creates the database with the project's SQL script
# when it is missing (run as root). Usage: scripts/database.sh [database] [--nuevo]
# --nuevo drops the database first, so it is created again from the script.
set -euo pipefail
cd "$(dirname "$0")/.."
db=${1:-ShoppingCart}
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe >/dev/null 2>&1 &)
  for _ in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
[ "${2:-}" = --nuevo ] && mysql -e "DROP DATABASE IF EXISTS \`$db\`"
if ! mysql -e "USE \`$db\`" 2>/dev/null; then
  mysql -e "CREATE DATABASE \`$db\` CHARACTER SET utf8mb4"
  mysql "$db" < ShoppingCart.DataAccess/Database/ShoppingCart.sql
fi
for host in localhost 127.0.0.1; do
  mysql -e "CREATE USER IF NOT EXISTS 'shoppingcart'@'$host' IDENTIFIED BY 'shoppingcart'; GRANT ALL ON \`$db\`.* TO 'shoppingcart'@'$host'"
done
