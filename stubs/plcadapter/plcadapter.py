#!/usr/bin/env python3
"""Stand-in for a network of power-line adapters, for tests and tries on a machine without devices.

One process plays every adapter of network.json (beside this file): one master and a few terminals
with their MACs, roles, master, firmware and boot versions, build information, names, group ID and
IP. It listens on UDP 127.0.0.1 at the program's default port 49152 and answers the datagrams that
the native library stand-in (stubs/hdplclib) sends for each command. Set the main window's PLC IP
field to 127.0.0.1 to reach it.

    python3 stubs/plcadapter/plcadapter.py [config.json] [port]

bcp2.json beside it is a BCP2 multihop network (AC adapters with either password, DC and DC-RW).
Multi-hop (relay.json): a terminal relays through its preferred upstream (route lock, MHP parameter
39), else its "upper" (config key), else straight to its master; "phyrate" is also the link cost
toward the master and the level of the CINR per carrier.

Config keys: "port", "build" (GET_BUILD_INFO values by name) and "adapters", each with "mac",
"role" (master/terminal), "master" (terminals), "local" (the one on the cable, answers dst 00x6),
optional "reachable" (false = never answers), "name", "group", "ip", "mask", "serial",
"firmware"/"date"/"time", "boot", "product", "phyrate" (Mbps), "agc", "repeater", "ethlinked"
(MACs for GET_ETHLINKED_PLC), "memory" ({"address": "hex bytes"} that READ_MEM reads, beside a
bootloader image), "debuglog" (records of 4 words for GET_DEBUG_LOG) and "build" overrides.
Ethernet statistics count the frames each adapter received. Written from the program's command
classes.

Wire format (little-endian), shared with stubs/hdplclib:
  request  44-byte header "HDPQ", ver 1, kind (1 cmd, 2 remote, 3 firmware chunk), flags, seq,
           dst MAC, via MAC, vcid, waitMs, access id, total, offset, chunk length; then the payload.
  reply    24-byte header "HDPR", ver 1, status (0 OK, 1 chunk ack), reserved, seq, src MAC,
           vcid|2, length; then the payload = exactly the bytes the command's UnpackReadData reads.
Decisions of this side (the library's are W1-W10 in its notes):
  * The reply goes to the request's source address; seq is echoed; src MAC is the answering
    (target) adapter, also when the request named dst 00x6 (= the locally attached adapter).
  * A relayed request (non-zero via, or kind 2) is answered only if the relay (00x6 = local
    adapter) and the target are both known, reachable and in the same PLC network (same master).
    A firmware chunk (kind 3) with via 00x6 is taken as sent straight to its dst.
  * A MAC not in the config, or an adapter with "reachable": false, gets no answer at all, so the
    library times out and the program's failure paths can be seen.
  * Firmware chunks are collected per target MAC; offset 0 starts a new image of `total` bytes.
    Every chunk but the last is acked with status 1; the last gets status 0 and [R,0,0,0]. The new
    image's version/date/time (image[48:80], [80:92], [92:100] when len > 112 and image[0] != 2)
    become the adapter's primary and active firmware; a bootloader image backs READ_MEM.
  * A code the adapter does not know is answered [1,0,0,0] (R = 1).
  * RESET_SYS, INITIAL_DEFAULT_WITH_RESET and INITIAL_DEFAULT_EXT with its reboot flag restart
    the adapter: its restart count goes up and a line "restart <MAC> <count>" is printed.
  * SYSTEMCMD text commands answer "OK!" or "ERROR": "ux_cmdlvl chg <pw> <level>", "ud_sparam
    set|get b <addr> [1 <hex>]" (set needs level 3), "uf_powerctrl unlock <pw>|lock",
    "uf_powerctrlindex set <n>" and "uf_not2to28 set <hex> [0]" (both need the unlock).
  * MHP parameters are kept per number and answered in full (the program wants every number).
"""
import json, os, socket, struct, sys, zlib

REQ = struct.Struct('<4sBBHI6s6sHHIIII')   # 44 bytes
REP = struct.Struct('<4sBBHI6sHI')         # 24 bytes
Z6 = bytes(6)
BUILD_IDS = ['OS', 'MultiHop', 'SerialBridge', 'E4', 'IPstack', 'QuickStartup', 'MhpEasy',
             'InstructionSet', 'VLAN', 'SSL', 'Signature', 'BCPversion', 'CMSRversion']


def mac_b(s):
    return bytes(int(x, 16) for x in s.split(':'))


def ip_b(s):
    return bytes(int(x) for x in s.split('.'))


def text(s, n):
    return s.encode('ascii', 'replace')[:n - 1].ljust(n, b'\0')


def put(buf, off, data):
    buf[off:off + len(data)] = data
    return buf


def ack(r=0):
    return bytes([r, 0, 0, 0])


# Set -> Get pairs kept as the Get's reply bytes: key: (get codes, set codes, reply length,
# copies (reply offset, request offset, count)). Both code columns (non-E4 / E4) are listed.
PAIRS = {
    'serialif':    ((0xA931, 0xB241), (0xA921, 0xB231), 8, ((1, 0, 1), (2, 3, 1), (3, 1, 1), (4, 2, 1))),
    'serialproto': ((0xB211, 0xB2C1), (0xB201, 0xB2B1), 32, ((1, 0, 7), (8, 8, 24))),
    'addranalysis': ((0xB341,), (0xB331,), 16, ((4, 0, 12),)),
    'groupid':     ((0xA971, 0xB2E1), (0xA961, 0xB2D1), 4, ((1, 0, 1),)),
    'speedtest':   ((0xA991, 0xB301), (0xA981, 0xB2F1), 20, ((4, 0, 16),)),
    'afcfunc':     ((0xA9D1, 0xB281), (0xA9C1, 0xB271), 4, ((1, 0, 1),)),
    'afc':         ((0xB3C1,), (0xB3D1,), 1032, ((4, 0, 1028),)),
    'startopo':    ((0xA951, 0xB261), (0xA941, 0xB251), 4, ((1, 0, 1),)),
    'cycreset':    ((0xAA11, 0xB321), (0xAA01, 0xB311), 4, ((1, 0, 2),)),
    'cycresetext': ((0xB681,), (0xB691,), 4, ((1, 0, 2),)),
    'netlog':      ((0xB361,), (0xB351,), 4, ((1, 0, 1),)),
    'serled':      ((0xB381,), (0xB371,), 4, ((1, 0, 1),)),
    'ipstack':     ((0xB571,), (0xB581,), 24, ((3, 0, 1), (4, 4, 20))),
    'vlan':        ((0xB5D1,), (0xB5E1,), 24, ((2, 0, 2), (4, 4, 20))),
    'masterid':    ((0x5C01,), (0x5B01,), 12, ((4, 0, 6),)),
    'macfilt':     ((0xB641,), (0xB651,), 252, ((2, 0, 1), (4, 4, 248))),
    'dep':         ((0xB501,), (0xB511,), 16, ((1, 0, 3), (4, 4, 12))),
    'cep':         ((0xB521,), (0xB531,), 12, ((1, 2, 1), (2, 0, 1), (3, 1, 1), (4, 4, 8))),
    'cepthresh':   ((0xB541,), (0xB551,), 76, ((4, 0, 72),)),
    'wofdm':       ((0xB5F1,), (0xB601,), 8, ((2, 2, 5),)),
    'bccon':       ((0xB611,), (0xB621,), 8, ((1, 0, 3), (4, 4, 12))),
    'mhpauth':     ((0xB591,), (0xB5A1,), 8, ((1, 0, 3), (4, 4, 3))),
}
PAIR_GET = {c: k for k, p in PAIRS.items() for c in p[0]}
PAIR_SET = {c: k for k, p in PAIRS.items() for c in p[1]}
# Plain acks [0,0,0,0]: start/stop/reset commands and Sets without a Get.
ACKS = {0xA0A1, 0xA161, 0xB051, 0xA0E1, 0xB071}
FIRMWARE = {0x6011, 0x6021, 0x6031, 0x60D1, 0xCD11, 0xCD41}
RESETS = {0xA121, 0xB631, 0xB011}
RESTARTS = {0x4001, 0xB011}     # RESET_SYS, INITIAL_DEFAULT_WITH_RESET
# Fixed-size Gets answered with R=0 and zero data: code -> reply length
ZERO_GETS = {0xB561: 12}
# GET/SET_MHP_PARAM parameters: id -> (value size, factory default); the ids of MHP_V2 only with
# CMSR version 2. Id 39 (a MAC) is big-endian, the others little-endian.
MHP_DEFAULTS = {1: (2, 10), 2: (2, 30), 3: (1, 3), 4: (1, 6), 5: (1, 3), 16: (1, 3), 17: (1, 8),
                32: (1, 4), 33: (1, 4), 34: (2, 10), 35: (2, 20), 36: (1, 5), 37: (1, 40),
                38: (1, 1), 39: (6, 0), 18: (1, 1), 19: (1, 1), 20: (1, 8), 40: (1, 40),
                41: (1, 20), 64: (1, 0), 65: (1, 40), 66: (1, 20), 67: (1, 10)}
MHP_V2 = {18, 19, 20, 40, 41, 64, 65, 66, 67}
# GET_CEP_THRESH_INFO factory table: 12 FEC rows of 6 PAM thresholds in quarter dB (the
# program's default table in SQLiteDataItemPLCTerminal)
CEP_THRESH = bytes([144, 120, 97, 73, 46, 38, 94, 74, 54, 34, 12, 4, 108, 86, 65, 43, 19, 11,
                    114, 92, 71, 48, 23, 15, 119, 97, 74, 52, 27, 19, 121, 99, 77, 54, 28, 20,
                    124, 102, 79, 56, 30, 22, 127, 104, 81, 58, 32, 24, 86, 68, 49, 31, 10, 2,
                    99, 80, 59, 40, 16, 8, 106, 86, 66, 45, 21, 13, 111, 91, 70, 48, 24, 16])
# GET_MISC_INFO: sub-replies are cut to what the client's GetParamSize takes: 4 bytes for the
# command classes that keep the default size.
MISC_SIZE4 = {0xA151, 0xB081, 0xA631, 0xB3E1, 0x5401, 0x5C01, 0xA6A1, 0xA621, 0x5A01, 0x5901,
              0xA511, 0xB111, 0xB391}


class Adapter:
    def __init__(self, cfg, build):
        self.cfg = cfg
        self.mac = mac_b(cfg['mac'])
        self.is_master = cfg.get('role', 'terminal') == 'master'
        self.master = self.mac if self.is_master else mac_b(cfg['master'])
        self.local = bool(cfg.get('local'))
        self.reachable = cfg.get('reachable', True)
        self.build = dict(build, **cfg.get('build', {}))
        v = (cfg.get('firmware', '1.046g_D.0000000'), cfg.get('date', ''), cfg.get('time', ''))
        self.active = self.primary = v
        self.secondary = ('', '', '')
        self.boot = cfg.get('boot', '')
        self.bootimg = b''
        self.fw = {}            # code -> image being received (bytearray)
        self.mem = {int(a, 0): bytes.fromhex(h) for a, h in cfg.get('memory', {}).items()}
        self.debuglog = [[int(str(w), 0) for w in r] for r in cfg.get('debuglog', [])]
        self.eth = [0, 0]       # Ethernet statistics: frames and octets received
        self.powerctrl = None   # (level, table) while power-control mode runs
        self.restarts = 0
        self.reset()

    def reset(self):
        """Factory defaults: every stored setting back to the configured values."""
        c = self.cfg
        self.name = c.get('name', '')
        self.ip, self.mask = ip_b(c.get('ip', '0.0.0.0')), ip_b(c.get('mask', '255.255.255.0'))
        self.ipv6 = bytes(16)
        self.store = {k: bytearray(p[2]) for k, p in PAIRS.items()}
        self.store['groupid'][1] = c.get('group', 0)
        if self.bi('BCPversion') >= 2:          # BCP 2 firmware counts as 2.100e and later
            self.store['bccon'] = bytearray(16)
        put(self.store['ipstack'], 3, b'\1' + self.ip + self.mask)
        put(self.store['masterid'], 4, self.master)
        put(self.store['cepthresh'], 4, CEP_THRESH)
        self.keyhash = 0
        self.terms = {}         # registered terminal MAC -> key hash
        self.qos = {}           # policy id -> 252-byte reply
        self.store['wofdm'][3:5] = b'\1\1'   # W-OFDM mode: band division 1/1, channel 1
        self.powermap = {}      # index -> (level, table)
        self.conapp = None      # stored SET_CONAPP_PARAM request
        self.records = []       # CONAPP records (6 bytes each)
        self.mhp = self.mhp_defaults()  # MHP parameter id -> value bytes
        self.cmdlvl, self.unlocked, self.sparam, self.sysvals = 1, False, {}, {}

    def mhp_defaults(self):
        v2 = self.bi('CMSRversion') >= 2
        return {i: v.to_bytes(n, 'big' if i == 39 else 'little')
                for i, (n, v) in MHP_DEFAULTS.items() if v2 or i not in MHP_V2}

    def bi(self, name):
        return self.build.get(name, 0)


class Network:
    def __init__(self, cfg):
        build = cfg.get('build', {})
        self.ads = [Adapter(a, build) for a in cfg['adapters']]
        self.by_mac = {a.mac: a for a in self.ads}
        self.local = next((a for a in self.ads if a.local), self.ads[0])

    def resolve(self, kind, dst, via):
        """Adapter that answers, or None (no reply)."""
        if kind == 2 or via != Z6:
            relay = self.local if via == Z6 else self.by_mac.get(via)
            if relay is None or not relay.reachable:
                return None
            tgt = relay if dst == Z6 else self.by_mac.get(dst)
            if tgt is None or tgt.master != relay.master:
                return None
        else:
            tgt = self.local if dst == Z6 else self.by_mac.get(dst)
        return tgt if tgt is not None and tgt.reachable else None

    def peers(self, ad):
        """Adapters on the other end of the PLC links of ad (master: its terminals)."""
        if ad.is_master:
            return [a for a in self.ads if a.master == ad.mac and a is not ad]
        m = self.by_mac.get(ad.master)
        return [m] if m else []

    def chain(self, ad):
        """ad and the adapters its route to the master goes through: each relays through its
        preferred upstream (route lock, MHP parameter 39), else its "upper", else the master."""
        c = [ad]
        while not c[-1].is_master:
            ups = [self.by_mac.get(bytes(c[-1].mhp.get(39, Z6))), self.by_mac.get(mac_b(c[-1].cfg.get('upper', ad.cfg['master'])))]
            c.append(next((u for u in ups if u and u.master == ad.master and u not in c), self.by_mac[ad.master]))
        return c

    # ---------------------------------------------------------------- commands
    def handle(self, ad, code, req):
        if code in PAIR_GET:
            return bytes(ad.store[PAIR_GET[code]])
        if code == 0xB201 and len(req) <= 4:        # GET_FLASH_IPSETTING (E4) shares B201
            return ack() + ad.ip + ad.mask
        if code in PAIR_SET:
            k = PAIR_SET[code]
            if k == 'bccon':                        # GET_FLASH_BCCON is as long as the Set
                ad.store[k] = bytearray(max(8, len(req)))
            rep = ad.store[k]
            for ro, so, n in PAIRS[k][3]:
                part = req[so:so + n]
                rep[ro:ro + len(part)] = part[:max(0, len(rep) - ro)]
            if k == 'ipstack':
                ad.ip, ad.mask = bytes(rep[4:8]), bytes(rep[8:12])
            return ack()
        if code in ACKS:
            return ack()
        if code in ZERO_GETS:
            return ack().ljust(ZERO_GETS[code], b'\0')
        if code in RESTARTS or (code == 0xB631 and req[:1] == b'\1'):   # B631: reboot flag
            ad.restarts += 1
            print('restart %s %d' % (ad.mac.hex(':').upper(), ad.restarts), flush=True)
        if code in RESETS:
            ad.reset()
        if code in RESETS or code in RESTARTS:
            return ack()
        h = HANDLERS.get(code)
        return h(self, ad, bytes(req).ljust(8, b'\0')) if h else ack(1)

    def status(self, ad, req):
        ext = 1 if req[:1] == b'\1' and ad.bi('BCPversion') >= 2 else 0
        r = bytearray(196 if ext else 124)
        r[1], r[2], r[4], r[5], r[6] = (1 if ad.is_master else 2), ext, 1, 1, 100
        put(r, 10, ad.mac)
        put(r, 16, text(ad.active[0], 32))
        put(r, 80, text(ad.boot, 32))
        r[113] = 1 if ad.is_master else 0
        put(r, 114, ad.master)
        return bytes(r)

    def imgversion(self, ad, req):
        r = bytearray(224)
        put(r, 12, text(ad.boot, 32))
        for off, (v, d, t) in ((48, ad.active), (108, ad.primary), (168, ad.secondary)):
            put(r, off, text(v, 32) + text(d, 12) + text(t, 12))
        return bytes(r)

    def imgversion_ext(self, ad, req):
        r = bytearray(300)
        put(r, 4, text(ad.boot, 32))
        for off, (v, d, t) in ((36, ad.active), (124, ad.primary), (212, ad.secondary)):
            put(r, off, text(ad.cfg.get('product', ''), 32) + text(v, 32) + text(d, 12) + text(t, 12))
        return bytes(r)

    def build_info(self, ad, req):
        r = bytearray(6)
        for i, n in enumerate(BUILD_IDS, 1):
            r += bytes([i, ad.bi(n)])
        return bytes(r)

    def associated(self, ad, req):
        macs = [a.mac for a in self.peers(ad)] if ad.is_master else []
        start = int.from_bytes(req[2:4], 'little') if ad.bi('MultiHop') == 1 else 0
        part = macs[start:start + 238]
        if ad.bi('MultiHop') == 1:
            head = struct.pack('<BBHBBH', 0, 0, start, len(part), 0, len(macs))
        else:
            head = bytes([0, 0, 0, 0, len(part), 0, 0, 0])
        return head + b''.join(part)

    def ethlinked(self, ad, req):
        macs = b''.join(mac_b(m) for m in ad.cfg.get('ethlinked', [])[:63])
        return (ack() + macs).ljust(388, b'\0')

    def repeater(self, ad, req):
        return bytes([0, ad.cfg.get('repeater', 0), 0, 0])

    def agc(self, ad, req):
        return bytes([0, ad.cfg.get('agc', 0), 0, 0])

    def serialno(self, ad, req):
        return ack() + text(ad.cfg.get('serial', ''), 32)

    def termname(self, ad, req):
        return ack() + text(ad.name, 32)

    def flashparam_get(self, ad, req):
        code = int.from_bytes(req[4:8], 'little')
        if code == 1:
            return ack() + struct.pack('<I', 8) + ad.ip + ad.mask
        if code == 3:
            return bytes([0, 3, 0, 0]) + struct.pack('<I', 32) + text(ad.name, 32)
        if code == 4:
            return bytes([0, 4, 0, 0]) + struct.pack('<I', 16) + ad.ipv6
        return ack(1)

    def flashparam_set(self, ad, req):
        code, data = int.from_bytes(req[4:8], 'little'), req[12:]
        if code == 1:
            ad.ip, ad.mask = data[0:4], data[4:8]
            put(ad.store['ipstack'], 4, ad.ip + ad.mask)
        elif code == 3:
            ad.name = data[:32].split(b'\0')[0].decode('latin-1')
        elif code == 4:
            ad.ipv6 = data[:16].ljust(16, b'\0')
        else:
            return ack(1)
        return ack()

    def ipv6stack(self, ad, req):                 # link-local (from the MAC), then the flash IPv6
        eui = bytes([ad.mac[0] ^ 2]) + ad.mac[1:3] + b'\xff\xfe' + ad.mac[3:]
        addrs = [b'\xfe\x80' + bytes(6) + eui] + ([ad.ipv6] if any(ad.ipv6) else [])
        return (ack() + b''.join(a[:8] + bytes(8) + bytes([64, 0, 1, 0]) + a + bytes(12)
                                 for a in addrs)).ljust(336, b'\0')

    def networklog(self, ad, req):
        return (ack() + struct.pack('<H', 1)).ljust(1208, b'\0')   # writePoint must be >= 1

    def readmem(self, ad, req):
        addr = int.from_bytes(req[:4], 'little')
        data = bytearray(1024)
        for base, seg in [(0, ad.bootimg)] + list(ad.mem.items()):
            part = seg[max(0, addr - base):max(0, addr + 1024 - base)]
            data[max(0, base - addr):max(0, base - addr) + len(part)] = part
        return bytes(req[:8]).ljust(8, b'\0') + bytes(data[:1024])

    def debuglog(self, ad, req, head=8):
        recs = ad.debuglog[:20 if req[0] == 0 else 62]
        return (ack().ljust(head, b'\0') + b''.join(struct.pack('<4I', *r) for r in recs)).ljust(1000, b'\0')

    def ethstatics(self, ad, req):
        return (ack() + struct.pack('<III', ad.eth[0], ad.eth[1], ad.eth[0])).ljust(36, b'\0')

    def ethstatics_clr(self, ad, req):
        ad.eth = [0, 0]
        return ack()

    def powerctrl_start(self, ad, req):
        ad.powerctrl = (req[432], req[:432])
        return ack()

    def powerctrl_get(self, ad, req):
        lv, tbl = ad.powerctrl or (0, bytes(432))
        return bytes([0, lv, 0, 0]) + tbl

    def powerctrl_stop(self, ad, req):
        ad.powerctrl = None
        return ack()

    def phyrate(self, ad, req):
        ps = self.peers(ad)
        return bytes([0, len(ps), 0, 0]) + b''.join(
            p.mac + struct.pack('>H', int(p.cfg.get('phyrate', 100) * 8.192)) for p in ps)

    def ce_phyrate(self, ad, req):
        p = self.by_mac.get(req[:6])
        return ack() + struct.pack('<I', (p.cfg.get('phyrate', 100) if p else 0) * 1000)

    def cinrmap(self, ad, req):                   # CINR in dB falling over the 432 carriers, from "phyrate"
        db = [ad.cfg.get('phyrate', 100) / 4 + 8 - 16 * i / 431 for i in range(432)]
        return bytes([0, ad.cfg.get('agc', 0), 0, 0]) + b''.join(struct.pack('<H', int(65535 * 10 ** (-d / 10))) for d in db)

    def tonemap(self, ad, req):
        ps = [p.mac for p in self.peers(ad)]
        start = int.from_bytes(req[2:4], 'little')
        part = ps[start:start + 128]
        body = b''.join(m + struct.pack('<H', (1 << 1) | 1) for m in part)
        return (struct.pack('<BBHHH', 0, len(part), start, len(ps), 0) + body).ljust(1032, b'\0')

    def syscmd(self, ad, req):
        cmd = req.split(b'\0')[0].decode('latin-1').split()
        if cmd[:2] == ['uf_phyrate', 'get'] and len(cmd) > 2:
            p = next((a for a in self.ads if a.mac.hex().upper() == cmd[2].upper()), None)
            return ('%d Mbps' % p.cfg.get('phyrate', 100)).encode() if p else b'ERROR'
        ok = True
        if cmd[:2] == ['ux_cmdlvl', 'chg'] and len(cmd) == 4 and cmd[3].isdigit():
            ad.cmdlvl = int(cmd[3])
        elif cmd[:3] == ['ud_sparam', 'get', 'b'] and len(cmd) == 4:
            return ('%s: %s\0' % (cmd[3], ad.sparam.get(cmd[3], 'ff'))).encode()
        elif cmd[:3] == ['ud_sparam', 'set', 'b'] and len(cmd) == 6 and ad.cmdlvl >= 3:
            ad.sparam[cmd[3]] = cmd[5]
        elif cmd[:1] == ['uf_powerctrl'] and len(cmd) > 1 and cmd[1] in ('unlock', 'lock'):
            ad.unlocked = cmd[1] == 'unlock' and len(cmd) == 3
        elif len(cmd) > 2 and cmd[0] in ('uf_powerctrlindex', 'uf_not2to28') and cmd[1] == 'set' and ad.unlocked:
            ad.sysvals[cmd[0]] = cmd[2:]
        else:
            ok = False
        return b'OK!\0' if ok else b'ERROR\0'     # NUL-terminated text

    def khash(self, key):
        return zlib.crc32(bytes(key[:16]))

    def indkey_get(self, ad, req):
        return ack() + struct.pack('<I', ad.keyhash).ljust(16, b'\0')

    def indkey_set(self, ad, req):
        ad.keyhash = self.khash(req[:16])
        return ack()

    def term_macs(self, ad, req):
        ms = list(ad.terms)[:128]
        return (bytes([0, len(ms), 0, 0]) + b''.join(ms)).ljust(772, b'\0')

    def term_key(self, ad, req):
        h = ad.terms.get(bytes(req[:6]))
        return (ack() if h is not None else ack(1)) + struct.pack('<I', h or 0).ljust(16, b'\0')

    def term_set(self, ad, req):
        ad.terms[bytes(req[:6])] = self.khash(req[8:24])
        return ack()

    def term_del(self, ad, req):
        return ack() if ad.terms.pop(bytes(req[:6]), None) is not None else ack(1)

    def qos_num(self, ad, req):
        return bytes([0, len(ad.qos), 0, 0])

    def qos_get(self, ad, req):
        r = ad.qos.get(int.from_bytes(req[:4], 'little'))
        return bytes(r) if r else ack(1).ljust(252, b'\0')

    def qos_set(self, ad, req):                   # policy id 0: the next free id
        pid = int.from_bytes(req[:4], 'little') or max(ad.qos, default=0) + 1
        ad.qos[pid] = ack() + req[4:252].ljust(248, b'\0')
        return ack()

    def qos_del(self, ad, req):                   # policy id 0: every policy
        pid = int.from_bytes(req[:4], 'little')
        if pid == 0:
            ad.qos.clear()
        return ack() if pid == 0 or ad.qos.pop(pid, None) else ack(1)

    def powermap_get(self, ad, req):
        lv, tbl = ad.powermap.get(req[0], (2, bytes(432)))
        return bytes([0, 0, lv, 0]) + tbl

    def powermap_set(self, ad, req):
        ad.powermap[req[0]] = (req[1], req[4:436].ljust(432, b'\0'))
        return ack()

    def mhp_auth_clr(self, ad, req):
        ad.store['mhpauth'] = bytearray(8)
        return ack()

    def multihop(self, ad, req):                  # CF11: route info and MHP family
        t, p = req[0], req[1]
        if t in (0, 1):                           # GET_ROUTE_INFO / GET_NEXT_ROUTE_INFO
            ps = self.peers(ad)
            start = int.from_bytes(req[2:4], 'little')
            part = ps[start:start + 100]
            ent = b''
            for x in part:                        # path ad .. x, relays nearest first; a link's
                path = self.chain(x)[::-1] if ad.is_master else self.chain(ad)  # cost: its lower end's phyrate
                cost = [min(255, (b if ad.is_master else a).cfg.get('phyrate', 100)) for a, b in zip(path, path[1:])]
                ent += x.mac + struct.pack('<HBBBB', len(path) - 1, len(path) - 1, 0, cost[-1], cost[-1])
                ent += b''.join(r.mac + bytes([c, 0]) for r, c in zip(path[1:-1], cost))
            if ad.bi('MultiHop') == 1:
                head = struct.pack('<BBHHHHH', t, 0, 0, len(ps), start, len(part), 0)
            else:
                head = struct.pack('<BBHBBH', t, 0, 0, start, len(part), len(ps))
            return head + ent
        if (t, p) == (0x10, 0x00):
            n = 48 if ad.bi('CMSRversion') < 2 else 68 if ad.bi('BCPversion') >= 2 else 64
            tlv = b''.join(bytes([i]) + v for i, v in ad.mhp.items())
            return (bytes([t, p, 0, 0, 0, 0, 0, 0]) + tlv).ljust(n, b'\0')
        if (t, p) == (0x11, 0x00):                # only the parameters sent change
            tlv, i = req[4:int.from_bytes(req[2:4], 'little')], 0
            while i < len(tlv) and tlv[i] in ad.mhp:
                n = MHP_DEFAULTS[tlv[i]][0]
                ad.mhp[tlv[i]] = bytes(tlv[i + 1:i + 1 + n])
                i += 1 + n
            return bytes([t, p, 0, 0])
        if (t, p) == (0x10, 0x02):
            r = bytearray(48)
            put(r, 0, bytes([t, p, 0, 0]) + text('CMSR1', 6) + b'\1\0' + ad.mac + ad.master)
            return bytes(r)
        if (t, p) == (0x10, 0x03):
            return bytes([t, p, 0, 1 if ad.is_master else 2]).ljust(12, b'\0')
        if (t, p) in ((0x14, 0x00), (0x14, 0x03)):
            if p == 0:
                ad.mhp = ad.mhp_defaults()
            return bytes([t, p, 0, 0])
        return bytes([t, p, 1, 0])

    def conapp(self, ad, req):                    # CF51: CONAPP family
        t, p = req[0], req[1]
        if (t, p) == (0x10, 0x00):
            if ad.conapp:
                node = 1 if ad.conapp[2] == 6 else 2
                return bytes([t, p, 0, node]) + ad.conapp[4:]
            # factory state: the limit function is there (flag 1) and off (1)
            if ad.is_master:
                return bytes([t, p, 0, 1, 1, 1]).ljust(8 if ad.bi('BCPversion') >= 2 else 6, b'\0')
            return bytes([t, p, 0, 2, 1, 1]).ljust(16 if ad.bi('BCPversion') >= 2 else 13, b'\0')
        if (t, p) == (0x11, 0x00):
            ad.conapp = bytes(req)
            return bytes([t, p, 0, 0])
        if (t, p) == (0x14, 0x00):
            ad.conapp, ad.records = None, []
            return bytes([t, p, 0, 0])
        if (t, p) == (0x11, 0x01):
            start = int.from_bytes(req[6:8], 'little')
            recs = [bytes(req[i:i + 6]) for i in range(8, len(req) - 5, 6)]
            ad.records = ad.records[:start] + recs
            return bytes([t, p, 0, 0]) + struct.pack('>HH', start, len(ad.records))
        if (t, p) == (0x10, 0x01):
            start = int.from_bytes(req[6:8], 'little')
            part = ad.records[start:start + 200]
            return (bytes([t, p, 0, 0, 0, 0]) + struct.pack('<HHH', len(ad.records), start, len(part))
                    + b''.join(part))
        return bytes([t, p, 1, 0])

    def misc(self, ad, req):
        out = bytearray(ack())
        for i in range(min(req[0] if req else 0, 40)):
            rec = req[4 + 12 * i:16 + 12 * i]
            code = int.from_bytes(rec[:2], 'little')
            sub = self.handle(ad, code, rec[4:12])
            if code in MISC_SIZE4:
                sub = sub[:4]
            elif code == 0x1701:
                sub = sub[:8 * sub[1]]
            if len(out) + 4 + len(sub) > 1444:
                break
            out += struct.pack('<HH', code | 2, 0) + sub
        return bytes(out)

    def firmware(self, ad, code, total, off, chunk):
        """One firmware chunk; returns (status, payload)."""
        if off == 0 or len(ad.fw.get(code, b'')) != total:
            ad.fw[code] = bytearray(total)
        img = ad.fw[code]
        img[off:off + len(chunk)] = chunk
        if off + len(chunk) < total:
            return 1, b''
        img = bytes(img)
        if code in (0xCD11, 0xCD41):
            ad.bootimg = img
        elif len(img) > 112 and img[0] != 0x02:
            new = tuple(img[a:b].split(b'\0')[0].decode('latin-1')
                        for a, b in ((48, 80), (80, 92), (92, 100)))
            if new != ad.primary:
                ad.secondary = ad.primary
            ad.active = ad.primary = new
        return 0, ack()


N = Network
HANDLERS = {
    0xB021: N.misc, 0xA141: N.status, 0xB1F1: N.repeater, 0xB041: N.repeater,
    0xA151: N.associated, 0xA1F1: N.imgversion, 0xB091: N.imgversion_ext, 0xA221: N.serialno,
    0xA171: N.ethlinked, 0xB061: N.ethlinked, 0xB081: N.build_info, 0xB221: N.termname,
    0xA511: N.networklog, 0xB111: N.networklog, 0xC111: N.readmem,
    0xA361: N.qos_num, 0xB3A1: N.qos_get, 0xB3B1: N.qos_set, 0xA381: N.qos_del,
    0xA631: N.cinrmap, 0xB3E1: N.cinrmap, 0x1701: N.phyrate, 0xB391: N.ce_phyrate,
    0xA4A1: N.flashparam_get, 0xB5C1: N.ipv6stack, 0xA491: N.flashparam_set,
    0x5901: N.term_macs, 0x5A01: N.term_key, 0x5701: N.term_set, 0x5801: N.term_del,
    0x5401: N.indkey_get, 0x5301: N.indkey_set,
    0xA6A1: N.powermap_get, 0xA6B1: N.powermap_set, 0xA1D1: N.agc, 0xDFF1: N.syscmd,
    0xA611: N.powerctrl_start, 0xA621: N.powerctrl_get, 0xA081: N.powerctrl_stop,
    0xA501: lambda n, ad, req: n.debuglog(ad, req, 4), 0xB101: N.debuglog,
    0xB661: N.ethstatics, 0xB671: N.ethstatics_clr,
    0xCF11: N.multihop, 0xCF51: N.conapp, 0xB5B1: N.mhp_auth_clr, 0xA571: N.tonemap,
}


def serve(net, port):
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(('127.0.0.1', port))
    print('plcadapter: %d adapters on udp 127.0.0.1:%d (local %s)'
          % (len(net.ads), port, net.local.mac.hex(':').upper()), flush=True)
    while True:
        data, src = sock.recvfrom(65536)
        if len(data) < REQ.size:
            continue
        magic, ver, kind, _, seq, dst, via, vcid, _, _, total, off, clen = REQ.unpack_from(data)
        if magic != b'HDPQ' or ver != 1:
            continue
        payload = data[REQ.size:REQ.size + clen]
        ad = net.resolve(kind, dst, via)
        what = 'no answer'
        if ad is not None:
            ad.eth = [ad.eth[0] + 1, ad.eth[1] + len(data)]
            if kind == 3 or vcid in FIRMWARE:
                status, rep = net.firmware(ad, vcid, total, off, payload)
            else:
                status, rep = 0, net.handle(ad, vcid, payload)
            sock.sendto(REP.pack(b'HDPR', 1, status, 0, seq, ad.mac, vcid | 2, len(rep)) + rep, src)
            what = '%s status %d len %d' % (ad.mac.hex(':').upper(), status, len(rep))
        print('%04X kind %d dst %s via %s -> %s' % (vcid, kind, dst.hex(':').upper(),
              via.hex(':').upper(), what), flush=True)


def main(argv):
    here = os.path.dirname(os.path.abspath(__file__))
    path = next((a for a in argv if not a.isdigit()), os.path.join(here, 'network.json'))
    with open(path) as f:
        cfg = json.load(f)
    port = next((int(a) for a in argv if a.isdigit()), cfg.get('port', 49152))
    serve(Network(cfg), port)


if __name__ == '__main__':
    try:
        main(sys.argv[1:])
    except KeyboardInterrupt:
        pass
