#!/usr/bin/env bash
# Builds AutoAndroid, lays out its folder in run/ (res/, scripts/, logs/, Temp/, adb.exe being
# Debian's adb, scrcpy.exe being the stand-in), starts two stand-in phones, connects adb to them
# and runs the program there with Mono on $DISPLAY; the folder is on PATH so that the program
# finds scrcpy.exe there, as Windows would.
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -o run -v q -nologo
dotnet build stubs/scrcpy -c Release -o run -v q -nologo
dotnet build stubs/Phone -c Release -o stubs/Phone/out -v q -nologo
mkdir -p run/scripts run/logs run/Temp
ln -sf "$(command -v adb)" run/adb.exe
chmod +x run/scrcpy.exe
mono stubs/Phone/out/Phone.exe 40001 Pixel_5 redfin > run/logs/phone-40001.txt &
mono stubs/Phone/out/Phone.exe 40002 Galaxy_S10 beyond1 > run/logs/phone-40002.txt &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
sleep 1
adb connect 127.0.0.1:40001
adb connect 127.0.0.1:40002
cd run
PATH="$PWD:$PATH" MONO_IOMAP=all mono AutoAndroid.exe
