#!/usr/bin/env python3
"""STAND-IN for the target board (STM32 with its application and bootloaders); not the real device.

It opens a pseudo-terminal, links it at --port and answers like the board would, only at the
speed that the board's current program uses (bytes sent at another speed are dropped, as a real
UART would; a pty keeps no parity, so the framing named below is not checked):
  application, ASCII protocol, 19200 8N1:   ESC *IDN:DEV? CR, *STARTFLASH CR, *STARTFLASH:ST CR
  application, LD protocol, 8N1 at --ld-baud: frames 05 count 01 cmd-hi cmd-lo [value] crc8;
                                              read / write of command 2619 (0x5555, 0xA5A5)
  a 0x7F in bootloader framing while in the application counts as a power cycle: vendor bootloader
  vendor or ST bootloader, 8E1 at --bl-baud: the AN3155 commands the program speaks
The flash contents are kept in --flash (read at start if present, written after each change);
--nack-write and --nack-erase make a failing flash cell: that write or erase is answered NACK.
Each change of state is printed as "state: NAME".
"""
import argparse, atexit, os, select, signal, sys, termios, tty
from functools import reduce
from operator import xor

ACK, NACK = 0x79, 0x1F
FLASH_START = 0x08000000
GET_VENDOR_VERSION, START_ST_BOOT = 0x05, 0x06   # FlashCmdNos of the vendor bootloader

CRC_TABLE = []
for i in range(256):
    c = i
    for _ in range(8):
        c = (c >> 1) ^ 0x8C if c & 1 else c >> 1
    CRC_TABLE.append(c)


def crc8(data):
    crc = 0
    for b in data:
        crc = CRC_TABLE[crc ^ b]
    return crc


class Board:
    def __init__(self, args):
        self.args = args
        self.chip = args.chip_id
        self.f2f4 = self.chip in (0x411, 0x419)
        self.erase_cmd = 0x44 if self.f2f4 else 0x43
        self.flash = bytearray(b"\xff" * (args.flash_size_kb * 1024))
        if args.flash and os.path.exists(args.flash):
            data = open(args.flash, "rb").read()
            self.flash[:len(data)] = data[:len(self.flash)]
        self.protected = args.protected
        self.app = args.app or (args.state if args.state in ("ascii", "ld") else "ld")
        uid, size, opt = (0x1FFF7A10, 0x1FFF7A22, 0x1FFFC000) if self.f2f4 else (0x1FFFF7E8, 0x1FFFF7E0, 0x1FFFF800)
        self.system = {uid: bytes(range(0x31, 0x31 + 12)),
                       size: args.flash_size_kb.to_bytes(2, "little"),
                       opt: bytes([0xA5, 0x5A, 0xFF, 0x00] + [0xFF, 0x00] * 6)}
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)
        os.set_blocking(self.master, False)
        if os.path.lexists(args.port):
            os.remove(args.port)
        os.symlink(os.ttyname(self.slave), args.port)
        atexit.register(lambda: os.path.lexists(args.port) and os.remove(args.port))
        self.enter(args.state)

    # ---- state and framing ---------------------------------------------------------------
    def enter(self, state):
        self.state = state
        self.synced = False
        self.parser = {"ascii": self.ascii_app, "ld": self.ld_app}.get(state, self.bootloader)()
        next(self.parser)
        print("state: " + state, flush=True)

    def baud(self):
        return {termios.B19200: 19200, termios.B115200: 115200}.get(termios.tcgetattr(self.slave)[5], 0)

    def expected(self):
        return {"ascii": 19200, "ld": self.args.ld_baud}.get(self.state, self.args.bl_baud)

    def send(self, data):
        try:
            os.write(self.master, bytes(data))
        except BlockingIOError:
            pass  # receive buffer of the host full: the bytes are lost, as on a real line

    def run(self):
        while True:
            select.select([self.master], [], [])
            try:
                data = os.read(self.master, 4096)
            except (BlockingIOError, OSError):
                continue
            baud = self.baud()
            for b in data:
                if baud == self.expected():
                    try:
                        self.parser.send(b)
                    except StopIteration:
                        pass  # the parser ended by entering another state
                elif b == 0x7F and self.state in ("ascii", "ld") and baud == self.args.bl_baud:
                    self.enter("vendor")  # power cycle: the vendor bootloader sees the DEL
                    self.parser.send(b)

    def save(self):
        if self.args.flash:
            with open(self.args.flash, "wb") as f:
                f.write(self.flash)

    # ---- application protocols -----------------------------------------------------------
    def ascii_app(self):
        line = b""
        while True:
            b = yield
            if b != 0x0D:
                line += bytes([b])
                continue
            cmd, line = line.lstrip(b"\x1b"), b""
            if cmd == b"*IDN:DEV?":
                self.send(self.args.name.encode() + b"\r")
            elif cmd in (b"*STARTFLASH", b"*STARTFLASH:ST"):
                self.send(b"OK\r")
                self.enter("st" if cmd.endswith(b":ST") else "vendor")
                return

    def ld_app(self):
        buf = b""
        while True:
            buf += bytes([(yield)])
            while buf and buf[0] != 0x05:
                buf = buf[1:]
            if len(buf) < 2 or len(buf) < buf[1] + 2:
                continue
            frame, buf = buf[:buf[1] + 2], buf[buf[1] + 2:]
            if crc8(frame[:-1]) != frame[-1] or frame[2] != 0x01 or frame[4] != 0x3B or frame[3] & 0x1F != 0x0A:
                continue
            if frame[3] & 0x20 == 0:  # read of command 2619
                reply = bytes([0x05, 0x06, 0x01, 0x0A, 0x3B, 0x00, 0x01])
                self.send(reply + bytes([crc8(reply)]))
            elif frame[5:7] in (b"\x55\x55", b"\xa5\xa5"):
                self.send(frame)
                self.enter("vendor" if frame[5] == 0x55 else "st")
                return

    # ---- bootloader (AN3155) -------------------------------------------------------------
    def bootloader(self):
        while True:
            c = yield
            if c == 0x7F:
                self.send([NACK if self.synced else ACK])
                self.synced = True
                continue
            if (yield) != c ^ 0xFF:
                self.send([NACK])
                continue
            vendor = self.state == "vendor"
            if c == 0x00:
                cmds = [0x00, 0x01, 0x02, 0x11, 0x21, 0x31, self.erase_cmd, 0x63, 0x73, 0x82, 0x92]
                self.send([ACK, len(cmds), 0x31] + cmds + [ACK])
            elif c == 0x01:
                self.send([ACK, 0x31, 0x00, 0x00, ACK])
            elif c == 0x02:
                self.send([ACK, 0x01, self.chip >> 8, self.chip & 0xFF, ACK])
            elif c == GET_VENDOR_VERSION and vendor:
                self.send([ACK] + self.args.vendor_version + [ACK])
            elif c == START_ST_BOOT and vendor:
                self.send([ACK, ACK])
                self.enter("st")
                return
            elif c == 0x11 and not self.protected:
                self.send([ACK])
                address = yield from self.address()
                if address is None:
                    continue
                n = yield
                if (yield) != n ^ 0xFF:
                    self.send([NACK])
                    continue
                data = self.read(address, n + 1)
                self.send([NACK] if data is None else [ACK] + list(data))
            elif c == 0x21:
                self.send([ACK])
                if (yield from self.address()) is not None:
                    self.enter(self.app)
                    return
            elif c == 0x31 and not self.protected:
                self.send([ACK])
                address = yield from self.address()
                if address is None:
                    continue
                n = yield
                data = yield from self.take(n + 1)
                check = reduce(xor, data, n)
                offset = address - FLASH_START
                if (yield) != check or offset < 0 or offset + n + 1 > len(self.flash) or address in self.args.nack_write:
                    self.send([NACK])
                    continue
                self.flash[offset:offset + n + 1] = bytes(data)
                self.save()
                self.send([ACK])
            elif c == 0x43 and c == self.erase_cmd and not self.protected:
                self.send([ACK])
                n = yield
                pages = yield from self.take(n + 1)
                check = reduce(xor, pages, n)
                self.erase_units(pages) if (yield) == check else self.send([NACK])
            elif c == 0x44 and c == self.erase_cmd and not self.protected:
                self.send([ACK])
                hi = yield
                lo = yield
                n = hi << 8 | lo
                raw = yield from self.take(2 * (n + 1))
                check = reduce(xor, raw, hi ^ lo)
                pages = [raw[2 * i] << 8 | raw[2 * i + 1] for i in range(n + 1)]
                self.erase_units(pages) if (yield) == check else self.send([NACK])
            elif c == 0x73:
                self.send([ACK, ACK])
            elif c == 0x82:
                self.protected = True
                self.send([ACK, ACK])
            elif c == 0x92:
                self.send([ACK])
                self.protected = False
                self.flash[:] = b"\xff" * len(self.flash)
                self.save()
                self.send([ACK])
            else:
                self.send([NACK])

    def take(self, n):
        data = []
        for _ in range(n):
            data.append((yield))
        return data

    def address(self):
        a = yield from self.take(5)
        if reduce(xor, a[:4]) != a[4]:
            self.send([NACK])
            return None
        self.send([ACK])
        return a[0] << 24 | a[1] << 16 | a[2] << 8 | a[3]

    def read(self, address, n):
        if FLASH_START <= address and address + n <= FLASH_START + len(self.flash):
            return self.flash[address - FLASH_START:address - FLASH_START + n]
        for start, data in self.system.items():
            if start <= address and address + n <= start + len(data):
                return data[address - start:address - start + n]
        return None

    def erase_units(self, units):
        """Erases what the program addresses for this chip: sectors on F2/F4, 1 KB pages on the
        0x420 value line, else 2 KB pages."""
        sectors = [0, 8, 16, 24, 32, 64, 128, 192, 256, 320, 384, 448, 512]
        if set(units) & set(self.args.nack_erase):
            self.send([NACK])
            return
        for u in units:
            if self.f2f4:
                start, end = sectors[u] * 2048, sectors[u + 1] * 2048 if u + 1 < len(sectors) else len(self.flash)
            else:
                size = 1024 if self.chip == 0x420 else 2048
                start, end = u * size, (u + 1) * size
            self.flash[start:end] = b"\xff" * len(self.flash[start:end])
        self.save()
        self.send([ACK])


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--port", default="/dev/ttyUSB0", help="path of the link to the pseudo-terminal")
    p.add_argument("--state", default="ld", choices=["ascii", "ld", "vendor", "st"], help="program running at start")
    p.add_argument("--app", choices=["ascii", "ld"], help="protocol of the application (after GO)")
    p.add_argument("--ld-baud", type=int, default=115200, choices=[19200, 115200])
    p.add_argument("--bl-baud", type=int, default=115200, choices=[19200, 115200])
    p.add_argument("--chip-id", type=lambda s: int(s, 0), default=0x414)
    p.add_argument("--flash-size-kb", type=int, default=512)
    p.add_argument("--flash", help="file holding the flash contents")
    p.add_argument("--name", default="LDS3000", help="answer to *IDN:DEV?")
    p.add_argument("--vendor-version", type=lambda s: [int(v) for v in s.split(".")], default=[1, 20, 3])
    p.add_argument("--protected", action="store_true", help="start with read-out protection set")
    p.add_argument("--nack-write", type=lambda s: int(s, 0), action="append", default=[], help="address of a write that fails")
    p.add_argument("--nack-erase", type=int, action="append", default=[], help="erase unit (page or sector) that fails")
    args = p.parse_args()
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    Board(args).run()


if __name__ == "__main__":
    main()
