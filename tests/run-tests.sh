#!/bin/bash
# Builds the program, the Aspose.Email stand-in and the tests, then runs the tests under Mono
# with a virtual display, ending with a plain "N passed, N failed" line.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/SplitTool.Tests/SplitTool.Tests.csproj -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export MONO_IOMAP=all
# A virtual display that Xvfb picks free itself and opens to local clients without a cookie.
display_file=$(mktemp)
Xvfb -displayfd 3 -nolisten tcp -screen 0 1280x1024x24 3>"$display_file" 2>/dev/null &
xvfb_pid=$!
trap 'kill $xvfb_pid 2>/dev/null; rm -f "$display_file"' EXIT
for _ in $(seq 100); do [ -s "$display_file" ] && break; sleep 0.1; done
export DISPLAY=":$(head -1 "$display_file")"
mono "$runner" tests/SplitTool.Tests/bin/Debug/net48/SplitTool.Tests.dll -parallel none "$@" | tee /tmp/splittool-tests.log
code=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" /tmp/splittool-tests.log | tail -1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$code" -eq 0 ] && [ "$failed" -eq 0 ]
