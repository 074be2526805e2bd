#!/bin/bash
# Starts the console against the local servers: scripts/servers.sh start, the sample settings of settings/
# (smm.ini, ldap-servers.xml, cdr/cdr.xml) beside the built smm.exe, where Common.SMM_FOLDER (the
# program's folder) reads them, then mono smm.exe [directory host, default 127.0.0.1].
# Settings already there are kept (the console writes them); delete them to go back to the samples.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
BIN=$ROOT/weltedexui/bin/Debug
"$ROOT/scripts/servers.sh" start
[ -f "$BIN/smm.exe" ] && [ -f "$BIN/cdr.exe" ] || dotnet build "$ROOT/cdr/cdr.csproj"
mkdir -p "$BIN/cdr"
cp -n "$ROOT/settings/smm.ini" "$ROOT/settings/ldap-servers.xml" "$BIN/"
cp -n "$ROOT/settings/cdr/cdr.xml" "$BIN/cdr/"
cd "$BIN"
# the panels' Tahoma and Microsoft Sans Serif as Liberation Sans (weltedexui/fonts.conf)
export FONTCONFIG_FILE=$ROOT/weltedexui/fonts.conf
exec mono smm.exe "${1:-127.0.0.1}"
