#!/usr/bin/env python3
"""Stand-in for the vendor's web servers (licence and login, registration, partner codes, SMS,
update files, the sticky-note sync service). The programs reach it through the standard
http_proxy setting, so the host names in their code stay as they are; the sticky-note sync
service's address is a setting pointed at this server directly.

Each routes_*.py module beside this file adds its endpoints: ROUTES maps the last part of a URL
path (e.g. "zalvenixWebLoginChkByEW2.php") to a function(request) returning the answer text; a key
ending in "/" serves every path that begins with it. An answer of None is a 404. A module's CHARSET
(UTF-8 unless set) is how its requests are read and its answers written: the accounting program
speaks the Windows code page (Encoding.Default), so the ledger services use code page 949.

  python3 server.py [--port N] [--data DIR] [--updates DIR]
--port 0 takes a free port; the server prints "listening on PORT" when it is ready.
"""
import argparse, glob, importlib.util, os, socketserver, ssl, subprocess, sys, tempfile, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

ROUTES = {}
CHARSETS = {}


class Request:
    def __init__(self, handler, body, charset):
        url = urlsplit(handler.path)
        self.method = handler.command
        self.host = url.hostname or handler.headers.get('Host', '')
        self.path = url.path
        self.headers = handler.headers
        self.body = body
        self.params = {}
        for text in (url.query, body.decode(charset, 'replace') if body else ''):
            for k, v in parse_qs(text, keep_blank_values=True, encoding=charset).items():
                self.params[k] = v[0]
        self.server = handler.server

    def param(self, name, default=''):
        return self.params.get(name, default)


class Handler(BaseHTTPRequestHandler):
    def handle_any(self):
        length = int(self.headers.get('Content-Length') or 0)
        body = self.rfile.read(length) if length else b''
        path = urlsplit(self.path).path
        route = ROUTES.get(path.rsplit('/', 1)[-1]) or ROUTES.get(path) or next(
            (f for k, f in ROUTES.items() if k.endswith('/') and path.startswith(k)), None)
        charset = CHARSETS.get(route, 'utf-8')
        req = Request(self, body, charset)
        if route is None:
            self.send_error(404)
            return
        with self.server.lock:
            answer = route(req)
        if answer is None:
            self.send_error(404)
            return
        data = answer if isinstance(answer, bytes) else str(answer).encode(charset)
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=' + charset)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    do_GET = do_POST = handle_any

    def do_CONNECT(self):
        """https through the proxy (the sign-in hosts): the tunnel ends here in TLS, with a
        certificate made for this server, and the requests inside it are answered as above.
        Only a test's own client accepts that certificate."""
        self.send_response(200, 'Connection established')
        self.end_headers()
        self.connection = tls_context().wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile('rb')
        self.wfile = socketserver._SocketWriter(self.connection)
        self.close_connection = False

    def log_message(self, fmt, *args):
        pass


TLS = []


def tls_context():
    if not TLS:
        folder = tempfile.mkdtemp()
        cert, key = os.path.join(folder, 'cert.pem'), os.path.join(folder, 'key.pem')
        subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '2', '-subj', '/CN=vendor stand-in',
                        '-keyout', key, '-out', cert], check=True, capture_output=True)
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(cert, key)
        TLS.append(context)
    return TLS[0]


def load_routes():
    here = os.path.dirname(os.path.abspath(__file__))
    for path in sorted(glob.glob(os.path.join(here, 'routes_*.py'))):
        spec = importlib.util.spec_from_file_location(os.path.basename(path)[:-3], path)
        module = importlib.util.module_from_spec(spec)
        spec.loader.exec_module(module)
        ROUTES.update(module.ROUTES)
        CHARSETS.update((f, getattr(module, 'CHARSET', 'utf-8')) for f in module.ROUTES.values())


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=8099)
    ap.add_argument('--data', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data'))
    ap.add_argument('--updates', default='')
    args = ap.parse_args()
    load_routes()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    server.data_dir = args.data
    server.updates_dir = args.updates
    server.lock = threading.Lock()
    print('listening on %d' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
