#!/usr/bin/env bash
# Builds the library and runs every test on a clean checkout: sets up MariaDB with db/, starts the partner stub
# (stubs/PartnerApis) on 127.0.0.1:5080, runs dotnet test, and stops the stub on exit (keeping dotnet test's status).
# The stub posts its webhooks / callbacks to IXTEREN_WEBHOOK_URL, where the tests' fixture stores them as IXTEREN's
# API would.
set -euo pipefail
cd "$(dirname "$0")"
bash db/setup.sh

export IXTEREN_STUB_URL=http://127.0.0.1:5080
export IXTEREN_WEBHOOK_URL=http://127.0.0.1:5081/

dotnet build stubs/PartnerApis -v q --nologo
if curl -s -o /dev/null "$IXTEREN_STUB_URL/"; then
    echo "Something already answers on $IXTEREN_STUB_URL: stop it first." >&2
    exit 1
fi
dotnet stubs/PartnerApis/bin/Debug/net10.0/PartnerApis.dll --urls "$IXTEREN_STUB_URL" \
    "--Parceiros:QiTech:WebhookUrl=${IXTEREN_WEBHOOK_URL}webhooks/qitech" > stubs/PartnerApis/bin/stub.log 2>&1 &
STUB_PID=$!
trap 'kill "$STUB_PID" 2>/dev/null || true; wait "$STUB_PID" 2>/dev/null || true' EXIT

for _ in $(seq 1 60); do
    if ! kill -0 "$STUB_PID" 2>/dev/null; then
        echo "stubs/PartnerApis exited; see stubs/PartnerApis/bin/stub.log" >&2
        exit 1
    fi
    if curl -sf "$IXTEREN_STUB_URL/" > /dev/null; then
        break
    fi
    sleep 0.5
done
curl -sf "$IXTEREN_STUB_URL/" > /dev/null || { echo "stubs/PartnerApis does not answer on $IXTEREN_STUB_URL" >&2; exit 1; }

set +e
dotnet test tests/IXTEREN.Consig.Tests --nologo
status=$?
exit $status
