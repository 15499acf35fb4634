#!/bin/bash
# Builds the site, starts it on a free local port with a fresh database, runs the tests and
# stops the site again.
set -e
cd "$(dirname "$0")"
dotnet build src
export SITE=$(mktemp -d)/src
cp -r src "$SITE"
rm -rf "$SITE/App_Data/Database1.sqlite" "$SITE/Images"
export PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
setsid ./start.sh > "$SITE.log" 2>&1 &
site=$!
trap 'kill -- -$site' EXIT
curl -sf -m 300 --retry 60 --retry-connrefused --retry-delay 1 -o /dev/null "http://127.0.0.1:$PORT/"
SITE_URL=http://127.0.0.1:$PORT dotnet test tests
