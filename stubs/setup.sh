#!/bin/bash
# Sets up and starts the local stand-ins for PALIDIN's outside servers and Windows programs (idempotent; run as root):
# packages, /etc/hosts, a local CA and certificate trusted by the system and Mono, the API/update server stand-in
# (stubs/ApiServer) and Azurite blob storage over TLS, the Windows program stand-ins in stubs/bin.
# Afterwards: `source stubs/env.sh`.
set -euo pipefail
S="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
source "$S/env.sh"
RUN="$S/run"; CERTS=/var/lib/palidin-stubs   # machine-wide, like the trust store it joins
mkdir -p "$RUN" "$CERTS" "$PALIDIN_STUB_DATA" "$MONO_REGISTRY_PATH"
# What the installer leaves in the registry: the product key, with no unit key or tenant (not activated)
mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/solteto/palidin"

# Packages
need=()
for p in mono-complete xvfb xauth openssl ca-certificates ca-certificates-mono curl; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
command -v npm >/dev/null || need+=(nodejs npm)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
AZURITE="$RUN/node/node_modules/.bin/azurite-blob"
[ -x "$AZURITE" ] || npm install --prefix "$RUN/node" --no-audit --no-fund --silent azurite@3.33.0

# Host names on loopback: the API and update names on 127.0.0.1, blob storage on 127.0.0.2 (both on port 443)
API_NAMES="api.example api-uk.example api-test-us.example updates.example updates-api.example"
BLOB_NAMES="logs.example logstorage.example"
hosts="$(grep -v '# palidin-stubs$' /etc/hosts || true)
127.0.0.1 $API_NAMES # palidin-stubs
127.0.0.2 $BLOB_NAMES # palidin-stubs"
[ "$hosts" = "$(cat /etc/hosts)" ] || printf '%s\n' "$hosts" > /etc/hosts

# Local CA and one certificate for all names, trusted by the system; Debian's mono-keystore hook copies it to Mono
if [ ! -s "$CERTS/server.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=PALIDIN stand-in CA $(date +%s)" -keyout "$CERTS/ca.key" -out "$CERTS/ca.crt" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=api.example" -keyout "$CERTS/server.key" -out "$CERTS/server.csr" 2>/dev/null
  san="$(for n in $API_NAMES $BLOB_NAMES; do printf 'DNS:%s,' "$n"; done)"
  printf 'subjectAltName=%s\nbasicConstraints=CA:FALSE\nkeyUsage=digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\n' "${san%,}" > "$CERTS/ext.cnf"
  openssl x509 -req -in "$CERTS/server.csr" -CA "$CERTS/ca.crt" -CAkey "$CERTS/ca.key" -CAcreateserial -days 825 -extfile "$CERTS/ext.cnf" -out "$CERTS/server.crt" 2>/dev/null
fi
if ! cmp -s "$CERTS/ca.crt" /usr/local/share/ca-certificates/palidin-stubs.crt; then
  cp "$CERTS/ca.crt" /usr/local/share/ca-certificates/palidin-stubs.crt
  update-ca-certificates >/dev/null 2>&1
fi
openssl x509 -in "$CERTS/ca.crt" -outform der -out "$CERTS/ca.der"
for f in /usr/share/.mono/certs/Trust/* none; do cmp -s "$f" "$CERTS/ca.der" && break; done
[ "$f" != none ] || cert-sync --quiet /etc/ssl/certs/ca-certificates.crt

# Servers, started in the background (restarted when the API server or the certificate is new)
start() { # name, command...
  local name="$1" pidf="$RUN/$1.pid"; shift
  if [ -f "$pidf" ] && kill -0 "$(cat "$pidf")" 2>/dev/null; then
    [ "$DLL" -nt "$pidf" ] || [ "$CERTS/server.crt" -nt "$pidf" ] || return 0
    kill "$(cat "$pidf")"; sleep 1
  fi
  (cd "$RUN"; setsid nohup "$@" > "$RUN/$name.log" 2>&1 < /dev/null & echo $! > "$pidf")
}
dotnet build "$S/ApiServer" -c Release -nologo -v q >/dev/null
DLL="$S/ApiServer/bin/Release/net10.0/ApiServer.dll"
PALIDIN_STUB_CERT="$CERTS/server.crt" PALIDIN_STUB_KEY="$CERTS/server.key" PALIDIN_STUB_LISTEN=127.0.0.1:443 start apiserver dotnet "$DLL"
start azurite "$AZURITE" --blobHost 127.0.0.2 --blobPort 443 --cert "$CERTS/server.crt" --key "$CERTS/server.key" \
  --location "$RUN/azurite" --skipApiVersionCheck --silent
sleep 1
for name in apiserver azurite; do
  kill -0 "$(cat "$RUN/$name.pid")" 2>/dev/null || echo "warning: $name exited (port 443 taken by another copy?); see $RUN/$name.log" >&2
done
for url in https://api.example/ https://logs.example/; do
  for i in $(seq 60); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "$url" || true)" != 000 ] && break
    [ "$i" = 60 ] && { echo "stand-in at $url did not start; see $RUN/*.log" >&2; exit 1; }
    sleep 1
  done
done

# The log container in both storage accounts (Shared Key request; 201 created, 409 already there)
for acct in logs logstorage; do
  key="$( [ $acct = logs ] && echo "$PALIDIN_LOGS_KEY" || echo "$PALIDIN_LOGSTORAGE_KEY")"
  date="$(LC_ALL=C TZ=GMT date '+%a, %d %b %Y %H:%M:%S GMT')"
  sig="$(printf 'PUT\n\n\n\n\n\n\n\n\n\n\n\nx-ms-date:%s\nx-ms-version:2021-08-06\n/%s/desktoplogs\nrestype:container' "$date" "$acct" |
    openssl dgst -sha256 -mac HMAC -macopt "hexkey:$(printf '%s' "$key" | base64 -d | od -An -tx1 | tr -d ' \n')" -binary | base64)"
  code="$(curl -s -o /dev/null -w '%{http_code}' -X PUT -H "x-ms-date: $date" -H "x-ms-version: 2021-08-06" -H "Content-Length: 0" \
    -H "Authorization: SharedKey $acct:$sig" "https://$acct.example/desktoplogs?restype=container")"
  case "$code" in 201|409) ;; *) echo "could not create container desktoplogs in $acct ($code)" >&2; exit 1 ;; esac
done

chmod +x "$S"/bin/*
echo "stand-ins running: API/updates https://{api,api-uk,api-test-us,updates,updates-api}.example (data $PALIDIN_STUB_DATA), blob https://{logs,logstorage}.example"
echo "now: source $S/env.sh"
