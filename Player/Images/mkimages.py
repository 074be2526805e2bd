#!/usr/bin/env python3
"""Writes the player's embedded images as blank placeholders (one flat grey each, 24-bit BMPs, at the size its
control or layout implies), under the resource names Player/Resources/*.cs load.
Run from Player/: python3 Images/mkimages.py"""
import glob, os, re, struct

SIZES = {'InfoBg': (286, 50), 'InfoBg1': (216, 296), 'InfoLabelBg': (170, 14), 'LeftBar': (17, 1), 'RightBar': (16, 1),
         'LeftMode': (17, 110), 'RightMode': (16, 110), 'MidModeBg': (1, 110), 'LeftTop': (17, 29), 'RightTop': (16, 29),
         'MidTop': (100, 29), 'MidTopBg': (1, 29), 'PanelMid': (286, 1), 'Screen': (320, 240), 'SearchBg': (286, 166),
         'viewInfoBg': (6, 9), 'detailSearchBg': (276, 156), 'randomaccessBarBg': (140, 14), 'randomaccessMidBg': (2, 14),
         'randomaccessActive': (1, 14), 'randomaccessActiveMid': (1, 14), 'playSpeedBarBg': (133, 21), 'slider': (18, 11),
         'playTimeBg': (175, 16), 'playTimeBg1': (170, 17), 'modeBg': (100, 90), 'randomButtonsBg': (166, 23),
         'Buttons.arrow': (6, 9), 'Buttons.': (18, 18), 'Jog.': (113, 120), 'ModeButtons.start': (34, 34),
         'ModeButtons.pause': (36, 34), 'ModeButtons.stop': (35, 34), 'ModeButtons.fileOpen': (36, 23),
         'ModeButtons.plus': (26, 17), 'ModeButtons.minus': (26, 17), 'ModeButtons.': (30, 26)}
GREYS = {'Normal': 0x80, 'Hover': 0xa0, 'Click': 0x60, 'Active': 0xc0}


def bmp(w, h, grey):
    data = (bytes([grey]) * (w * 3) + b'\0' * (-w * 3 % 4)) * h
    return (b'BM' + struct.pack('<IHHI', 54 + len(data), 0, 0, 54)
            + struct.pack('<IiiHHIIiiII', 40, w, h, 1, 24, 0, len(data), 2835, 2835, 0, 0) + data)


def ico(size, grey):
    pixels = bytes([grey, grey, grey, 255]) * (size * size) + b'\0' * (size * size // 8)
    head = struct.pack('<IiiHHIIiiII', 40, size, size * 2, 1, 32, 0, len(pixels), 0, 0, 0, 0)
    return (struct.pack('<HHH', 0, 1, 1) + struct.pack('<BBBBHHII', size, size, 0, 0, 1, 32, len(head) + len(pixels), 22)
            + head + pixels)


names = set()
for cs in glob.glob('src/Player/Resources/*.cs'):
    names.update(re.findall(r'"Player\.Images\.([^"]+)"', open(cs, encoding='utf-8').read()))
for name in sorted(names):
    stem, ext = name.rsplit('.', 1)
    path = 'Images/' + stem.replace('.', '/') + '.' + ext
    if ext == 'ico':
        blob = ico(32, 0x80)
    else:
        key = stem.replace('New.Player.', '')
        size = SIZES.get(key) or SIZES[max((k for k in SIZES if key.startswith(k)), key=len)]
        grey = next((g for k, g in GREYS.items() if key.endswith(k)), {'Screen': 0, 'slider': 0xd0, 'playTimeBg': 0xe0, 'playTimeBg1': 0xe0, 'InfoLabelBg': 0xe0}.get(key, 0x40))
        blob = bmp(*size, grey)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    open(path, 'wb').write(blob)
print(len(names), 'images')
