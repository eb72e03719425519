#!/usr/bin/env bash
# Starts the program on the display stand-in: builds it, compiles the serial shim, starts
# stubs/display.py on a pseudo-terminal (its log goes to obj/display.log) and the program on that
# port with the shim preloaded, under xvfb-run where there is no display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ElveRa.csproj -nologo -v q
mkdir -p obj
gcc -shared -fPIC -o obj/ptyshim.so stubs/ptyshim.c -ldl
rm -f obj/display.log
python3 stubs/display.py > obj/display.log &
stand=$!
trap 'kill $stand' EXIT
until [ -s obj/display.log ]; do sleep 0.1; done
port=$(head -n 1 obj/display.log)
run=()
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a)
"${run[@]}" env LD_PRELOAD="$PWD/obj/ptyshim.so" mono bin/Debug/net48/ElveRa.exe "$port"
