#!/usr/bin/env bash
# Starts the site with its database: MariaDB on 127.0.0.1:3307 (data under .run/, created from
# db/*.sql when new), fastcgi-mono-server4 and nginx on http://127.0.0.1:8080/.
# Its string literals follow SQL Server's rule: a quote is escaped by doubling it, a backslash is plain.
#   bash run.sh            builds, starts, and serves until stopped (Ctrl-C)
#   bash run.sh CMD ...    builds, starts, runs CMD, then stops; exits with CMD's status
set -u
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/.run
mkdir -p "$RUN/log" "$RUN/nginx"
export MONO_IOMAP=all

dotnet build LANREZO.slnx -nologo -v q || exit 1

PIDS=()
stop() {
  for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null; done
  wait 2>/dev/null
}
trap stop EXIT
trap 'exit 130' INT TERM

wait_port() { # port
  for _ in $(seq 1 120); do
    (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    sleep 0.5
  done
  echo "nothing listens on port $1" >&2; return 1
}

NEWDB=0
if [ ! -d "$RUN/mysql/mysql" ]; then
  mariadb-install-db --datadir="$RUN/mysql" --user="$(whoami)" --auth-root-authentication-method=normal > "$RUN/log/install-db.log" 2>&1 || { cat "$RUN/log/install-db.log"; exit 1; }
  NEWDB=1
fi
mariadbd --no-defaults --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --port=3307 \
  --bind-address=127.0.0.1 --user="$(whoami)" --pid-file="$RUN/mysql.pid" \
  --sql-mode=STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_ENGINE_SUBSTITUTION,NO_BACKSLASH_ESCAPES \
  > "$RUN/log/mariadb.log" 2>&1 &
PIDS+=($!)
wait_port 3307 || exit 1
if [ $NEWDB = 1 ]; then
  { echo "CREATE DATABASE lanrezo; CREATE USER 'lanrezo'@'127.0.0.1' IDENTIFIED BY 'lanrezo';"
    echo "GRANT ALL ON lanrezo.* TO 'lanrezo'@'127.0.0.1';"; } | mariadb --socket="$RUN/mysql.sock" -uroot || exit 1
  for f in db/*.sql; do
    mariadb --socket="$RUN/mysql.sock" -uroot lanrezo < "$f" || { echo "loading $f failed" >&2; exit 1; }
  done
fi

fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:9000 /printlog=True > "$RUN/log/fastcgi.log" 2>&1 &
PIDS+=($!)
cat > "$RUN/nginx/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/log/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/log/nginx-access.log;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
  include /etc/nginx/mime.types;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/web;
    index Default.aspx;
    location ~ /(bin|obj)/ { deny all; }
    location ~ \.(config|cs|csproj)\$ { deny all; }
    location ~ (\.aspx|/)\$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_index Default.aspx;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx" &
PIDS+=($!)
wait_port 9000 && wait_port 8080 || exit 1

if [ $# -gt 0 ]; then
  "$@"
  exit $?
fi
echo "Serving http://127.0.0.1:8080/ (Ctrl-C stops)"
wait
