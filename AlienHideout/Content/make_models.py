#!/usr/bin/env python3
"""Remakes the placeholder models and the skybox effect as .xnb files (MonoGame 3.8.1 DesktopGL).

Every Model is one box mesh (position, normal, texcoord; 16-bit indices) with a plain-colour
BasicEffect. The two SkinnedModel files only name a box Model beside them. Skybox.xnb is an MGFX
effect (GLSL) with World, View, Projection and SkyBoxTexture. Run from anywhere: python3 make_models.py
"""
import os
import struct
import zlib

HERE = os.path.dirname(os.path.abspath(__file__))

# asset (under Content/) -> (half sizes x, y, z), colour r, g, b
MODELS = {
    "Models/UFO/aa_ufo_v001": ((10, 3, 10), (0.6, 0.7, 0.6)),
    "Models/Gun/ball": ((0.5, 0.5, 0.5), (1.0, 0.9, 0.2)),
    "Models/Gun/bullet": ((0.1, 0.1, 0.3), (0.9, 0.8, 0.3)),
    "Models/Base/aa_minibase_v002": ((20, 10, 20), (0.5, 0.5, 0.55)),
    "Models/HealthBox/healthmodel": ((1.5, 1.5, 1.5), (0.9, 0.1, 0.1)),
    "Models/medical_equipment/aa_medical_equipment_v001": ((2, 3, 1.5), (0.8, 0.8, 0.9)),
    "Models/Scientist/man": ((1, 3, 0.6), (0.95, 0.95, 0.95)),
    "Models/Ground/aa_scene_composition_10": ((400, 0.5, 400), (0.35, 0.3, 0.25)),
    "Models/SkyBox/skycube": ((1, 1, 1), (0.4, 0.6, 0.9)),
    "Models/Alien/Bullet/aa_powerball_3": ((0.5, 0.5, 0.5), (0.2, 1.0, 0.3)),
    "Models/Alien1/redindian_animations_v001_mesh": ((1, 6, 1), (0.3, 0.8, 0.3)),
    "Models/CropMachine/aa_cropmachine_animation_v001_mesh": ((4, 3, 4), (0.6, 0.4, 0.2)),
    "Models/CropMachine/Bullet/aa_cropmechine_bullet": ((0.75, 0.75, 0.75), (1.0, 0.5, 0.1)),
    "Models/Aim/aa_aim_model_v003": ((0.2, 0.2, 0.05), (1.0, 0.2, 0.2)),
    "Models/Aim/aa_aim1_v001": ((0.2, 0.2, 0.05), (0.2, 1.0, 0.2)),
    "Models/Arrow/arrow": ((0.3, 0.3, 1), (1.0, 1.0, 0.0)),
    "Models/Granades/aa_hand_granade": ((0.3, 0.3, 0.3), (0.2, 0.4, 0.2)),
    "Models/Granades/grenadebox_model": ((1, 1, 1), (0.3, 0.5, 0.3)),
    "aa_weapons/aa_pistol": ((0.1, 0.2, 0.5), (0.3, 0.3, 0.3)),
    "aa_weapons/aa_ugigun": ((0.12, 0.25, 0.7), (0.25, 0.25, 0.3)),
    "aa_weapons/aa_machinegun": ((0.15, 0.3, 0.9), (0.2, 0.2, 0.2)),
    "aa_weapons/aa_lasergun": ((0.15, 0.25, 0.8), (0.3, 0.5, 0.8)),
    "aa_weapons/aa_rocket_lancher": ((0.2, 0.2, 1.0), (0.3, 0.4, 0.2)),
    "aa_weapons/aa_missile": ((0.1, 0.1, 0.4), (0.8, 0.8, 0.8)),
    "aa_weapons/laser_bullet_100x": ((0.05, 0.05, 0.5), (1.0, 0.2, 0.2)),
    "aa_weapons/aa_pistol_zoomin": ((0.1, 0.2, 0.5), (0.3, 0.3, 0.3)),
    "aa_weapons/aa_ugigun_zoomin": ((0.12, 0.25, 0.7), (0.25, 0.25, 0.3)),
    "aa_weapons/aa_mashinegun3_zoomin_v002": ((0.15, 0.3, 0.9), (0.2, 0.2, 0.2)),
    "aa_weapons/aa_lasergun_zoomin": ((0.15, 0.25, 0.8), (0.3, 0.5, 0.8)),
    "aa_weapons/aa_rocket_lancher_zoomin": ((0.2, 0.2, 1.0), (0.3, 0.4, 0.2)),
}

SKINNED = {
    "Models/Alien1/redindian_animations_v001": "Content/Models/Alien1/redindian_animations_v001_mesh",
    "Models/CropMachine/aa_cropmachine_animation_v001":
        "Content/Models/CropMachine/aa_cropmachine_animation_v001_mesh",
}


def s7(n):
    """7-bit encoded int."""
    out = b""
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80])
        n >>= 7
    return out + bytes([n])


def sstr(text):
    data = text.encode("utf-8")
    return s7(len(data)) + data


def f32(*values):
    return struct.pack("<%df" % len(values), *values)


def i32(*values):
    return struct.pack("<%di" % len(values), *values)


def xnb(readers, shared_count, payload):
    """Uncompressed DesktopGL xnb: header, reader list, shared count, primary object."""
    body = s7(len(readers)) + b"".join(sstr(r) + i32(0) for r in readers) + s7(shared_count) + payload
    return b"XNBd" + bytes([5, 0]) + i32(10 + len(body)) + body


def box(half):
    """24 vertices (pos, normal, uv) and 36 indices, clockwise seen from outside."""
    hx, hy, hz = half
    verts, idx = b"", []
    for axis in range(3):
        for sign in (1, -1):
            n = [0, 0, 0]
            n[axis] = sign
            u = [0, 0, 0]
            u[(axis + 1) % 3] = 1
            v = [0, 0, 0]
            v[(axis + 2) % 3] = 1
            base = len(idx) // 6 * 4
            corners = [(-1, -1), (1, -1), (1, 1), (-1, 1)]
            for cu, cv in corners:
                p = [n[k] + u[k] * cu + v[k] * cv for k in range(3)]
                verts += f32(p[0] * hx, p[1] * hy, p[2] * hz, *n, (cu + 1) / 2, (cv + 1) / 2)
            # (u x v) = n for sign +1: counter-clockwise 0,1,2 seen from outside; flip for clockwise
            tri = [0, 2, 1, 0, 3, 2] if sign > 0 else [0, 1, 2, 0, 2, 3]
            idx += [base + t for t in tri]
    return verts, idx


def model(half, colour):
    verts, idx = box(half)
    radius = (half[0] ** 2 + half[1] ** 2 + half[2] ** 2) ** 0.5
    identity = f32(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1)
    m = i32(1) + s7(2) + sstr("Root") + identity          # one bone
    m += bytes([0]) + i32(0)                               # no parent, no children
    m += i32(1) + s7(2) + sstr("Box") + bytes([1])         # one mesh on bone 0
    m += f32(0, 0, 0, radius) + s7(0) + i32(1)             # bounding sphere, no tag, one part
    m += i32(0, 24, 0, 12) + s7(0) + s7(1) + s7(2) + s7(3)  # part and its shared resources
    m += bytes([1]) + s7(0)                                # root bone, no tag
    decl = i32(32, 3, 0, 2, 0, 0, 12, 2, 3, 0, 24, 1, 2, 0)
    m += s7(3) + decl + struct.pack("<I", 24) + verts
    m += s7(5) + bytes([1]) + i32(len(idx) * 2) + struct.pack("<%dH" % len(idx), *idx)
    m += s7(6) + sstr("") + f32(*colour) + f32(0, 0, 0) + f32(0, 0, 0) + f32(16, 1) + bytes([0])
    readers = ["Microsoft.Xna.Framework.Content." + r for r in
               ("ModelReader", "StringReader", "VertexBufferReader", "VertexDeclarationReader",
                "IndexBufferReader", "BasicEffectReader")]
    return xnb(readers, 3, s7(1) + m)


VS = """#ifdef GL_ES
precision highp float;
precision mediump int;
#endif

uniform vec4 vs_uniforms_vec4[12];
uniform vec4 posFixup;
vec4 vs_r0;
vec4 vs_r1;
#define vs_c0 vs_uniforms_vec4[0]
#define vs_c1 vs_uniforms_vec4[1]
#define vs_c2 vs_uniforms_vec4[2]
#define vs_c3 vs_uniforms_vec4[3]
#define vs_c4 vs_uniforms_vec4[4]
#define vs_c5 vs_uniforms_vec4[5]
#define vs_c6 vs_uniforms_vec4[6]
#define vs_c7 vs_uniforms_vec4[7]
#define vs_c8 vs_uniforms_vec4[8]
#define vs_c9 vs_uniforms_vec4[9]
#define vs_c10 vs_uniforms_vec4[10]
#define vs_c11 vs_uniforms_vec4[11]
attribute vec4 vs_v0;
#define vs_o0 gl_Position
varying vec4 vTexCoord0;
#define vs_o1 vTexCoord0

void main()
{
	vs_r0.x = dot(vs_v0, vs_c0);
	vs_r0.y = dot(vs_v0, vs_c1);
	vs_r0.z = dot(vs_v0, vs_c2);
	vs_r0.w = dot(vs_v0, vs_c3);
	vs_r1.x = dot(vs_r0, vs_c4);
	vs_r1.y = dot(vs_r0, vs_c5);
	vs_r1.z = dot(vs_r0, vs_c6);
	vs_r1.w = dot(vs_r0, vs_c7);
	vs_o0.x = dot(vs_r1, vs_c8);
	vs_o0.y = dot(vs_r1, vs_c9);
	vs_o0.z = dot(vs_r1, vs_c10);
	vs_o0.w = dot(vs_r1, vs_c11);
	vs_o1 = vec4(vs_v0.xyz, 1.0);
	gl_Position.y = gl_Position.y * posFixup.y;
	gl_Position.xy += posFixup.zw * gl_Position.ww;
	gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;
}
"""

PS = """#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif

uniform samplerCube ps_s0;
varying vec4 vTexCoord0;
#define ps_v0 vTexCoord0
#define ps_oC0 gl_FragColor

void main()
{
	ps_oC0 = textureCube(ps_s0, ps_v0.xyz);
}
"""


def effect():
    """MGFX v10, profile 0 (OpenGL): one cbuffer, two GLSL shaders, four parameters, one pass."""
    b = i32(1) + sstr("vs_uniforms_vec4") + struct.pack("<h", 192) + i32(3)
    b += b"".join(i32(p) + struct.pack("<H", p * 64) for p in range(3))
    vs, ps = VS.encode("ascii"), PS.encode("ascii")
    b += i32(2)
    b += bytes([1]) + i32(len(vs)) + vs + bytes([0, 1, 0, 1]) + sstr("vs_v0") + bytes([0, 0]) + struct.pack("<h", 0)
    b += bytes([0]) + i32(len(ps)) + ps + bytes([1, 1, 0, 0, 0]) + sstr("ps_s0") + bytes([3, 0, 0])
    b += i32(4)
    for name in ("World", "View", "Projection"):
        b += bytes([2, 3]) + sstr(name) + sstr("") + i32(0) + bytes([4, 4]) + i32(0, 0)
        b += f32(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1)
    b += bytes([3, 9]) + sstr("SkyBoxTexture") + sstr("") + i32(0) + bytes([0, 0]) + i32(0, 0)
    b += i32(1) + sstr("Skybox") + i32(0) + i32(1) + sstr("Pass1") + i32(0) + i32(0, 1) + bytes([0, 0, 0])
    key = struct.unpack("<i", struct.pack("<I", zlib.crc32(b)))[0]
    mgfx = b"MGFX" + bytes([10, 0]) + i32(key) + b + b"MGFX"
    return xnb(["Microsoft.Xna.Framework.Content.EffectReader"], 0, s7(1) + i32(len(mgfx)) + mgfx)


def write(asset, data):
    path = os.path.join(HERE, asset + ".xnb")
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)


def main():
    for asset, (half, colour) in MODELS.items():
        write(asset, model(half, colour))
    for asset, mesh in SKINNED.items():
        write(asset, xnb(["SgMotion.SkinnedModelReader, Stubs"], 0, s7(1) + sstr(mesh)))
    write("Models/SkyBox/Skybox", effect())


if __name__ == "__main__":
    main()
