#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1, points SERVER_BASE at it, plays a scene in the console
# player and stops the server when the player ends.
# Usage: bash play.sh [SCENE] [SCORES_FILE]    (PORT picks the server's port, 8080 by default)
set -euo pipefail
cd "$(dirname "$0")"
dotnet build VocabTest.slnx -v q -nologo >&2
port=${PORT:-8080}
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" ${2:+"$(realpath "$2")"} &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
SERVER_BASE="http://127.0.0.1:$port" dotnet stubs/Player/bin/Debug/net10.0/Player.dll "${1:-selecttestScene}"
