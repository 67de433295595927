#!/bin/sh
# Builds libgdi32.so, the stand-in for Windows' GDI32 under Mono (see gdi32.c), into the
# directory given as $1 (default: this directory).
set -e
out="${1:-$(dirname "$0")}"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -o "$out/libgdi32.so" "$(dirname "$0")/gdi32.c" -l:libgdiplus.so.0
