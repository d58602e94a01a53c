#!/usr/bin/env bash
# Stand-in for a printer: Debian's CUPS with the cups-pdf virtual printer "PDF" as the default.
# Printed pages land as PDF files in $HOME/PDF. Starts cupsd when it is not running.
pgrep -x cupsd >/dev/null || cupsd || exit 1
for i in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd || exit 1
lpadmin -d PDF
