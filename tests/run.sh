#!/usr/bin/env bash
# Builds the launcher, then runs out/Launcher.exe through its two jobs in fresh folders.
cd "$(dirname "$0")/.." && dotnet build src/QuateRex/Launcher -o out >/dev/null || exit 1
pass=0 fail=0
check() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
start() { t=$(mktemp -d); cp out/Launcher.exe $t; echo "$2" >$t/Launcher.exe.$1; chmod +x $t/*.$1; ${3:-:} $t/*.$1
  (cd $t && xvfb-run -a timeout 6 mono Launcher.exe); rc=$?; sleep 1; }

start new $'#!/bin/sh\npwd >started'
check self-update '[ $rc = 0 ] && grep -q started $t/Launcher.exe && cmp -s out/Launcher.exe $t/Launcher.exe.old && [ "$(cat $t/started)" = $t ]'

start old stale
check start '[ $rc = 124 ] && [ ! -e $t/Launcher.exe.old ]'

start new x 'chattr +i'   # the second rename is refused: the running exe goes back
check rollback '[ $rc = 124 ] && cmp -s out/Launcher.exe $t/Launcher.exe'; chattr -i $t/*.new

echo "$pass passed, $fail failed"
[ $fail = 0 ]
