#!/usr/bin/env python3
"""Stand-in for the online-booking server that the agenda's OnlineBookingClient talks to.

Runs on loopback only. Practice side (Authorization: Bearer <practice key>):
  PUT  /api/practice/blocks     {"blocks":[{bookId,date,start,duration,categoryId}]}  replaces the free blocks
  PUT  /api/practice/verifiers  {"hashes":[...]}                                      replaces the verifier hashes
  GET  /api/practice/bookings?since=N                                                 bookings not yet acknowledged
  POST /api/practice/ack        {"ids":[...]}                                         acknowledges bookings
Patient side (what a booking page would call):
  GET  /api/public/blocks?key=K                                                       the free blocks of practice K
  POST /api/public/bookings?key=K  {book_id,date,start,duration,category_id,mode,
        patient_number,dob | new_first,new_prefix,new_last,new_dob,new_phone,new_email}
       books a slot inside a free block; an existing patient is checked against the verifiers
       (HMAC-SHA256 of "NUMBER|yyyy-MM-dd" with the shared secret given by --secret).

Usage: server.py [--port 8765] [--secret S]
"""
import argparse, hashlib, hmac, json, threading, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

LOCK = threading.Lock()
PRACTICES = {}  # key -> {"blocks": [], "hashes": set(), "bookings": [], "next": 1}
SECRET = ""


def practice(key):
    return PRACTICES.setdefault(key, {"blocks": [], "hashes": set(), "bookings": [], "next": 1})


def verifier(number, dob):
    msg = (number or "").strip().upper() + "|" + (dob or "")
    return hmac.new(SECRET.encode(), msg.encode(), hashlib.sha256).hexdigest()


def book(p, b):
    """Checks the slot against the free blocks and earlier bookings; returns an error or None."""
    start, duration = int(b.get("start", 0)), int(b.get("duration", 0))
    if duration <= 0:
        return "duration"
    inside = any(bl["bookId"] == int(b.get("book_id", 0)) and bl["date"] == b.get("date")
                 and bl["start"] <= start and start + duration <= bl["start"] + bl["duration"] for bl in p["blocks"])
    if not inside:
        return "slot not free"
    for o in p["bookings"]:
        if o["book_id"] == int(b["book_id"]) and o["date"] == b["date"] and o["start"] < start + duration and start < o["start"] + o["duration"]:
            return "slot taken"
    if b.get("mode") == "existing":
        if verifier(b.get("patient_number"), b.get("dob")) not in p["hashes"]:
            return "patient not verified"
    elif b.get("mode") != "new":
        return "mode"
    return None


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, obj=None):
        data = json.dumps(obj).encode() if obj is not None else b""
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def body(self):
        n = int(self.headers.get("Content-Length") or 0)
        return json.loads(self.rfile.read(n) or b"{}")

    def key(self, query):
        auth = self.headers.get("Authorization", "")
        if auth.startswith("Bearer ") and auth[7:]:
            return auth[7:]
        return (query.get("key") or [""])[0]

    def handle_any(self, method):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        key = self.key(query)
        if not key:
            return self.reply(401, {"error": "no key"})
        with LOCK:
            p = practice(key)
            route = (method, url.path)
            if route == ("PUT", "/api/practice/blocks"):
                p["blocks"] = [dict(bl, bookId=int(bl["bookId"]), start=int(bl["start"]), duration=int(bl["duration"])) for bl in self.body().get("blocks", [])]
                return self.reply(200, {"ok": True, "count": len(p["blocks"])})
            if route == ("PUT", "/api/practice/verifiers"):
                p["hashes"] = set(self.body().get("hashes", []))
                return self.reply(200, {"ok": True, "count": len(p["hashes"])})
            if route == ("GET", "/api/practice/bookings"):
                since = int((query.get("since") or ["0"])[0])
                return self.reply(200, {"bookings": [o for o in p["bookings"] if not o["acked"] and o["rowid_ord"] > since]})
            if route == ("POST", "/api/practice/ack"):
                ids = set(self.body().get("ids", []))
                for o in p["bookings"]:
                    if o["id"] in ids:
                        o["acked"] = True
                return self.reply(200, {"ok": True})
            if route == ("GET", "/api/public/blocks"):
                return self.reply(200, {"blocks": p["blocks"]})
            if route == ("POST", "/api/public/bookings"):
                b = self.body()
                error = book(p, b)
                if error:
                    return self.reply(409, {"error": error})
                o = {"rowid_ord": p["next"], "id": uuid.uuid4().hex, "acked": False,
                     "book_id": int(b["book_id"]), "date": b["date"], "start": int(b["start"]), "duration": int(b["duration"]),
                     "category_id": b.get("category_id"), "mode": b["mode"], "patient_number": b.get("patient_number")}
                for f in ("new_first", "new_prefix", "new_last", "new_dob", "new_phone", "new_email"):
                    o[f] = b.get(f, "")
                p["next"] += 1
                p["bookings"].append(o)
                return self.reply(200, {"id": o["id"]})
        self.reply(404, {"error": "not found"})

    def do_GET(self):
        self.handle_any("GET")

    def do_PUT(self):
        self.handle_any("PUT")

    def do_POST(self):
        self.handle_any("POST")

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8765)
    parser.add_argument("--secret", default="")
    args = parser.parse_args()
    SECRET = args.secret
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
