#!/usr/bin/env bash
# Installs what the build and the tests need, builds everything and runs all tests.
# The last line is "N passed, N failed".
set -uo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
cd "$here"
need=()
for p in mono-complete xvfb xauth postgresql python3-pyftpdlib python3-openssl openssh-server openssl python3-aiosmtpd; do
    dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq >/dev/null && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || { echo "installing ${need[*]} failed"; echo "0 passed, 1 failed"; exit 1; }
fi
export JALBENO_TEST_DATABASE=${JALBENO_TEST_DATABASE:-jalbeno_test}
bash scripts/db.sh "$JALBENO_TEST_DATABASE" >/dev/null || { echo "database setup failed"; echo "0 passed, 1 failed"; exit 1; }
if ! dotnet build Jalbeno.sln -nologo -v q 2>&1 | tee /tmp/jalbeno-$JALBENO_TEST_DATABASE-build.log | grep -E " error |Build succeeded" | sort -u; then :; fi
grep -q "Build succeeded" /tmp/jalbeno-$JALBENO_TEST_DATABASE-build.log || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
# The runner runs from bin/, with the tests in its own application domain, so the program finds its module files beside the entry assembly.
cp -n ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* bin/
export MONO_IOMAP=all
rm -f /tmp/jalbeno-$JALBENO_TEST_DATABASE-tests.xml
cd bin
xvfb-run -a mono xunit.console.exe Jalbeno.Tests.dll -noshadow -appdomains denied -parallel none -xml /tmp/jalbeno-$JALBENO_TEST_DATABASE-tests.xml "$@" | tee /tmp/jalbeno-$JALBENO_TEST_DATABASE-tests.log | grep -vE "^\s*$"
python3 - <<'PY'
import xml.etree.ElementTree as ET, sys, os
try:
    r = ET.parse('/tmp/jalbeno-%s-tests.xml' % os.environ['JALBENO_TEST_DATABASE']).getroot()
    a = [x for x in r.iter('assembly')]
    p = sum(int(x.get('passed', 0)) for x in a); f = sum(int(x.get('failed', 0)) + int(x.get('errors', 0) or 0) for x in a)
    if p + f == 0: f = 1
except Exception:
    p, f = 0, 1
print(f"{p} passed, {f} failed")
sys.exit(1 if f else 0)
PY
