# Stand-in for the game's scores server, reached as the game's HTTP proxy.
"""Answers the game's four scripts by the name at the end of the path.

Usage: python3 gameserver.py PORT DATA_FOLDER
The data folder holds ranking.json (the ranking, in rank order), stage.txt (a first line with a
date, then the daily stage rows as JSON) and gets posts.jsonl, one line a score upload.
"""
import json
import os
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

PORT, DATA = int(sys.argv[1]), sys.argv[2]
SESSIONS = {}  # session id -> the key last given to it


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.answer({})

    def do_POST(self):
        length = int(self.headers.get("Content-Length", 0))
        self.answer(parse_qs(self.rfile.read(length).decode()))

    def answer(self, form):
        script = os.path.basename(urlparse(self.path).path)
        cookies = dict(part.strip().split("=", 1) for part in self.headers.get("Cookie", "").split(";") if "=" in part)
        session = cookies.get("sid")
        if script == "sg1oput.php":
            self.send(200, read("ranking.json"))
        elif script == "sg1fwrite.php":
            self.send(200, read("stage.txt"))
        elif script == "sg1ss.php":
            if session not in SESSIONS:
                session = secrets.token_hex(16)
            SESSIONS[session] = secrets.token_hex(16)
            self.send(200, SESSIONS[session], {"Set-Cookie": "sid=%s; path=/" % session})
        elif script == "sg1dbpst.php":
            fields = {name: values[0] for name, values in form.items()}
            if session is None or SESSIONS.get(session) != fields.get("key"):
                self.send(403, "forbidden")
                return
            with open(os.path.join(DATA, "posts.jsonl"), "a") as posts:
                posts.write(json.dumps(fields) + "\n")
            self.send(200, "OK")
        else:
            self.send(404, "not found")

    def send(self, status, text, headers=None):
        body = text.encode()
        self.send_response(status)
        for name, value in (headers or {}).items():
            self.send_header(name, value)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def read(name):
    with open(os.path.join(DATA, name)) as f:
        return f.read()


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
