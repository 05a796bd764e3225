#!/usr/bin/env bash
# Builds the launcher, then runs out/Launcher.exe through its two jobs in fresh folders.
cd "$(dirname "$0")/.." && dotnet build src/QuateRex/Launcher -o out >/dev/null || exit 1
pass=0 fail=0
check() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
start() { dir=$(mktemp -d); cp out/Launcher.exe $dir; echo "$2" >$dir/Launcher.exe.$1; chmod +x $dir/*.$1; ${3:-:} $dir/*.$1
  (cd $dir && xvfb-run -a timeout 6 mono Launcher.exe); rc=$?; sleep 1; }

start new $'#!/bin/sh\npwd >started'
check self-update '[ $rc = 0 ] && grep -q started $dir/Launcher.exe && cmp -s out/Launcher.exe $dir/Launcher.exe.old && [ "$(cat $dir/started)" = $dir ]'

start old stale
check start '[ $rc = 124 ] && [ ! -e $dir/Launcher.exe.old ]'

start new x 'chattr +i'   # the second rename is refused: the running exe goes back
check rollback '[ $rc = 124 ] && cmp -s out/Launcher.exe $dir/Launcher.exe'; chattr -i $dir/*.new

echo "$pass passed, $fail failed"
[ $fail = 0 ]
