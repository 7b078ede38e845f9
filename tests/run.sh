#!/usr/bin/env bash
# Builds every part and runs all tests under Mono; ends with "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")/.."
export ComSpec="$PWD/stubs/cmd"
root=$PWD
dotnet build tests/Tests.csproj -c Release -nologo -v q || exit 1
xml=$(mktemp)
# run in a scratch folder: the program's Windows data folders become relative folders there
cd "$(mktemp -d)"
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  "$root/tests/bin/Release/net48/Tests.dll" -noshadow -xml "$xml" "$@"
rc=$?
python3 - "$xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
t, f, e = int(a.get("total")), int(a.get("failed")), int(a.get("errors"))
print(f"{t - f - int(a.get('skipped'))} passed, {f + e} failed")
PY
exit $rc
