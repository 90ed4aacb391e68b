#!/usr/bin/env bash
# bash run.sh test   installs what is missing, builds, runs all tests under Xvfb
# bash run.sh start  builds and starts the terminal (under Xvfb when there is no display)
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v gcc >/dev/null || need="$need gcc"
fc-list 2>/dev/null | grep -qi wqy || need="$need fonts-wqy-microhei"
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $need
fi
case "$1" in
    test)
        dotnet build tests/BondTrade.Tests.csproj -v q -nologo
        runner="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
        set -o pipefail
        xvfb-run -a mono "$runner" tests/bin/Debug/net48/BondTrade.Tests.dll -parallel none -noshadow | tee /tmp/bondtrade-tests.log
        sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/echo "$((\1-\2-\3-\4)) passed, $((\2+\3)) failed, \4 skipped"/p' /tmp/bondtrade-tests.log | sh
        ;;
    start)
        dotnet build src/BondTrade.csproj -v q -nologo
        if [ -n "$DISPLAY" ]; then mono src/bin/Debug/net48/BondTrade.exe; else xvfb-run -a mono src/bin/Debug/net48/BondTrade.exe; fi
        ;;
    *)
        echo "usage: bash run.sh test|start" >&2
        exit 2
        ;;
esac
