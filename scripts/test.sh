#!/usr/bin/env bash
# Builds everything and runs all tests (run as root, after scripts/setup.sh): starts MariaDB and
# loads a fresh test database, ShoppingCartTest; the Windows Forms tests run on an Xvfb display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/database.sh ShoppingCartTest --nuevo
dotnet build EnterpriseApplications.slnx
xvfb-run -a dotnet test EnterpriseApplications.slnx --no-build
