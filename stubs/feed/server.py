#!/usr/bin/env python3
"""Stand-in for the poster site's feed, which this machine cannot reach. The program reaches it as
its HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the addresses keep the site's host. It serves
  /feed/main/N                 page N (from 1) of the list, 10 posters a page, newest first
  /feed/random                 one poster chosen at random
  /pictures/ID_1000.png        a poster's big picture, /pictures/ID_400.png its thumbnail
The posters are read from the data file (posters.txt beside this file) on every request, so a line
added there shows at the program's next refresh. The pictures are plain images it makes itself.
Usage: python3 server.py [PORT] [DATA_FILE]"""
import random
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from pathlib import Path
from urllib.parse import urlsplit
from xml.sax.saxutils import escape

PAGE_SIZE = 10
SITE = "http://demotywatory.pl"
DATA = Path(sys.argv[2]) if len(sys.argv) > 2 else Path(__file__).with_name("posters.txt")


def posters():
    """Lines of 'id<TAB>WIDTHxHEIGHT<TAB>title', oldest first; '-' for a poster without pictures."""
    result = []
    for line in DATA.read_text(encoding="utf-8").splitlines():
        if line.strip() and not line.startswith("#"):
            poster_id, size, title = line.split("\t", 2)
            result.append((int(poster_id), size, title))
    return result[::-1]


def poster_xml(poster):
    poster_id, _, title = poster
    return ("<demotywator><Id>%d</Id><Title>%s</Title>"
            "<Picture_1000>%s/pictures/%d_1000.png</Picture_1000>"
            "<Picture_400>%s/pictures/%d_400.png</Picture_400></demotywator>"
            % (poster_id, escape(title), SITE, poster_id, SITE, poster_id))


def png(width, height, colour):
    """A plain picture: a white frame, the poster's colour, and a black band at the bottom."""
    frame = max(1, min(width, height) // 40)
    white, black = b"\xff\xff\xff", b"\x00\x00\x00"
    edge = white * frame

    def row(inner):
        return b"\x00" + edge + inner * (width - 2 * frame) + edge

    band = height - frame - height // 6
    rows = [row(white) if y < frame or y >= height - frame else row(black if y >= band else colour)
            for y in range(height)]

    def chunk(kind, data):
        return (struct.pack(">I", len(data)) + kind + data
                + struct.pack(">I", zlib.crc32(kind + data) & 0xFFFFFFFF))

    header = struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header)
            + chunk(b"IDAT", zlib.compress(b"".join(rows))) + chunk(b"IEND", b""))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        parts = urlsplit(self.path).path.strip("/").split("/")
        listed = posters()
        if parts[:2] == ["feed", "main"] and len(parts) == 3 and parts[2].isdigit():
            start = (int(parts[2]) - 1) * PAGE_SIZE
            page = listed[start:start + PAGE_SIZE] if start >= 0 else []
            self.send(b"<demotywatory>" + "".join(map(poster_xml, page)).encode() + b"</demotywatory>",
                      "text/xml; charset=utf-8")
        elif parts == ["feed", "random"] and listed:
            self.send(poster_xml(random.choice(listed)).encode(), "text/xml; charset=utf-8")
        elif len(parts) == 2 and parts[0] == "pictures":
            self.picture(parts[1], listed)
        else:
            self.send_error(404)

    def picture(self, name, listed):
        stem, _, kind = name.partition(".")[0].partition("_")
        found = [p for p in listed if str(p[0]) == stem and p[1] != "-"]
        if kind not in ("1000", "400") or not found:
            self.send_error(404)
            return
        poster_id, size, _ = found[0]
        width, height = (int(v) for v in size.split("x"))
        if kind == "400":
            width, height = max(1, width * 2 // 5), max(1, height * 2 // 5)
        colour = bytes((poster_id * 67 % 200 + 40, poster_id * 131 % 200 + 40, poster_id * 29 % 200 + 40))
        self.send(png(width, height, colour), "image/png")

    def send(self, body, content_type):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8088
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("feed stand-in on http://127.0.0.1:%d, data %s" % (server.server_port, DATA), flush=True)
    server.serve_forever()
