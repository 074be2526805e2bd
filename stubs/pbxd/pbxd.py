#!/usr/bin/env python3
# Plain stand-in for the PBX's servers (SSCP servers, device HTTP-CLI, event manager) that the console commands; not device software.
"""pbxd: one small PBX box on 127.0.0.1 for trying the programs and for the tests.

  pbxd.py serve [options]          run the servers (scripts/servers.sh starts it)
  pbxd.py alarm [--level L] [--module M] [--sub S] [--text T]
                                   push an SSCP Alarm notification (1701) to every bound console
  pbxd.py ctl LINE...              send one control line: alarm L M S TEXT | call add FROM TO | call clear |
                                   register NUMBER [0|1] | media add TYPE [FILE [ATTR=VALUE...]] | transcoding add |
                                   presence add messenger|phone GROUP USER [STATUS [old]] |
                                   mail add ADDRESS_ID | event TEXT (syslog line to the registered consoles) |
                                   snapshot NUMBER FILE [WIDTH HEIGHT] (the picture file of conference NUMBER's snapshot,
                                   an absolute path ending in .mpeg4, .h263, .h264 or .jpeg; default size 640 480) | state

All servers share one state: the box's running configuration (changed by CLI over SSCP and over
HTTP), conferences, calls, registrations, sessions, mailboxes and the files under the FTP root.
"""
import argparse, base64, os, re, shutil, socket, socketserver, struct, threading, time, uuid
import subprocess, urllib.parse
import xml.etree.ElementTree as ET

HDR = struct.Struct('>BhhiiIIhhIIiiiiii')          # 57-byte SSCP header, big-endian
VERSION = 2000
REQUEST, RESPONSE, NOTIFY = 0, 1, 2
LOCK = threading.RLock()


def log(*a):
    print(time.strftime('%H:%M:%S'), *a, flush=True)


def category(cmd):
    if 206 <= cmd <= 214:
        return 2
    if cmd >= 1202:
        return 7
    return 1 if cmd < 299 else 2


# ---------------------------------------------------------------------------------------------
# the box: running configuration and live state
# ---------------------------------------------------------------------------------------------
CONTEXTS = [r'in \S+ \S+$', r'voice-port \S+$', r'dial-peer voice \d+ \S+$', r'ip dhcp pool \S+$',
            r'controller e1 \S+$', r'ldap$', r'ldapclient$', r'sip-ua$', r'voice service voip$',
            r'dyndns \S+$', r'script ntpdate \S+$', r'media-service$']
MULTI = ('dns name-server', 'ip route', 'ipv6 route', 'server ', 'logging host', 'sip-server',
         'ip connect', 'access-list', 'replica', 'channel-group')
KEYLEN = {'ip address': 2, 'ipv6 address': 2, 'ppp pap': 2, 'ppp chap': 3, 'clock timezone': 2,
          'username': 2, 'ftp port': 2, 'fax protocol': 2, 'fax rate': 2, 'input gain': 2,
          'output gain': 2, 'caller-id type': 2, 'connection plar': 1, 'rep-cfg': 2,
          'authentication username': 1, 'call-manager cdr': 4, 'range': 1, 'network': 1}
FLAGS = ('server', 'auth', 'on', 'enable', 'disable', 'off')
VOICE_PORTS = [('0', str(p), 'fxs') for p in range(4)] + [('1', str(p), 'fxo') for p in range(2)]
E1_PORTS = [('2', '0')]
ROLE_CLI = {'call-manager': 'cm', 'mcu': 'mcu', 'presence-server': 'presence', 'rbt': 'media',
            'ums': 'ums', 'rtp-proxy': 'rtpproxy', 'record': 'recording', 'ivr': 'ivr', 'tr': 'transcoding'}


class Box:
    def __init__(self, a):
        self.a = a
        self.cfg = {None: []}                  # context name (None = global) -> config lines
        self.sessions = []                     # live SSCP sessions
        self.confs = {}                        # conference number -> dict
        self.calls = {}                        # call id -> dict
        self.regs = {}                         # phone number -> status (1 registered, 0 not)
        self.media = []                        # media sessions: dicts with t, m, ip, ...
        self.transcoding = []
        self.presence = []                     # presence clients (ctl presence add): id, kind, group, user, status, old
        self.uploads = {}                      # upload session id -> dict
        self.mailboxes = {}                    # address id -> dict
        self.snapshots = {}                    # conference number -> (picture file, width, height) (ctl snapshot)
        self.mails = {}                        # address id -> list of mails
        self.em_clients = {}                   # (ip, dataport) -> registration
        self.syslog_targets = set()
        self.status = 1
        self.replication = 'enable'
        self.counter = 0
        self.started = time.time()
        for line in ['hostname pbx', 'clock timezone GMT 0 0', 'username root password 7 %s administrator' % a.http_pwd,
                     'ftp server', 'ftp port control %d data %d' % (a.ftp_port, a.ftp_port - 1),
                     'http server', 'http port %d' % a.http, 'http auth', 'telnet server', 'telnet port 23',
                     'snmp port 161', 'logging on', 'logging event 6', 'dns name-server 127.0.0.1',
                     'ip route 0.0.0.0 0.0.0.0 %s' % a.host, 'call-manager cdr local on',
                     'call-manager cdr local days 30']:
            self.store(None, line)
        self.cfg['in gi 0/0'] = ['ip address %s 255.0.0.0' % a.host]
        self.cfg['in gi 0/1'] = ['ip address 192.168.10.1 255.255.255.0', 'ip nat inside']
        self.cfg['ldap'] = ['slapd %d' % a.ldap_port, 'rootdn cn=Manager,%s' % a.base_dn, 'rootpw %s' % a.ldap_pwd]
        self.cfg['sip-ua'] = ['sip-server %s 5060 1' % a.host, 'register e164']
        self.cfg['voice service voip'] = ['fax protocol t38', 'fax rate 14400', 'voip-interface ip gi 0/0']
        self.cfg['dial-peer voice 1000 voip'] = ['destination-pattern T', 'session target sip-server']
        self.cfg['controller e1 2/0'] = ['clock-source slave', 'signalling-type isdn', 'channel-group 0 timeslots 1-15']
        for n in ('1000', '1001', '1002'):
            self.regs[n] = 1 if n != '1002' else 0

    def next_id(self):
        self.counter += 1
        return self.counter

    # --- running configuration -------------------------------------------------------------
    def lines(self, ctx):
        return self.cfg.get(ctx, [])

    def find(self, ctx, prefix):
        for l in self.lines(ctx):
            if l == prefix or l.startswith(prefix + ' '):
                return l
        return None

    def value(self, ctx, prefix, default=''):
        l = self.find(ctx, prefix)
        return l[len(prefix):].strip() if l is not None else default

    def store(self, ctx, line):
        lst = self.cfg.setdefault(ctx, [])
        if line in lst:
            return
        t = line.split()
        n = next((v for k, v in KEYLEN.items() if line.startswith(k + ' ')), len(t) - 1)
        if len(t) > 1 and not line.startswith(MULTI) and not (len(t) == 2 and t[1] in FLAGS):
            key = ' '.join(t[:n])
            lst[:] = [l for l in lst if not (l.startswith(key + ' ') and len(l.split()) == len(t))]
        lst.append(line)

    def remove(self, ctx, what):
        if what.endswith(' all'):
            what = what[:-4]
        for k in [k for k in self.cfg if ctx is None and k and (k == what or k.startswith(what + ' '))]:
            del self.cfg[k]
        lst = self.cfg.get(ctx, [])
        lst[:] = [l for l in lst if not (l == what or l.startswith(what + ' '))]

    def ftp_path(self, path):
        full = os.path.normpath(os.path.join(self.a.ftp_root, path.replace('\\', '/').lstrip('/')))
        return full if full.startswith(os.path.normpath(self.a.ftp_root)) else None

    # --- CLI ---------------------------------------------------------------------------------
    def cli(self, lines, configure=False):
        """Runs CLI lines in order (exec mode, or config mode for HTTP /configure paths) and
        returns the joined output of every line, the way the device answers a batch."""
        out = []
        with LOCK:
            mode, ctx = ('config' if configure else 'exec'), None
            for raw in lines:
                line = ' '.join(raw.split())
                if not line:
                    continue
                if line.startswith('interface '):
                    line = 'in ' + line[len('interface '):]
                text = self.action(line, ctx)
                if text is not None:
                    out.append(text)
                elif line in ('con t', 'configure terminal', 'configure'):
                    mode, ctx = 'config', None
                elif line == 'end':
                    mode, ctx = 'exec', None
                elif line == 'exit':
                    if ctx is None:
                        mode = 'exec'
                    ctx = None
                elif mode == 'exec':
                    out.append('% Unknown command: ' + line)
                elif line.startswith('no '):
                    if any(re.match(p, line[3:]) for p in CONTEXTS):     # a block is removed from the top level
                        ctx = None
                    self.remove(ctx, line[3:])
                elif any(re.match(p, line) for p in CONTEXTS):
                    ctx = line
                    self.cfg.setdefault(ctx, [])
                else:
                    self.store(ctx, line)
        return '\r\n'.join(o for o in out if o != '')

    def action(self, line, ctx):
        """Commands that answer or act instead of being stored; None for the others."""
        a = self.a
        text = web_manager(self, line)
        if text is not None:
            return text
        if line == 'call-manager shutdown':    # the call manager stops: its SSCP sessions close until 'no call-manager shutdown'
            self.store(None, line)
            for s in [s for s in self.sessions if s.role == 'cm']:
                s.sock.shutdown(socket.SHUT_RDWR)
            return ''
        if line == 'write':
            return 'Building configuration...\r\n[OK]'
        if line.startswith('show '):
            return self.show(line[5:])
        if line in ('slapd-stat', 'slurpd-stat'):
            return '1\n' if self.find('ldap', line[:-5]) else '0\n'
        if line.startswith('username '):
            self.store(None, line)
            return '% Update username.'
        if re.match(r'call-manager (server \S+ update|gatekeeper (update|remove) )', line) or line.startswith('call-manager ldap'):
            return '1'
        if line.startswith('rm-rf '):
            p = self.ftp_path(line[6:].strip())
            if p and p != os.path.normpath(a.ftp_root):
                shutil.rmtree(p, ignore_errors=True) if os.path.isdir(p) else (os.path.exists(p) and os.remove(p))
            return ''
        m = re.match(r'(messenger address-book|addressclient speed-button) update (\S+)$', line)
        if m:
            for c in self.presence:
                c['old'] = c['old'] and str(c['id']) != m.group(2)
            return ''
        if line in ('reboot', 'reload') or line.startswith(('ivr scenario reload', 'clock time ')):
            if line == 'reboot':
                self.started = time.time()
            return ''
        m = re.match(r'replication (enable|disable|status|del logfile)( xml)?$', line)
        if m:
            if m.group(1) in ('enable', 'disable'):
                self.replication = m.group(1)
            if m.group(1) == 'status':
                return '<replications><replication ip="%s" status="%s"/></replications>' % (a.host, self.replication)
            return '<Results><Result name="success"/></Results>'
        if line.startswith('rep-cfg '):
            self.store(None, line)
            return '<Results><Result name="success"/></Results>'
        m = re.match(r'call-manager conference (start|stop|addparty|removeparty|setchair|party (?:un)?mute (?:audio|video)|'
                     r'party userclass \S+|party (?:assign|release)-floor|floor-full \S+|arrange \S+|layout \S+) (.*)$', line)
        if m:
            return self.conference(m.group(1), m.group(2).split())
        m = re.match(r'conference snapshot (start|stop)(?: iframe freerun)? (\S+) (\S+)$', line)
        if m:
            return self.snapshot(*m.groups())
        m = re.match(r'call-manager call drop (\S+)$', line)
        if m:
            return '' if self.calls.pop(m.group(1), None) else 'no such call ' + m.group(1)
        m = re.match(r'(no )?logging host server (ip|ipv6) (\S+) (\d+)$', line)
        if m:
            (self.syslog_targets.discard if m.group(1) else self.syslog_targets.add)((m.group(3), int(m.group(4))))
            return ''
        return None

    def room(self, number):
        """the directory's room of a conference number: attribute -> values (cn, cmatConferenceT, ...)"""
        return self.search('(&(objectClass=cmocConference)(cmatConfAddressString=%s))' % number)

    def search(self, flt):
        """the directory's first entry of a filter: attribute -> values"""
        a = self.a
        try:
            out = subprocess.run(['ldapsearch', '-x', '-LLL', '-o', 'ldif-wrap=no', '-H', 'ldap://%s:%d' % (a.host, a.ldap_port),
                                  '-D', 'cn=Manager,' + a.base_dn, '-w', a.ldap_pwd, '-b', a.base_dn, flt],
                                 capture_output=True, text=True, timeout=10).stdout
        except (OSError, subprocess.SubprocessError):
            out = ''
        r = {}
        for line in out.splitlines():
            k, _, v = line.partition(': ')
            r.setdefault(k, []).append(v)
        return r

    def entries(self, flt):
        """every entry of a filter, each attribute -> values"""
        return [self.search('(&%s(%s))' % (flt, dn.split(',')[0])) for dn in self.search(flt).get('dn', [])]

    def conference(self, op, args):
        """start/stop answer in the two-field list form of CSocketMgr.startConf/stopConf, the party
        commands in the plain CLI form ("1", or "2<SP>reason"). A started room brings the name, type,
        media type and participants (all joined) the directory gives it; a removed party stays, left."""
        info = lambda v: dict(x.split('=', 1) for x in v.split('&') if '=' in x)
        if op == 'start':
            n = args[0]
            r = self.room(n)
            parties = dict((p['addrNum'], {'mute': 0, 'vmute': 0, 'state': 1, 'floor': 0, 'class': p.get('class', '4'),
                                           'media': p.get('media.type', '1')})
                           for p in map(info, r.get('confatParticipantInfo', [])) if p.get('addrNum'))
            self.confs[n] = {'name': r.get('cn', ['conf-' + n])[0], 'no': n, 'start': time.strftime('%Y-%m-%d %H:%M:%S'),
                             'id': self.next_id(), 'kind': r.get('cmatConferenceT', ['2'])[0], 'floor': '0', 'layout': '3',
                             'arrange': '1', 'media': info(r.get('confatSessionInfo', [''])[0]).get('media.type', '1'), 'parties': parties,
                             'video': info(r.get('confatSessionInfo', [''])[0]).get('layout.type') or 'A1_A'}
            return '<TR><TD>1<TD>started'
        keys = args if op == 'stop' or not op.startswith(('addparty', 'removeparty', 'setchair', 'party')) else args[:-1]
        c = next((c for c in self.confs.values() if c['no'] in keys or str(c['id']) in keys), None)
        if c is None:
            return '<TR><TD>2<TD>no such conference' if op == 'stop' else '2<SP>no such conference'
        if op == 'stop':
            del self.confs[c['no']]
            return '<TR><TD>1<TD>stopped'
        classes = {'chair': '1', 'operator': '2', 'inv-operator': '3', 'participant': '4', 'audience': '5'}
        if op in ('floor-full enable', 'floor-full disable'):
            c['floor'] = '1' if op.endswith('enable') else '0'
        elif op.startswith(('arrange', 'layout')):
            modes = {'dynamic': '1', 'fixed': '2', 'fixed-center-reserved': '3', 'auto-symmetric': '1', 'auto-asymmetric': '2', 'manual': '3'}
            c[op.split()[0]] = modes.get(op.split()[1], '1')
            if op == 'layout manual':
                c['video'] = args[0]
        else:
            p = c['parties'].setdefault(args[-1], {'mute': 0, 'vmute': 0, 'state': 1, 'floor': 0, 'class': '4', 'media': '1'})
            if op in ('addparty', 'removeparty'):
                p['state'] = 1 if op == 'addparty' else 3
            elif op == 'setchair' or op.startswith('party userclass'):
                p['class'] = classes.get(op.split()[-1], '1')
            elif op.endswith('-floor'):
                p['floor'] = 1 if op == 'party assign-floor' else 0
            else:
                p['vmute' if op.endswith('video') else 'mute'] = 0 if 'unmute' in op else 1
        return '1'

    def snapshot(self, op, conf, arg):
        """snapshot start answers the snapshot session, the picture's size and the path the console fetches it from
        over HTTP (its suffix, the codec, is the suffix of the conference's picture file); stop answers 1"""
        c = next((c for c in self.confs.values() if str(c['id']) == conf or c['no'] == conf), None)
        if c is None:
            return '2<SP>no such conference'
        if op == 'stop':
            return '1'
        if c['no'] not in self.snapshots:
            return '2<SP>no snapshot picture'
        f, w, h = self.snapshots[c['no']]
        sess, codec = self.next_id(), f.rsplit('.', 1)[-1]
        return '<SP>'.join(['1', 'ok', str(sess), conf, codec, str(w), str(h), '/snapshot/%s/%d.%s' % (c['no'], sess, codec), arg])

    def snapshot_file(self, path):
        """the bytes of the picture file of a snapshot path's conference (/snapshot/NUMBER/SESSION.CODEC), read on each fetch"""
        try:
            with open(self.snapshots[path.split('/')[2]][0], 'rb') as f:
                return f.read()
        except (IndexError, KeyError, OSError):
            return b''

    def iface(self, name, unit):
        return 'in %s %s' % (name, unit)

    def show(self, what):
        a = self.a
        sp = '<SP>'
        m = re.match(r'in (\S+) (\S+) (ip|ipv6) (\S+)$', what)
        if m:
            ctx = self.iface(m.group(1), m.group(2))
            kind = m.group(3) + ' ' + m.group(4)
            if kind == 'ip address':
                v = self.value(ctx, 'ip address').split()
                return sp.join(v) if len(v) == 2 else ''
            if kind == 'ipv6 address':
                return self.value(ctx, 'ipv6 address')
            if kind == 'ip address-ppp':
                return 'enable' if self.find(ctx, 'pppoe enable') else 'disable'
            if kind == 'ip address-dhcp':
                return 'enable' if self.find(ctx, 'ip address dhcp') else 'disable'
            if kind == 'ip address-ppp-auth':
                pap = self.value(ctx, 'ppp pap sent-username').split()
                if len(pap) == 3:
                    return sp.join(['pap', pap[0], pap[2]])
                host, pwd = self.value(ctx, 'ppp chap hostname'), self.value(ctx, 'ppp chap password')
                return sp.join(['chap', host, pwd]) if host else 'none'
            if kind == 'ip address-dhcp-info':
                return 'renew' + sp + self.value(ctx, 'ip dhcp lease max-renew-time', '0')
            if kind == 'ip mac-address':
                mac = '00:1e:7a:00:00:%02x' % (int(m.group(2).split('/')[-1]) + 1)
                clone = self.value(ctx, 'mac-address')
                return mac + (sp + clone if clone else '')
            if kind == 'ip bridge':
                return 'enable' if self.find(ctx, 'bridge-group 1') else 'disable'
            if kind == 'ip nat':
                return 'enable' if self.find(ctx, 'ip nat inside') else 'disable'
            if kind == 'ip ip-connect':
                return 'enable' if self.find(None, 'ip connect') else 'disable'
            if kind == 'ip address-dhcp-pool':
                pool = 'ip dhcp pool default'
                rng = self.value(pool, 'range').split()
                return 'enable %s %s' % tuple(rng) if self.find(pool, 'dhcp server') and len(rng) == 2 else 'disable'
        if what == 'interface ethernet-name':
            return 'GigabitEthernet'
        if what == 'ip route static-table':
            return ''.join('<option>' + sp.join(l.split()[2:5]) for l in self.lines(None) if l.startswith('ip route '))
        if what == 'ipv6 route static-table':
            return ''.join('<option>' + sp.join(l.split()[2:4]) for l in self.lines(None) if l.startswith('ipv6 route '))
        m = re.match(r'application service (\S+)$', what)
        if m:
            return self.service(m.group(1))
        if what == 'call-manager cdr xml':
            on = lambda k: '1' if self.find(None, 'call-manager cdr %s on' % k) else '0'
            return ('<cdr><local-cdr><enable>%s</enable><days>%s</days></local-cdr><radius-cdr><enable>%s</enable>'
                    '</radius-cdr></cdr>') % (on('local'), self.value(None, 'call-manager cdr local days', '30'), on('radius'))
        if what == 'web max-port':
            return '<voice-max-port-information><port>4</port></voice-max-port-information>'
        if what == 'web voice port':
            return self.voice_ports()
        if what == 'web voice voip':
            x = ''.join('<voice-voip tag="%s"><destination-pattern>%s</destination-pattern></voice-voip>'
                        % (k.split()[2], esc(self.value(k, 'destination-pattern')))
                        for k in self.cfg if k and re.match(r'dial-peer voice \d+ voip$', k))
            return '<voice-voip-information>%s</voice-voip-information>' % x
        if what == 'web voice service':
            v = 'voice service voip'
            return ('<voice-service-information><fax-protocol>%s</fax-protocol><fax-rate>%s</fax-rate>'
                    '</voice-service-information>') % (self.value(v, 'fax protocol', 't38'), self.value(v, 'fax rate', '14400'))
        if what == 'web sip-server':
            x = ''.join('<server><ip-addr>%s</ip-addr><port>%s</port><priority>%s</priority></server>' % tuple(
                (l.split() + ['', '', '', ''])[1:4]) for l in self.lines('sip-ua') if l.startswith('sip-server '))
            return '<sip-server-information>%s</sip-server-information>' % x
        if what == 'web trunk-equip-info':
            x = ''.join('<e1-info slot="%s" port="%s" sig-type="%s" clock-source="%s"/>' % (
                s, p, self.value('controller e1 %s/%s' % (s, p), 'signalling-type', 'isdn'),
                self.value('controller e1 %s/%s' % (s, p), 'clock-source', 'slave')) for s, p in E1_PORTS)
            return '<trunk-equip-information>%s</trunk-equip-information>' % x
        m = re.match(r'web trunk (\d+)/(\d+)$', what)
        if m:
            return self.e1_port(m.group(1), m.group(2))
        if what == 'voip-interface config':
            return '\r\n'.join(l.replace(' 0/', '0/') for l in self.lines('voice service voip') if l.startswith('voip-interface'))
        if what == 'clock-http':
            tz = self.value(None, 'clock timezone', 'GMT 0 0').split()
            return sp.join(tz[:3] + time.strftime('%Y/%m/%d %H:%M:%S %a').split())
        if what == 'username-http':
            return sp.join(l.split()[1] for l in self.lines(None) if l.startswith('username '))
        if what == 'system kt sub':
            return 'Host name : %s\r\nUp time   : %d sec\r\nSessions  : %d' % (
                self.value(None, 'hostname'), time.time() - self.started, len(self.sessions))
        if what == 'system license xml':
            return ('<license><service name="call-manager"><item id="1" desc="Registered devices" value="500"/>'
                    '<item id="2" desc="Concurrent calls" value="100"/></service><service name="media-server">'
                    '<item id="3" desc="Media sessions" value="64"/></service></license>')
        if what.startswith('nms system '):
            return self.nms(what[11:])
        m = re.match(r'call-manager statistics registration (terminal|trunk) xml$', what)
        if m:
            regs = self.regs if m.group(1) == 'terminal' else {}
            return '<registration><total>%d</total><in-service>%d</in-service></registration>' % (
                len(regs), sum(1 for v in regs.values() if v))
        m = re.match(r'call-manager domain sessiones http (\S+)$', what)
        if m:   # per terminal id: 1 (registered) when one of its numbers is, else 2; 3 closing characters the console drops
            return '_'.join('1' if any(self.regs.get(n) for n in self.search('(&(objectClass=cmocTerminal)(cmatTag=%s))' % t).get(
                'cmatAddressString', [])) else '2' for t in m.group(1).split('_')) + '_\r\n'
        if what.startswith('call-manager domain sip-server session http'):
            return '_'.join('%s:%s' % kv for kv in sorted(self.regs.items()))
        m = re.match(r'(\S+) sscp smm$', what)
        if m and m.group(1) in ROLE_CLI:
            return self.sscp_smm(ROLE_CLI[m.group(1)])
        m = re.match(r'presence-server presencegroup (messenger|address-client) (?:summary|(\S+) (\S+)) http$', what)
        if m:
            return self.presence_show(*m.groups())
        if what == 'ivr scenario http':
            d = self.ftp_path('/hd/scenario')
            names = sorted(os.listdir(d)) if d and os.path.isdir(d) else []
            return '<scenarios>%s</scenarios>' % ''.join('<scenario name="%s" path="%s" desc="%s"/>' % (
                esc(n), esc(n), esc(n)) for n in names if os.path.isdir(os.path.join(d, n)))
        if what == 'all-session transcoding count http':
            return '<sessions><session count="%d" max="32"/></sessions>' % len(self.transcoding)
        if what == 'transcoding session monitoring xml':
            keys = ('id', 'req_server', 'reqsvr_ip', 'start_time', 'my_port', 'src_codec', 'dst_ip', 'dst_port', 'dst_codec')
            return '<sessions>%s</sessions>' % ''.join(
                '<session %s/>' % ' '.join('%s="%s"' % (k, esc(str(t.get(k, '0')))) for k in keys) for t in self.transcoding)
        if what in ('run', 'running-config'):
            out = []
            for ctx, lst in self.cfg.items():
                if ctx:
                    out.append(ctx)
                out.extend((' ' if ctx else '') + l for l in lst)
            return '\n'.join(out) + '\n'
        if what == 'apfs status sync':
            return 'done\r\n'
        if what == 'utilize current cpu-memory':
            t, u, f = meminfo()
            return '%d%s%d %d %d' % (cpu(), sp, t, u, f)
        if what == 'call-manager call count http':
            return sp.join(str(x) for x in (len(self.calls), 100, sum(1 for v in self.regs.values() if v), 500))
        if what == 'call-manager media-service server count http':
            return '%d%s%d' % (len(self.confs), sp, sum(len(c['parties']) for c in self.confs.values()))
        m = re.match(r'presence-server all-session (messenger|address-client) count$', what)
        if m:
            return '%d%s1000' % (sum(1 for s in self.sessions if s.role == 'presence'), sp)
        if what == 'conference session summary':
            return ''.join('<TR><TD>' + '<TD>'.join([c['name'], str(c['id']), '2', c['kind'], c['start'], str(int(time.time() - time.mktime(
                time.strptime(c['start'], '%Y-%m-%d %H:%M:%S')))), c['media'], str(len(c['parties'])), '0', c['no'], c['floor'],
                c['layout'], c['arrange'], c['video'], str(c['id'])])
                for c in self.confs.values())
        m = re.match(r'conference session (\S+)$', what)
        if m:
            c = next((c for c in self.confs.values() if str(c['id']) == m.group(1) or c['no'] == m.group(1)), None)
            # as an MCU, seats parties up to the layout's seats (A<n>_x: n+1, S<n>: n), the others at -1
            lay = re.match(r'(A?)\D*(\d*)', (c or {}).get('video', ''))
            seats = int(lay.group(2) or 0) + len(lay.group(1))
            return ''.join('<TR><TD>' + '<TD>'.join([p, 'card0', p, p, str(v['state']), a.host, '1' if v['class'] == '1' else '0',
                                                    v['class'], v['media'], p, str(v['mute']), str(v['vmute']), str(i if i < seats else -1), str(v['floor']), '5', '5'])
                           for i, (p, v) in enumerate((c or {'parties': {}})['parties'].items()))
        if what == 'call-manager call http':
            # fields in the order of http.CActiveCall's constructor: id, calling number and name, called number
            # and name, start, duration (seconds), audio codec, video codec, recording flag
            return ''.join('<TR><TD>' + '<TD>'.join([k, c['from'], c['from'], c['to'], c['to'], c['start'],
                                                    str(int(time.time() - time.mktime(time.strptime(c['start'], '%Y-%m-%d %H:%M:%S')))),
                                                    'G.711U', '', '0'])
                           for k, c in self.calls.items())
        if what.startswith('system '):
            return {'system system-type': 'linux', 'system device-type': 'ip-pbx', 'system apos-info': 'stand-in 1.0'}.get(
                what, 'stand-in')
        return '% Unknown command: show ' + what

    def presence_show(self, kind, group, what):
        """the presence server's clients per presence group of the directory: the summary (group None)
        or the sessions of one group (0: all) in one column (all, a status, latest/old directory or profile)"""
        sp = '<SP>'
        names = dict((g['msatTag'][0], g.get('cn', [''])[0]) for g in self.entries('(objectClass=msocPresGroup)') if 'msatTag' in g)
        mine = [c for c in self.presence if c['kind'] == kind]
        if group is None:
            out = []
            for tag, name in sorted(names.items()):
                cs = [c for c in mine if c['group'] == tag]
                n = lambda f: str(sum(1 for c in cs if f(c)))
                states = [n(lambda c, st=st: c['status'] == st) for st in ('online', 'away', 'working', 'absence', 'conference')]
                out.append(sp.join([tag, name, str(len(cs))] + (states if kind == 'messenger' else []) +
                                   [n(lambda c: not c['old']), n(lambda c: c['old'])] + ([] if kind == 'messenger' else ['0'])))
            return '\n'.join(out)
        cs = [c for c in mine if group in ('0', c['group']) and (what in ('all', c['status']) or
              (what.startswith('latest') and not c['old']) or (what.startswith('old') and c['old']))]
        return '\n'.join(sp.join([str(c['id']), c['user'], self.a.host, names.get(c['group'], '')] +
                                  (['default'] if kind != 'messenger' else []) + ['old' if c['old'] else 'latest'] +
                                  ['cn=%s,ou=users,%s' % (c['user'], self.a.base_dn)]) for c in cs)

    def service(self, name):
        sp, g = '<SP>', lambda p: 'enable' if self.find(None, p) else 'disable'
        if name == 'ftp':
            ports = self.value(None, 'ftp port').split()
            return sp.join([g('ftp server'), ports[1] if len(ports) > 3 else '21', ports[3] if len(ports) > 3 else '20'])
        if name == 'http':
            return sp.join([g('http server'), self.value(None, 'http port', '80'), 'auth' if self.find(None, 'http auth') else 'noauth'])
        if name == 'ldap':
            port = self.value('ldap', 'slapd')
            return sp.join(['enable' if port else 'disable', port or str(self.a.ldap_port),
                            self.value('ldap', 'rootdn'), self.value('ldap', 'rootpw')])
        if name in ('telnet', 'snmp'):
            return sp.join([g(name + ' server'), self.value(None, name + ' port', '23' if name == 'telnet' else '161')])
        if name == 'ntp':
            ctx = 'script ntpdate default'
            on = 'enable' if ctx in self.cfg else 'disable'
            rows = [sp.join([str(i), l.split()[-1]]) for i, l in enumerate([l for l in self.lines(ctx) if l.startswith('server ')], 1)]
            return '<option>'.join([sp.join([on, self.value(ctx, 'resynchronize', '60 0').split()[0]])] + rows)
        if name == 'syslog':
            rows = [sp.join(l.split()[4:6]) for l in self.lines(None) if l.startswith('logging host ser ')]
            return '<option>'.join([sp.join([g('logging on'), self.value(None, 'logging event', '6')])] + rows)
        if name == 'ddns':
            ctx = 'dyndns default'
            auth = self.value(ctx, 'authentication username').split()
            return sp.join(['enable' if ctx in self.cfg else 'disable', self.value(ctx, 'servername'), self.value(ctx, 'hostname'),
                            auth[0] if auth else '', auth[2] if len(auth) > 2 else '', self.value(ctx, 'domain-lifetime', '0')])
        if name == 'dns':
            return '1' + ''.join('<option>%d%s%s' % (i, sp, l.split()[-1]) for i, l in enumerate(
                [l for l in self.lines(None) if l.startswith('dns name-server ')], 1))
        return '% Unknown command: show application service ' + name

    def voice_ports(self):
        out = []
        for slot, port, kind in VOICE_PORTS:
            ps = '%s/%s' % (slot, port)
            vp = 'voice-port ' + ps
            peer = next((k for k in self.cfg if k and k.startswith('dial-peer voice') and k.endswith(' pots')
                         and self.find(k, 'port ' + ps)), None)
            val = lambda prefix, d='': self.value(peer, prefix, d) if peer else d
            items = [('type', kind), ('destination-pattern', val('destination-pattern')),
                     ('caller-id', 'enable' if self.find(vp, 'caller-id enable') else 'disable'),
                     ('caller-id-type', self.value(vp, 'caller-id type', 'bellcore')),
                     ('input-gain', self.value(vp, 'input gain', '0')), ('output-gain', self.value(vp, 'output gain', '0')),
                     ('connection-plar', self.value(vp, 'connection plar')), ('user-name', val('user-name')),
                     ('user-password', val('user-password')), ('preference', val('preference', '0')),
                     ('huntstop', 'enable' if peer and self.find(peer, 'huntstop') else 'disable')]
            out.append('<voice-port slot="%s" port="%s">%s</voice-port>' % (
                slot, port, ''.join('<%s>%s</%s>' % (k, esc(v), k) for k, v in items)))
        return '<voice-port-information>%s</voice-port-information>' % ''.join(out)

    def e1_port(self, slot, port):
        ctx, vp = 'controller e1 %s/%s' % (slot, port), 'voice-port %s/%s' % (slot, port)
        on = lambda c, p: 'enable' if self.find(c, p) else 'disable'
        groups = ''.join('<channel-group group="%s" timeslots="%s"/>' % (l.split()[1], l.split()[-1])
                         for l in self.lines(ctx) if l.startswith('channel-group '))
        items = [('clock-source', self.value(ctx, 'clock-source', 'slave')), ('signalling-type', self.value(ctx, 'signalling-type', 'isdn')),
                 ('isdn-protocol-emulate', self.value(ctx, 'isdn protocol-emulate', 'user')),
                 ('isdn-virtual-connect', on(ctx, 'isdn virtual-connect')), ('isdn-immediate-disc', on(ctx, 'isdn immediate-disc')),
                 ('isdn-n303', self.value(ctx, 'isdn n303', '1')), ('isdn-t303', self.value(ctx, 'isdn t303', '4')),
                 ('isdn-t310', self.value(ctx, 'isdn t310', '10')), ('r2-get-calling-number', on(ctx, 'r2 get-calling-number')),
                 ('dial-tone-generate', on(vp, 'dial-tone-generate')), ('compand-type', self.value(vp, 'compand-type', 'a-law')),
                 ('r2-busyout-action', self.value(vp, 'busyout action', 'none'))]
        return '<e1-port slot="%s" port="%s">%s%s</e1-port>' % (slot, port, groups, ''.join('<%s>%s</%s>' % (k, v, k) for k, v in items))

    def nms(self, what):
        if what == 'cpu':
            return str(cpu())
        t, u, f = meminfo()
        # the console shows total - (heap free + 4096-byte free blocks / 1024) as used: half the free memory each
        if what == 'heap':
            return '%d %d %d' % (t, u, f // 2)
        if what == 'memory':
            return '4096 10 %d' % ((f - f // 2) // 4)
        st = shutil.disk_usage(self.a.ftp_root)
        mb = lambda n: '%dM' % (n // 1048576)
        return '<disk><partition mounted="/hd"><total>%s</total><used>%s</used><avail>%s</avail><use%%>%d%%</use%%></partition></disk>' % (
            mb(st.total), mb(st.used), mb(st.free), st.used * 100 // max(st.total, 1))

    def sscp_smm(self, role):
        port = self.a.roles.get(role, 0)
        servers = ''.join('<server c="%s" s="%s" ip="%s" pt="%d" st="BIND" pl="primary"/>' % (role, r, self.a.host, p)
                          for r, p in sorted(self.a.roles.items()) if r != role)
        clients = ''.join('<client c="smm" s="%s" ip="%s" pt="%d" st="%s" pl="-"/>' % (
            role, s.peer[0], s.peer[1], 'BIND' if s.bound else 'UNBIND') for s in self.sessions if s.port == port)
        return '<sscp><servers>%s</servers><clients>%s</clients></sscp>' % (servers, clients)


def esc(s):
    return str(s).replace('&', '&amp;').replace('<', '&lt;').replace('>', '&gt;').replace('"', '&quot;')


def meminfo():
    try:
        v = dict((l.split(':')[0], int(l.split()[1])) for l in open('/proc/meminfo'))
        t, f = v['MemTotal'] // 1024, v.get('MemAvailable', v['MemFree']) // 1024
        return t, t - f, f
    except Exception:
        return 1024, 512, 512


def cpu():
    try:
        return min(100, int(os.getloadavg()[0] * 100 / (os.cpu_count() or 1)))
    except Exception:
        return 0


def netinfo():
    rows = []
    try:
        for l in open('/proc/net/dev').readlines()[2:]:
            dev, v = l.split(':', 1)
            v = v.split()
            rows.append((dev.strip(), int(v[0]) // 1024 % 2 ** 31, int(v[8]) // 1024 % 2 ** 31))
    except Exception:
        pass
    return rows or [('lo', 0, 0)]


# ---------------------------------------------------------------------------------------------
# the web manager's lines (selmerex): logging history, software upgrade, the version it shows
# ---------------------------------------------------------------------------------------------
def web_manager(box, line):
    """Answers 'show logging history' (one <option> record per message: time, level, text),
    'upgrade <path>' (installs a package put under the FTP root; its file name becomes the
    version) and 'show system apos-info' once a package is installed. Saves, reboots, upgrades and
    ended configuration batches go into the history. None for every other line."""
    hist = box.__dict__.setdefault('history', [(box.started, 'notice', 'System started')])
    note = lambda level, text: hist.append((time.time(), level, text))
    if line == 'show logging history':
        return ''.join('<option>%s<SP>%s<SP>%s' % (time.strftime('%Y-%m-%d %H:%M:%S', time.localtime(t)), l, s)
                       for t, l, s in hist)
    if line.startswith('upgrade '):
        path = line[8:].strip()
        p = box.ftp_path(path)
        if not p or not os.path.isfile(p):
            note('error', 'Upgrade failed: no package ' + path)
            return '% No such package: ' + path
        box.version = os.path.splitext(os.path.basename(p))[0]
        note('notice', 'Software upgraded to ' + box.version)
        return 'Upgrade complete: ' + box.version
    if line == 'show system apos-info' and 'version' in box.__dict__:
        return box.version
    if line in ('write', 'reboot', 'end'):
        note('notice' if line != 'reboot' else 'warning', {'write': 'Configuration saved', 'reboot': 'System restart',
                                                           'end': 'Configuration changed'}[line])
    return None


# ---------------------------------------------------------------------------------------------
# SSCP
# ---------------------------------------------------------------------------------------------
class SscpSession:
    def __init__(self, sock, peer, role, port):
        self.sock, self.peer, self.role, self.port = sock, peer, role, port
        self.bound, self.mode, self.session_id, self.binding_id, self.msg_id = False, '', 0, 0, 0
        self.wlock = threading.Lock()

    def send(self, ctype, cmd, key, xml):
        data = xml.encode('utf-8')
        with self.wlock:
            self.msg_id += 1
            hdr = HDR.pack(0x51, VERSION, ctype, category(cmd), cmd, self.msg_id, key, 0, 0, self.session_id,
                           self.binding_id, 0, 0, 0, 0, 0, len(data))
            self.sock.sendall(hdr + data)


def document(kind, name, key, children):
    root = ET.Element('SSCP')
    el = ET.SubElement(root, kind, name=name)
    if kind != 'Notify':
        el.set('id', str(key))
    for tag, attrs, text in children:
        c = ET.SubElement(el, tag, {k: str(v) for k, v in attrs.items()})
        if text is not None:
            c.text = text
    return '<?xml version="1.0" encoding="utf-8" standalone="yes"?>' + ET.tostring(root, encoding='unicode')


def ok(extra=None, **attrs):
    return [('Result', dict(dict(id=0, name='success'), **attrs), None)] + (extra or [])


def fail(reason, **attrs):
    return [('Result', dict(dict(id=2, name=reason), **attrs), None)]


class Sscp:
    def __init__(self, box):
        self.box = box

    def answer(self, s, name, req):
        b, a = self.box, self.box.a
        child = lambda tag: req.find(tag)
        attr = lambda tag, k, d='': (child(tag).get(k, d) if child(tag) is not None else d)
        if name == 'SSCPBinding':
            with LOCK:
                s.bound, s.mode = True, attr('CallManager', 'mode', '0')
                s.session_id, s.binding_id = b.next_id(), b.next_id()
            return ok([('FTP', dict(ip=a.host, port=a.ftp_port, id=a.ftp_id, pwd=a.ftp_pwd), None),
                       ('Info', dict(ldapIp=attr('CallManager', 'ldapIp') or a.host), None)])
        if name == 'SSCPUnBinding':
            s.bound = False
            return ok()
        if name == 'CLI':
            lines = [c.get('v', '') for c in req.findall('CLI')]
            return ok([('CLIResult', {}, b.cli(lines))])
        if name == 'ReadySendFile':
            with LOCK:
                sid = b.next_id()
                b.uploads[str(sid)] = dict(type=attr('Upload', 'type', '0'), path='/hd/upload/%d' % sid, fileId=str(uuid.uuid4()))
                os.makedirs(b.ftp_path(b.uploads[str(sid)]['path']), exist_ok=True)
            u = b.uploads[str(sid)]
            return ok([('Session', dict(id=sid, path=u['path'], fileId=u['fileId']), None)])
        if name == 'CompleteSendFile':
            sid, path, size = attr('Session', 'id'), attr('Session', 'path'), attr('Session', 'filesize', '-1')
            p = b.ftp_path(path)
            with LOCK:
                u = b.uploads.pop(sid, None)
            if u is None or not p or not os.path.isfile(p) or (size.isdigit() and os.path.getsize(p) != int(size)):
                return fail('file not complete')
            threading.Timer(0.2, self.notify_all, ('CompleteUploadNotify', ok([('Session', dict(id=sid), None), (
                'Package', dict(display=os.path.basename(path), path=path), None)]), 1204)).start()
            return ok([('Session', dict(id=sid), None)])
        if name == 'DeleteMediaServiceFile' and attr('Info', 'pkver'):
            # a whole announcement package: the language folder of its version that the upload filled
            p = b.ftp_path('/hd/minetor/sys_announ/%s/%s' % (attr('Info', 'pkver'), {'1': 'KOR', '2': 'ENG'}.get(attr('Info', 'l'), '')))
            if not p or not os.path.isdir(p):
                return fail('file not found')
            shutil.rmtree(p)
            return ok()
        if name == 'DeleteMediaServiceFile':
            p = b.ftp_path(os.path.join(attr('Info', 'path', '/hd/tone'), attr('Info', 'fn')))
            if not p or not os.path.isfile(p):
                return fail('file not found')
            os.remove(p)
            return ok()
        if name == 'ChangeMediaServiceNotify':
            b.store('media-service', 'type %s %s' % (attr('Info', 'type'), attr('Addr', 'v') or attr('Announ', 'id')))
            return ok()
        if name in ('GetMediaSessionSize', 'GetUploadingSessionSize'):
            src = b.media if name == 'GetMediaSessionSize' else [dict(t=u['type']) for u in b.uploads.values()]
            n = lambda *ts: sum(1 for x in src if str(x.get('t')) in ts)
            info = dict(type=attr('Info', 'type', '1'), rbt=n('3', '6'), moh=n('4', '7'), cid=n('8', '9'), announ=n('2', '5'))
            if name == 'GetMediaSessionSize':
                info.update(ums=len(src) - sum(info[k] for k in ('rbt', 'moh', 'cid', 'announ')), callc=len(b.calls),
                            totalms=len(src), recMx=64)
            else:
                info.update(announP=0)
            return ok([('Info', info, None)])
        if name == 'GetMediaSessionInfo':
            t = attr('Info', 'type', '1')
            rows = [('MS', x, None) for x in b.media if t in ('0', '1') or str(x.get('t')) == t]
            return ok(rows, tp=1, cp=1)
        if name == 'GetSystemInfo':
            tm, um, fm = meminfo()
            st = shutil.disk_usage(a.ftp_root)
            return ok([('Info', dict(cpu=cpu(), tmem=tm, umem=um, fmem=fm, s=b.status, mss=64, css=len(b.media)), None),
                       ('MHdd', dict(dev='/dev/hd', mDir='/hd', t=st.total // 1048576, u=st.used // 1048576, f=st.free // 1048576), None)])
        if name == 'GetNetworkInfo':
            rows = netinfo()
            return ok([('Network', dict(sp=1000, recv=sum(r[1] for r in rows) % 2 ** 31, send=sum(r[2] for r in rows) % 2 ** 31), None)] +
                      [('Interface', dict(dev=d, sp=1000, total=(r + t) % 2 ** 31, recv=r, send=t), None) for d, r, t in rows])
        if name == 'SetSystemInfo':
            b.status = int(attr('Info', 's', '1') or 1)
            b.store(None, 'ums smtp %s %s %s' % (attr('UMS', 'smtpI'), attr('UMS', 'smtpP'), attr('UMS', 'ea')))
            return ok()
        if name == 'UpdateUMSNotify':
            return ok()
        if name == 'OperateFile':
            return self.operate_file(req)
        if name == 'OperateMailBox':
            return self.operate_mailbox(req)
        if name == 'OperateMail':
            return self.operate_mail(req)
        return fail('unknown request ' + name)

    def operate_file(self, req):
        b = self.box
        v = req.find('Type').get('v', '0') if req.find('Type') is not None else '0'
        files = []
        d = b.ftp_path('/hd/tone')
        if d and os.path.isdir(d):
            files = sorted(f for f in os.listdir(d) if os.path.isfile(os.path.join(d, f)))
        out = [('Type', dict(v=v), None)]
        if v == '1':
            out += [('File', dict(id=i, n=f, p='/hd/tone/' + f), None) for i, f in enumerate(files, 1)]
        elif v in ('2', '4'):
            addr = req.find('Addr').get('id', '') if req.find('Addr') is not None else ''
            out += [('Addr', dict(id=addr), None)]
        elif v == '3':
            ids = req.find('File').get('id', '') if req.find('File') is not None else ''
            for i in ids.split(','):
                if i.isdigit() and 0 < int(i) <= len(files):
                    os.remove(os.path.join(d, files[int(i) - 1]))
            out += [('File', dict(id=ids), None)]
        return ok(out, tp=1, cp=1)

    def operate_mailbox(self, req):
        b = self.box
        v = req.find('Type').get('v', '0')
        mb = req.find('MailBox')
        ai = mb.get('ai', '') if mb is not None else ''
        out = [('Type', dict(v=v), None)]
        ids = ai.split(',')                     # the console's mail box lists send a pool's address ids in one request
        box = lambda i: dict(a=i, api='1', ai=i, p='1', u=i, ic=0, oc=0, sc=0, dc=0, qt=30720, us=0, b=0)
        with LOCK:
            if v == '1':
                for i in ids:
                    b.mailboxes[i] = box(i)
                    self.mail_path(i, '/hd/storage/UMS_UMS/' + i)
            elif v == '2':                      # a box's configuration set again (synchronize): kept, or made if this server lacks it
                for i in ids:
                    b.mailboxes.setdefault(i, box(i))
            elif v == '4':
                for i in ids:
                    self.mail_path(i, None)
                if [i for i in ids if b.mailboxes.pop(i, None) is None]:
                    return fail('no such mailbox', tp=1, cp=1)
            elif v == '5':
                tgt = req.find('Target').get('ai', '')
                if ai in b.mailboxes:
                    b.mailboxes[tgt] = dict(b.mailboxes.pop(ai), a=tgt, ai=tgt)
                    b.mails[tgt] = b.mails.pop(ai, [])
            elif v == '6':
                b.mails[ai] = []
            if v in ('1', '4', '6', '7', '2'):
                out.append(('MailBox', dict(ai=ai), None))
            elif v == '3':
                q = mb.get('qu', '') if mb is not None else ''
                out += [('MailBox', x, None) for k, x in sorted(b.mailboxes.items()) if q in ('', '*') or q in k]
        return ok(out, tp=1, cp=1)

    def mail_path(self, ai, path):
        """the UMS server keeps its mail box's folder on the number (umatMailPath of the umocMailAddr whose cmatTag is ai)"""
        a = self.box.a
        ldap = ['-x', '-H', 'ldap://%s:%d' % (a.host, a.ldap_port), '-D', 'cn=Manager,' + a.base_dn, '-w', a.ldap_pwd]
        try:
            out = subprocess.run(['ldapsearch', '-LLL', '-o', 'ldif-wrap=no', '-b', a.base_dn] + ldap +
                                 ['(&(objectClass=umocMailAddr)(cmatTag=%s))' % ai, 'umatMailPath'], capture_output=True, text=True, timeout=10).stdout
            for dn in [l[4:] for l in out.splitlines() if l.startswith('dn: ')]:
                if path is None and 'umatMailPath:' not in out:
                    continue
                mod = 'dn: %s\nchangetype: modify\n%s: umatMailPath\n%s' % (dn, 'delete' if path is None else 'replace', '' if path is None else 'umatMailPath: %s\n' % path)
                subprocess.run(['ldapmodify'] + ldap, input=mod, capture_output=True, text=True, timeout=10)
        except (OSError, subprocess.SubprocessError):
            pass

    def operate_mail(self, req):
        b = self.box
        v = req.find('Type').get('v', '0')
        m = req.find('Mail')
        ai = m.get('ai', '') if m is not None else ''
        out = [('Type', dict(v=v), None)]
        with LOCK:
            lst = b.mails.setdefault(ai, [])
            if v == '1':
                out += [('Mail', x, None) for x in lst]
            elif v == '2':
                tgt = req.find('Target').get('ai', '')
                moved = [x for x in lst if x['mid'] == m.get('id')]
                lst[:] = [x for x in lst if x not in moved]
                b.mails.setdefault(tgt, []).extend(moved)
            elif v == '3':
                lst[:] = [x for x in lst if x['mid'] != m.get('id')]
        return ok(out, tp=1, cp=1)

    def notify_all(self, name, children, cmd, role=None):
        n = 0
        xml = document('Notify', name, 0, children)
        for s in list(self.box.sessions):
            if s.bound and s.mode == '0' and (role is None or s.role == role):
                try:
                    s.send(NOTIFY, cmd, 0, xml)
                    n += 1
                except OSError:
                    pass
        return n


class SscpHandler(socketserver.BaseRequestHandler):
    def handle(self):
        srv = self.server
        if srv.role == 'cm' and srv.box.find(None, 'call-manager shutdown'):
            return
        s = SscpSession(self.request, self.client_address, srv.role, srv.server_address[1])
        with LOCK:
            srv.box.sessions.append(s)
        log('sscp %s: connect %s:%d' % (s.role, *s.peer))
        buf = b''
        try:
            while True:
                data = self.request.recv(65536)
                if not data:
                    break
                buf += data
                while len(buf) >= HDR.size:
                    h = HDR.unpack_from(buf)
                    if h[1] != VERSION or h[-1] < 0:
                        buf = b''
                        break
                    if len(buf) < HDR.size + h[-1]:
                        break
                    payload, buf = buf[HDR.size:HDR.size + h[-1]].decode('utf-8', 'replace'), buf[HDR.size + h[-1]:]
                    if h[2] == REQUEST:
                        self.request_frame(s, h, payload)
        except OSError:
            pass
        finally:
            with LOCK:
                srv.box.sessions.remove(s)
            log('sscp %s: close %s:%d' % (s.role, *s.peer))

    def request_frame(self, s, h, payload):
        cmd, key = h[4], h[6]
        try:
            req = ET.fromstring(payload.encode('utf-8'))[0]      # a Request, or a Notify sent as a request
            name = req.get('name')
            children = self.server.sscp.answer(s, name, req)
        except Exception as e:
            log('sscp %s: bad request %r: %s' % (s.role, payload[:200], e))
            req, name, children = None, 'Unknown', fail(str(e))
        xml = document('Response', name, req.get('id', key) if req is not None else key, children)
        log('sscp %s: %s -> %s' % (s.role, payload[payload.find('<Request'):][:300], xml[xml.find('<Response'):][:300]))
        s.send(RESPONSE, cmd, key, xml)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


# ---------------------------------------------------------------------------------------------
# device HTTP-CLI
# ---------------------------------------------------------------------------------------------
class HttpHandler(socketserver.StreamRequestHandler):
    def handle(self):
        box = self.server.box
        while True:
            head = b''
            while not head.endswith(b'\r\n\r\n'):
                c = self.rfile.read(1)
                if not c:
                    return
                head += c
            lines = head.decode('utf-8', 'replace').split('\r\n')
            req = lines[0]
            path = req[req.find(' ') + 1:req.rfind(' HTTP/')] if ' HTTP/' in req else '/'
            auth = next((l.split(' ', 2)[-1] for l in lines if l.lower().startswith('authorization: basic ')), '')
            want = base64.b64encode(('%s:%s' % (box.a.http_id, box.a.http_pwd)).encode()).decode()
            if box.find(None, 'http auth') and auth != want:
                body = 'You must be authenticated to use this service!'
            elif path.startswith('/snapshot/'):     # the picture alone: the console reads this reply raw
                data = box.snapshot_file(path)
                log('http: %s -> %d bytes' % (path, len(data)))
                self.wfile.write(data)
                self.wfile.flush()
                continue
            else:
                body = self.run(box, path)
            log('http: %s -> %r' % (path, body[:200]))
            self.wfile.write(('HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nConnection: Keep-Alive\r\n\r\n'
                              '<HTML><BODY>%s</BODY></HTML>' % body).encode('utf-8'))
            self.wfile.flush()

    @staticmethod
    def run(box, path):
        if path.endswith('/CR'):
            path = path[:-3]
        path = urllib.parse.unquote(path).replace('\\/', '\0')
        segs = path.strip('/').split('/')
        if not segs or segs[0] not in ('exec', 'configure'):
            return '2<SP>unknown path'
        lines, cur = [], []
        for seg in segs[1:] + ['']:
            if seg == '':
                if cur:
                    lines.append(' '.join(cur).replace('\0', '/'))
                cur = []
            else:
                cur.append(seg)
        return box.cli(lines, configure=segs[0] == 'configure')


# ---------------------------------------------------------------------------------------------
# event manager (XML over TCP, messages end with <EOF>)
# ---------------------------------------------------------------------------------------------
class EmHandler(socketserver.BaseRequestHandler):
    def handle(self):
        box, a, buf = self.server.box, self.server.box.a, b''
        while True:
            data = self.request.recv(65536)
            if not data:
                return
            buf += data
            while b'<EOF>' in buf:
                msg, buf = buf.split(b'<EOF>', 1)
                reply = self.answer(box, a, msg.decode('utf-8', 'replace'))
                log('em: %s -> %s' % (msg[:200], reply[:200]))
                self.request.sendall(reply.encode('ascii', 'replace'))

    def answer(self, box, a, msg):
        try:
            root = ET.fromstring(msg[msg.find('<cmd'):])
        except ET.ParseError as e:
            return '<cmd code="0"><result>0</result><errMsg>%s</errMsg></cmd>' % esc(e)
        code = root.get('code', '0')
        cl = root.find('client')
        with LOCK:
            if cl is not None:
                box.em_clients[(cl.get('ip'), cl.get('dataport'))] = dict(cl.attrib, code=code)
            if code == '160':
                key = (root.findtext('ip'), root.findtext('clientdataport'))
                if root.findtext('value') == '0':
                    box.em_clients.pop(key, None)
                else:
                    box.em_clients[key] = dict(ip=key[0], dataport=key[1], code=code)
            if code == '120':
                box.store(None, 'logging severity ' + (root.findtext('severity') or ''))
        if code == '190':
            return ('<cmd code="191"><result>1</result><log-db><ip>%s</ip><port>%d</port><database>CDR</database>'
                    '<login-id>%s</login-id><password>%s</password></log-db></cmd>') % (a.host, a.db_port, a.db_user, a.db_pwd)
        return '<cmd code="%s"><result>1</result></cmd>' % code


# ---------------------------------------------------------------------------------------------
# control port: lines from `pbxd.py alarm` / `pbxd.py ctl`
# ---------------------------------------------------------------------------------------------
class CtlHandler(socketserver.StreamRequestHandler):
    def handle(self):
        for raw in self.rfile:
            words = raw.decode('utf-8', 'replace').split()
            try:
                out = self.server.control(words) if words else ''
            except Exception as e:
                out = 'error %s' % e
            self.wfile.write((str(out) + '\n').encode('utf-8'))
            self.wfile.flush()


def make_control(box, sscp):
    def control(w):
        if w[0] == 'alarm':
            lvl, mod, sub = (w[1:4] + ['1', '10', '2'][len(w[1:4]):])[:3]
            text = ' '.join(w[4:]) or 'stand-in alarm'
            n = sscp.notify_all('Alarm', [('Alarm', dict(t=int(time.time()), mi=mod, si=sub, l=lvl, d='Alarm : ' + text), None)], 1701)
            # the day's alarm log the console's alarm history fetches over FTP (/hd/alarm/yyyyMMdd.log)
            os.makedirs(os.path.join(box.a.ftp_root, 'hd', 'alarm'), exist_ok=True)
            with open(os.path.join(box.a.ftp_root, 'hd', 'alarm', time.strftime('%Y%m%d.log')), 'a') as f:
                f.write('%s %s %s %s %s %s\n' % (time.strftime('%b %d %H:%M:%S'), lvl, box.a.host, mod, sub, text))
            return 'ok %d' % n
        with LOCK:
            if w[0] == 'call' and w[1] == 'add':
                cid = str(box.next_id())
                box.calls[cid] = {'from': w[2], 'to': w[3], 'start': time.strftime('%Y-%m-%d %H:%M:%S')}
                return 'ok ' + cid
            if w[0] == 'call' and w[1] == 'clear':
                box.calls.clear()
                return 'ok'
            if w[0] == 'register':
                box.regs[w[1]] = int(w[2]) if len(w) > 2 else 1
                return 'ok'
            if w[0] == 'media' and w[1] == 'add':
                box.media.append(dict(id=box.next_id(), t=w[2], ip=box.a.host, fn=w[3] if len(w) > 3 else '', ss=1,
                                      startT=int(time.time()), lev='f'))
                box.media[-1].update(x.split('=', 1) for x in w[4:] if '=' in x)  # e.g. scen=welcome da=7950 sa=1000
                return 'ok'
            if w[0] == 'presence' and w[1] == 'add':
                box.presence.append(dict(id=box.next_id(), kind='messenger' if w[2] == 'messenger' else 'address-client', group=w[3],
                                         user=w[4], status=(w[5:6] + ['online'])[0], old='old' in w[6:]))
                return 'ok'
            if w[0] == 'transcoding' and w[1] == 'add':
                box.transcoding.append(dict(id=box.next_id(), req_server='1', reqsvr_ip=box.a.host,
                                            start_time=int(time.time()), my_port=20000, src_codec=0, dst_ip=box.a.host,
                                            dst_port=20002, dst_codec=1))
                return 'ok'
            if w[0] == 'mail' and w[1] == 'add':
                box.mails.setdefault(w[2], []).append(dict(mid=str(box.next_id()), a=w[2], u=w[2], t=int(time.time()), d=10,
                                                           s=1024, mt=1, r=0, ac=0, vc=0, p='1'))
                return 'ok'
            if w[0] == 'event':
                text = ' '.join(w[1:]) or 'stand-in event'
                line = '<134>%s pbx 1 %d %d apcm 1.0 sys 1 1 0 <0> <0> xx %s' % (
                    time.strftime('%b %d %H:%M:%S'), time.time(), box.next_id(), text)
                targets = set(box.syslog_targets) | {(ip, int(p)) for ip, p in box.em_clients if p and p.isdigit()}
                with socket.socket(socket.AF_INET, socket.SOCK_DGRAM) as u:
                    for t in targets:
                        u.sendto(line.encode('utf-8'), t)
                return 'ok %d' % len(targets)
            if w[0] == 'snapshot':
                box.snapshots[w[1]] = (w[2], int((w[3:] + ['640'])[0]), int((w[4:] + ['480'])[0]))
                return 'ok'
            if w[0] == 'state':
                return repr(dict(sessions=[(s.role, s.peer, s.bound, s.mode) for s in box.sessions], confs=box.confs,
                                 calls=box.calls, regs=box.regs, em=list(box.em_clients)))
        return 'error unknown control ' + w[0]
    return control


def serve(a):
    a.roles = dict((r, int(p)) for r, p in (x.split(':') for x in a.sscp.split(',')))
    os.makedirs(a.ftp_root, exist_ok=True)
    box = Box(a)
    sscp = Sscp(box)
    servers = []
    for role, port in a.roles.items():
        srv = Server((a.host, port), SscpHandler)
        srv.box, srv.sscp, srv.role = box, sscp, role
        servers.append(srv)
    for port, handler in ((a.http, HttpHandler), (a.em, EmHandler), (a.control, CtlHandler)):
        srv = Server((a.host, port), handler)
        srv.box, srv.control = box, make_control(box, sscp)
        servers.append(srv)
    for srv in servers:
        threading.Thread(target=srv.serve_forever, daemon=True).start()
    log('pbxd: sscp %s, http %d, em %d, control %d, ftp root %s' % (a.sscp, a.http, a.em, a.control, a.ftp_root))
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        pass


def ctl(a, line):
    with socket.create_connection((a.host, a.control), timeout=5) as c:
        c.sendall((line + '\n').encode('utf-8'))
        print(c.makefile().readline().strip())


def main():
    p = argparse.ArgumentParser(description=__doc__, formatter_class=argparse.RawDescriptionHelpFormatter)
    p.add_argument('command', choices=['serve', 'alarm', 'ctl'])
    p.add_argument('words', nargs='*')
    p.add_argument('--host', default='127.0.0.1')
    p.add_argument('--sscp', default='cm:5062,mcu:5071,presence:5081,media:5041,ums:5101,rtpproxy:5091,'
                                     'recording:5111,ivr:5121,transcoding:5131', help='role:port list')
    p.add_argument('--http', type=int, default=8088)
    p.add_argument('--em', type=int, default=9000)
    p.add_argument('--control', type=int, default=5990)
    p.add_argument('--ftp-root', default=os.path.join(os.getcwd(), 'ftp'))
    p.add_argument('--ftp-port', type=int, default=2121)
    p.add_argument('--ftp-id', default='pbxadmin')
    p.add_argument('--ftp-pwd', default='router')
    p.add_argument('--http-id', default='pbxadmin')
    p.add_argument('--http-pwd', default='router')
    p.add_argument('--ldap-port', type=int, default=3389)
    p.add_argument('--ldap-pwd', default='secret')
    p.add_argument('--base-dn', default='dc=minetor,dc=com')
    p.add_argument('--db-port', type=int, default=5433)
    p.add_argument('--db-user', default='cdr')
    p.add_argument('--db-pwd', default='cdr')
    p.add_argument('--level', default='1')
    p.add_argument('--module', default='10')
    p.add_argument('--sub', default='2')
    p.add_argument('--text', default='stand-in alarm')
    a = p.parse_args()
    if a.command == 'serve':
        serve(a)
    elif a.command == 'alarm':
        ctl(a, 'alarm %s %s %s %s' % (a.level, a.module, a.sub, a.text))
    else:
        ctl(a, ' '.join(a.words))


if __name__ == '__main__':
    main()
