#!/usr/bin/env bash
# Builds the program and its tests, compiles the stand-in's serial shim, and runs the tests under
# Mono with Xvfb (the tests start the display stand-in themselves); ends with "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q
mkdir -p obj
gcc -shared -fPIC -o obj/ptyshim.so stubs/ptyshim.c -ldl
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -f obj/results.xml
code=0
xvfb-run -a env LD_PRELOAD="$PWD/obj/ptyshim.so" mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none -xml obj/results.xml || code=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("obj/results.xml").getroot().find("assembly")
print("%s passed, %d failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
exit $code
