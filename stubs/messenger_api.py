# Stands in for the messenger API server (sign-in and SMS service at APIURL), which can't be reached here.
# Usage: python3 stubs/messenger_api.py PORT. Answers each POST to /api/CalneTro.aspx with the posted
# form fields as one row of a DataSet's XML.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl
from xml.sax.saxutils import escape


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path != "/api/CalneTro.aspx":
            self.send_error(404)
            return
        form = self.rfile.read(int(self.headers["Content-Length"])).decode("ascii")
        row = "".join("<%s>%s</%s>" % (name, escape(value), name) for name, value in parse_qsl(form))
        answer = ("<NewDataSet><Table>%s</Table></NewDataSet>" % row).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print("listening on 127.0.0.1:%d" % server.server_port, flush=True)
server.serve_forever()
