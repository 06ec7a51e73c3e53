#!/usr/bin/env bash
# Starts Jalbeno under Xvfb with the database "jalbeno" running; arguments go to Jalbeno.exe.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
cd "$here"
for p in mono-complete xvfb xauth postgresql; do
    dpkg -s "$p" >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth postgresql >/dev/null; break; }
done
bash scripts/db.sh jalbeno keep
[ -f bin/Jalbeno.exe ] || dotnet build Jalbeno.sln -nologo -v q
cd bin
MONO_IOMAP=all exec xvfb-run -a -s "-screen 0 1280x1024x24" mono Jalbeno.exe "$@"
