#!/bin/bash
# Builds, tests and starts ShutdowNer here, under Debian's Mono, with the stand-ins of stubs/ (see README).
#   bash stubs/here.sh test    installs what is missing, builds and runs the tests (in a fresh home)
#   bash stubs/here.sh start   builds and starts the program in the folder run/ (log: run/standins.log)
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth
fi
export MONO_IOMAP=all

# Lays the stand-ins: Windows' commands where Mono looks for them, and a browser in folder $1 for each
# web page that the code opens at a fixed address (Mono runs ./http:/host/path?query in their place).
lay() {
    install -m 755 "$root/stubs/standin.sh" /shutdown.exe
    install -m 755 "$root/stubs/standin.sh" /usr/local/bin/rundll32.exe
    for url in http://valdalix.example/index.php?changelog=shutdowner \
               http://www.valdalix.example/index.php?blog=neuerungen-in-shutdowner-1.3.0 \
               http://valdalix.example/index.php?shutdowner=welcome \
               https://www.facebook.com/Valdalix; do
        page="$1/${url/\/\//\/}"
        mkdir -p "$(dirname "$page")" && install -m 755 "$root/stubs/standin.sh" "$page"
    done
}

xrun() {
    if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a "$@"; fi
}

case "$1" in
test)
    dotnet build "$root/tests/ShutdowNer.Tests.csproj"
    lay "$root/tests/bin/Debug/net48"
    home=$(mktemp -d)
    trap 'rm -rf "$home"' EXIT
    DOTNET_CLI_HOME="$HOME" HOME="$home" xrun dotnet test --no-build "$root/tests/ShutdowNer.Tests.csproj"
    ;;
start)
    dotnet build "$root/ShutdowNer.csproj"
    mkdir -p "$root/run" && lay "$root/run"
    cd "$root/run" && xrun mono "$root/bin/Debug/net48/ShutdowNer.exe"
    ;;
*)
    echo "usage: bash stubs/here.sh test|start" >&2; exit 2
    ;;
esac
