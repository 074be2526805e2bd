#!/bin/bash
# The one command: installs what is missing, builds, starts the local servers and runs the tests.
set -e
cd "$(dirname "$0")/.."
scripts/setup.sh
if [ -x scripts/servers.sh ]; then scripts/servers.sh start; fi
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/tests.csproj
