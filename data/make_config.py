#!/usr/bin/env python3
# Turns data/config.txt into src/Assets/Resources/config.bytes, the blob SysDataRead.Read parses:
# every table Read reads, in Read's order, each as its name (u16 length + UTF-8), a u16 row count
# and the rows. Integers are big-endian. Tables missing from config.txt get no rows.
# data/mapdata.txt, the values MapRead.Read reads, goes as it is into Resources/mapdata.bytes, and
# data/actiondata.txt, the values ActionMgr.initActData reads, into Resources/actiondata.bytes.
# usage: python3 data/make_config.py
import os
import re
import shlex
import struct
import sys

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
READ_CS = os.path.join(ROOT, 'src', 'com', 'game', 'data', 'SysDataRead.Read.cs')
FORMATS = {'u8': '>B', 'i8': '>b', 'u16': '>H', 'i16': '>h', 'u32': '>I', 'i32': '>i',
           'u64': '>Q', 'i64': '>q'}


def string(s):
    data = s.encode('utf-8')
    return struct.pack('>H', len(data)) + data


def value(token):
    kind, _, text = token.partition(':')
    if kind == 'str':
        return string(text)
    if kind == 'bool':
        return struct.pack('>B', 1 if text in ('1', 'true') else 0)
    return struct.pack(FORMATS[kind], int(text, 0))


def values(line):
    # shlex drops the quotes and undoes \" and \\ inside them
    lexer = shlex.shlex(line, posix=True)
    lexer.whitespace_split = True
    lexer.escapedquotes = '"'
    lexer.quotes = '"'
    lexer.escape = '\\'
    return b''.join(value(token) for token in lexer)


def read_rows(path):
    tables = {}
    rows = None
    with open(path, encoding='utf-8') as f:
        for number, line in enumerate(f, 1):
            line = line.strip()
            if not line or line.startswith('#'):
                continue
            if line.startswith('table '):
                rows = tables.setdefault(line.split()[1], [])
                continue
            if rows is None:
                sys.exit('%s:%d: row before any table' % (path, number))
            rows.append(values(line))
    return tables


def main():
    text = os.path.join(ROOT, 'data', 'config.txt')
    out = os.path.join(ROOT, 'src', 'Assets', 'Resources', 'config.bytes')
    with open(READ_CS, encoding='utf-8-sig') as f:
        order = re.findall(r'^\s*(\w+) obj = new \1\(\);', f.read(), re.M)
    tables = read_rows(text)
    unknown = set(tables) - set(order)
    if unknown:
        sys.exit('tables SysDataRead.Read does not read: ' + ', '.join(sorted(unknown)))
    blob = bytearray()
    for name in order:
        rows = tables.get(name, [])
        blob += string(name) + struct.pack('>H', len(rows)) + b''.join(rows)
    with open(out, 'wb') as f:
        f.write(blob)
    print('%s: %d tables, %d rows' % (out, len(order), sum(len(r) for r in tables.values())))

    for name in ('mapdata', 'actiondata'):
        with open(os.path.join(ROOT, 'data', name + '.txt'), encoding='utf-8') as f:
            blob = b''.join(values(line) for line in f if not line.strip().startswith('#'))
        with open(os.path.join(ROOT, 'src', 'Assets', 'Resources', name + '.bytes'), 'wb') as f:
            f.write(blob)


if __name__ == '__main__':
    main()
