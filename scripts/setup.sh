#!/usr/bin/env bash
# Installs, from Debian's packages, what the build, the tests and the site need (run as root).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y mono-complete mariadb-server xvfb xauth nginx-light mono-fastcgi-server4 curl
