#!/usr/bin/env bash
# The start: builds, runs the login server's stand-in on a free loopback port, and runs the app
# with http_proxy pointing at it. Typed commands come one a line on standard input.
set -e
cd "$(dirname "$0")"
out=$(dotnet build example/Example.csproj -nologo -v q 2>&1 && dotnet build stubs/LoginServer/LoginServer.csproj -nologo -v q 2>&1) || { echo "$out"; exit 1; }
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
dotnet stubs/LoginServer/bin/Debug/net10.0/LoginServer.dll --urls "http://127.0.0.1:$port" > /dev/null &
server=$!
trap 'kill $server 2> /dev/null' EXIT
until (exec 3<> "/dev/tcp/127.0.0.1/$port") 2> /dev/null; do sleep 0.2; done
http_proxy="http://127.0.0.1:$port" dotnet example/bin/Debug/net10.0/Example.dll
