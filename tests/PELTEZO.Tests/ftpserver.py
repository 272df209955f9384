# The tests' FTP server: pyftpdlib on 127.0.0.1 with the accounts BLL_FtpService names
# (admine read-write, adminf read-only), and the "传吧" accounts of the user file ServUDaemon.ini
# in the root (written by the HTTP stand-in's FTP-account service), read at each login.
# Usage: ftpserver.py <port> <root folder>
import configparser, os, sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

class Authorizer(DummyAuthorizer):
    def validate_authentication(self, username, password, handler):
        if username not in ("admine", "adminf"):
            if self.has_user(username):
                self.remove_user(username)
            ini = configparser.ConfigParser(interpolation=None, strict=False)
            ini.optionxform = str
            ini.read(os.path.join(sys.argv[2], "ServUDaemon.ini"), encoding="utf-8")
            user = "USER=%s|1" % username
            if ini.has_section(user) and os.path.isdir(ini[user]["HomeDir"]):
                self.add_user(username, ini[user]["Password"], ini[user]["HomeDir"], perm="elradfmw")
        DummyAuthorizer.validate_authentication(self, username, password, handler)

auth = Authorizer()
auth.add_user("admine", "<FTP_PASSWORD>", sys.argv[2], perm="elradfmwMT")
auth.add_user("adminf", "<FTP_PASSWORD>", sys.argv[2], perm="elr")
FTPHandler.authorizer = auth
FTPServer(("127.0.0.1", int(sys.argv[1])), FTPHandler).serve_forever()
