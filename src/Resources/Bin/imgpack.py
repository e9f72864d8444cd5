#!/usr/bin/env python3
"""imgpack.py - writes the texture packs that OriginalTexture.LoadResourceImageData reads (Resources "Bin/<pack>"): blank
(transparent) placeholder PNGs of the sizes OriginalTexture slices. Layout (HpLib_GSystem.SetResourceData): data size (4),
image count (2), per image offset (4) + size (4), the PNGs."""
import os, struct, zlib

PACKS = {'img_item': [(512, 256)],                # kind 0: sheet of 64x64 icons, >= 26 cells
         'img_enemy': [(128, 128)] * 2,           # 1: one an enemy image number
         'img_battle_bg': [(1334, 750)],          # 2: one a battle background
         'img_state_icon': [(288, 240)],          # 3: sheet of 48x48 icons, >= 27 cells
         'img_skill_icon': [(256, 256)],          # 4: sheet of 64x64 icons, >= 13 cells
         'img_emo_icon': [(32, 32)] * 3,          # 5
         'img_map_icon': [(32, 32)] * 6}          # 6


def png(w, h):
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
    rows = (b'\0' + bytes((w + 7) // 8)) * h
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', w, h, 1, 3, 0, 0, 0)) + chunk(b'PLTE', bytes(3))
            + chunk(b'tRNS', bytes(1)) + chunk(b'IDAT', zlib.compress(rows, 9)) + chunk(b'IEND', b''))


for name, sizes in PACKS.items():
    images = [png(w, h) for w, h in sizes]
    table, offset = b'', 0
    for image in images:
        table += struct.pack('>II', offset, len(image))
        offset += len(image)
    with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), name + '.bytes'), 'wb') as f:
        f.write(struct.pack('>IH', offset, len(images)) + table + b''.join(images))
