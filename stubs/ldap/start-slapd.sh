#!/bin/sh
# Stand-in for Active Directory / Exchange's directory, NOT the real one: starts Debian's OpenLDAP
# server (apt-get install slapd ldap-utils) on 127.0.0.1 with this folder's slapd.conf, schema and seed.
# Data, log and PID file go to $LDAP_STUB_DIR (default /tmp/exportnotes-ldap); the port is 389 so that
# "LDAP://localhost" reaches it ($LDAP_STUB_PORT overrides, but the program's paths then miss it).
# Prints slapd's PID on stdout (also in $LDAP_STUB_DIR/slapd.pid); stop it with stop-slapd.sh or
# kill "$(cat /tmp/exportnotes-ldap/slapd.pid)". Idempotent: if it already answers, it starts nothing.
# In the program: server "localhost", domain "localhost", store "Mailbox Store (LOCALHOST)",
# user "CN=Administrator,CN=Users,DC=localhost,DC=com", password "Password1".
set -eu
STUB_DIR=$(cd "$(dirname "$0")" && pwd)
DATA_DIR=${LDAP_STUB_DIR:-/tmp/exportnotes-ldap}
PORT=${LDAP_STUB_PORT:-389}
URI="ldap://127.0.0.1:$PORT/"
BASE="dc=localhost,dc=com"
SLAPD=/usr/sbin/slapd
PIDFILE="$DATA_DIR/slapd.pid"

answers() { ldapsearch -x -H "$URI" -b "$BASE" -s base -o nettimeout=2 -LLL dn >/dev/null 2>&1; }
ours() { [ -s "$PIDFILE" ] && grep -q "$DATA_DIR/slapd.conf" "/proc/$(cat "$PIDFILE")/cmdline" 2>/dev/null; }

command -v ldapsearch >/dev/null && [ -x "$SLAPD" ] || {
  echo "start-slapd.sh: needs: DEBIAN_FRONTEND=noninteractive apt-get install -y slapd ldap-utils" >&2; exit 1; }

if answers; then
  if ours; then cat "$PIDFILE"; else echo "start-slapd.sh: $URI already answers for $BASE (not started from $DATA_DIR)" >&2; fi
  exit 0
fi
rc=0; ldapsearch -x -H "$URI" -b "" -s base -o nettimeout=2 >/dev/null 2>&1 || rc=$?
if [ "$rc" != 255 ]; then
  # port taken by another LDAP server: Debian's own slapd service (started by apt-get install) is stopped
  if [ -s /run/slapd/slapd.pid ] && kill -0 "$(cat /run/slapd/slapd.pid)" 2>/dev/null; then
    echo "start-slapd.sh: stopping Debian's slapd service, which holds port $PORT" >&2
    service slapd stop >&2 || kill "$(cat /run/slapd/slapd.pid)"
    sleep 1
  else
    echo "start-slapd.sh: port $PORT on 127.0.0.1 is taken by another server" >&2; exit 1
  fi
fi
if ours; then kill "$(cat "$PIDFILE")"; sleep 1; fi   # ours, but not answering: start afresh

mkdir -p "$DATA_DIR"
rm -rf "$DATA_DIR/db" "$PIDFILE" "$DATA_DIR/slapd.args"
mkdir -p "$DATA_DIR/db"
sed -e "s|@STUB_DIR@|$STUB_DIR|g" -e "s|@DATA_DIR@|$DATA_DIR|g" "$STUB_DIR/slapd.conf" > "$DATA_DIR/slapd.conf"
/usr/sbin/slapadd -q -f "$DATA_DIR/slapd.conf" -l "$STUB_DIR/seed.ldif" > "$DATA_DIR/slapadd.log" 2>&1 || {
  cat "$DATA_DIR/slapadd.log" >&2; exit 1; }
# -d 256 (stats): stays in the foreground and logs every request to slapd.log; setsid detaches it
setsid "$SLAPD" -f "$DATA_DIR/slapd.conf" -h "$URI" -d 256 > "$DATA_DIR/slapd.log" 2>&1 < /dev/null &
i=0
until answers && [ -s "$PIDFILE" ]; do
  i=$((i + 1))
  if [ "$i" -gt 100 ]; then echo "start-slapd.sh: slapd did not answer; $DATA_DIR/slapd.log:" >&2
    tail -20 "$DATA_DIR/slapd.log" >&2; exit 1; fi
  sleep 0.1
done
cat "$PIDFILE"
