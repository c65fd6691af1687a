#!/usr/bin/env bash
# Builds and starts the site (start.sh), runs the tests, stops the site; exits with the tests' status.
cd "$(dirname "$0")"
bash start.sh || exit 1
MONO_IOMAP=all dotnet test GalroVo.sln --no-build
status=$?
bash start.sh stop
exit $status
