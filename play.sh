#!/usr/bin/env bash
# The start: builds the game, starts the game server stand-in, runs the player on standard input.
# Settings: GAME_DATA_DIR (saves, default ./.gamedata), GAME_SERVER_PORT (default 8088),
# GAME_SERVER_STATE (the server's players, default beside the data folder),
# GAME_LANGUAGE (the device language, default English), GAME_SEED (fixes the random draws),
# GAME_PROMO_PROJECTS (the promoted projects, comma-separated; default from src/SolvinixSDK.cs).
set -e
cd "$(dirname "$0")"
export GAME_SERVER_PORT="${GAME_SERVER_PORT:-8088}"
export GAME_DATA_DIR="${GAME_DATA_DIR:-$PWD/.gamedata}"
# The server stand-in keeps its players beside the data folder, so a later start finds them.
export GAME_SERVER_STATE="${GAME_SERVER_STATE:-$GAME_DATA_DIR.server.json}"
# The promotion server's projects: the members of SolvinixSDK.CurrentProjectName after the first,
# the game's own (the scene leaves _currentProjectName at it), read from the source.
export GAME_PROMO_PROJECTS="${GAME_PROMO_PROJECTS-$(sed -n '/enum CurrentProjectName/,/}/s/^[[:space:]]*\([A-Za-z0-9_]*\),\?[[:space:]]*$/\1/p' src/SolvinixSDK.cs | tail -n +2 | paste -sd, -)}"
dotnet build player/Player.csproj -v q -nologo >/dev/null
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
log="$(mktemp)"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q listening "$log" && break; sleep 0.1; done
export http_proxy="http://127.0.0.1:$GAME_SERVER_PORT" no_proxy=""
dotnet player/bin/Debug/net10.0/Player.dll
