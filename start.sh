#!/usr/bin/env bash
# Starts one program of the suite with what it needs from stubs/: ./start.sh NAME
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
case "${1:-}" in
  gartevia)
    # The device stand-in on the port of GarteVia.exe.config (DevicePort), then the program.
    dotnet build 003_GarteVia/GarteVia.csproj -nologo -v q && dotnet build stubs/GarteViaDevice/GarteViaDevice.csproj -nologo -v q || exit 1
    bin=003_GarteVia/bin/Debug/net48
    port=$(sed -n 's/.*key="DevicePort" value="\([0-9]*\)".*/\1/p' "$bin/GarteVia.exe.config")
    mono stubs/GarteViaDevice/bin/Debug/net48/GarteViaDevice.exe "$port" & device=$!
    trap 'kill $device' EXIT
    until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
    if [ -n "${DISPLAY:-}" ]; then mono "$bin/GarteVia.exe"; else xvfb-run -a mono "$bin/GarteVia.exe"; fi
    ;;
  host)
    dotnet build stubs/Host/Example/HostExample.csproj -nologo -v q || exit 1
    run=(mono); [ -n "${DISPLAY:-}" ] || run=(xvfb-run -a mono)
    exec "${run[@]}" stubs/Host/Example/bin/Debug/net48/HostExample.exe ;;
  *) echo "usage: ./start.sh NAME (gartevia, host)"; exit 2 ;;
esac
