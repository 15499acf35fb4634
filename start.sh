#!/bin/sh
# Serves the site at http://127.0.0.1:$PORT/ (default 8080): nginx passes every request to
# fastcgi-mono-server4 on PORT+1. SITE is the application folder, src/ by default.
set -e
SITE=$(realpath "${SITE:-$(dirname "$0")/src}")
PORT=${PORT:-8080}
RUN=$(mktemp -d)
[ -f "$SITE/App_Data/Database1.sqlite" ] || sqlite3 "$SITE/App_Data/Database1.sqlite" < "$SITE/App_Data/Database1.sql"
mkdir -p "$SITE/Images"
cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$((PORT + 1));
    }
  }
}
EOF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$((PORT + 1)) &
exec nginx -p "$RUN" -c nginx.conf
