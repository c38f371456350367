#!/usr/bin/env python3
"""Stand-in for the Nonosweeper tournament server, which is not part of this project.

It answers GET /cgi-bin/tourncode.cgi as Nonosweeper Pro's "Get Tournament" expects: line 1 the
tournament code, line 2 the end date. The code is the tournament's 11 characters (a lead '0' that
the program does not read, the format digit, width, height, mines and the tournament's own
two-character code), hex-encoded as MainForm's HexEncrypt does, with the key that MainForm.2.cs
hands to HexDecrypt. The tournament comes from the command line. Any other path answers 404.

It takes the absolute-URI requests that a proxy receives, so the program reaches it unchanged:
    python3 stubs/tournament_server.py --port 8765 &
    cd NonosweeperPro/bin/Debug/net48 && http_proxy=http://127.0.0.1:8765 MONO_IOMAP=all mono NonosweeperPro.exe
"""
import argparse
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

KEY = "TOURN_KEY_PLACEHOLDER"


def hex_encrypt(text, key):
    return "".join("%02X" % (ord(c) ^ ord(key[i % len(key)])) for i, c in enumerate(text))


def tournament_code(width, height, mines, code):
    return hex_encrypt("01%02d%02d%03d%s" % (width, height, mines, code), KEY)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8765)
    parser.add_argument("--width", type=int, choices=range(1, 100), default=15, metavar="1-99")
    parser.add_argument("--height", type=int, choices=range(1, 100), default=10, metavar="1-99")
    parser.add_argument("--mines", type=int, choices=range(0, 1000), default=50, metavar="0-999")
    parser.add_argument("--code", default="01", help="the tournament's own code, two characters")
    parser.add_argument("--end-date", default="31/12/2026")
    args = parser.parse_args()
    if len(args.code) != 2:
        parser.error("--code takes two characters")
    body = ("%s\r\n%s\r\n" % (tournament_code(args.width, args.height, args.mines, args.code), args.end_date)).encode()

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            if urlsplit(self.path).path != "/cgi-bin/tourncode.cgi":
                self.send_error(404)
                return
            self.send_response(200)
            self.send_header("Content-Type", "text/plain")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

    server = HTTPServer(("127.0.0.1", args.port), Handler)
    print("tournament stand-in on 127.0.0.1:%d" % server.server_port, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    return 0


if __name__ == "__main__":
    sys.exit(main())
