"""Stand-in for SQL Server, for the tests only.

A TDS 7.4 server on 127.0.0.1 (port from the command line) that runs the SQL it gets on an
in-memory SQLite database, one per server process. It speaks only the subset that Mono's
SqlClient sends for DBOperatorSQLServer: pre-login (no encryption) and login; SQL batches with
their result sets and row counts; transaction-manager requests (begin, commit, rollback); RPC
calls of sp_executesql with parameters and of stored procedures by name (a batch
`CREATE PROCEDURE name AS body` stores the body; a call runs it with the parameters bound by
name; a parameter name given twice is refused, as SQL Server does). SQLite's errors go back as
TDS error tokens.

Usage: python3 tds_server.py PORT
"""
import re
import socketserver
import sqlite3
import struct
import sys
import threading

PACKET_SIZE = 4096
COLLATION = bytes.fromhex("0904d00034")  # Latin1_General_CI_AS
# packet types (TDS header type byte)
SQL_BATCH, RPC, REPLY, TM_REQUEST, LOGIN7, PRELOGIN = 0x01, 0x03, 0x04, 0x0E, 0x10, 0x12
# tokens
COLMETADATA, ROW, ERROR, LOGINACK, ENVCHANGE, RETURNSTATUS = 0x81, 0xD1, 0xAA, 0xAD, 0xE3, 0x79
DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
DONE_ERROR, DONE_COUNT = 0x02, 0x10
# data types
INTN, FLTN, NVARCHAR, BIGVARBINARY, IMAGE = 0x26, 0x6D, 0xE7, 0xA5, 0x22

db = sqlite3.connect(":memory:", isolation_level=None, check_same_thread=False)
lock = threading.Lock()
procedures = {}


def b_varchar(s):
    return bytes([len(s)]) + s.encode("utf-16le")


def us_varchar(s):
    return struct.pack("<H", len(s)) + s.encode("utf-16le")


def done(token, status, count=0):
    return struct.pack("<BHHQ", token, status, 0, count)


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return struct.pack("<BH", ENVCHANGE, len(body)) + body


def error_token(message):
    body = (struct.pack("<iBB", 50000, 1, 16) + us_varchar(message) + b_varchar("sqlite")
            + b_varchar("") + struct.pack("<i", 1))
    return struct.pack("<BH", ERROR, len(body)) + body


class Reader:
    """Reads little-endian values from a request's bytes."""

    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def unpack(self, fmt):
        return struct.unpack("<" + fmt, self.take(struct.calcsize("<" + fmt)))[0]

    def b_varchar(self):
        return self.take(2 * self.unpack("B")).decode("utf-16le")

    def plp(self):
        if self.unpack("Q") == 0xFFFFFFFFFFFFFFFF:
            return None
        parts = []
        while True:
            n = self.unpack("I")
            if n == 0:
                return b"".join(parts)
            parts.append(self.take(n))

    def param_value(self):
        """Reads TYPE_INFO and the value of one RPC parameter."""
        kind = self.unpack("B")
        if kind == INTN:
            self.take(1)
            raw = self.take(self.unpack("B"))
            return int.from_bytes(raw, "little", signed=True) if raw else None
        if kind == NVARCHAR:
            maxlen = self.unpack("H")
            self.take(5)  # collation
            if maxlen == 0xFFFF:
                raw = self.plp()
            else:
                n = self.unpack("H")
                raw = None if n == 0xFFFF else self.take(n)
            return None if raw is None else raw.decode("utf-16le")
        if kind == IMAGE:
            self.take(4)
            n = self.unpack("i")
            return None if n == -1 else self.take(n)
        raise ValueError("type 0x%02x is not supported by the stand-in" % kind)


def column_type(values):
    """TYPE_INFO and value encoder for one result column, from its non-null values."""
    kinds = {type(v) for v in values if v is not None}
    if kinds == {int}:
        return bytes([INTN, 8]), lambda v: b"\x08" + struct.pack("<q", v)
    if kinds and kinds <= {int, float}:
        return bytes([FLTN, 8]), lambda v: b"\x08" + struct.pack("<d", v)
    if kinds == {bytes}:
        return struct.pack("<BH", BIGVARBINARY, 0xFFFF), plp
    return struct.pack("<BH", NVARCHAR, 0xFFFF) + COLLATION, lambda v: plp(str(v).encode("utf-16le"))


def plp(raw):
    chunk = struct.pack("<I", len(raw)) + raw if raw else b""
    return struct.pack("<Q", len(raw)) + chunk + struct.pack("<I", 0)


def null_value(type_info):
    return b"\x00" if type_info[0] in (INTN, FLTN) else struct.pack("<Q", 0xFFFFFFFFFFFFFFFF)


def run(sql, params, done_token):
    """Runs one statement; returns its tokens (a result set, or the row count)."""
    match = re.match(r"\s*create\s+procedure\s+(\S+)\s+as\s+(.*)", sql, re.I | re.S)
    if match:
        procedures[match.group(1).lower()] = match.group(2)
        return done(done_token, 0)
    try:
        cursor = db.execute(sql, params)
        rows = cursor.fetchall()
    except (sqlite3.Error, ValueError) as e:
        return error_token(str(e)) + done(done_token, DONE_ERROR)
    if cursor.description is None:
        if cursor.rowcount < 0:
            return done(done_token, 0)
        return done(done_token, DONE_COUNT, cursor.rowcount)
    out = struct.pack("<BH", COLMETADATA, len(cursor.description))
    encoders = []
    for i, column in enumerate(cursor.description):
        type_info, encode = column_type([row[i] for row in rows])
        encoders.append((type_info, encode))
        out += struct.pack("<IH", 0, 1) + type_info + b_varchar(column[0])
    for row in rows:
        out += bytes([ROW]) + b"".join(null_value(t) if v is None else e(v)
                                       for v, (t, e) in zip(row, encoders))
    return out + done(done_token, DONE_COUNT, len(rows))


class Handler(socketserver.BaseRequestHandler):
    def recv_exact(self, n):
        buf = b""
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                raise EOFError
            buf += chunk
        return buf

    def read_message(self):
        data = b""
        while True:
            head = self.recv_exact(8)
            ptype, status, length = head[0], head[1], struct.unpack(">H", head[2:4])[0]
            data += self.recv_exact(length - 8)
            if status & 1:
                return ptype, data

    def send(self, payload):
        room = PACKET_SIZE - 8
        chunks = [payload[i:i + room] for i in range(0, len(payload), room)] or [b""]
        for i, chunk in enumerate(chunks):
            last = i == len(chunks) - 1
            self.request.sendall(struct.pack(">BBHHBB", REPLY, last, len(chunk) + 8, 0, i + 1, 0)
                                 + chunk)

    def handle(self):
        self.descriptor = 0
        try:
            while True:
                ptype, data = self.read_message()
                with lock:
                    self.send(self.answer(ptype, data))
        except (EOFError, ConnectionError):
            pass

    def answer(self, ptype, data):
        if ptype == PRELOGIN:
            # version, encryption (2: not supported), instance (0: valid), MARS (0: off)
            options = [(0, bytes([16, 0, 0, 0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (4, b"\x00")]
            head_len = 5 * len(options) + 1
            head, body = b"", b""
            for kind, value in options:
                head += struct.pack(">BHH", kind, head_len + len(body), len(value))
                body += value
            return head + b"\xff" + body
        if ptype == LOGIN7:
            body = (b"\x01" + struct.pack(">I", 0x74000004) + b_varchar("Microsoft SQL Server")
                    + bytes([16, 0, 0, 0]))
            # database, collation and packet size, then the login acknowledgement
            return (envchange(1, b_varchar("master"), b_varchar("master"))
                    + envchange(7, bytes([5]) + COLLATION, b"\x00")
                    + envchange(4, b_varchar(str(PACKET_SIZE)), b_varchar(str(PACKET_SIZE)))
                    + struct.pack("<BH", LOGINACK, len(body)) + body + done(DONE, 0))
        r = Reader(data)
        r.take(r.unpack("I") - 4)  # ALL_HEADERS
        if ptype == SQL_BATCH:
            return run(data[r.pos:].decode("utf-16le"), {}, DONE)
        if ptype == TM_REQUEST:
            return self.transaction(r.unpack("H"))
        if ptype == RPC:
            return self.rpc(r)
        raise ValueError("packet type 0x%02x is not supported by the stand-in" % ptype)

    def transaction(self, request):
        old = struct.pack("<BQ", 8, self.descriptor)
        # the answer's ENVCHANGE (8 begin, 9 commit, 10 rollback) carries the descriptor
        if request == 5:  # TM_BEGIN_XACT
            db.execute("BEGIN")
            self.descriptor += 1
            return envchange(8, struct.pack("<BQ", 8, self.descriptor), b"\x00") + done(DONE, 0)
        if request in (7, 8):  # TM_COMMIT_XACT, TM_ROLLBACK_XACT
            if db.in_transaction:
                db.execute("COMMIT" if request == 7 else "ROLLBACK")
            return envchange(request + 2, b"\x00", old) + done(DONE, 0)
        raise ValueError("transaction request %d is not supported by the stand-in" % request)

    def rpc(self, r):
        name_len = r.unpack("H")
        if name_len == 0xFFFF:  # a procedure id: SqlClient sends only 10, sp_executesql
            r.take(2)
            name = "sp_executesql"
        else:
            name = r.take(2 * name_len).decode("utf-16le")
        r.take(2)  # option flags
        values = []
        while r.pos < len(r.data):
            pname = r.b_varchar()
            r.take(1)  # status flags
            values.append((pname.lstrip("@"), r.param_value()))
        names = [pname for pname, _ in values]
        for pname in names:
            if pname and names.count(pname) > 1:
                return error_token("Parameter '@%s' was supplied multiple times." % pname) + \
                    done(DONEPROC, DONE_ERROR)
        if name == "sp_executesql":
            sql, params = values[0][1], dict(values[2:])
        else:
            sql, params = procedures.get(name.lower()), dict(values)
            if sql is None:
                return error_token("Could not find stored procedure '%s'." % name) + \
                    done(DONEPROC, DONE_ERROR)
        return run(sql, params, DONEINPROC) + struct.pack("<Bi", RETURNSTATUS, 0) + done(DONEPROC, 0)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


if __name__ == "__main__":
    Server(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
