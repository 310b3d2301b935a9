#!/usr/bin/env bash
# Stand-in for the sign-in service / REST API: makes the self-signed certificate that the server
# serves https with (127.0.0.1 and localhost). Usage: make-cert.sh [out dir] [pfx password]
# Writes <dir>/backend.pfx (for --cert) and <dir>/backend.pem (the certificate), and
# <dir>/trust.pem = the system CA bundle + backend.pem: point SSL_CERT_FILE at trust.pem so .NET
# (which then reads only that file) trusts the server and still the usual CAs.
set -euo pipefail
dir="${1:-${TMPDIR:-/tmp}/dorffunk-cert}"
pass="${2:-}"
mkdir -p "$dir"
openssl req -x509 -newkey rsa:2048 -sha256 -days 30 -nodes -subj "/CN=127.0.0.1" \
  -addext "subjectAltName=IP:127.0.0.1,DNS:localhost" -addext "basicConstraints=critical,CA:TRUE" \
  -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" -addext "extendedKeyUsage=serverAuth" \
  -keyout "$dir/backend.key" -out "$dir/backend.pem" 2>/dev/null
openssl pkcs12 -export -inkey "$dir/backend.key" -in "$dir/backend.pem" -out "$dir/backend.pfx" -passout "pass:$pass"
bundle=""
for f in /etc/ssl/certs/ca-certificates.crt /etc/pki/tls/certs/ca-bundle.crt /etc/ssl/cert.pem; do
  [ -f "$f" ] && { bundle="$f"; break; }
done
{ [ -n "$bundle" ] && cat "$bundle"; cat "$dir/backend.pem"; } > "$dir/trust.pem"
echo "$dir"
