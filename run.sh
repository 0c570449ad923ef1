#!/usr/bin/env bash
# Builds the site and runs it on this machine (Debian, as root).
#   ./run.sh start   installs what is missing, builds, loads the stand-in databases and serves the site until stopped
#   ./run.sh test    the same, then runs the xunit tests against the running site and stops what it started
# Settings (environment): PORT (nginx, default 8080), FCGI_PORT (fastcgi-mono-server4, default 9000).
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=$ROOT/run
SITE=$ROOT/src
STARTED=()

install_packages() {
    local missing=()
    command -v mono >/dev/null || missing+=(mono-runtime)
    command -v mcs >/dev/null || missing+=(mono-devel)
    command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
    command -v nginx >/dev/null || missing+=(nginx-light)
    command -v mysqld_safe >/dev/null || missing+=(mariadb-server)
    command -v openssl >/dev/null || missing+=(openssl)
    command -v npm >/dev/null || missing+=(nodejs npm)
    command -v curl >/dev/null || missing+=(curl)
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
    fi
}

build() {
    (cd "$ROOT" && npm install --no-audit --no-fund --silent)
    cp "$ROOT/node_modules/jquery/dist/jquery.min.js" "$SITE/JS/jquery.js"
    cp "$ROOT"/stubs/web/*.aspx "$SITE/"
    mkdir -p "$SITE/App_Data"
    if [ ! -f "$SITE/App_Data/pledge-sign.pfx" ]; then
        # Self-signed certificate for the NSDL request's digital signature (SSL_CERT_NAME / SSL_CERT_PWD in web.config).
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=pledge-sign" \
            -keyout "$SITE/App_Data/pledge-sign.key" -out "$SITE/App_Data/pledge-sign.crt" 2>/dev/null
        openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:pledge \
            -inkey "$SITE/App_Data/pledge-sign.key" -in "$SITE/App_Data/pledge-sign.crt" -out "$SITE/App_Data/pledge-sign.pfx"
    fi
    dotnet build "$SITE/PledgeSite.csproj" -nologo -v q
}

start_database() {
    if ! mysqladmin ping >/dev/null 2>&1; then
        mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
        (mysqld_safe >/dev/null 2>&1 &)
        STARTED+=(database)
        for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
    fi
    mysql < "$ROOT/stubs/db/setup.sql"
    for f in schema procedures seed; do mysql pledge < "$ROOT/stubs/db/$f.sql"; done
}

start_site() {
    mkdir -p "$RUN/logs" "$RUN/tmp"
    cat > "$RUN/nginx.conf" <<EOF
daemon off;
user root;
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log $RUN/logs/nginx-access.log;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index PledgeRequest.aspx;
        location ~ \.(js|css|png|gif|html)$ { try_files \$uri =404; }
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
EOF
    fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/logs/fastcgi.log" 2>&1 &
    STARTED+=($!)
    nginx -c "$RUN/nginx.conf" -p "$RUN" &
    STARTED+=($!)
    for _ in $(seq 60); do
        curl -s -o /dev/null "http://127.0.0.1:$PORT/PledgeRequestReport.aspx" && break
        sleep 1
    done
}

stop_started() {
    for p in "${STARTED[@]}"; do
        if [ "$p" = database ]; then mysqladmin shutdown >/dev/null 2>&1 || true; else kill "$p" 2>/dev/null || true; fi
    done
}

run_tests() {
    dotnet build "$ROOT/tests/PledgeSite.Tests.csproj" -nologo -v q
    local out rc=0
    out=$(SITE_URL="http://127.0.0.1:$PORT/" mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
        "$ROOT/tests/bin/PledgeSite.Tests.dll" -parallel none 2>&1) || rc=$?
    echo "$out"
    local line total errors failed skipped
    line=$(echo "$out" | grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' | tail -1)
    total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
    errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
    skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
    if [ -z "$line" ]; then echo "0 passed, 1 failed"; return 1; fi
    echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
    return $rc
}

case "${1:-}" in
    start)
        install_packages; build; start_database; start_site
        trap stop_started EXIT
        trap 'exit 130' INT TERM
        echo "Pledge page:  http://127.0.0.1:$PORT/PledgeRequest.aspx?type=1&Product=AERO&UserId=U1001&GroupId=G1&ManagerIP=127.0.0.1&DealerCode=C1001&GroupCode=G1&SessionId=S1&theme=L"
        echo "Report page:  http://127.0.0.1:$PORT/PledgeRequestReport.aspx"
        echo "Serving until stopped (Ctrl+C)."
        wait
        ;;
    test)
        install_packages; build; start_database; start_site
        trap stop_started EXIT
        run_tests
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
