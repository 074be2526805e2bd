#!/bin/bash
# Installs what a new Debian machine lacks to build and run the programs, then builds the solution.
set -e
cd "$(dirname "$0")/.."

APT_PACKAGES="mono-complete libmono-ldap4.0-cil xvfb xauth imagemagick x11-utils
 slapd ldap-utils postgresql vsftpd python3
 gcc libc6-dev libavcodec-dev libx11-dev fonts-baekmuk fonts-liberation xdg-utils chromium ffmpeg"

missing=""
for p in $APT_PACKAGES; do
	dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -q
	apt-get install -y -q $missing
fi

dotnet build weltedex.slnx
