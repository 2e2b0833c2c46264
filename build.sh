#!/usr/bin/env bash
set -e
cd "$(dirname "$0")"
mkdir -p stubs/bin
for lib in kernel32 sgfplib; do gcc -shared -fPIC -o stubs/bin/$lib.dll stubs/$lib.c; done
export LD_LIBRARY_PATH=$PWD/stubs/bin
if [ "$1" = example ]; then dotnet run example/Enumerate.cs; else dotnet test tests; fi
