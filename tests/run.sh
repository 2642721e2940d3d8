#!/bin/bash
# Builds XML Signer and its tests, then runs the tests under Mono in a virtual display, with a
# home folder of their own (certificate store, registry, configuration) that is removed after.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/XMLSigner.Tests.csproj
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
home="$(mktemp -d)"
trap 'rm -rf "$home"' EXIT
HOME="$home" TMPDIR="$home" MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" mono "$runner" tests/bin/Debug/net48/XMLSigner.Tests.dll "$@"
