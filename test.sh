#!/usr/bin/env bash
# Installs what is missing (Debian's mono, xvfb, xauth, adb; node for the Appium stand-in),
# builds, and runs the tests on a virtual display. The tests start their own stand-in phones.
set -e
cd "$(dirname "$0")"
missing=""
for package in mono-complete xvfb xauth adb; do
  dpkg -s "$package" > /dev/null 2>&1 || missing="$missing $package"
done
command -v node > /dev/null || missing="$missing nodejs"
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
trap 'adb kill-server 2>/dev/null' EXIT
xvfb-run -a -s "-screen 0 1600x1000x24" dotnet test tests/AutoAndroid.Tests
