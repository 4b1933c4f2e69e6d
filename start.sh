#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:$PORT/ (default 8080) with
# fastcgi-mono-server4 behind nginx, until stopped.
set -eu
site=$(cd "$(dirname "$0")/src" && pwd)
port=${PORT:-8080}
run=$(mktemp -d)
dotnet build "$site/Mvc_Examples.csproj" -nologo -v q
cat > "$run/nginx.conf" <<CONF
user root;
daemon off;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$run/fcgi.sock;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=unix /filename="$run/fcgi.sock" &
mono_pid=$!
nginx -c "$run/nginx.conf" &
nginx_pid=$!
trap 'exit' INT TERM
trap 'kill $mono_pid $nginx_pid; wait; rm -rf "$run"' EXIT
wait -n
