#!/usr/bin/env python3
"""Stand-in for the customer pole display, which these machines lack.

It opens a pseudo-terminal, prints the path of the port to open as its first line, keeps the
display's state in memory and answers the serial requests that the program sends, as the
behavior classes and COMMONCOM wait for them. Each request and the screen's text are logged on
standard output. It runs until it is stopped.

    python3 stubs/display.py [--firmware DIGITS] [--split]

With --split each reply's first byte goes out alone, a moment before the rest, as on a slow line.
"""
import os
import pty
import select
import sys
import time
import tty

BLOCK = 256


class Display:
    def __init__(self, firmware, split=False):
        self.firmware = firmware
        self.split = split
        self.codepages = [(0, b"CP-437"), (1, b"Katakana"), (16, b"CP-1252"),
                          (30, b"CP-1258"), (17, b"CP-866")]
        self.codepage = 0
        self.commandsets = [(0, b"LD540"), (1, b"UTC-Standard"), (2, b"UTC-Enchange"),
                            (3, b"AEDEX"), (4, b"ADM788"), (5, b"DSP800"), (6, b"CD5220"),
                            (7, b"EMAX"), (8, b"LOGIC Control"), (9, b"ULTIMATE"),
                            (12, b"EPSON")]
        self.commandset = 9
        self.settings = {1: 3, 2: 0, 3: 0}
        # The settings block that 1D 49 15 03 stores and 15 02 reads back; it starts with 'W'.
        self.block = b"W"
        self.lines = {1: self.line("WELCOME"), 2: self.line("")}
        self.types = {1: 0, 2: 0}
        self.standby = [0, 0, 0]
        self.screen = ""
        self.master, slave = pty.openpty()
        tty.setraw(slave)
        # Keeping the slave open keeps the master readable while the program closes the port.
        self.slave = slave
        self.port = os.ttyname(slave)

    @staticmethod
    def line(text):
        return Display.fit(text.encode("utf-16-le"))

    @staticmethod
    def fit(data):
        # A welcome line is kept 40 bytes long: shorter text padded with spaces, longer cut.
        data = data[:40]
        return data + " ".encode("utf-16-le") * ((40 - len(data)) // 2)

    def log(self, text):
        print(text, flush=True)

    def show(self, text):
        self.screen = text
        self.log("screen: %r" % self.screen)

    def read(self, n, timeout=3.0):
        data = b""
        while len(data) < n:
            ready, _, _ = select.select([self.master], [], [], timeout)
            if not ready:
                return None
            data += os.read(self.master, n - len(data))
        return data

    def byte(self, timeout=3.0):
        data = self.read(1, timeout)
        return None if data is None else data[0]

    def write(self, data):
        data = bytes(data)
        if self.split and len(data) > 1:
            os.write(self.master, data[:1])
            time.sleep(0.1)
            data = data[1:]
        os.write(self.master, data)

    def ack(self):
        self.write(b"\xaa")

    def listing(self, selected, entries):
        # selected id, then per entry id name 0A, the last ending 0B instead.
        out = bytearray([selected])
        for i, (ident, name) in enumerate(entries):
            out += bytes([ident]) + name + (b"\x0b" if i == len(entries) - 1 else b"\x0a")
        return bytes(out)

    def codepage_records(self):
        # Per code page id 0D name 0A, then the display's state record: the selected id, 0D, the
        # selected name, 0B.
        names = dict(self.codepages)
        return [bytes([ident]) + b"\x0d" + name + b"\x0a" for ident, name in self.codepages] + \
            [bytes([self.codepage]) + b"\x0d" + names.get(self.codepage, b"") + b"\x0b"]

    def blocks(self, count):
        data = bytearray()
        for _ in range(count):
            block = self.read(BLOCK, 20.0)
            if block is None:
                self.log("download stopped after %d blocks" % (len(data) // BLOCK))
                return None
            data += block
            self.ack()
        return bytes(data)

    def confirm(self):
        # On newer firmware the program sends 0xAA at 115200 before it waits for the ready byte;
        # on older firmware it sends nothing more and waits at once.
        return self.byte(1.0) == 0xAA

    def request_1d(self):
        if self.byte() != 0x49:
            return
        cmd = self.byte()
        if cmd == 0x04:
            self.log("get firmware version: %s" % self.firmware)
            self.write(self.firmware.encode("ascii"))
        elif cmd == 0x70:
            # The older code page list query: no selection byte first, and each record waits for
            # the program's 0xAA before the next is sent; the 0xAA after the last one ends it.
            self.log("get code page list, older query")
            for record in self.codepage_records():
                self.write(record)
                if self.byte(1.0) != 0xAA:
                    self.log("code page list stopped: no 0xAA")
                    return
        elif cmd == 0xA8:
            self.query(self.byte())
        elif cmd == 0xA9:
            self.setting(self.byte())
        elif cmd == 0x15:
            self.settings_block(self.byte())

    def query(self, sub):
        if sub == 0x04:
            self.log("get code page list")
            self.write(bytes([self.codepage]) + b"".join(self.codepage_records()))
        elif sub == 0x05:
            self.log("get command set list")
            self.write(self.listing(self.commandset, self.commandsets))
        elif sub == 0x07:
            n = self.byte()
            self.log("get welcome line %s" % n)
            self.write(b"\xaa" + bytes([self.types.get(n, 0)]) + self.lines.get(n, self.fit(b"")) + b"\xaa")
        elif sub == 0x08:
            self.log("get standby %s" % self.standby)
            self.write(bytes(self.standby) + b"\xaa")

    def setting(self, sub):
        if sub in (0x01, 0x02, 0x03, 0x04, 0x05):
            value = self.byte()
            self.log("set %s = %s" % ({1: "baud", 2: "screen", 3: "character set", 4: "code page",
                                       5: "command set"}[sub], value))
            if sub == 0x04:
                self.codepage = value
            elif sub == 0x05:
                self.commandset = value
            else:
                self.settings[sub] = value
            self.ack()
        elif sub == 0x07:
            n, kind = self.byte(), self.byte()
            self.ack()
            text = bytearray()
            while True:
                pair = self.read(2)
                if pair is None or pair == b"\x00\x00":
                    break
                text += pair
            self.lines[n], self.types[n] = self.fit(bytes(text)), kind
            self.log("set welcome line %s: %r" % (n, self.lines[n].decode("utf-16-le")))
            self.ack()
        elif sub == 0x08:
            mode = self.byte()
            times = list(self.read(2)) if mode == 1 else [0, 0]
            self.standby = [mode] + times
            self.log("set standby %s" % self.standby)
            self.ack()

    def settings_block(self, sub):
        if sub == 0x01:
            self.log("settings block: start")
            self.write(b"LCM940")
        elif sub == 0x02:
            self.log("settings block: read %d bytes" % len(self.block))
            self.write(self.block.ljust(248, b"\x00"))
        elif sub == 0x03:
            data = bytearray()
            while True:
                more = self.read(1, 0.3)
                if more is None:
                    break
                data += more
            self.log("settings block: %d bytes" % len(data))
            if data.endswith(b"\x00"):
                self.block = data[:-1]
                self.ack()
        elif sub == 0x1F:
            self.log("settings block: end")

    def request_1c(self):
        cmd = self.byte()
        if cmd == 0x41:
            self.log("reset")
            self.show(" / ".join(self.lines[n].decode("utf-16-le").rstrip() for n in (1, 2)))
        elif cmd == 0xBC:
            self.log("download code page tables")
            self.confirm()
            self.write(b"\x01")
            data = self.blocks(60)
            if data is not None:
                self.log("code page tables: %d bytes" % len(data))
        elif cmd == 0xBD:
            page = self.byte()
            self.log("download compound word table %02X" % page)
            self.confirm()
            self.write(b"\x01")
            data = self.blocks(192)
            if data is not None:
                self.compound(data)
        elif cmd == 0xCC:
            self.log("download font")
            if self.confirm():
                self.ack()
            self.write(b"\x01")
            data = self.blocks(8192)
            if data is not None:
                self.log("font: %d bytes" % len(data))

    def compound(self, data):
        # The header at 0xBF00: page, 0D, name ended by 0A or 0B.
        header = data[0xBF00:0xBF00 + 64]
        ident = header[0]
        name = header[2:].split(b"\x0a")[0].split(b"\x0b")[0]
        self.codepages = [c for c in self.codepages if c[0] != ident] + [(ident, name)]
        self.log("compound word table %02X stored as %s" % (ident, name.decode("ascii", "replace")))

    def run(self):
        print(self.port, flush=True)
        while True:
            b = self.byte(None)
            if b == 0x1D:
                self.request_1d()
            elif b == 0x1C:
                self.request_1c()
            elif b == 0x1B:
                if self.byte(0.5) == 0x40:
                    self.log("initialise")
                    self.show("")
            elif b == 0x00:
                if self.byte(0.5) == 0x0C:
                    self.log("clear")
                    self.show("")
            else:
                self.show(self.screen + chr(b))


if __name__ == "__main__":
    firmware = "160000"
    if "--firmware" in sys.argv[1:-1]:
        firmware = sys.argv[sys.argv.index("--firmware") + 1]
    try:
        Display(firmware, "--split" in sys.argv).run()
    except KeyboardInterrupt:
        pass
