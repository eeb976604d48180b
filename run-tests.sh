#!/usr/bin/env bash
# Installs what the machine lacks (Mono, libgdiplus, Xvfb), builds every part and runs all tests
# under Mono. The last line is "N passed, N failed".
set -u
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v resgen >/dev/null || need+=(mono-devel)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/x86_64-linux-gnu/libgdiplus.so.0 ] || need+=(libgdiplus)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
fi
if ! dotnet build Galtarix.sln -nologo -v q -clp:ErrorsOnly > build.log 2>&1; then
  cat build.log; echo "0 passed, 1 failed"; exit 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
xvfb-run -a mono "$runner" tests/bin/Debug/Galtarix.Tests.dll -noappdomain -parallel none 2>&1 | tee "$out"
total=$(sed -n 's/.*Total: \([0-9]*\).*/\1/p' "$out" | tail -1)
failed=$(sed -n 's/.*Failed: \([0-9]*\).*/\1/p' "$out" | tail -1)
errors=$(sed -n 's/.*Errors: \([0-9]*\).*/\1/p' "$out" | tail -1)
skipped=$(sed -n 's/.*Skipped: \([0-9]*\).*/\1/p' "$out" | tail -1)
total=${total:-0}; failed=$(( ${failed:-1} + ${errors:-0} )); skipped=${skipped:-0}
passed=$(( total - failed - skipped )); [ "$passed" -lt 0 ] && passed=0
echo "$passed passed, ${failed} failed$([ "$skipped" -gt 0 ] && echo ", $skipped skipped")"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
