#!/bin/bash
# Starts the game: builds the start (Start/) and the GameServer stand-in (stubs/GameServer), starts the server,
# waits until it listens, runs the start until it exits (Ctrl+C stops it), then stops the server.
# The console shows the game's log, and the server's lines prefixed with [GameServer].
set -e
cd "$(dirname "$0")"
for project in Start/Start.csproj stubs/GameServer/GameServer.csproj; do
	echo "Building $project"
	out=$(dotnet build "$project" -nologo 2>&1) || { echo "$out"; exit 1; }
done

work=$(mktemp -d)
log="$work/server.log"
mkfifo "$work/stdin"
# The server runs until its standard input closes.
dotnet run --no-build --project stubs/GameServer < "$work/stdin" > >(tee "$log" | sed -u 's/^/[GameServer] /') 2>&1 &
server=$!
exec 3> "$work/stdin"

stop_server() {
	exec 3>&-
	for i in $(seq 100); do
		kill -0 "$server" 2>/dev/null || break
		sleep 0.1
	done
	kill "$server" 2>/dev/null || true
	rm -rf "$work"
}
trap stop_server EXIT

for i in $(seq 600); do
	grep -q "listening" "$log" 2>/dev/null && break
	if ! kill -0 "$server" 2>/dev/null; then
		echo "The GameServer stand-in did not start." >&2
		exit 1
	fi
	sleep 0.1
done
grep -q "listening" "$log" || { echo "The GameServer stand-in is not listening." >&2; exit 1; }

dotnet run --no-build --project Start
