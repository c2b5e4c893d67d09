#!/usr/bin/env python3
"""Stand-in for the Vecozo COV web service (operation Controleer, SOAP 1.2), for tries and tests on loopback.

It answers each search of the request from the insured persons in insured.json:
by BSN (with elf-proef and birth date), by policy number or by postal code and house number (each with birth date);
the policies returned are those running on the reference date (Peildatum).
Usage: cov_standin.py [--port N] [--data FILE]; prints "ready <port>" when it listens on 127.0.0.1.
"""
import argparse, json, os, sys, xml.etree.ElementTree as ET
from datetime import date
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://www.w3.org/2003/05/soap-envelope"
SVC = "http://schemas.vecozo.nl/VZ801802/v1"
TYPES = "http://schemas.vecozo.nl/VZ801802/v1/types"
PERSONS = []


def elf_proef(bsn):
    return len(bsn) == 9 and bsn.isdigit() and (sum(int(bsn[i]) * (9 - i) for i in range(8)) - int(bsn[8])) % 11 == 0


def norm(value):
    return (value or "").replace(" ", "").upper()


def element(name, value):
    return "<a:%s>%s</a:%s>" % (name, value, name)


def members(fields):
    # The client reads data-contract members in alphabetical order.
    return "".join(element(k, v) for k, v in sorted(fields.items()))


def insured(person, peildatum):
    policies = "".join("<a:Verzekering>%s</a:Verzekering>" % members({
        "UZOVI": p["uzovi"], "Verzekerdenummer": escape(p["number"]), "SoortVerzekering": p["type"],
        "Pakketcode": escape(p["code"]), "Pakketnaam": escape(p["name"]), "Ingangsdatum": p["start"], "Einddatum": p["end"]})
        for p in person["policies"] if p["start"] <= peildatum and (not p["end"] or p["end"] >= peildatum))
    return members({
        "Bsn": person["bsn"], "Voorletters": escape(person["initials"]), "Voorvoegsel1": escape(person["prefix"]),
        "Achternaam1": escape(person["lastName"]), "Geboortedatum": person["birthDate"],
        "CodeGeslacht": 1 if person["gender"] == "M" else 2, "Overleden": str(person["deceased"]).lower(),
        "Verzekeringen": policies})


def search(query):
    """Returns (ZoekresultaatType, person or None) for one Zoekopdracht."""
    get = lambda name: (query.findtext("{%s}%s" % (TYPES, name)) or "").strip()
    bsn, policy, postcode, number = get("Bsn"), get("Verzekerdenummer"), norm(get("Postcode")), get("Huisnummer")
    paths = [bool(bsn), bool(policy), bool(postcode and number)]
    if sum(paths) > 1:
        return "MeerdereZoekpadenOpgegeven", None
    if sum(paths) == 0 or not get("Geboortedatum"):
        return "GeenGeldigZoekpad", None
    born = [p for p in PERSONS if p["birthDate"] == get("Geboortedatum")]
    if bsn:
        if not elf_proef(bsn.zfill(9)):
            return "BsnVoldoetNietAanElfProef", None
        if not any(p["bsn"] == bsn.zfill(9) for p in PERSONS):
            return "BsnOnbekend", None
        found = [p for p in born if p["bsn"] == bsn.zfill(9)]
        return ("Gevonden", found[0]) if found else ("CombinatieBsnGeboortedatumOnbekend", None)
    if policy:
        found = [p for p in born if any(norm(x["number"]) == norm(policy) for x in p["policies"])]
    else:
        ext = norm(get("Huisnummertoevoeging"))
        found = [p for p in born if norm(p["postalCode"]) == postcode and p["houseNumber"] == number
                 and (not ext or ext == norm(p["houseLetter"] + p["houseNumberExt"]))]
    return ("Gevonden", found[0]) if found else ("NietGevonden", None)


def controleer(body):
    queries = body.findall(".//{%s}Zoekopdracht" % TYPES)
    if not queries:
        return members({"Resultaat": "GeenZoekopdrachten"})
    if len(queries) > 20:
        return members({"Resultaat": "MeerDan20Zoekopdrachten"})
    results = ""
    for query in queries:
        status, person = search(query)
        peildatum = query.findtext("{%s}Peildatum" % TYPES) or date.today().isoformat()
        fields = {"Volgnummer": query.findtext("{%s}Volgnummer" % TYPES), "Resultaat": status}
        if person:
            fields["Verzekerde"] = insured(person, peildatum)
        results += "<a:Zoekresultaat>%s</a:Zoekresultaat>" % members(fields)
    return members({"Resultaat": "VerzoekAkkoord", "Zoekresultaten": results})


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        request = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            body = ET.fromstring(request).find("{%s}Body" % SOAP)
            operation = body[0]
            if operation.tag != "{%s}Controleer" % SVC:
                raise ValueError("unknown operation " + operation.tag)
            reply = ('<ControleerResponse xmlns="%s"><ControleerResult xmlns:a="%s" xmlns:i="http://www.w3.org/2001/XMLSchema-instance">'
                     '%s</ControleerResult></ControleerResponse>' % (SVC, TYPES, controleer(operation)))
            status = 200
        except Exception as error:
            sys.stderr.write("cov stand-in: %s\n" % error)
            # The client recognises service faults by their reason text.
            reply = ('<s:Fault><s:Code><s:Value>s:Receiver</s:Value></s:Code><s:Reason><s:Text xml:lang="nl">VZ802999</s:Text>'
                     '</s:Reason></s:Fault>')
            status = 500
        data = ('<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP, reply)).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/soap+xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8801)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "insured.json"))
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        PERSONS = json.load(f)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("ready %d" % server.server_address[1], flush=True)
    server.serve_forever()
