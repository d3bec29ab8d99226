#!/usr/bin/env python3
"""Stand-in for the program's two servers, on this machine only.

- The licence backend that AppConfig.ApiBaseUrl names: trial and licence records
  per device, registered devices per email, and the price of the program.
  Every request needs the header x-api-key equal to this server's APP_API_KEY.
- The licence-key service (APP_LICENSE_SERVICE_URL): it refuses every key.

Usage: APP_API_KEY=... license_server.py PORT DATA_FILE
Records are kept in DATA_FILE (JSON), so they outlive restarts.
"""
import json
import os
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

API_KEY = os.environ["APP_API_KEY"]
PRICES = os.path.join(os.path.dirname(os.path.abspath(__file__)), "prices.json")
lock = threading.Lock()


def load_records():
    if not os.path.exists(DATA_FILE):
        return {}
    with open(DATA_FILE, encoding="utf-8") as f:
        return json.load(f)


def save_records(records):
    with open(DATA_FILE, "w", encoding="utf-8") as f:
        json.dump(records, f, indent=2)


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body=None):
        data = json.dumps(body).encode() if body is not None else b""
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self):
        """The status that refuses the request, else the path's parts."""
        path = urlsplit(self.path).path
        if path.startswith("/api/v2/license/"):
            return 404, None  # the licence-key service never accepts a key
        if self.headers.get("x-api-key") != API_KEY:
            return 403, None
        return None, [unquote(p) for p in path.strip("/").split("/")]

    def do_GET(self):
        refused, parts = self.route()
        if refused:
            return self.reply(refused)
        with lock:
            records = load_records()
        if len(parts) == 2 and parts[0] == "license":
            record = records.get(parts[1])
            return self.reply(200, record) if record is not None else self.reply(404)
        if len(parts) == 2 and parts[0] == "devices":
            email = parts[1].casefold()
            return self.reply(200, [r for r in records.values()
                                    if str(r.get("Email") or "").casefold() == email])
        if len(parts) == 3 and parts[0] == "price":
            with open(PRICES, encoding="utf-8") as f:
                for price in json.load(f):
                    if [price["app"], price["version"]] == parts[1:]:
                        return self.reply(200, {"cost": price["cost"],
                                                "registrationLink": price["registrationLink"]})
        self.reply(404)

    def do_POST(self):
        refused, parts = self.route()
        if refused:
            return self.reply(refused)
        if len(parts) != 2 or parts[0] != "license":
            return self.reply(404)
        length = int(self.headers.get("Content-Length") or 0)
        try:
            record = json.loads(self.rfile.read(length))
        except ValueError:
            return self.reply(400)
        with lock:
            records = load_records()
            records[parts[1]] = record
            save_records(records)
        self.reply(200, record)

    def do_PUT(self):
        self.reply(404)


if __name__ == "__main__":
    if len(sys.argv) != 3:
        sys.exit("usage: license_server.py PORT DATA_FILE")
    DATA_FILE = sys.argv[2]
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
