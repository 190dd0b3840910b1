#!/bin/bash
# Builds SetupPrereqCheck, then runs it with mono as the installer does and checks its exit code.
cd "$(dirname "$0")" && dotnet build src || exit 1
exe=src/bin/Debug/net48/SetupPrereqCheck.exe passed=0 failed=0
check() { # name, wanted exit code, exit code
  if [ "$2" = "$3" ]; then passed=$((passed+1)); echo "ok: $1"; else failed=$((failed+1)); echo "FAIL: $1 (exit $3)"; fi
}
env -u SESSIONNAME mono $exe; check "SESSIONNAME unset exits 0" 0 $?
SESSIONNAME= mono $exe; check "empty SESSIONNAME exits 0" 0 $?

# The dialog needs a display: an Xvfb of its own, which prints its display number when ready.
d=$(mktemp); Xvfb -displayfd 3 3>"$d" 2>/dev/null & xvfb=$!
for i in $(seq 50); do [ -s "$d" ] && break; sleep 0.2; done
export DISPLAY=:$(cat "$d")
SESSIONNAME=Console timeout 60 mono $exe & app=$!
w=$(timeout 30 xdotool search --sync --name '^Server Nanny Setup$' | head -1)
[ -n "$w" ] && xdotool windowfocus --sync $w key Return
wait $app; r=$?; [ -n "$w" ] || r="no dialog"
check "SESSIONNAME=Console shows the dialog, OK exits 1" 1 "$r"
kill $xvfb; rm -f "$d"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
