#!/usr/bin/env bash
# Stand-in road-side devices: Debian's snmpd, one agent per device config, on loopback port 1161.
# Usage: stubs/devices/devices.sh start|stop
set -eu
here=$(cd "$(dirname "$0")" && pwd)
run=${TMPDIR:-/tmp}/braroro-devices
devices="dms:udp:127.0.0.11:1161,udp:127.0.0.16:1161 ess:udp:127.0.0.12:1161 tss:udp:127.0.0.13:1161,udp:127.0.0.15:1161"

stop() {
    for pid in "$run"/*.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
        rm -f "$pid"
    done
}

case "${1:-}" in
    start)
        stop
        mkdir -p "$run"
        for device in $devices; do
            name=${device%%:*}
            SNMP_PERSISTENT_DIR="$run/$name" snmpd -C -c "$here/$name.conf" -p "$run/$name.pid" -Lf "$run/$name.log" "${device#*:}"
        done
        ;;
    stop)
        stop
        ;;
    *)
        echo "usage: $0 start|stop" >&2
        exit 2
        ;;
esac
