#!/usr/bin/env bash
# Starts the web-service stand-ins (stubs/WebServices, see Program.cs) on https://127.0.0.1:443 and
# http://127.0.0.1:80:
#  1. a local CA and a server certificate for every host name below (openssl; kept in .data/websvc),
#  2. the CA trusted system-wide (update-ca-certificates, whose ca-certificates-mono hook fills Mono's
#     store too; cert-sync if Mono still lacks it),
#  3. the host names mapped to 127.0.0.1 in /etc/hosts (idempotent),
#  4. build, start in the background (pid and log in .data/websvc), wait until it answers.
# Needs root, openssl, ca-certificates, ca-certificates-mono. Safe to run again (restarts the service).
set -euo pipefail
cd "$(dirname "$0")"
KOK="$(cd ../.. && pwd)"
VERI="$KOK/.data/websvc"
mkdir -p "$VERI/data"

HOSTLAR="api.vendor.example api.posvendor.example api.orders-hub.example beko-x30tr.example
api.ticari1.com apitest.ticari1.com api.openai.com translate.googleapis.com icanhazip.com"
HOSTLAR="$(echo $HOSTLAR)"
SAN="$(for h in $HOSTLAR; do printf 'DNS:%s,' "$h"; done)IP:127.0.0.1"

# 1. certificates (the server one again whenever the host list changed)
if [ ! -s "$VERI/ca.crt" ] || [ ! -s "$VERI/ca.key" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -subj "/CN=Restoran yerel test CA $(date +%s%N)" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout "$VERI/ca.key" -out "$VERI/ca.crt" 2>/dev/null
  rm -f "$VERI/data/server.crt"
fi
if [ ! -s "$VERI/data/server.crt" ] || [ "$(cat "$VERI/san.txt" 2>/dev/null)" != "$SAN" ]; then
  openssl req -newkey rsa:2048 -nodes -sha256 -subj "/CN=api.vendor.example" \
    -keyout "$VERI/data/server.key" -out "$VERI/server.csr" 2>/dev/null
  printf 'subjectAltName=%s\nbasicConstraints=CA:FALSE\nkeyUsage=critical,digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\n' "$SAN" > "$VERI/server.ext"
  openssl x509 -req -sha256 -days 825 -in "$VERI/server.csr" -CA "$VERI/ca.crt" -CAkey "$VERI/ca.key" \
    -CAcreateserial -extfile "$VERI/server.ext" -out "$VERI/data/server.crt" 2>/dev/null
  echo "$SAN" > "$VERI/san.txt"
fi

# 2. trust the CA (system store for curl/.NET; the mono-keystore hook runs cert-sync)
GUVEN=/usr/local/share/ca-certificates/restoran-websvc-ca.crt
if ! cmp -s "$VERI/ca.crt" "$GUVEN"; then
  # a CA left by an earlier checkout is dropped, so Mono meets only this one
  for f in /usr/share/.mono/certs/Trust/ski-*.cer; do
    if openssl x509 -inform DER -in "$f" -noout -subject 2>/dev/null | grep -q "Restoran yerel test CA"; then rm -f "$f"; fi
  done
  cp "$VERI/ca.crt" "$GUVEN"
  update-ca-certificates >/dev/null 2>&1
fi
# Mono keeps the trusted CAs as /usr/share/.mono/certs/Trust/ski-<SubjectKeyIdentifier>*.cer
SKI="$(openssl x509 -in "$VERI/ca.crt" -noout -ext subjectKeyIdentifier | tail -1 | tr -d ' :')"
if ! ls /usr/share/.mono/certs/Trust 2>/dev/null | grep -qi "^ski-$SKI"; then
  cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null
fi

# 3. host names -> 127.0.0.1
for h in $HOSTLAR; do
  grep -qE "^127\.0\.0\.1[[:space:]]+([^#]*[[:space:]])?${h//./\\.}([[:space:]]|$)" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done

# 4. build, (re)start, wait
dotnet build WebServices.csproj -c Release --artifacts-path "$VERI/art" -nologo -v q 2>&1 | grep -E ' error |rror\(s\)' | grep -v ' 0 Error' || true
DLL="$VERI/art/bin/WebServices/release/WebServices.dll"
[ -f "$DLL" ] || { echo "WebServices build failed" >&2; exit 1; }
if [ -f "$VERI/pid" ] && kill -0 "$(cat "$VERI/pid")" 2>/dev/null; then
  kill "$(cat "$VERI/pid")"
  for _ in $(seq 50); do kill -0 "$(cat "$VERI/pid")" 2>/dev/null || break; sleep 0.1; done
fi
HTTP=1
if (exec 3<>/dev/tcp/127.0.0.1/80) 2>/dev/null; then
  echo "warning: port 80 is held by another program; the http://icanhazip.com stand-in stays off" >&2
  HTTP=0
fi
WEBSVC_DATA="$VERI/data" WEBSVC_HTTP=$HTTP nohup dotnet "$DLL" >"$VERI/log" 2>&1 </dev/null &
echo $! > "$VERI/pid"
for i in $(seq 1 60); do
  if curl -sf -o /dev/null https://api.vendor.example/api/TarihOnlineCek; then
    echo "WebServices stand-in up (pid $(cat "$VERI/pid"), log $VERI/log)"
    exit 0
  fi
  kill -0 "$(cat "$VERI/pid")" 2>/dev/null || break
  sleep 1
done
echo "WebServices stand-in did not answer; log:" >&2
tail -20 "$VERI/log" >&2
exit 1
