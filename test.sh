#!/bin/bash
# Builds the solution and runs the tests under Mono; ends with "N passed, N failed".
set -e
cd "$(dirname "$0")"
dotnet build GALRENO.slnx -nologo -v q
RUNNER="$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe"
cd tests/GALRENO.Tests/bin/Debug/net48
set +e
MONO_IOMAP=all mono "$RUNNER" GALRENO.Tests.dll -noshadow -parallel none -xml "$PWD/results.xml"
code=$?
set -e
python3 - "$PWD/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors'))} failed")
PY
exit $code
