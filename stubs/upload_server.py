# Stand-in for the upload server: writes each PUT /<folder>/<file> to DIR/<folder>/<file>.
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_PUT(self):
        path = os.path.join(sys.argv[2], self.path.strip("/"))
        os.makedirs(os.path.dirname(path), exist_ok=True)
        with open(path, "wb") as archive:
            archive.write(self.rfile.read(int(self.headers["Content-Length"])))
        self.send_response(201)
        self.end_headers()


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
