#!/usr/bin/env python3
"""evpack.py - turns event packs written as text (<pack>.evt) into <pack>.bytes, the layout that
HpLib_GSystem.LoadResourceData_2 reads (Resources.Load("Bin/<pack>")) and AdventureEvent plays.

    python3 evpack.py [file.evt ...]        no argument: every .evt beside this script

Text syntax - one command or data record a line; '#' outside a string starts a comment:
    @NAME           starts the entry NAME (SetEventer(pack, NAME) plays it)
    :label          marks a jump target; an entry's labels are numbered 0, 1, 2 ... in the order marked
    every other line is a list of items, each written in turn, big-endian:
      123  -1  EV_TALK    2 bytes: a number, or a constant of HpLib_EventHeader.cs / EvtHeaders.cs
      b:12                1 byte                  i:70000    4 bytes
      f2:1.5  f1:0.5      2 bytes: the value x100 / x10 (GetReadEventFloatShort(2) / (1))
      true  false         1 byte (GetReadEventBool)
      "text"              2-byte length + Shift-JIS bytes (ReadEventString; "" reads back as null)
      @label              1 byte: the label's number (EV_JUMP, EV_CALL_BLOCK, EV_CHECK_NUMBER, 6001 ...)
    A command is its number and then its operands (layouts: comments in HpLib_EventHeader.cs).
    Each entry starts with its label table: count (1 byte), each label's position in the entry (2 bytes).

Pack layout (SetResourceData_2): entry count (2); per entry name length (1) + Shift-JIS name;
data size (4); per entry offset (4) + size (4); then the entries' data.
"""
import glob, os, re, struct, sys

HERE = os.path.dirname(os.path.abspath(__file__))
HEADERS = ['../../CYTANEX/hp_lib/tool_user_library/tool_event_code/HpLib_EventHeader.cs',
           '../../Project/Assets/EvtDataGenerator/Scripts/EvtHeaders.cs']
TOKEN = re.compile(r'"(?:[^"\\]|\\.)*"|[^\s"]+')


def constants():
    names = {}
    for h in HEADERS:
        for name, expr in re.findall(r'const int (\w+)\s*=\s*([^;]+);', open(os.path.join(HERE, h), encoding='utf-8').read()):
            names[name] = eval(expr, {}, names)
    return names


def item(tok, names, labels, where):
    if tok.startswith('"'):
        data = re.sub(r'\\(.)', r'\1', tok[1:-1]).encode('cp932')
        return struct.pack('>H', len(data)) + data
    if tok in ('true', 'false'):
        return bytes([tok == 'true'])
    if tok.startswith('@'):
        return bytes([labels.index(tok[1:])])
    kind, _, value = tok.rpartition(':')
    if kind == 'b':
        return struct.pack('>B', int(value) & 0xff)
    if kind == 'i':
        return struct.pack('>i', int(value))
    if kind in ('f1', 'f2'):
        return struct.pack('>h', round(float(value) * 10 ** int(kind[1])))
    if kind == '':
        return struct.pack('>h', names[value] if value in names else int(value))
    raise ValueError('%s: unknown item %s' % (where, tok))


def compile_pack(path, names):
    entries = []                                   # [name, [(line number, tokens) or label], labels]
    for number, line in enumerate(open(path, encoding='utf-8'), 1):
        toks = []
        for tok in TOKEN.findall(line):
            if tok.startswith('#'):
                break
            toks.append(tok)
        if not toks:
            continue
        if len(toks) == 1 and toks[0].startswith('@'):
            entries.append([toks[0][1:], [], []])
        elif toks[0].startswith(':'):
            entries[-1][1].append(toks[0][1:])
            entries[-1][2].append(toks[0][1:])
        else:
            entries[-1][1].append(('%s:%d' % (path, number), toks))
    blobs = []
    for name, lines, labels in entries:
        body, marks = b'', {}
        for ln in lines:
            if isinstance(ln, str):
                marks[ln] = len(body)
            else:
                body += b''.join(item(t, names, labels, ln[0]) for t in ln[1])
        head = 1 + 2 * len(labels)
        blobs.append(bytes([len(labels)]) + b''.join(struct.pack('>H', head + marks[l]) for l in labels) + body)
    out = struct.pack('>H', len(entries))
    for name, _, _ in entries:
        n = name.encode('cp932')
        out += bytes([len(n)]) + n
    out += struct.pack('>I', sum(len(b) for b in blobs))
    offset = 0
    for b in blobs:
        out += struct.pack('>II', offset, len(b))
        offset += len(b)
    out += b''.join(blobs)
    with open(os.path.splitext(path)[0] + '.bytes', 'wb') as f:
        f.write(out)


if __name__ == '__main__':
    names = constants()
    for p in sys.argv[1:] or sorted(glob.glob(os.path.join(HERE, '*.evt'))):
        compile_pack(p, names)
