#!/usr/bin/env bash
# Starts the waiter web app on http://127.0.0.1:8080: builds it, starts the SQL Server stand-in (schema + sample data),
# serves the app with fastcgi-mono-server4 (127.0.0.1:9000) behind nginx. Stops earlier instances first.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
APP=$ROOT/002_GarsonWebYeni
DATA=$ROOT/.data/web
mkdir -p "$DATA/nginx/tmp"

dotnet build "$APP/GarsonWebYeni.csproj" --nologo -v q -clp:"ErrorsOnly;NoSummary"

# SQL stand-in with db/schema.sql and db/ornek-veri.sql in RESTORAN
bash "$ROOT/stubs/SqlServer/start.sh"

# stop old instances
if [ -f "$DATA/nginx/nginx.pid" ]; then kill "$(cat "$DATA/nginx/nginx.pid")" 2>/dev/null || true; fi
if [ -f "$DATA/mono.pid" ]; then kill "$(cat "$DATA/mono.pid")" 2>/dev/null || true; fi
for i in $(seq 1 20); do
  (exec 3<>/dev/tcp/127.0.0.1/9000) 2>/dev/null || (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null || break
  sleep 0.5
done

# Lib writes its logs to "C:\ELogs\..." relative paths: the server runs in .data/web
export MONO_IOMAP=all
cd "$DATA"
setsid nohup fastcgi-mono-server4 --applications=/:"$APP" --socket=tcp:127.0.0.1:9000 \
  --printlog --loglevels=Standard > "$DATA/mono.log" 2>&1 < /dev/null &
echo $! > "$DATA/mono.pid"
nginx -p "$DATA/nginx/" -c "$APP/nginx.conf"

for i in $(seq 1 120); do
  if curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/ | grep -q 200; then
    echo "Garson web: http://127.0.0.1:8080/"; exit 0
  fi
  sleep 1
done
echo "web app did not answer; see $DATA/mono.log" >&2
exit 1
