#!/usr/bin/env bash
# Starts the SQL Server stand-in (stubs/SqlServer stands in for Microsoft SQL Server, which cannot
# run on these machines): builds it if needed, (re)loads db/schema.sql into every database whose
# schema is not loaded yet (db/ornek-veri.sql too, into RESTORAN), then serves TDS on
# 127.0.0.1:${SQLSTUB_PORT:-1433} in the background (log .data/sqlserver.log, pid .data/sqlserver.pid).
# Usage: stubs/SqlServer/start.sh [--reset]   (--reset: fresh database files)
#        stubs/SqlServer/start.sh --stop
set -euo pipefail
cd "$(dirname "$0")/../.."
ROOT=$PWD
PORT=${SQLSTUB_PORT:-1433}
DATA=${SQLSTUB_DATA:-$ROOT/.data/sql}
BIN=$ROOT/.data/sqlserver-bin
PID=$ROOT/.data/sqlserver.pid
LOG=$ROOT/.data/sqlserver.log
DBS=RESTORAN,DALVOLIN,EPRAPOR,AZPOSRAPOR,ROCMOBIL,ROCMOBILEKSTRE,ROLMOBIL,QRMENU,QRMENUAZPOS,EPLOG,YKSLOG
mkdir -p "$ROOT/.data"

stop() {
  if [ -f "$PID" ] && kill -0 "$(cat "$PID")" 2>/dev/null; then
    kill "$(cat "$PID")"
    for _ in $(seq 50); do kill -0 "$(cat "$PID")" 2>/dev/null || break; sleep 0.1; done
  fi
  rm -f "$PID"
}

RESET=()
for a in "$@"; do
  case $a in
    --reset) RESET=(--reset) ;;
    --stop) stop; exit 0 ;;
  esac
done

if [ ! -f "$BIN/SqlServer.dll" ] || [ -n "$(find stubs/SqlServer \( -name '*.cs' -o -name '*.csproj' \) -newer "$BIN/SqlServer.dll" | head -1)" ]; then
  echo "building the SQL Server stand-in..."
  dotnet build stubs/SqlServer/SqlServer.csproj -c Release -o "$BIN" --nologo -v q -clp:ErrorsOnly
fi

stop
if (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
  echo "port $PORT is already in use by another process" >&2; exit 1
fi

SEED=()
[ -f db/ornek-veri.sql ] && SEED=(--seed db/ornek-veri.sql:RESTORAN)
dotnet "$BIN/SqlServer.dll" --data "$DATA" --init db/schema.sql --dbs "$DBS" "${SEED[@]}" "${RESET[@]}" >>"$LOG" 2>&1 \
  || echo "warning: loading db/schema.sql reported errors, see $LOG" >&2

nohup dotnet "$BIN/SqlServer.dll" --port "$PORT" --data "$DATA" --user "${SQLSTUB_USER:-sa}" \
  --password "${SQLSTUB_PASSWORD:-<SQL_PASSWORD>}" --schema db/schema.sql >>"$LOG" 2>&1 &
echo $! >"$PID"

for _ in $(seq 120); do
  if (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then echo "SQL Server stand-in listening on 127.0.0.1:$PORT (pid $(cat "$PID"))"; exit 0; fi
  kill -0 "$(cat "$PID")" 2>/dev/null || break
  sleep 0.5
done
echo "SQL Server stand-in did not start; last log lines:" >&2
tail -20 "$LOG" >&2
exit 1
