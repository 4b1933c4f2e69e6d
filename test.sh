#!/usr/bin/env bash
# Builds and starts the site with start.sh, runs the tests against it, then stops it.
set -u
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
./start.sh &
site=$!
trap 'kill $site; wait $site' EXIT
for i in $(seq 120); do curl -sf -o /dev/null "http://127.0.0.1:$PORT/" && break; sleep 1; done
dotnet test tests/Mvc_Examples.Tests.csproj
