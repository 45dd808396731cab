#!/usr/bin/env python3
"""Remakes the placeholder content of Alien Hideout: the .xnb files (and the song's .ogg) beside this script.

Textures, the sky cube map, sprite fonts, sound effects, the song and the custom xnbs read by the stand-ins
in stubs/. The models and the sky box effect are made elsewhere. Needs ImageMagick (convert),
fonts-dejavu-core and vorbis-tools (oggenc). Run: python3 make_content.py
"""
import math
import os
import random
import struct
import subprocess
import tempfile

HERE = os.path.dirname(os.path.abspath(__file__))
FONT_DIR = '/usr/share/fonts/truetype/dejavu/'
SANS = FONT_DIR + 'DejaVuSans.ttf'
BOLD = FONT_DIR + 'DejaVuSans-Bold.ttf'
XNA = 'Microsoft.Xna.Framework.Content.'
XNA_ASM = ', Microsoft.Xna.Framework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=842cf8be1de50553]]'


# ---------------------------------------------------------------- xnb writing

def s7(n):
    """7-bit encoded int."""
    out = b''
    while n >= 0x80:
        out += bytes([(n & 0x7F) | 0x80])
        n >>= 7
    return out + bytes([n])


def xstr(s):
    b = s.encode('utf-8')
    return s7(len(b)) + b


def write_xnb(asset, readers, payload):
    """Uncompressed DesktopGL xnb: header, type readers, no shared resources, primary object (reader 1)."""
    body = s7(len(readers)) + b''.join(xstr(r) + struct.pack('<i', 0) for r in readers)
    body += s7(0) + s7(1) + payload
    path = os.path.join(HERE, asset + '.xnb')
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(b'XNBd' + bytes([5, 0]) + struct.pack('<I', 10 + len(body)) + body)


def texture_payload(w, h, rgba):
    return struct.pack('<iiiii', 0, w, h, 1, len(rgba)) + rgba


# ---------------------------------------------------------------- images

def premultiply(rgba):
    out = bytearray(rgba)
    for i in range(0, len(out), 4):
        a = out[i + 3]
        if a != 255:
            out[i] = out[i] * a // 255
            out[i + 1] = out[i + 1] * a // 255
            out[i + 2] = out[i + 2] * a // 255
    return bytes(out)


def magick(w, h, args):
    """Runs ImageMagick on a w x h canvas; returns premultiplied RGBA bytes."""
    raw = subprocess.run(['convert', '-size', '%dx%d' % (w, h)] + args + ['-depth', '8', 'rgba:-'],
                         check=True, stdout=subprocess.PIPE).stdout
    assert len(raw) == w * h * 4, (args, len(raw))
    return premultiply(raw)


def text(s, size, y=0, gravity='center', color='white', font=BOLD):
    return ['-font', font, '-pointsize', str(size), '-fill', color, '-stroke', 'none',
            '-gravity', gravity, '-annotate', '+0%+d' % y, s.replace('%', '%%')]


def button(label, bg='#1c3a66'):
    """Menu item: a framed box showing its label."""
    w, h = 192, 48
    size = 22 if len(label) < 10 else 16
    return w, h, ['xc:' + bg, '-fill', 'none', '-stroke', '#c8d8ff', '-strokewidth', '3',
                  '-draw', 'rectangle 2,2 %d,%d' % (w - 3, h - 3)] + text(label, size)


def screen(title, lines=(), bg='#101820'):
    """Full-screen background (drawn stretched to 1280x720): a dark colour, a title and some lines."""
    if not lines:
        return (192, 108, ['xc:' + bg] + text(title, 11, 5, 'north', '#ffd060'))
    args = ['xc:' + bg] + text(title, 18, 8, 'north', '#ffd060')
    for i, line in enumerate(lines):
        args += text(line, 9, 40 + 13 * i, 'north', '#d0d0d0', SANS)
    return (320, 180, args)


def label(w, h, label, bg, size=14):
    return w, h, ['xc:' + bg] + text(label, size)


def plain(w, h, color):
    return w, h, ['xc:' + color]


def pad_button(letter, color):
    return 64, 64, ['xc:none', '-fill', color, '-draw', 'circle 32,32 32,2'] + text(letter, 36)


def hud_box(label):
    """HUD box; drawn with a source rectangle larger than the texture, so its right and bottom edges stay clear."""
    return 160, 48, ['xc:none', '-fill', '#d8d8d8', '-stroke', '#404040', '-draw',
                     'roundrectangle 0,0 140,40 8,8'] + ['-gravity', 'northwest'] + \
        ['-font', BOLD, '-pointsize', '10', '-fill', '#404040', '-stroke', 'none', '-annotate', '+6+2', label]


SHOP = 'shoping screen/'
WSHOP = 'Models/WeaponShop/'
TEXTURES = {
    'aa_buttons/aa_aliengame_menuscreen': screen('ALIEN HIDEOUT'),
    'aa_buttons/aa_aliengame_credits': screen('CREDITS', ['Alien Hideout', '', 'Placeholder art and sound',
                                                          'made by Content/make_content.py']),
    'aa_buttons/aa_startend_v001': screen('ALIEN HIDEOUT', ['', '', '', '', '', '', 'Press START or A']),
    'aa_buttons/aa_play_v002': button('PLAY GAME'),
    'aa_buttons/aa_options_v002': button('OPTIONS'),
    'aa_buttons/aa_credits_v002': button('CREDITS'),
    'aa_buttons/aa_halloffame_v002': button('HALL OF FAME'),
    'aa_buttons/aa_howtoplay_v001': button('HOW TO PLAY'),
    'aa_buttons/aa_controls': button('CONTROLS'),
    'aa_buttons/aa_settings_v001': button('SETTINGS'),
    'aa_buttons/aa_resume_v001': button('RESUME'),
    'aa_buttons/aa_backtomenu_v001': button('BACK TO MENU'),
    'aa_buttons/aa_music_v001': button('MUSIC'),
    'aa_buttons/aa_volume_v001': button('MUSIC VOLUME'),
    'aa_buttons/aa_fxsounds_v001': button('FX SOUNDS'),
    'aa_buttons/aa_fxvolume_v001': button('FX VOLUME'),
    'aa_buttons/aa_invertY_button_v001': button('INVERT Y'),
    'aa_buttons/aa_on_001': button('ON', '#1c5a2a'),
    'aa_buttons/aa_off_v001': button('OFF', '#5a1c1c'),
    'aa_buttons/aa_volume_meter_v003': plain(200, 24, '#40d040'),
    'aa_buttons/aa_volume_vmeter_v003': (200, 24, ['xc:#303030', '-fill', 'none', '-stroke', '#c0c0c0',
                                                    '-draw', 'rectangle 0,0 199,23']),
    'aa_buttons/aa_locked_v001': button('LOCKED', '#404040'),
    'aa_buttons/aa_unlockgame_v001': button('UNLOCK FULL GAME', '#5a4a1c'),
    'Buttons/ControllerHelp': screen('CONTROLS', [
        'Left stick: move        Right stick / Up, Down: look',
        'Right trigger / Space: fire', 'Left trigger / U: throw grenade',
        'X: zoom camera        DPad left, right: change weapon', 'Y / O: objectives        Start: pause',
        'Back: exit']),
    'Buttons/A': pad_button('A', '#2a9a2a'),
    'Buttons/B': pad_button('B', '#b02020'),
    'Buttons/X': pad_button('X', '#2040c0'),
    'Buttons/Y': pad_button('Y', '#c0a010'),
    'Textures/aa_on_v001': button('ON', '#1c5a2a'),
    'Textures/aa_off_v001': button('OFF', '#5a1c1c'),
    'Textures/aa_adventure_v001': button('ADVENTURE'),
    'Textures/aa_wipeout_v001': button('WIPEOUT'),
    'Textures/grenade_box': label(64, 64, 'GRENADES', '#4a5a2a', 10),
    'Textures/grenade': label(64, 64, 'G', '#4a5a2a', 36),
    'Textures/zoom_out_tex': label(64, 64, 'ZOOM -', '#303848'),
    'Textures/zoom_in_tex': label(64, 64, 'ZOOM +', '#303848'),
    'Textures/RT_both': label(64, 64, 'RT', '#303030', 28),
    'Textures/RT_side': label(64, 64, 'RT', '#505050', 28),
    'Textures/task_list': label(64, 64, 'TASKS', '#5a4a1c'),
    'Textures/healthtex_border': (400, 60, ['xc:none', '-fill', 'none', '-stroke', 'white', '-strokewidth', '6',
                                            '-draw', 'rectangle 3,3 396,56']),
    'Textures/aa_score_button_v001': hud_box('SCORE'),
    'Textures/aa_time_button_v001': hud_box(''),
    'Textures/aa_mappath_v001 copy': screen('MAP', bg='#182818'),
    'Textures/aa_mappath_v004': screen('MAP', bg='#182818'),
    'Textures/aa_character_blink_v001': plain(20, 20, 'white'),
    'Textures/aa_aliengame_messagebox': screen('OBJECTIVES', bg='#181828'),
    'Textures/transition1': plain(8, 8, 'black'),
    'Textures/greyTransitionTex': plain(8, 8, '#808080'),
    'Models/HealthBox/healthtexture1': (64, 64, ['xc:#b02020', '-fill', 'white', '-draw',
                                                 'rectangle 26,10 38,54', '-draw', 'rectangle 10,26 54,38']),
    WSHOP + 'pistol_640': label(192, 96, 'PISTOL', '#283040', 20),
    WSHOP + 'ugi_640': label(192, 96, 'UGI', '#283040', 20),
    WSHOP + 'machine_gun_640': label(192, 96, 'MACHINE GUN', '#283040', 18),
    WSHOP + 'laser_gun_640': label(192, 96, 'LASER GUN', '#283040', 20),
    WSHOP + 'rocket_lancher_640': label(192, 96, 'ROCKET LAUNCHER', '#283040', 15),
    WSHOP + 'pistol': label(150, 60, 'PISTOL', '#384860', 16),
    WSHOP + 'ugi_gun_button': label(150, 60, 'UGI', '#384860', 16),
    WSHOP + 'machine_gun': label(150, 60, 'MACHINE GUN', '#384860', 14),
    WSHOP + 'laser_gun': label(150, 60, 'LASER', '#384860', 16),
    WSHOP + 'rocket_launcher': label(150, 60, 'ROCKETS', '#384860', 16),
    SHOP + 'aa_shopingscreen': screen('WEAPON SHOP', bg='#201810'),
    SHOP + 'pistol_magazine': label(96, 96, 'PISTOL AMMO', '#404830', 10),
    SHOP + 'ugi_magazine': label(96, 96, 'UGI AMMO', '#404830', 10),
    SHOP + 'machine_gun_magazine': label(96, 96, 'AMMO', '#404830', 10),
    SHOP + 'rockets': label(96, 96, 'ROCKETS', '#404830', 10),
    'loading8': (256, 256, ['xc:none', '-fill', 'none', '-stroke', 'white', '-strokewidth', '24',
                            '-draw', 'ellipse 128,128 104,104 0,270']),
}
for _i in range(1, 6):
    TEXTURES[WSHOP + 'tab%d' % _i] = plain(64, 16, '#202838')


def make_textures():
    for asset, (w, h, args) in TEXTURES.items():
        write_xnb(asset, [XNA + 'Texture2DReader'],
                  texture_payload(w, h, magick(w, h, args)))


def make_skybox():
    """Cube map, faces +X -X +Y -Y +Z -Z: sky blue, lighter above, darker below."""
    n = 16
    faces = [(110, 160, 220), (110, 160, 220), (170, 205, 245), (60, 80, 110), (110, 160, 220), (110, 160, 220)]
    payload = struct.pack('<iii', 0, n, 1)
    for r, g, b in faces:
        payload += struct.pack('<i', n * n * 4) + bytes([r, g, b, 255]) * (n * n)
    write_xnb('Models/SkyBox/skyboxtex6', [XNA + 'TextureCubeReader'], payload)


# ---------------------------------------------------------------- sprite fonts

def read_pam(path):
    with open(path, 'rb') as f:
        data = f.read()
    end = data.index(b'ENDHDR\n') + 7
    head = dict(line.split(b' ', 1) for line in data[:end].split(b'\n')[1:-2])
    w, h, d = int(head[b'WIDTH']), int(head[b'HEIGHT']), int(head[b'DEPTH'])
    px = data[end:]
    return w, h, [[px[(y * w + x) * d] for x in range(w)] for y in range(h)]


def make_font(asset, points):
    """SpriteFont of ASCII 32..126 in DejaVu Sans at points (96 dpi), default character '?'."""
    chars = [chr(c) for c in range(33, 127)]
    esc = {'%': '%%', '\\': '\\\\', '@': '\\@'}
    with tempfile.TemporaryDirectory() as tmp:
        subprocess.run(['convert', '-background', 'black', '-fill', 'white', '-font', SANS, '-density', '96',
                        '-pointsize', str(points)] + ['label:' + esc.get(c, c) for c in chars] +
                       ['-depth', '8', '+adjoin', os.path.join(tmp, 'g%03d.pam')], check=True)
        cells = [read_pam(os.path.join(tmp, 'g%03d.pam' % i)) for i in range(len(chars))]
    line_h = cells[0][1]
    space_w = int(round(0.318 * points * 96 / 72))
    glyphs = [(' ', space_w, line_h, 0, 0, [])]
    for c, (w, h, px) in zip(chars, cells):
        rows = [y for y in range(h) if any(px[y])]
        cols = [x for x in range(w) if any(px[y][x] for y in range(h))]
        x0, y0 = cols[0], rows[0]
        ink = [row[x0:cols[-1] + 1] for row in px[y0:rows[-1] + 1]]
        glyphs.append((c, w, h, x0, y0, ink))
    # shelf packing with one pixel between glyphs
    tex_w = 256 if points < 30 else 512
    x = y = shelf = 0
    places = [None] * len(glyphs)
    for k in sorted(range(len(glyphs)), key=lambda k: -len(glyphs[k][5])):
        ink = glyphs[k][5]
        gw, gh = (len(ink[0]), len(ink)) if ink else (0, 0)
        if x + gw + 1 > tex_w:
            x, y, shelf = 0, y + shelf + 1, 0
        places[k] = (x, y, gw, gh)
        x += gw + 1
        shelf = max(shelf, gh)
    tex_h = y + shelf
    tex = bytearray(tex_w * tex_h * 4)
    for (c, w, h, x0, y0, ink), (px_, py_, gw, gh) in zip(glyphs, places):
        for j, row in enumerate(ink):
            for i, a in enumerate(row):
                o = ((py_ + j) * tex_w + px_ + i) * 4
                tex[o:o + 4] = bytes([a, a, a, a])
    rect = lambda r: struct.pack('<iiii', *r)
    n = struct.pack('<i', len(glyphs))
    payload = s7(2) + texture_payload(tex_w, tex_h, bytes(tex))
    payload += s7(3) + n + b''.join(rect(p) for p in places)
    payload += s7(3) + n + b''.join(rect((g[3], g[4], g[1], g[2])) for g in glyphs)
    payload += s7(5) + n + b''.join(g[0].encode() for g in glyphs)
    payload += struct.pack('<if', line_h, 0.0)
    payload += s7(7) + n + b''.join(struct.pack('<fff', 0, g[1], 0) for g in glyphs)
    payload += b'\x01?'
    write_xnb(asset, [XNA + 'SpriteFontReader', XNA + 'Texture2DReader',
                      XNA + 'ListReader`1[[Microsoft.Xna.Framework.Rectangle' + XNA_ASM, XNA + 'RectangleReader',
                      XNA + 'ListReader`1[[System.Char, mscorlib, Version=4.0.0.0, Culture=neutral, '
                            'PublicKeyToken=b77a5c561934e089]]', XNA + 'CharReader',
                      XNA + 'ListReader`1[[Microsoft.Xna.Framework.Vector3' + XNA_ASM, XNA + 'Vector3Reader'],
              payload)


FONTS = {'Fonts/MenuFont': 24, 'Fonts/ScreenFont': 18, 'Fonts/FPSFont': 12, 'Fonts/HowToPlay': 18,
         'Fonts/BigFont': 40}


# ---------------------------------------------------------------- audio

RATE = 22050


def pcm(seconds, freq, volume, noise=False, seed=0):
    """16-bit mono samples: a tone (or noise) with a fast attack and a decay."""
    rnd = random.Random(seed)
    n = int(RATE * seconds)
    out = bytearray()
    for i in range(n):
        t = i / RATE
        env = min(1.0, i / 200.0) * (1.0 - i / n)
        v = rnd.uniform(-1, 1) if noise else math.sin(2 * math.pi * freq * t)
        out += struct.pack('<h', int(32767 * volume * env * v))
    return bytes(out)


SOUNDS = {'selection': 880, 'alert_sound_2': 660, 'metal_sound_1': 1200, 'metal_sound_3': 1350,
          'metal_sound_4': 1500, 'ting_sound_2': 2000, 'beep_sound_1': 1000, 'pistol': 300, 'UGI': 350,
          'machinegun': 400, 'laser_sound': 1600, 'missile': None, 'Laser': 1800, 'explosion_sound_2': None,
          'ufo_crashing_sound_1': None}


def make_sounds():
    fmt = struct.pack('<HHIIHHH', 1, 1, RATE, RATE * 2, 2, 16, 0)
    for k, (name, freq) in enumerate(SOUNDS.items()):
        seconds = 0.15 if freq else 0.3
        data = pcm(seconds, freq or 0, 0.2, noise=freq is None, seed=k)
        payload = struct.pack('<i', len(fmt)) + fmt + struct.pack('<i', len(data)) + data
        payload += struct.pack('<iii', 0, len(data) // 2, int(seconds * 1000))
        write_xnb('Audio/SoundEffects/' + name, [XNA + 'SoundEffectReader'], payload)


def make_song():
    """A few seconds of quiet chord as Ogg Vorbis, and the SongReader xnb naming it (path relative to the xnb)."""
    name, seconds = 'Harmful or Fatal', 4
    folder = os.path.join(HERE, 'Audio/BackgroundMusic')
    os.makedirs(folder, exist_ok=True)
    n = RATE * seconds
    data = b''.join(struct.pack('<h', int(2500 * (math.sin(2 * math.pi * 220 * i / RATE) +
                                                  math.sin(2 * math.pi * 330 * i / RATE))))
                    for i in range(n))
    with tempfile.TemporaryDirectory() as tmp:
        wav = os.path.join(tmp, 'song.wav')
        with open(wav, 'wb') as f:
            f.write(b'RIFF' + struct.pack('<I', 36 + len(data)) + b'WAVEfmt ' + struct.pack('<I', 16))
            f.write(struct.pack('<HHIIHH', 1, 1, RATE, RATE * 2, 2, 16) + b'data' + struct.pack('<I', len(data)))
            f.write(data)
        subprocess.run(['oggenc', '-Q', '-q', '0', '-s', '1', '-o', os.path.join(folder, name + '.ogg'), wav],
                       check=True)
    write_xnb('Audio/BackgroundMusic/' + name, [XNA + 'SongReader', XNA + 'Int32Reader'],
              xstr(name + '.ogg') + s7(2) + struct.pack('<i', seconds * 1000))


# ---------------------------------------------------------------- custom xnbs (readers in stubs/)

SECOND = 10000000
ANIMATIONS = ['Walk', 'Jump', 'die', 'Punch', 'thinking', 'avatar_gun_idle_v001', 'avatar_gun_run_v001',
              'avatar_gun_die_v001', 'avatar_gun_walk_v001', 'avatar_gun_attack_v001', 'avatar_missile_idle_v001',
              'aa_gun_sking_v001']


def make_custom():
    # TemplateGame loads these with the game's ContentManager (root "Content") as "Content/AvatarAnimations/...".
    for name in ANIMATIONS:
        write_xnb('Content/AvatarAnimations/' + name, ['CustomAvatarAnimation.CustomAvatarAnimationDataReader, Stubs'],
                  xstr(name) + struct.pack('<q', 3 * SECOND // 2))
    write_xnb('lightRig', ['SynapseGaming.LightingSystem.Rendering.SceneReader, Stubs'], b'')
    write_xnb('Environment/Environment', ['SynapseGaming.LightingSystem.Core.SceneEnvironmentReader, Stubs'], b'')
    write_xnb('LogoVideo/Comp 2', ['Microsoft.Xna.Framework.Media.VideoReader, Stubs'], struct.pack('<q', 2 * SECOND))


if __name__ == '__main__':
    make_textures()
    make_skybox()
    for font_asset, font_points in FONTS.items():
        make_font(font_asset, font_points)
    make_sounds()
    make_song()
    make_custom()
