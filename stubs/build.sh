#!/usr/bin/env bash
# Builds the native stand-ins into <outdir> (the program folder): the device stand-in under every
# name the driver wrappers import (symlinks to one file, so all share one state), user32 under the
# names Mono probes, and the module's memory file from the shipped image when there is none yet.
set -euo pipefail
out="${1:?usage: build.sh <outdir>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -Wno-format-truncation -pthread -o "$out/libedriverdll.so" "$here/edriver/edriver.c" -lm
for name in edriver_msa_dll edriver_mem_dll edriver_security_dll edriver_module_setup_dll edriver_fw_dll eui; do
  ln -sf libedriverdll.so "$out/lib$name.so"
done
gcc -shared -fPIC -O2 -Wall -o "$out/libuser32.so" "$here/user32/user32.c"
ln -sf libuser32.so "$out/libUser32.so"
[ -e "$out/module_memory.txt" ] || cp "$here/edriver/module_image.txt" "$out/module_memory.txt"
