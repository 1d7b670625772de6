#!/usr/bin/env bash
# Starts the stand-in scores server and the game, which reaches the server as its HTTP proxy.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${PORT:-8765}
dotnet build example -v quiet -nologo >&2
python3 stubs/gameserver.py "$port" stubs/data 2>/dev/null &
trap 'kill $!' EXIT
sleep 1
http_proxy=http://127.0.0.1:$port mono example/bin/Debug/net48/Example.exe
