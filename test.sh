#!/usr/bin/env bash
# Builds the solution and runs every test under Mono; ends with one line "N passed, N failed".
set -u
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel xvfb xauth libgdiplus >/dev/null || exit 1
fi
export MONO_IOMAP=all
dotnet build MotionSuite.sln -nologo -v q || { echo "0 passed, 0 failed (build failed)"; exit 1; }
pkgs=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noappdomain -parallel none "$@" 2>&1 | tee "$out"
line=$(grep -E "Total: [0-9]+" "$out" | tail -1)
num() { grep -oE "$1: [0-9]+" <<<"$line" | grep -oE "[0-9]+" || echo 0; }
total=$(num Total); failed=$(num Failed); errors=$(num Errors); skipped=$(num Skipped)
rm -f "$out"
if [ -z "$line" ]; then echo "0 passed, 0 failed (the runner did not finish)"; exit 1; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$((failed + errors))" -eq 0 ]
