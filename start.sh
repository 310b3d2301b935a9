#!/usr/bin/env bash
# Starts stubs/Backend on 127.0.0.1 (with its certificate) and the app in this terminal.
set -euo pipefail
cd "$(dirname "$0")"

[ -f .cert/backend.pfx ] || bash stubs/Backend/make-cert.sh .cert
dotnet build host/host.csproj -v q -nologo >/dev/null
dotnet build stubs/Backend/Backend.csproj -v q -nologo >/dev/null

dotnet run --no-build --project stubs/Backend -- --port 5080 --https-port 5443 --cert "$PWD/.cert/backend.pfx" >.backend.log 2>&1 &
backend=$!
trap 'kill $backend 2>/dev/null' EXIT
until curl -s -o /dev/null http://127.0.0.1:5080/legal; do
    kill -0 $backend 2>/dev/null || { cat .backend.log; exit 1; }
    sleep 0.2
done

export SSL_CERT_FILE="$PWD/.cert/trust.pem"
export DORFFUNK_BASE_URL=${DORFFUNK_BASE_URL:-http://127.0.0.1:5080/}
export DORFFUNK_AUTH0_BASE_URL=127.0.0.1:5443
export DORFFUNK_AUTH0_AUDIENCE=http://127.0.0.1:5080/
dotnet host/bin/Debug/net10.0/host.dll
