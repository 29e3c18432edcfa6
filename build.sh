#!/usr/bin/env bash
# Builds everything, the stand-ins included, and runs the tests: ./build.sh
# Native stand-ins go to out/native, the sample update-server folder to out/feed.
set -euo pipefail
cd "$(dirname "$0")"

mkdir -p out/native out/feed
cc -shared -fPIC -o out/native/libuser32.so stubs/user32/user32.c
cc -o out/native/EXCEL stubs/EXCEL/excel.c

dotnet build DrareRix.sln -nologo -v q

cp -r stubs/UpdateServer/feed/. out/feed/
cp stubs/PrerequisiteSetup/bin/Debug/net48/PrerequisiteSetup.exe out/feed/Prerequisites/

# The tests keep their files (statistics, settings, DrareRix's temp copy, the pipe) in a temp
# folder of their own.
export LD_LIBRARY_PATH="$PWD/out/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
TMPDIR="$(mktemp -d)"
export TMPDIR
xvfb-run -a dotnet test tests/Tests.csproj --no-build -nologo
