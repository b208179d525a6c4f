#!/usr/bin/python3
# Stand-in for the shop's mail server (the SMTP server Web.config's system.net/mailSettings names):
# built on Debian's python3-aiosmtpd, it accepts the site's mail over STARTTLS with the certificate
# for localhost made by scripts/setup.sh and stores each message, as received, in a file
# <folder>/<time>.eml (folder: env SHOPPINGCART_MAIL, default /tmp/shoppingcart-mail).
# Usage: /usr/bin/python3 stubs/smtp/servidor.py [port]   (port: env SHOPPINGCART_SMTP_PORT, 2525)
import os
import ssl
import sys
import threading
from datetime import datetime

from aiosmtpd.controller import Controller

CARPETA = os.environ.get("SHOPPINGCART_MAIL", "/tmp/shoppingcart-mail")
PUERTO = int(sys.argv[1] if len(sys.argv) > 1 else os.environ.get("SHOPPINGCART_SMTP_PORT", "2525"))
CERTIFICADOS = os.environ.get("SHOPPINGCART_SMTP_CERT", "/etc/shoppingcart-mail")


class Buzon:
    """Writes every message to its own file: the envelope first, then the message as sent."""

    def __init__(self):
        self.cuenta = 0
        os.makedirs(CARPETA, exist_ok=True)

    async def handle_DATA(self, server, session, envelope):
        self.cuenta += 1
        nombre = os.path.join(CARPETA, "%s-%d.eml" % (datetime.now().strftime("%Y%m%d-%H%M%S-%f"), self.cuenta))
        sobre = "X-MailFrom: %s\r\nX-RcptTo: %s\r\n" % (envelope.mail_from, ", ".join(envelope.rcpt_tos))
        with open(nombre + ".tmp", "wb") as archivo:
            archivo.write(sobre.encode() + envelope.original_content)
        os.rename(nombre + ".tmp", nombre)
        return "250 Message accepted for delivery"


contexto = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
# Mono's SmtpClient only gets through with these two settings.
contexto.minimum_version = ssl.TLSVersion.TLSv1
contexto.set_ciphers("DEFAULT:@SECLEVEL=0")
contexto.load_cert_chain(os.path.join(CERTIFICADOS, "localhost.crt"), os.path.join(CERTIFICADOS, "localhost.key"))

controlador = Controller(Buzon(), hostname="127.0.0.1", port=PUERTO, tls_context=contexto)
controlador.start()
print("SMTP en 127.0.0.1:%d, correo en %s" % (PUERTO, CARPETA), flush=True)
threading.Event().wait()
