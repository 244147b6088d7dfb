#!/usr/bin/env bash
# Starts the built program: makes sure the PDF printer (CUPS with cups-pdf) runs, then the program under Mono,
# inside Xvfb when there is no screen.
set -e
cd "$(dirname "$0")"
pgrep -x cupsd >/dev/null || cupsd
sleep 1
lpstat -p PDF >/dev/null 2>&1 || { lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd; lpadmin -d PDF; }
cd SchoolAccounting/bin/Debug/net48
export MONO_IOMAP=all MONO_WINFORMS_XIM_STYLE=disabled
if [ -n "${DISPLAY:-}" ]; then exec mono SchoolAccounting.exe; else exec xvfb-run -a mono SchoolAccounting.exe; fi
