#!/usr/bin/env bash
# Builds, starts the database and the web host (the tests call the pages at http://127.0.0.1:8080),
# runs the xunit tests under Mono, and stops the host.
set -euo pipefail
cd "$(dirname "$0")/.."
export ZYAERS_URL=${ZYAERS_URL:-http://127.0.0.1:${ZYAERS_PORT:-8080}}
trap scripts/stop.sh EXIT
scripts/start.sh
log=run/test.log
rc=0
dotnet test tests/ZYBLL.Tests -c Release 2>&1 | tee "$log" || rc=$?
sed -n 's/.*Failed: *\([0-9]*\), *Passed: *\([0-9]*\), *Skipped: *\([0-9]*\).*/tests: \2 passed, \1 failed, \3 skipped/p' "$log"
exit $rc
