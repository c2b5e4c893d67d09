#!/usr/bin/env python3
"""Stand-in for the SBV-Z web services OpvragenPersoonsgegevens and OpvragenVerifieren (SOAP 1.1), for tries and
tests on loopback. Both answer from the persons in ../cov/insured.json: the look-up returns the registered person and
address for a BSN; the verification returns them with Afwijkend="true" on each value that differs from the one sent.
An unknown BSN gets Resultaat "N" with an error Melding (Soort F).
Usage: svbz_standin.py [--port N] [--data FILE]; prints "ready <port>" when it listens on 127.0.0.1.
"""
import argparse, json, os, sys, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
NS = "http://CIBG.SBV.Interface.XIS.Webservice/mrt21"
PERSONS = []


def norm(value):
    return (value or "").replace(" ", "").replace(".", "").upper()


def field(name, value, sent=None):
    """An AfwijkendType element; sent is the value in the verification request (None: not compared)."""
    different = sent is not None and norm(sent) != norm(value)
    return '<%s Afwijkend="%s">%s</%s>' % (name, str(different).lower(), escape(value), name)


def text(name, value):
    return "<%s>%s</%s>" % (name, escape(value), name)


def answer(p, sent):
    """Persoon and Adres in the element order of the client's types."""
    s = lambda name: None if sent is None else (sent.findtext(".//{%s}%s" % (NS, name)) or "")
    gender = "M" if p["gender"] == "M" else "V"
    person = (text("BSN", p["bsn"]) + field("Voornamen", p["firstNames"], s("Voornamen"))
              + field("Voorletter", p["initials"], s("Voorletter"))
              + field("VoorvoegselGeslachtsnaam", p["prefix"], s("VoorvoegselGeslachtsnaam"))
              + field("Geslachtsnaam", p["lastName"], s("Geslachtsnaam"))
              + field("Geboortedatum", p["birthDate"].replace("-", ""), s("Geboortedatum"))
              + field("Geboorteplaats", p["birthPlace"]) + field("Geboorteland", p["birthCountry"])
              + field("Geslachtsaanduiding", gender, s("Geslachtsaanduiding"))
              + text("AanduidingGegevensInOnderzoekPersoon", p.get("personInvestigation", "")))
    address = (field("GemeenteVanInschrijving", p["municipality"]) + field("Straatnaam", p["street"], s("Straatnaam"))
               + field("Huisnummer", p["houseNumber"], s("Huisnummer")) + field("Huisletter", p["houseLetter"], s("Huisletter"))
               + field("Huisnummertoevoeging", p["houseNumberExt"], s("Huisnummertoevoeging"))
               + field("Postcode", p["postalCode"], s("Postcode"))
               + text("AanduidingGegevensInOnderzoekAdres", p.get("addressInvestigation", "")) + text("Woonplaatsnaam", p["city"]))
    return "<Antwoord><Persoon>%s</Persoon><Adres>%s</Adres></Antwoord>" % (person, address)


def reply(operation):
    name = operation.tag.split("}")[1]
    if name not in ("OpvragenPersoonsgegevens", "OpvragenVerifieren"):
        raise ValueError("unknown operation " + name)
    question = operation.find(".//{%s}Vraag" % NS)
    bsn = (question.findtext(".//{%s}BSN" % NS) or "").strip()
    found = [p for p in PERSONS if p["bsn"] == bsn.zfill(9)]
    if found:
        content = answer(found[0], question if name == "OpvragenVerifieren" else None) + text("Resultaat", "G")
        content += '<Melding Soort="I" Code="0">Persoon gevonden</Melding>'
    else:
        content = text("Resultaat", "N") + '<Melding Soort="F" Code="101">BSN %s is niet bekend.</Melding>' % escape(bsn)
    message = name + ("AntwoordBericht")
    return '<%sResponse xmlns="%s"><%s>%s%s</%s></%sResponse>' % (
        name, NS, message, ET.tostring(question, encoding="unicode"), content, message, name)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        request = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            body = reply(ET.fromstring(request).find("{%s}Body" % SOAP)[0])
            status = 200
        except Exception as error:
            sys.stderr.write("svbz stand-in: %s\n" % error)
            body = "<s:Fault><faultcode>s:Client</faultcode><faultstring>%s</faultstring></s:Fault>" % escape(str(error))
            status = 500
        data = ('<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP, body)).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8802)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "cov", "insured.json"))
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        PERSONS = json.load(f)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("ready %d" % server.server_address[1], flush=True)
    server.serve_forever()
