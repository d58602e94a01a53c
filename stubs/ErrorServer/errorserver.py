#!/usr/bin/env python3
# Stand-in for the error report server that ExceptionReport posts to (errors.example:8080). Each
# report POSTed to /posterror is stored as one file in the folder given as the first argument
# (default: reports/ beside this file) and answered with 200. Listens on 127.0.0.1, port 8080 or the
# second argument; Mono reaches it for errors.example through http_proxy=http://127.0.0.1:8080.
import http.server, os, sys, time

FOLDER = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "reports")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        # Through a proxy the path is the whole URL: http://errors.example:8080/posterror
        if not self.path.split("?")[0].endswith("/posterror"):
            self.send_response(404)
            self.end_headers()
            return
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        os.makedirs(FOLDER, exist_ok=True)
        name = os.path.join(FOLDER, "report-%d.txt" % time.time_ns())
        with open(name, "wb") as f:
            f.write(body)
        self.send_response(200)
        self.end_headers()
        self.wfile.write(b"OK")


PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 8080
http.server.ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
