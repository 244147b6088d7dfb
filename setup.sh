#!/usr/bin/env bash
# Installs what a new machine lacks to build, test and run the program; safe to run again.
set -e
need=""
for p in mono-complete xvfb xauth libsqlite3-0 sqlite3 cups printer-driver-cups-pdf fonts-dejavu-core poppler-utils; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq --no-install-recommends $need
fi
