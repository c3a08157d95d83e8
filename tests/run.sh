#!/usr/bin/env bash
# Builds UpdaterMD5 and runs it under mono in a temporary folder, as a user does; checks list.txt.
set -e
cd "$(dirname "$0")/.."
dotnet build src -c Release -v q -nologo >/dev/null
d=$(mktemp -d); trap 'rm -rf "$d"' EXIT
mkdir -p "$d/sub/deep" "$d/.git"
echo root >"$d/a.txt"; echo nested >"$d/sub/deep/b.bin"; echo ref >"$d/.git/HEAD"
printf 'version:1\nold.txt:0\n' >"$d/list.txt"
cp src/bin/Release/net48/UpdaterMD5.exe "$d/"
(cd "$d" && printf '7\n' | mono UpdaterMD5.exe >/dev/null)
want=$(cd "$d" && md5sum a.txt sub/deep/b.bin | awk '{ print $2 ":" $1 }' | sort)
got=$(tail -n +2 "$d/list.txt" | sort)
if [ "$(head -n 1 "$d/list.txt")" = version:7 ] && [ "$got" = "$want" ]; then
  echo "1 passed, 0 failed"
else
  cat "$d/list.txt"; echo "0 passed, 1 failed"; exit 1
fi
