#!/usr/bin/env bash
# Starts the example on a clean checkout: sets up MariaDB with db/ (the example rows are db/procedures/zz_seed.sql),
# starts the partner stub (stubs/PartnerApis) on 127.0.0.1:5080 as test.sh does, runs the example
# (dotnet run --project example) and stops the stub on exit (keeping the example's status).
set -euo pipefail
cd "$(dirname "$0")"
bash db/setup.sh

export IXTEREN_STUB_URL=http://127.0.0.1:5080

if [ -d stubs/PartnerApis ]; then
    dotnet build stubs/PartnerApis -v q --nologo
    dotnet stubs/PartnerApis/bin/Debug/net10.0/PartnerApis.dll --urls "$IXTEREN_STUB_URL" > stubs/PartnerApis/bin/stub.log 2>&1 &
    STUB_PID=$!
    trap 'kill "$STUB_PID" 2>/dev/null || true; wait "$STUB_PID" 2>/dev/null || true' EXIT

    for _ in $(seq 1 60); do
        if curl -sf "$IXTEREN_STUB_URL/" > /dev/null; then
            break
        fi
        if ! kill -0 "$STUB_PID" 2>/dev/null; then
            echo "stubs/PartnerApis exited; see stubs/PartnerApis/bin/stub.log" >&2
            exit 1
        fi
        sleep 0.5
    done
    curl -sf "$IXTEREN_STUB_URL/" > /dev/null || { echo "stubs/PartnerApis does not answer on $IXTEREN_STUB_URL" >&2; exit 1; }
fi

set +e
dotnet run --project example
status=$?
exit $status
