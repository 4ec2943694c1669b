#!/usr/bin/env bash
# The start: builds the game, starts the game server stand-in, runs the player on standard input.
# Settings: GAME_DATA_DIR (saves, default ./.gamedata), GAME_SERVER_PORT (default 8088),
# GAME_LANGUAGE (the device language, default English), GAME_SEED (fixes the random draws).
set -e
cd "$(dirname "$0")"
export GAME_SERVER_PORT="${GAME_SERVER_PORT:-8088}"
export GAME_DATA_DIR="${GAME_DATA_DIR:-$PWD/.gamedata}"
dotnet build player/Player.csproj -v q -nologo >/dev/null
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
log="$(mktemp)"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q listening "$log" && break; sleep 0.1; done
export http_proxy="http://127.0.0.1:$GAME_SERVER_PORT" no_proxy=""
dotnet player/bin/Debug/net10.0/Player.dll
