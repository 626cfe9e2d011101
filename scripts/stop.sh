#!/usr/bin/env bash
# Stops what scripts/start.sh started for ZYAERS_PORT (nginx, the Mono host, the stubs); PostgreSQL stays up.
set -uo pipefail
RUN=$(cd "$(dirname "$0")/.." && pwd)/run/${ZYAERS_PORT:-8080}
for f in "$RUN"/*.pid; do
    [ -f "$f" ] || continue
    pid=$(cat "$f")
    kill "$pid" 2>/dev/null && for i in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    kill -9 "$pid" 2>/dev/null
    rm -f "$f"
done
exit 0
