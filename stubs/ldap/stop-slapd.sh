#!/bin/sh
# Stand-in for Active Directory / Exchange's directory, NOT the real one: stops the slapd that
# start-slapd.sh started (by the PID in $LDAP_STUB_DIR/slapd.pid, default /tmp/exportnotes-ldap).
DATA_DIR=${LDAP_STUB_DIR:-/tmp/exportnotes-ldap}
PIDFILE="$DATA_DIR/slapd.pid"
[ -s "$PIDFILE" ] || exit 0
PID=$(cat "$PIDFILE")
grep -q "$DATA_DIR/slapd.conf" "/proc/$PID/cmdline" 2>/dev/null || { rm -f "$PIDFILE"; exit 0; }
kill "$PID"
i=0; while kill -0 "$PID" 2>/dev/null && [ "$i" -lt 50 ]; do sleep 0.1; i=$((i + 1)); done
rm -f "$PIDFILE"
