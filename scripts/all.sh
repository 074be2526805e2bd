#!/bin/bash
# The one command: installs what is missing, builds, starts the local servers and runs the tests.
set -e
cd "$(dirname "$0")/.."
scripts/setup.sh
if [ -x scripts/servers.sh ]; then scripts/servers.sh start; fi
# Mono's Windows Forms now and then ends the test host natively (seen once in ~20 runs, and in three of eleven
# runs held to two processors, no test failing), and once a CI run's Xvfb took no connection ("Could not open
# display", every Windows Forms test failing): such a run, and only such a run, is repeated on a new Xvfb, at
# most twice (what the last Xvfb printed follows a failure).
set -o pipefail
LOG=$(mktemp) XLOG=$(mktemp)
run_tests() { xvfb-run -a -e "$XLOG" -s "-screen 0 1280x1024x24" dotnet test tests/tests.csproj "$@" 2>&1 | tee "$LOG"; }
for n in 1 2 3; do
	run_tests $([ $n = 1 ] || echo --no-build) && exit 0
	grep -q "Test host process crashed\|Could not open display" "$LOG" || exit 1
	[ $n = 3 ] || echo "the test host crashed or found no display; running the tests once more"
done
echo "Xvfb printed:"; cat "$XLOG"; exit 1
