#!/usr/bin/env bash
# Starts the game: the web server stand-in in the background, then the game, which reads typed commands
# from standard input; the server stops when the game ends.
cd "$(dirname "$0")" || exit 1
dotnet build start/Start.csproj -nologo -v q -clp:ErrorsOnly >&2 && dotnet build stubs/Server/Server.csproj -nologo -v q -clp:ErrorsOnly >&2 || exit 1
dotnet stubs/Server/bin/Debug/net10.0/Server.dll >/dev/null 2>&1 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; do sleep 0.2; done
http_proxy=http://127.0.0.1:5080 dotnet start/bin/Debug/net10.0/Start.dll
