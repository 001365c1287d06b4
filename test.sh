#!/usr/bin/env bash
# Builds the library and runs every test on a clean checkout: sets up MariaDB with db/, then dotnet test.
set -euo pipefail
cd "$(dirname "$0")"
bash db/setup.sh
dotnet test tests/IXTEREN.Consig.Tests --nologo
