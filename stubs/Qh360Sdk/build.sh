#!/bin/sh
# Builds the native 360 pay SDK stand-in (qh360sdk_stub.c) with the machine's C compiler.
# Output: bin/libqh360sdk_stub.so beside this script, or in the folder given as $1.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-$here/bin}
mkdir -p "$out"
${CC:-cc} -shared -fPIC -O2 -Wall -Wextra -o "$out/libqh360sdk_stub.so" "$here/qh360sdk_stub.c" -lpthread
