#!/bin/bash
# Starts and stops the servers the programs and tests talk to, all on 127.0.0.1: slapd (directory),
# stubs/pbxd (plain stand-in for the PBX's SSCP, HTTP-CLI and event-manager servers), PostgreSQL
# (database CDR) and vsftpd (files under /hd). Usage: scripts/servers.sh start|stop|status
# Everything lives in the run folder ($WELTEDEX_RUN, default .run/ in the repo root); settings/
# names the same ports (LDAP_PORT, PG_PORT, FTP_PORT may be overridden for a trial run).
set -u
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=${WELTEDEX_RUN:-$ROOT/.run}
HOST=127.0.0.1
LDAP_PORT=${LDAP_PORT:-3389} LDAP_SUFFIX=dc=minetor,dc=com LDAP_PW=secret
PG_PORT=${PG_PORT:-5433} PG_USER=cdr PG_PW=cdr
FTP_PORT=${FTP_PORT:-2121} FTP_USER=pbxadmin FTP_PW=router FTP_ROOT=$RUN/ftp/root
PBX_CONTROL=5990
PY=python3; [ -x /usr/bin/python3 ] && PY=/usr/bin/python3
ME=$(id -u)

up() { (exec 3<>"/dev/tcp/$HOST/$1") 2>/dev/null; }
alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }
wait_port() { for _ in $(seq 1 50); do up "$1" && return 0; sleep 0.2; done; echo "$2 did not come up (port $1)" >&2; return 1; }

start_slapd() {
	local d=$RUN/ldap data=$RUN/ldap/data seed=$ROOT/weltedexui/data/ldap
	mkdir -p "$d"
	cat > "$d/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $seed/weltedex.schema
pidfile $d/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
# searches ask for up to 1000 entries, or for all (CManager.SearchLimitEnable): slapd's default stops at 500
sizelimit unlimited
access to dn.base="" by * read
access to dn.base="cn=Subschema" by * read
access to * by users write by anonymous auth
database mdb
maxsize 104857600
suffix "$LDAP_SUFFIX"
rootdn "cn=Manager,$LDAP_SUFFIX"
rootpw $LDAP_PW
directory $data
CONF
	alive "$d/slapd.pid" && return 0
	local sum; sum=$(cat "$seed/weltedex.schema" "$seed/seed.ldif" | sha1sum | cut -c1-40)
	if [ ! -f "$data/data.mdb" ] || [ "$(cat "$d/seed.sha" 2>/dev/null)" != "$sum" ]; then
		rm -rf "$data" && mkdir -p "$data"
		slapadd -q -f "$d/slapd.conf" -l "$seed/seed.ldif" || return 1
		echo "$sum" > "$d/seed.sha"
	fi
	# 3890 too: the Excel import moves the device's directory to that port (through pbxd's HTTP-CLI) while it runs
	slapd -f "$d/slapd.conf" -h "ldap://$HOST:$LDAP_PORT/ ldap://$HOST:3890/" && wait_port $LDAP_PORT slapd && echo "slapd on $HOST:$LDAP_PORT"
}

start_pbxd() {
	local d=$RUN/pbxd
	mkdir -p "$d" "$FTP_ROOT"
	alive "$d/pbxd.pid" && return 0
	local as=""	# as root, pbxd runs as the FTP user so that the files it makes under /hd stay theirs
	[ "$ME" = 0 ] && id -u $FTP_USER > /dev/null 2>&1 && as="setpriv --reuid=$FTP_USER --regid=$FTP_USER --init-groups"
	nohup $as $PY "$ROOT/stubs/pbxd/pbxd.py" serve --host $HOST --ftp-root "$FTP_ROOT" --ftp-port $FTP_PORT \
		--ftp-id $FTP_USER --ftp-pwd $FTP_PW --http-id $FTP_USER --http-pwd $FTP_PW --ldap-port $LDAP_PORT \
		--ldap-pwd $LDAP_PW --base-dn $LDAP_SUFFIX --db-port $PG_PORT --db-user $PG_USER --db-pwd $PG_PW \
		--control $PBX_CONTROL > "$d/pbxd.log" 2>&1 &
	echo $! > "$d/pbxd.pid"
	wait_port $PBX_CONTROL pbxd && echo "pbxd (stubs/pbxd) on $HOST, log $d/pbxd.log"
}

pg() {	# runs a PostgreSQL program from Debian's newest version as the cluster's owner
	local bin; bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
	if [ "$ME" = 0 ]; then runuser -u postgres -- "$bin/$@"; else "$bin/$@"; fi
}

start_pg() {
	local d=$RUN/pg
	mkdir -p "$d" && [ "$ME" = 0 ] && chown postgres: "$d"
	if [ ! -f "$d/data/PG_VERSION" ]; then
		pg initdb -D "$d/data" -U postgres -E UTF8 --locale=C --auth-local=trust --auth-host=scram-sha-256 > "$d/initdb.log" || return 1
	fi
	if ! pg pg_ctl -D "$d/data" status > /dev/null 2>&1; then
		pg pg_ctl -D "$d/data" -l "$d/postgres.log" -w -o "-p $PG_PORT -k $d -c listen_addresses=$HOST" start > /dev/null || return 1
	fi
	local q="pg psql -X -q -h $d -p $PG_PORT -U postgres -v ON_ERROR_STOP=1"
	$q -d postgres -c "DO \$\$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = '$PG_USER') THEN CREATE ROLE $PG_USER LOGIN PASSWORD '$PG_PW'; END IF; END\$\$;" || return 1
	[ "$($q -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'CDR'")" = 1 ] || $q -d postgres -c "CREATE DATABASE \"CDR\" OWNER $PG_USER" || return 1
	pg psql -X -q -h "$d" -p $PG_PORT -U $PG_USER -d CDR -v ON_ERROR_STOP=1 -f "$ROOT/cdr/sql/cdr.sql" -f "$ROOT/cdr/sql/cdr-sample.sql" || return 1
	echo "postgres on $HOST:$PG_PORT (database CDR, user $PG_USER)"
}

start_ftp() {
	local d=$RUN/ftp
	if [ "$ME" != 0 ]; then echo "vsftpd skipped: needs root (local user login)"; return 0; fi
	mkdir -p "$d/empty" "$FTP_ROOT"/hd/{alarm,cdr,ldap/ldap-data,minetor/sys_announ/3.1/ENG,scenario/welcome,storage/UMS_UMS,tone,upload}
	[ -f "$FTP_ROOT/hd/scenario/project.lst" ] || echo '<projects><project name="welcome" path="welcome"/></projects>' > "$FTP_ROOT/hd/scenario/project.lst"
	id -u $FTP_USER > /dev/null 2>&1 || useradd --system --no-create-home --home-dir "$FTP_ROOT" --shell /bin/sh $FTP_USER || return 1
	# vsftpd changes into the user's home before local_root: a home left by a removed checkout refuses every login
	[ -d "$(getent passwd $FTP_USER | cut -d: -f6)" ] || usermod --home "$FTP_ROOT" $FTP_USER || return 1
	echo "$FTP_USER:$FTP_PW" | chpasswd && chown -R $FTP_USER: "$FTP_ROOT"
	cat > "$d/vsftpd.conf" <<CONF
listen=YES
listen_address=$HOST
listen_port=$FTP_PORT
background=NO
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chroot_local_user=YES
local_root=$FTP_ROOT
allow_writeable_chroot=YES
pasv_enable=YES
pasv_address=$HOST
pasv_min_port=2130
pasv_max_port=2139
connect_from_port_20=NO
pam_service_name=vsftpd
userlist_enable=NO
secure_chroot_dir=$d/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
xferlog_enable=YES
vsftpd_log_file=$d/vsftpd.log
CONF
	alive "$d/vsftpd.pid" && return 0
	up $FTP_PORT && { echo "vsftpd not started: port $FTP_PORT is taken by another program" >&2; return 1; }
	nohup vsftpd "$d/vsftpd.conf" > "$d/vsftpd.out" 2>&1 &
	echo $! > "$d/vsftpd.pid"
	wait_port $FTP_PORT vsftpd && echo "vsftpd on $HOST:$FTP_PORT (user $FTP_USER, root $FTP_ROOT)"
}

stop_pid() { if alive "$1"; then kill "$(cat "$1")"; for _ in $(seq 1 50); do alive "$1" || break; sleep 0.1; done; fi; rm -f "$1"; }

case "${1:-}" in
start)
	rc=0
	start_slapd || rc=1
	start_pg || rc=1
	start_ftp || rc=1
	start_pbxd || rc=1
	exit $rc ;;
stop)
	stop_pid "$RUN/pbxd/pbxd.pid"
	stop_pid "$RUN/ftp/vsftpd.pid"
	[ -f "$RUN/pg/data/PG_VERSION" ] && pg pg_ctl -D "$RUN/pg/data" status > /dev/null 2>&1 && pg pg_ctl -D "$RUN/pg/data" -m fast -w stop > /dev/null
	stop_pid "$RUN/ldap/slapd.pid"
	exit 0 ;;
status)
	for s in slapd:$LDAP_PORT postgres:$PG_PORT vsftpd:$FTP_PORT pbxd-sscp:5062 pbxd-http:8088 pbxd-em:9000; do
		up "${s#*:}" && echo "${s%%:*} up (${s#*:})" || echo "${s%%:*} down (${s#*:})"
	done ;;
*)
	echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
