#!/usr/bin/env bash
# ./run.sh start : install what is missing, start MariaDB with the schema, build, serve http://127.0.0.1:8080/
# ./run.sh test  : the same, then run the tests against the running site
set -e
cd "$(dirname "$0")"
root=$PWD/src

need=""
for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server curl; do
    dpkg -s $p >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $need
fi

if ! mariadb-admin -uroot ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql --auth-root-authentication-method=socket >/dev/null
    nohup mariadbd --user=mysql --datadir=/var/lib/mysql --socket=/run/mysqld/mysqld.sock --bind-address=127.0.0.1 --port=3306 >/tmp/mariadb.log 2>&1 &
    for i in $(seq 60); do mariadb-admin -uroot ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -uroot -e "CREATE DATABASE IF NOT EXISTS payroll;
    CREATE USER IF NOT EXISTS 'payroll'@'localhost' IDENTIFIED BY 'payroll';
    CREATE USER IF NOT EXISTS 'payroll'@'127.0.0.1' IDENTIFIED BY 'payroll';
    GRANT ALL ON payroll.* TO 'payroll'@'localhost';
    GRANT ALL ON payroll.* TO 'payroll'@'127.0.0.1';"
mariadb -uroot payroll < src/App_Data/schema.sql

dotnet build src/Payroll.csproj

# The site's own processes only, by the pids their starts recorded.
for f in /tmp/payroll-mono.pid /tmp/payroll-nginx.pid; do
    pid=$(cat $f 2>/dev/null) || continue
    kill $pid 2>/dev/null || true
    while kill -0 $pid 2>/dev/null; do sleep 0.5; done
    rm -f $f
done
mkdir -p /tmp/payroll-nginx src/TempPhotos src/EmployeePhotos
cat > /tmp/payroll-nginx/nginx.conf <<CONF
daemon off;
pid /tmp/payroll-nginx.pid;
error_log /tmp/payroll-nginx/error.log;
events {}
http {
    access_log off;
    client_body_temp_path /tmp/payroll-nginx;
    fastcgi_temp_path /tmp/payroll-nginx;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:8080;
        root $root;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
nohup nginx -c /tmp/payroll-nginx/nginx.conf >/tmp/payroll-nginx/out.log 2>&1 &
# Mono can't bind port 9000 again while the old server's connections linger: it is started until it stays.
for i in $(seq 120); do
    if ! kill -0 "$(cat /tmp/payroll-mono.pid 2>/dev/null)" 2>/dev/null; then
        MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:$root --socket=tcp:127.0.0.1:9000 >/tmp/payroll-mono.log 2>&1 &
        echo $! >/tmp/payroll-mono.pid
    fi
    sleep 1
    curl -sf -o /dev/null http://127.0.0.1:8080/Employee/AllowanceHeads.aspx && break
done
echo "site: http://127.0.0.1:8080/Employee/AllowanceHeads.aspx"

if [ "$1" = test ]; then
    dotnet test tests/Payroll.Tests
fi
