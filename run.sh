#!/usr/bin/env bash
# bash run.sh test  : installs what is missing, starts MariaDB (db/schema.sql loaded) and the SMTP stand-in,
#                     builds, and runs the tests.
# bash run.sh start : the same up to the build, then serves src/ on http://127.0.0.1:8080.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
WORK=/tmp/candidateapp
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all
mkdir -p "$WORK"

missing=""
for package in mono-complete mariadb-server mono-fastcgi-server4 nginx-light python3-aiosmtpd; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

# MariaDB, the stand-in for SQL Server
mysqladmin ping >/dev/null 2>&1 || service mariadb start >/dev/null
mysql -e "CREATE DATABASE IF NOT EXISTS candidateapp;
  CREATE USER IF NOT EXISTS candidateapp@'127.0.0.1' IDENTIFIED BY 'candidateapp';
  CREATE USER IF NOT EXISTS candidateapp@localhost IDENTIFIED BY 'candidateapp';
  GRANT ALL ON candidateapp.* TO candidateapp@'127.0.0.1';
  GRANT ALL ON candidateapp.* TO candidateapp@localhost;"
mysql candidateapp < db/schema.sql

# The SMTP stand-in: keeps each mail it gets as a file under $WORK/mail/new
if ! (echo > /dev/tcp/127.0.0.1/2525) 2>/dev/null; then
    setsid nohup aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$WORK/mail" > "$WORK/smtp.log" 2>&1 < /dev/null &
    for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/2525) 2>/dev/null && break; sleep 0.2; done
fi

dotnet build src/CandidateApp.csproj -nologo -v q

case "${1:-test}" in
test)
    dotnet test tests/CandidateApp.Tests -nologo
    ;;
start)
    pkill -f fastcgi-mono-server4 || true
    [ -f "$WORK/nginx.pid" ] && nginx -c "$WORK/nginx.conf" -s stop 2>/dev/null || true
    setsid nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$WORK/fastcgi.log" 2>&1 < /dev/null &
    cat > "$WORK/nginx.conf" <<CONF
pid $WORK/nginx.pid;
error_log $WORK/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_index index.aspx;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    nginx -c "$WORK/nginx.conf"
    echo "site:  http://127.0.0.1:8080/sessionend.aspx (served from $ROOT/src)"
    echo "mails: $WORK/mail/new"
    echo "log:   $ROOT/src/logs/error.log (fastcgi: $WORK/fastcgi.log)"
    ;;
esac
