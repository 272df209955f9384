# The tests' FTP server: pyftpdlib on 127.0.0.1 with the accounts BLL_FtpService names
# (admine read-write, adminf read-only). Usage: ftpserver.py <port> <root folder>
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

auth = DummyAuthorizer()
auth.add_user("admine", "<FTP_PASSWORD>", sys.argv[2], perm="elradfmwMT")
auth.add_user("adminf", "<FTP_PASSWORD>", sys.argv[2], perm="elr")
FTPHandler.authorizer = auth
FTPServer(("127.0.0.1", int(sys.argv[1])), FTPHandler).serve_forever()
