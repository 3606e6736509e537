#!/usr/bin/env bash
# Part of the XSP4 stand-in (see XspTls.cs). Builds XspTls.dll and a copy of Debian's installed
# xsp4.exe whose references to Mono.Security.Protocol.Tls.* point at it, into the folder given
# (the web root's bin/, where the site's application domain finds xsp4's host classes).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=${1:?usage: build-xsp4.sh OUTDIR}
work="$here/bin"
cecil=$(ls -d /usr/lib/mono/gac/Mono.Cecil/0.11*/ | tail -n 1)
mkdir -p "$work" "$out"
if [ ! -f "$work/xsp4.exe" ] || [ "$here/XspTls.cs" -nt "$work/xsp4.exe" ] || [ "$here/PatchXsp.cs" -nt "$work/xsp4.exe" ]; then
    mcs -nologo -target:library -out:"$work/XspTls.dll" "$here/XspTls.cs"
    mcs -nologo -r:"$cecil/Mono.Cecil.dll" -out:"$work/PatchXsp.exe" "$here/PatchXsp.cs"
    MONO_PATH="$cecil" mono "$work/PatchXsp.exe" /usr/lib/mono/4.5/xsp4.exe "$work/xsp4.exe"
fi
cp "$work/xsp4.exe" "$work/XspTls.dll" "$out/"
