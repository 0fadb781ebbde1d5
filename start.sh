#!/bin/bash
# Starts the site: fastcgi-mono-server4 behind nginx on 127.0.0.1:${PORT:-8080}, until stopped.
# Usage: ./start.sh [site-root]   (the site root defaults to web/ beside this script; build it first)
# The database App_Data/lottery.db is made from App_Data/schema.sql when it is missing.
set -e
ROOT=$(cd "${1:-$(dirname "$0")/web}" && pwd)
PORT=${PORT:-8080}
FCGIPORT=${FCGIPORT:-$((PORT + 1))}
[ -f "$ROOT/App_Data/lottery.db" ] || sqlite3 "$ROOT/App_Data/lottery.db" < "$ROOT/App_Data/schema.sql"
CONF=$(mktemp -d)
cat > "$CONF/nginx.conf" <<NGINX
daemon off;
user root;
pid $CONF/nginx.pid;
error_log $CONF/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $CONF/body;
    fastcgi_temp_path $CONF/fastcgi;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGIPORT;
        }
    }
}
NGINX
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$FCGIPORT &
MONO=$!
nginx -c "$CONF/nginx.conf" 2>/dev/null &
NGINX=$!
trap 'kill $MONO $NGINX 2>/dev/null; rm -rf "$CONF"' EXIT
trap 'exit 0' INT TERM
echo "Serving $ROOT on http://127.0.0.1:$PORT/"
wait -n
