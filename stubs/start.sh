#!/usr/bin/env bash
# Starts the program on this machine with the stand-ins in stubs/: builds the
# user32.dll stand-in and the program, starts license_server.py on 127.0.0.1,
# points the program at it, and stops the server when the program ends.
# Usage: xvfb-run -a -s "-screen 0 1280x800x24" stubs/start.sh   (or on a display of your own)
set -e
cd "$(dirname "$0")/.."
PORT=${LICENSE_PORT:-8765}
DATA=${LICENSE_DATA:-$PWD/stubs/license_data.json}
cc -shared -fPIC -o stubs/libuser32.so stubs/user32.c -lX11 -lXtst -lXss
dotnet build src -nologo -v q >/dev/null
export FONTCONFIG_FILE=${FONTCONFIG_FILE:-$PWD/stubs/fonts.conf}
export APP_API_KEY=${APP_API_KEY:-local-$RANDOM$RANDOM}
export APP_API_BASE_URL=http://127.0.0.1:$PORT
export APP_LICENSE_SERVICE_URL=http://127.0.0.1:$PORT
python3 stubs/license_server.py "$PORT" "$DATA" 2>/dev/null &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.1; done
LD_LIBRARY_PATH=$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH} mono src/bin/Debug/net48/ClickOnApp.exe
