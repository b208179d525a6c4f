#!/usr/bin/env bash
# Builds everything and runs all tests (run as root, after scripts/setup.sh): starts MariaDB and
# loads a fresh test database, ShoppingCartTest; starts a copy of the site on that database at
# http://127.0.0.1:8081/ for the HTTP tests; the Windows Forms tests run on an Xvfb display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/database.sh ShoppingCartTest --nuevo
dotnet build EnterpriseApplications.slnx
sitio=/tmp/shoppingcart-test-site
rm -rf "$sitio" && cp -r ShoppingCart.WebSite/src "$sitio"
sed -i 's/Database=ShoppingCart;/Database=ShoppingCartTest;/' "$sitio/Web.config"
bash scripts/start.sh 8081 "$sitio" ShoppingCartTest
xvfb-run -a dotnet test EnterpriseApplications.slnx --no-build
