#!/bin/sh
# Stand-in for Windows' shutdown.exe and rundll32.exe and for the web browser (see README): it only
# records what it was asked to do, a line a call, in standins.log in the working folder.
page=$(printf '%s' "$0" | sed -n 's#.*\(https\{0,1\}:\)/*#\1//#p')
if [ -n "$page" ]; then echo "browser $page"; else echo "$(basename "$0") $*"; fi >> standins.log
