#!/usr/bin/env bash
# The start command: builds, starts the game-server stand-in on loopback, then play pointed at it.
# Commands come from standard input. Usage: bash play/start.sh [save folder] [port]
set -e
cd "$(dirname "$0")/.."
dotnet build Game.sln -v q -nologo >/dev/null
dotnet stubs/ConfigServer/bin/Debug/net10.0/ConfigServer.dll --port "${2:-8080}" --state "${1:-save}" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/${2:-8080}") 2>/dev/null; do sleep 0.2; done
dotnet play/bin/Debug/net10.0/Play.dll --data "${1:-save}" --server "http://127.0.0.1:${2:-8080}"
