#!/usr/bin/env bash
# Installs, from Debian's packages, what the build, the tests and the site need (run as root).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y mono-complete mariadb-server xvfb xauth nginx-light mono-fastcgi-server4 curl python3-aiosmtpd openssl ca-certificates-mono
# Certificate for localhost (stubs/smtp), signed by a local CA that the system and Mono trust.
c=/etc/shoppingcart-mail
if [ ! -f $c/localhost.crt ]; then
  mkdir -p $c
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=ShoppingCart local CA" -keyout $c/ca.key -out $c/ca.crt
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout $c/localhost.key -out $c/localhost.csr
  printf 'subjectAltName=DNS:localhost,IP:127.0.0.1\n' > $c/san.ext
  openssl x509 -req -in $c/localhost.csr -CA $c/ca.crt -CAkey $c/ca.key -CAcreateserial -days 3650 -extfile $c/san.ext -out $c/localhost.crt
fi
cp $c/ca.crt /usr/local/share/ca-certificates/shoppingcart-ca.crt
update-ca-certificates
