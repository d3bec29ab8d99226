#!/usr/bin/env bash
# Builds the program and its tests and runs them under Mono on a virtual screen,
# with the licence stand-in on its own port and data file and a temporary
# settings folder, so the user's own settings.json is never touched.
# Usage: bash tests/run.sh
set -e
cd "$(dirname "$0")/.."
cc -shared -fPIC -o stubs/libuser32.so stubs/user32.c -lX11 -lXtst -lXss
dotnet build tests -nologo -v q
WORK=$(mktemp -d)
PORT=${TEST_LICENSE_PORT:-18765}
export APP_API_KEY=test-$RANDOM$RANDOM
export APP_API_BASE_URL=http://127.0.0.1:$PORT APP_LICENSE_SERVICE_URL=http://127.0.0.1:$PORT
export LICENSE_DATA=$WORK/licenses.json XDG_CONFIG_HOME=$WORK/config
python3 stubs/license_server.py "$PORT" "$LICENSE_DATA" 2>/dev/null &
SERVER=$!
trap 'kill $SERVER 2>/dev/null; rm -rf "$WORK"' EXIT
for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.1; done
RUNNER=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
LD_LIBRARY_PATH=$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH} \
    xvfb-run -a mono "$RUNNER" tests/bin/Debug/net48/ClickOnApp.Tests.dll -parallel none
