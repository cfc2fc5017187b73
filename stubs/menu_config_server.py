#!/usr/bin/env python3
"""Stand-in for the menu's configuration server: GET /ads and GET /admob answer with the text of
menu-config/ads and menu-config/admob ("number#number"). It also takes the absolute form a proxy
receives (GET http://menu-config.example/ads), so the game reaches it with
http_proxy=http://127.0.0.1:PORT.

Usage: python3 stubs/menu_config_server.py PORT
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

CARPETA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "menu-config")


class Configuracion(BaseHTTPRequestHandler):
    def do_GET(self):
        nombre = urlsplit(self.path).path.strip("/")
        fichero = os.path.join(CARPETA, nombre)
        if nombre not in ("ads", "admob") or not os.path.isfile(fichero):
            self.send_error(404)
            return
        with open(fichero, "rb") as f:
            cuerpo = f.read().strip()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(cuerpo)))
        self.end_headers()
        self.wfile.write(cuerpo)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Configuracion).serve_forever()
