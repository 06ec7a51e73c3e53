#!/usr/bin/python3
# An FTP server for the file transfer tests (Debian's python3-pyftpdlib), on 127.0.0.1 only.
# usage: ftp-server.py ROOT USER PASSWORD [CERTFILE KEYFILE]
# With a certificate the server demands TLS on the control and the data connections (AUTH TLS, explicit).
# Prints "port N" once it listens; ends when its standard input closes.
import logging, os, sys, threading
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler, TLS_FTPHandler
from pyftpdlib.servers import FTPServer

root, user, password = sys.argv[1:4]
authorizer = DummyAuthorizer()
authorizer.add_user(user, password, root, perm="elradfmwMT")
if len(sys.argv) > 5:
    handler = TLS_FTPHandler
    handler.certfile, handler.keyfile = sys.argv[4:6]
    handler.tls_control_required = True
    handler.tls_data_required = True
else:
    handler = FTPHandler
handler.authorizer = authorizer
handler.masquerade_address = None
logging.basicConfig(level=logging.WARNING)
server = FTPServer(("127.0.0.1", 0), handler)
print("port %d" % server.address[1], flush=True)

def watch_stdin():
    sys.stdin.read()
    os._exit(0)

threading.Thread(target=watch_stdin, daemon=True).start()
server.serve_forever()
