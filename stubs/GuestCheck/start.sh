#!/usr/bin/env bash
# Builds and starts the guest-check integration SOAP stand-in (stubs/GuestCheck) in the background,
# then waits until it answers GetSystemDate on http://127.0.0.1:8091/GuestCheckIntegration.svc.
set -euo pipefail
cd "$(dirname "$0")"
URL="${GC_PREFIX:-http://127.0.0.1:8091/}GuestCheckIntegration.svc"
ZARF='<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body><GetSystemDate xmlns="http://tempuri.org/"/></s:Body></s:Envelope>'
cevap() { curl -s -m 2 -H 'Content-Type: text/xml; charset=utf-8' -H 'SOAPAction: "http://tempuri.org/ICustomerServiceBase/GetSystemDate"' -d "$ZARF" "$URL" 2>/dev/null | grep -q 'IsSucceded="true"'; }
if cevap; then echo "GuestCheck stand-in already answering at $URL"; exit 0; fi
OUT="${GC_OUT:-/tmp/guestcheck-standin}"
dotnet build GuestCheck.csproj -c Release -o "$OUT" --nologo -v q
nohup dotnet "$OUT/GuestCheckStandIn.dll" > "${GC_LOG:-/tmp/guestcheck-standin.log}" 2>&1 &
echo $! > "${GC_PIDFILE:-/tmp/guestcheck-standin.pid}"
for i in $(seq 1 60); do
  if cevap; then echo "GuestCheck stand-in answering at $URL (pid $(cat "${GC_PIDFILE:-/tmp/guestcheck-standin.pid}"))"; exit 0; fi
  sleep 0.5
done
echo "GuestCheck stand-in did not answer; log:" >&2; cat "${GC_LOG:-/tmp/guestcheck-standin.log}" >&2; exit 1
