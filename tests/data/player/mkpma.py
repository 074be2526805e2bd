#!/usr/bin/env python3
"""Makes a sample .pma file in the layout the player's StreamReceiver reads (big-endian): HEAD (30 B), FILE (104 B),
two STREAM records (104 B each), DATA header (50 B), packets (type 118 video / 97 audio, time stamp in ms, length with
the 12-byte header, payload), INDEX (44 B + 12 B per key frame: time, offset from the first packet, packet number).
Video: ffmpeg's test picture, one frame per packet (MPEG-4 part 2 or H.264 Annex B, 320x240, 10 fps, a key frame each
second); audio: a 440 Hz tone as G.711 A-law, 160 bytes (20 ms) per packet.
Usage: mkpma.py OUT.pma [MPEG4|H264] [seconds]   (needs ffmpeg)"""
import struct, subprocess, sys

out, codec = sys.argv[1], (sys.argv[2] if len(sys.argv) > 2 else 'MPEG4')
secs, fps, created = (int(sys.argv[3]) if len(sys.argv) > 3 else 6), 10, 1704164645  # 2024-01-02 03:04:05 UTC


def ffmpeg(*args):
    return subprocess.run(['ffmpeg', '-v', 'error', '-f', 'lavfi', *args, '-'], check=True, capture_output=True).stdout


def start_codes(data):
    i = data.find(b'\0\0\1')
    while i >= 0:
        yield i
        i = data.find(b'\0\0\1', i + 3)


def frames(data, is_slice, is_header):
    """Cuts an elementary stream into pictures: headers and the picture that follows them make one frame."""
    cuts, has_pic = [0], False
    for i in start_codes(data):
        code = data[i + 3]
        if has_pic and (is_slice(code) or is_header(code)):
            cuts.append(i - 1 if i and data[i - 1] == 0 else i)
            has_pic = False
        has_pic = has_pic or is_slice(code)
    cuts.append(len(data))
    return [data[a:b] for a, b in zip(cuts, cuts[1:]) if b > a]


src = f'testsrc=size=320x240:rate={fps}'
if codec == 'H264':
    es = ffmpeg('-i', src, '-t', str(secs), '-pix_fmt', 'yuv420p', '-c:v', 'libx264', '-profile:v', 'baseline',
                '-g', str(fps), '-crf', '30', '-f', 'h264')
    video = [f if f.startswith(b'\0\0\0\1') else b'\0' + f for f in
             frames(es, lambda c: c & 31 in (1, 5), lambda c: c & 31 in (6, 7, 8, 9))]
    key = [f[4] & 31 in (5, 7, 8) for f in video]
else:
    es = ffmpeg('-i', src, '-t', str(secs), '-c:v', 'mpeg4', '-g', str(fps), '-bf', '0', '-q:v', '10',
                '-flags', '+bitexact', '-f', 'm4v')
    video = frames(es, lambda c: c == 0xb6, lambda c: c != 0xb6)
    key = [f[f.find(b'\0\0\1\xb6') + 4] >> 6 == 0 for f in video]
alaw = ffmpeg('-i', 'sine=frequency=440:sample_rate=8000', '-t', str(secs), '-c:a', 'pcm_alaw', '-f', 'alaw')

items = [(i * 1000 // fps, 1, 118, f, k) for i, (f, k) in enumerate(zip(video, key))]
items += [(i // 8, 0, 97, alaw[i:i + 160], False) for i in range(0, len(alaw), 160)]
packets, index, pos = b'', [], 0
for n, (ts, _, kind, payload, is_key) in enumerate(sorted(items, key=lambda x: x[:2]), 1):
    if is_key:
        index.append(struct.pack('>iii', ts, pos, n))
    packet = struct.pack('>iii', kind, ts, 12 + len(payload)) + payload
    packets += packet
    pos += len(packet)


def tag(name, size, fields=()):
    block = bytearray(size)
    block[:16] = name.encode()
    for at, value in fields:
        block[at:at + len(value)] = value
    return bytes(block)


def stream(kind, bandwidth, name, video=()):
    return tag('STREAM_PROFILE__', 104, [(73, bytes([kind])), (78, struct.pack('>HH', bandwidth, len(name))),
                                         (82, name.encode())] + ([(98, struct.pack('>HHH', *video))] if video else []))


with open(out, 'wb') as f:
    f.write(tag('HEAD_PROFILE____', 30))
    f.write(tag('FILE_PROFILE____', 104, [(48, struct.pack('>q', created)), (68, struct.pack('>i', secs * 1000))]))
    f.write(stream(0x76, 256, codec, (fps, 320, 240)))
    f.write(stream(0x61, 64, 'G711'))
    f.write(tag('DATA_PROFILE____', 50, [(20, struct.pack('>i', 50 + len(packets)))]) + packets)
    f.write(tag('INDEX_PROFILE___', 44, [(40, struct.pack('>i', len(index)))]) + b''.join(index))
