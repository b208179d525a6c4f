#!/usr/bin/env bash
# Starts the site (run as root, after scripts/setup.sh): MariaDB with its database (created and
# loaded when missing), then the web root under mono-fastcgi-server4 behind nginx on 127.0.0.1,
# the stand-in mail server stubs/smtp on 127.0.0.1:2525 (when not running yet),
# and prints the address. Usage: scripts/start.sh [port] [web root] [database]
set -euo pipefail
cd "$(dirname "$0")/.."
port=${1:-8080}
root=$(realpath "${2:-ShoppingCart.WebSite/src}")
db=${3:-ShoppingCart}
bash scripts/database.sh "$db"
if ! (echo > /dev/tcp/127.0.0.1/2525) 2>/dev/null; then
  setsid /usr/bin/python3 stubs/smtp/servidor.py > /tmp/shoppingcart-smtp.log 2>&1 < /dev/null &
fi
[ -f "$root/bin/ShoppingCart.WebSite.dll" ] || dotnet build ShoppingCart.WebSite
run=/tmp/shoppingcart-$port
fcgi=$((port + 1000))
mkdir -p "$run"
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null || true
pkill -f "socket=tcp:127.0.0.1:$fcgi" || true
setsid fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 < /dev/null &
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$port;
    root $root;
    location / {
      fastcgi_pass 127.0.0.1:$fcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
for _ in $(seq 120); do curl -sf -o /dev/null "http://127.0.0.1:$port/Login.aspx" && break; sleep 1; done
echo "Sitio: http://127.0.0.1:$port/Default.aspx"
