#!/usr/bin/env python3
"""STAND-IN for the browser's update server; the real server can't be had.

UpdateUtility asks http://decoder-updates.example (any 200 answer means "available") and then
reads http://decoder-updates.example/decoder.xml. Mono's HttpWebRequest sends both requests to
the proxy named by the http_proxy environment variable, in proxy form
("GET http://decoder-updates.example/decoder.xml HTTP/1.1"), so this server acts as that proxy:
any request path ending in /decoder.xml gets the XML file, the site root gets a short page, and
everything else 404.

    python3 stubs/UpdateServer/update_server.py [port] [xml file]

Port 8765 and the decoder.xml beside this script are the defaults. Listens on 127.0.0.1 only.
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
XML_FILE = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "decoder.xml")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        # Works for proxy-form (absolute URL) and origin-form (/path) request lines alike.
        path = urlsplit(self.path).path
        if path.endswith("/decoder.xml"):
            with open(XML_FILE, "rb") as f:
                self.reply(200, "text/xml; charset=utf-8", f.read())
        elif path in ("", "/"):
            self.reply(200, "text/html; charset=utf-8", b"<html><body>update server stand-in</body></html>")
        else:
            self.reply(404, "text/plain; charset=utf-8", b"not found")

    def reply(self, status, content_type, body):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", PORT), Handler)
    print("update server stand-in on 127.0.0.1:%d serving %s" % (PORT, XML_FILE), flush=True)
    server.serve_forever()
