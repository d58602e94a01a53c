#!/usr/bin/env bash
# Installs what this Debian machine lacks, builds every part and runs all tests under Xvfb.
# Its last test line is "N passed, N failed"; it exits non-zero on any failure.
set -uo pipefail
cd "$(dirname "$0")"
PACKAGES="mono-complete libgdiplus xvfb xauth fonts-dejavu-core poppler-utils cups printer-driver-cups-pdf"
if ! dpkg -s $PACKAGES >/dev/null 2>&1; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $PACKAGES || exit 1
fi
bash stubs/printer.sh || exit 1
dotnet build Solution.slnx -c Release -nologo -v q || exit 1
OUT=tests/bin/Release/net48
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/* "$OUT"/
export MONO_IOMAP=all
(cd "$OUT" && xvfb-run -a mono xunit.console.exe Tests.dll -noappdomain -parallel none) | tee /tmp/xunit.out
line=$(grep -E "Total: [0-9]+" /tmp/xunit.out | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$line" ] || { total=0; failed=1; errors=0; skipped=0; }
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
[ "$((failed + errors))" -eq 0 ]
