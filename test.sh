#!/bin/bash
# Builds the solution, runs the unit tests under Mono and the end-to-end check of the web
# service (tests/site-check.sh); ends with "N passed, N failed".
set -e
cd "$(dirname "$0")"
ROOT="$PWD"
dotnet build GALRENO.slnx -nologo -v q
RUNNER="$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe"
set +e
(cd tests/GALRENO.Tests/bin/Debug/net48 && MONO_IOMAP=all xvfb-run -a mono "$RUNNER" GALRENO.Tests.dll -noshadow -parallel none -xml "$PWD/results.xml")
SITE_RESULTS="$(tests/site-check.sh)"
set -e
echo "$SITE_RESULTS"
python3 - tests/GALRENO.Tests/bin/Debug/net48/results.xml "$SITE_RESULTS" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
lines = sys.argv[2].splitlines()
passed = int(a.get('passed')) + sum(l.startswith("PASS ") for l in lines)
failed = int(a.get('failed')) + int(a.get('errors')) + sum(l.startswith("FAIL ") for l in lines)
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed else 0)
PY
