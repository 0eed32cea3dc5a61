#!/usr/bin/env bash
# Builds the solution (with the native stand-ins) and, with "test", runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
CONFIG=Debug

# The tests project references the four projects of the solution: this builds them all.
dotnet build tests/PanelExpress.Tests/PanelExpress.Tests.csproj -c $CONFIG -nologo -v:q
# PE_BUILD_DIR (see Directory.Build.props) moves obj/ and bin/ elsewhere.
if [ -n "${PE_BUILD_DIR:-}" ]; then
  TESTDIR=$PE_BUILD_DIR/bin/PanelExpress.Tests/$CONFIG/net48
  PEDIR=$PE_BUILD_DIR/bin/PanelExpress/$CONFIG/net48
else
  TESTDIR=tests/PanelExpress.Tests/bin/$CONFIG/net48
  PEDIR=PanelExpress/bin/$CONFIG/net48
fi
# Native stand-ins (kernel, INI functions): built next to PanelExpress.exe and the tests.
for dir in $PEDIR $TESTDIR; do
  [ -d "$dir" ] || continue
  if [ -f stubs/kernel/kernel.c ]; then gcc -shared -fPIC -O2 -o "$dir/KernelV3_PE.dll" stubs/kernel/kernel.c; fi
  if [ -f stubs/ini/ini.c ]; then gcc -shared -fPIC -O2 -o "$dir/libpeini.so" stubs/ini/ini.c; fi
done

if [ "${1:-}" = test ]; then
  PKGS=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
  xvfb-run -a mono "$PKGS/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" "$TESTDIR/PanelExpress.Tests.dll" -noappdomain -parallel none "${@:2}"
fi
