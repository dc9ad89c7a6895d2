#!/bin/sh
# Starts the game-server stand-in (port 29000, as in Resources/ServerList) and the player together;
# the stand-in stops when the player quits.
cd "$(dirname "$0")/../.." || exit 1
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q && dotnet build stubs/Player/Player.csproj -nologo -v q || exit 1
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "${1:-29000}" &
SERVER=$!
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
kill $SERVER
