#!/usr/bin/env python3
# Writes the sample page content the content server's stand-in serves for the player and the tests:
#   ar.magazine.example/asset/json_data/YOUR_ACCESS_TOKEN__page_1.php, ..._page_2.php  (page JSON)
#   cms.example/server/asset/*  (solid-colour PNGs, 8 kHz mono WAVs, UTF-8 texts)
# Run from anywhere: python3 make_page_content.py  (writes beside this file; same output every run).
# Page units: the page is 100 wide (main1.sheet_width_unit), origin at its centre, x right, y down
# in f (the element classes negate f[5], f[7], f[9]); times in milliseconds.
import json, math, os, struct, zlib

HERE = os.path.dirname(os.path.abspath(__file__))
ASSET_DIR = os.path.join(HERE, "cms.example", "server", "asset")
JSON_DIR = os.path.join(HERE, "ar.magazine.example", "asset", "json_data")
ASSET = "http://cms.example/server/asset/"
DELTA_Z = -0.5  # main1.deltaZ


def png(name, w, h, rgb):
    raw = b"".join(b"\x00" + bytes(rgb) * w for _ in range(h))
    def chunk(tag, data):
        return struct.pack(">I", len(data)) + tag + data + struct.pack(">I", zlib.crc32(tag + data) & 0xFFFFFFFF)
    data = (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw, 9)) + chunk(b"IEND", b""))
    with open(os.path.join(ASSET_DIR, name), "wb") as out:
        out.write(data)


def wav(name, seconds, hz, rate=8000):
    n = int(seconds * rate)
    samples = b"".join(struct.pack("<h", int(8000 * math.sin(2 * math.pi * hz * t / rate))) for t in range(n))
    header = (b"RIFF" + struct.pack("<I", 36 + len(samples)) + b"WAVE"
              + b"fmt " + struct.pack("<IHHIIHH", 16, 1, 1, rate, rate * 2, 2, 16)
              + b"data" + struct.pack("<I", len(samples)))
    with open(os.path.join(ASSET_DIR, name), "wb") as out:
        out.write(header + samples)


def text(name, body):
    with open(os.path.join(ASSET_DIR, name), "w", encoding="utf-8") as out:
        out.write(body)


def f_list(**named):
    """The f list (46 entries) from named indices, e.g. f2=20; the rest 0."""
    f = [0] * 46
    for key, value in named.items():
        f[int(key[1:])] = value
    return ",".join(("%g" % v) for v in f)


def layer(kind, num, z, f, s="", i="", t="", a="", model="", Z=None, W=0, H=0, X=0):
    return {"kind": kind, "num": str(num), "X": "%g" % X, "Y": "0",
            "Z": "%g" % (z * DELTA_Z if Z is None else Z), "W": "%g" % W, "H": "%g" % H, "z": str(z),
            "f": f, "s": s, "i": i, "t": t, "a": a, "model": model}


def page(name, layers):
    doc = {"layer_size": len(layers)}
    for n, l in enumerate(layers):
        doc["layer_%d" % (n + 1)] = l
    with open(os.path.join(JSON_DIR, "YOUR_ACCESS_TOKEN__%s.php" % name), "w", encoding="utf-8") as out:
        json.dump(doc, out, ensure_ascii=False, indent=1)
        out.write("\n")


os.makedirs(ASSET_DIR, exist_ok=True)
os.makedirs(JSON_DIR, exist_ok=True)

png("pct_red.png", 32, 24, (220, 40, 40))
png("pct_green.png", 24, 24, (40, 180, 60))
png("pct_blue.png", 40, 20, (40, 70, 220))
png("icon_link.png", 16, 16, (240, 220, 40))
png("icon_viewer.png", 16, 16, (200, 40, 200))
png("model_wood.png", 8, 8, (140, 90, 40))
png("slide_1.png", 48, 32, (250, 150, 30))
png("slide_2.png", 48, 32, (30, 200, 200))
png("slide_3.png", 48, 32, (120, 120, 120))
png("slide_4.png", 30, 20, (255, 255, 255))
png("slide_5.png", 30, 20, (10, 10, 10))
wav("sound_1.wav", 1.5, 440)
wav("sound_2.wav", 1.0, 660)
wav("audio_1.wav", 2.0, 330)
wav("audio_2.wav", 1.0, 550)
text("txt_welcome.txt", "به مجله واقعیت افزوده خوش آمدید")
text("t1", "متن نخست از سه متن")
text("t2", "متن دوم از سه متن")
text("t3", "متن سوم از سه متن")

# s of Pct/Model3D: ease in | ease out | link | link positions x | y | menu entries | sub-actions
page("page_1", [
    # Pct with a link (action 0): slides in from off the page and fades in; stays.
    layer("Pct", 1, 1, f_list(f2=20, f3=15, f4=-70, f5=-30, f6=-30, f7=-30, f10=10, f11=1, f13=1, f15=1,
                              f17=200, f18=800),
          s="easeOutQuad|linear|http://studio.example/page_1||||", t=ASSET + "pct_red.png"),
    # Pct with a menu (action 2): a link entry (0) and a 3D viewer entry (1) with their icons.
    layer("Pct", 2, 2, f_list(f2=16, f3=16, f4=0, f5=-30, f10=-15, f11=1, f15=1, f17=0, f18=500, f21=2),
          s="linear|linear||100,300|600,600|http://studio.example/menu_link,model_chair|0,1",
          t="|".join([ASSET + "pct_green.png", ASSET + "icon_link.png", ASSET + "icon_viewer.png"])),
    # Pct without link: in (move + fade), then out (move + fade) 1.5 s after the in-phase.
    layer("Pct", 3, 3, f_list(f2=14, f3=14, f4=40, f5=-60, f6=30, f7=-30, f8=70, f9=-30, f11=1, f12=1, f13=1,
                              f14=1, f15=1, f16=1, f17=300, f18=600, f19=1500, f20=500),
          s="easeInOutQuad|easeInQuad||||", t=ASSET + "pct_blue.png"),
    # Model3D with its texture and a 3D viewer link (action 1): hidden until its move-in starts.
    layer("Model3D", 4, 4, f_list(f5=15, f6=-30, f7=15, f10=30, f11=1, f13=1, f15=1, f17=300, f18=700, f21=1,
                                  f45=1),
          s="easeOutQuad|linear||||", t=ASSET + "model_wood.png", model="model_chair", W=10, H=10),
    # Model3D with two meshes, its own material, no link: placed, then moved out after 2 s.
    layer("Model3D", 5, 5, f_list(f4=30, f5=15, f8=60, f9=15, f12=1, f14=1, f19=2000, f20=500, f45=1),
          s="linear|easeInQuad||||", model="model_car", W=8, H=4),
    # SlideShow: 6 menu slots (empty), then i[1] = 3 pictures; fades in; swipe band f[0].
    layer("SlideShow", 6, 6, f_list(f0=1000, f2=24, f3=16, f4=-30, f5=0, f11=1, f15=1, f17=0, f18=500),
          s="linear|easeOutQuad|linear||||", i="0,3",
          t="||||||" + "|".join(ASSET + "slide_%d.png" % n for n in (1, 2, 3))),
    # SlideShow of 2 pictures, turned 5 degrees, moving in from the right.
    layer("SlideShow", 7, 7, f_list(f0=1000, f2=20, f3=14, f4=40, f5=0, f6=10, f7=0, f10=5, f11=1, f13=1,
                                    f17=200, f18=800),
          s="linear|easeOutQuad|linear||||", i="0,2",
          t="||||||" + "|".join(ASSET + "slide_%d.png" % n for n in (4, 5))),
    # sound_box with its bar (f[39] 1): plays after 0.5 s (f[37] 1, f[40]), no loop.
    layer("sound_box", 8, 8, f_list(f2=40, f3=6, f4=0, f5=40, f37=1, f39=1, f40=0.5), a=ASSET + "sound_1.wav"),
    # sound_box without bar (f[39] 0): plays at once, looping.
    layer("sound_box", 9, 9, f_list(f37=1, f38=1, f39=0), a=ASSET + "sound_2.wav"),
    # Audio with the screen bar (f[2] 1): plays after 0.2 s (f[0] 1, f[3]).
    layer("Audio", 10, 10, f_list(f0=1, f2=1, f3=0.2), a=ASSET + "audio_1.wav"),
    # Audio without bar (f[2] 0): plays at once, looping (f[1] 1).
    layer("Audio", 11, 11, f_list(f1=1, f2=0, f3=0), a=ASSET + "audio_2.wav"),
    # Masks: a window of half-width f[0] and half-height f[1] centred at (X + f[2], f[3]), turned f[4];
    # in front of every layer.
    layer("Mask", 12, 0, f_list(f0=50, f1=50), Z=-8.5),
    layer("Mask", 13, 0, f_list(f0=55, f1=55, f4=5), Z=-8.5, X=10),
    # Txt with one fixed text (f[42] = f[43] = 0): the URL s[2] itself.
    layer("Txt", 14, 12, f_list(f3=5, f4=0, f5=-45, f11=1, f15=1, f17=0, f18=500),
          s="linear|linear|" + ASSET + "txt_welcome.txt||||", i="0"),
    # Two Txt of variant group i[0] = 7: both show s[2] + one random n in [f[42], f[43]) = t1..t3.
    layer("Txt", 15, 13, f_list(f3=4, f4=-60, f5=28, f6=-25, f7=28, f11=1, f13=1, f17=200, f18=600,
                                f42=1, f43=4),
          s="easeOutQuad|linear|" + ASSET + "t||||", i="7"),
    layer("Txt", 16, 14, f_list(f3=4, f4=25, f5=28, f8=60, f9=28, f10=-5, f11=1, f12=1, f14=1, f15=1, f16=1,
                                f17=0, f18=500, f19=2500, f20=500, f42=1, f43=4),
          s="linear|easeInQuad|" + ASSET + "t||||", i="7"),
])

# page_2: its second picture is missing on the server, for the error-2 path.
page("page_2", [
    layer("Pct", 1, 1, f_list(f2=20, f3=20, f4=-20, f5=0, f11=1, f15=1, f18=500), s="linear|linear||||",
          t=ASSET + "pct_green.png"),
    layer("Pct", 2, 2, f_list(f2=20, f3=20, f4=20, f5=0, f11=1, f15=1, f18=500), s="linear|linear||||",
          t=ASSET + "missing_picture.png"),
])
