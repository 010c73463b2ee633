#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which can't run here. It speaks just enough TDS on
127.0.0.1 to answer what the program's Entity Framework and parameterized ADO.NET commands
send, and keeps the tables in SQLite (in memory), made by running the SQL files it is given.
Usage: sqlserver.py [--port N] schema.sql [rows.sql ...]   (port 1433 by default)"""
import re, socketserver, sqlite3, struct, sys, threading

COLLATION = b'\x09\x04\xd0\x00\x34'
db = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None)
lock = threading.Lock()


def to_sqlite(sql):
    sql = re.sub(r'\[?dbo\]?\.', '', sql)
    sql = re.sub(r"\bN'", "'", sql)
    sql = re.sub(r'\bint IDENTITY\(1, *1\)', 'INTEGER', sql, flags=re.I)
    sql = re.sub(r'\(max\)', '', sql, flags=re.I)
    top = re.match(r'(?is)\s*SELECT TOP \((\d+)\)(.*?)[\s;]*$', sql)
    return 'SELECT%s LIMIT %s' % (top.group(2), top.group(1)) if top else sql


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(status, rows):
    return b'\xfd' + struct.pack('<HHQ', status, 0xc1, rows)


PRELOGIN = struct.pack('>BHHBHHBHHB', 0, 16, 6, 1, 22, 1, 4, 23, 1, 0xff) + b'\x0c\0\0\0\0\0\x02\0'
LOGIN = (token(0xad, b'\x01\x74\x00\x00\x04' + b_varchar('sqlserver.py') + b'\x0c\0\0\0')
         + token(0xe3, b'\x07\x05' + COLLATION + b'\0') + done(0, 0))


def rpc_call(data):
    """sp_executesql: the statement, its declarations, then the named values."""
    p = struct.unpack('<I', data[:4])[0] + 6
    values = []
    while p < len(data):
        name = data[p + 1:p + 1 + 2 * data[p]].decode('utf-16-le')
        p += 2 + 2 * data[p]
        kind = data[p]
        if kind == 0xe7:
            maxlen, = struct.unpack('<H', data[p + 1:p + 3])
            p += 8
            if maxlen == 0xffff:  # nvarchar(max) comes in chunks
                value, p = (None if data[p:p + 8] == b'\xff' * 8 else b''), p + 8
                while value is not None:
                    size, = struct.unpack('<I', data[p:p + 4])
                    value, p = value + data[p + 4:p + 4 + size], p + 4 + size
                    if size == 0:
                        break
            else:
                size, = struct.unpack('<H', data[p:p + 2])
                value, p = (None if size == 0xffff else data[p + 2:p + 2 + size]), p + 2 + (size % 0xffff)
            value = value if value is None else value.decode('utf-16-le')
        else:  # INTN or BITN
            size = data[p + 2]
            value, p = (int.from_bytes(data[p + 3:p + 3 + size], 'little', signed=True) if size else None), p + 3 + size
        values.append((name.lstrip('@'), value))
    return values[0][1], dict(values[2:])


def execute(sql, params):
    try:
        with lock:
            cursor = db.execute(to_sqlite(sql), params)
            if cursor.description is None:
                return done(0x10, cursor.rowcount)
            rows = cursor.fetchall()
            declared = {}
            for (table,) in db.execute("SELECT name FROM sqlite_master WHERE type = 'table'").fetchall():
                for column in db.execute('PRAGMA table_info([%s])' % table).fetchall():
                    declared[column[1].lower()] = column[2].lower()
    except sqlite3.Error as error:
        message = str(error)
        return token(0xaa, struct.pack('<iBBH', 50000, 1, 16, len(message)) + message.encode('utf-16-le')
                     + b'\0\0' + struct.pack('<i', 1)) + done(0x02, 0)
    names = [d[0] for d in cursor.description]
    kinds, reply = [], b'\x81' + struct.pack('<H', len(names))
    for i, name in enumerate(names):
        kind = declared.get(name.lower()) or ('int' if all(isinstance(r[i], int) for r in rows) else 'nvarchar')
        kind = 'bit' if kind == 'bit' else 'int' if 'int' in kind else 'nvarchar'
        kinds.append(kind)
        info = {'int': b'\x26\x04', 'bit': b'\x68\x01', 'nvarchar': b'\xe7\x40\x1f' + COLLATION}[kind]
        reply += struct.pack('<IH', 0, 1) + info + b_varchar(name)
    for row in rows:
        reply += b'\xd1'
        for kind, value in zip(kinds, row):
            if kind == 'nvarchar':
                text = b'' if value is None else str(value).encode('utf-16-le')
                reply += b'\xff\xff' if value is None else struct.pack('<H', len(text)) + text
            elif value is None:
                reply += b'\0'
            else:
                reply += b'\x04' + struct.pack('<i', value) if kind == 'int' else b'\x01' + bytes([bool(value)])
    return reply + done(0x10, len(rows))


class Session(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            kind, data, status = None, b'', 0
            while not status & 1:
                header = self.rfile.read(8)
                if len(header) < 8:
                    return
                kind, status, length = struct.unpack('>BBH', header[:4])
                data += self.rfile.read(length - 8)
            if kind == 0x12:
                reply = PRELOGIN
            elif kind == 0x10:
                reply = LOGIN
            elif kind == 0x01:
                reply = execute(data[struct.unpack('<I', data[:4])[0]:].decode('utf-16-le'), {})
            elif kind == 0x03:
                reply = execute(*rpc_call(data))
            else:
                reply = done(0, 0)
            for i in range(0, len(reply), 4088):
                part = reply[i:i + 4088]
                last = i + 4088 >= len(reply)
                self.wfile.write(struct.pack('>BBHHBB', 4, last, len(part) + 8, 0, 1, 0) + part)


if __name__ == '__main__':
    args = sys.argv[1:]
    port = int(args.pop(0)) if args[:1] == ['--port'] and args.pop(0) else 1433
    for path in args:
        with open(path, encoding='utf-8-sig') as f:
            db.executescript(to_sqlite(f.read()))
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', port), Session)
    server.daemon_threads = True
    print('listening on 127.0.0.1:%d' % port, flush=True)
    server.serve_forever()
