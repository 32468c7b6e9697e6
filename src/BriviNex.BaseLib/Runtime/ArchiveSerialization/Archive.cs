/*
 * Binary archive that either writes values to a stream or reads them back, depending on the
 * ArchiveOp given at construction. Only the matching BinaryReader or BinaryWriter is created, so
 * each Write guards Writer and each Read guards Reader against use in the wrong direction. Values
 * must be read back in the same order and with the same overloads they were written with, because
 * the stream holds no type tags. Subclasses reach the reader, writer and mode through the
 * protected properties.
 */
namespace BriviNex.BaseLib.Runtime.ArchiveSerialization;

using Diagnostics;

[ComVisible(false)]
public class Archive
{
    private BinaryWriter _writer;
    private BinaryReader _reader;

    private ArchiveOp _op;

    [CanBeNull]
    protected BinaryWriter Writer
    {
        [Pure]
        get => _writer;
        set => _writer = value;
    }

    [CanBeNull]
    protected BinaryReader Reader
    {
        [Pure]
        get => _reader;
        set => _reader = value;
    }

    protected ArchiveOp Op
    {
        [Pure]
        get => _op;
        set => _op = value;
    }

    public Archive([NotNull]
    Stream stream,
    ArchiveOp op)
    {
        Always.RequiresNotNull(stream, "stream");
        Op = op;
        // Load gets only a reader; any other op gets only a writer, and the other one stays null.
        if (op == ArchiveOp.Load)
        {
            Reader = new BinaryReader(stream);
            return;
        }

        Writer = new BinaryWriter(stream);
    }

    public bool IsLoading()
    {
        if (Op == ArchiveOp.Load)
        {
            return true;
        }

        return false;
    }

    public bool IsStoring()
    {
        if (Op == ArchiveOp.Store)
        {
            return true;
        }

        return false;
    }

    public void Serialize([NotNull]
    IArchiveSerialization obj)
    {
        Always.RequiresNotNull(obj, "obj");
        obj.Serialize(this);
    }

    public void Write(char ch)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        // A char is stored as its 16-bit code unit in two bytes; Read(out char) reverses the cast.
        Writer.Write(unchecked((short)ch));
    }

    public void Write(ushort n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(n);
    }

    public void Write(short n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(n);
    }

    public void Write(uint n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(n);
    }

    public void Write(int n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(n);
    }

    public void Write(ulong n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(n);
    }

    public void Write(long n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(n);
    }

    public void Write(float d)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(d);
    }

    public void Write(double d)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(d);
    }

    public void Write(decimal d)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        // Decimals are stored in OLE currency form, an Int64 scaled by 10000, so 1.5m is written
        // as 15000. Values beyond that range throw, and digits past the fourth decimal place are
        // rounded away.
        var currency = decimal.ToOACurrency(d);
        Writer.Write(currency);
    }

    public void Write(DateTime dt)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        // ToBinary keeps the DateTimeKind along with the ticks, and Read(out DateTime) restores it
        // with FromBinary.
        Writer.Write(dt.ToBinary());
    }

    public void Write(bool b)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(b);
    }

    public void Write([NotNull]
    string s)
    {
        Always.RequiresNotNull(s, "s");
        Always.RequiresStateNotNull(Writer, "Writer");
        // The prefix counts UTF-16 code units, not bytes; the chars then go through the writer's
        // encoding, which is UTF-8 for this constructor.
        Writer.Write(Convert.ToInt32(s.Length));
        Writer.Write(s.ToCharArray());
    }

    public void Write(Guid guid)
    {
        var buffer = guid.ToByteArray();
        // The 16 raw bytes are written with no length prefix, so Read(out Guid) must read exactly
        // 16.
        Write(buffer);
    }

    public void Write([NotNull]
    byte[] buffer)
    {
        Always.RequiresNotNull(buffer, "buffer");
        Always.RequiresStateNotNull(Writer, "Writer");
        Writer.Write(buffer);
    }

    public void Read([NotNull]
    out string s)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        Read(out int n);
        // Write(string) never produces a negative length, so one here marks corrupt data.
        if (n < 0)
        {
            throw new InvalidDataException();
        }

        var stream = Reader.BaseStream;
        // On a seekable stream, a char count larger than the bytes left cannot be satisfied, since
        // each char takes at least one byte, so the read fails before a huge array is allocated.
        if (stream.CanSeek && n > stream.Length - stream.Position)
        {
            throw new EndOfStreamException();
        }

        var array = new char[n];
        Reader.Read(array, 0, n);
        var stringBuilder = new StringBuilder();
        stringBuilder.Append(array);
        s = stringBuilder.ToString();
    }

    public void Read(out ushort n)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[2];
        // ReadFully either fills every requested byte or throws, so a truncated stream never
        // yields a partly read number.
        ReadFully(array, 2);
        n = BitConverter.ToUInt16(array, 0);
    }

    public void Read(out short n)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[2];
        ReadFully(array, 2);
        n = BitConverter.ToInt16(array, 0);
    }

    public void Read(out uint n)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[4];
        ReadFully(array, 4);
        n = BitConverter.ToUInt32(array, 0);
    }

    public void Read(out int n)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[4];
        ReadFully(array, 4);
        n = BitConverter.ToInt32(array, 0);
    }

    public void Read(out ulong n)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[8];
        ReadFully(array, 8);
        n = BitConverter.ToUInt64(array, 0);
    }

    public void Read(out long n)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[8];
        ReadFully(array, 8);
        n = BitConverter.ToInt64(array, 0);
    }

    public void Read(out char ch)
    {
        Read(out short n);
        ch = unchecked((char)n);
    }

    public void Read(out float d)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[4];
        ReadFully(array, 4);
        d = BitConverter.ToSingle(array, 0);
    }

    public void Read(out double d)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[8];
        ReadFully(array, 8);
        d = BitConverter.ToDouble(array, 0);
    }

    public void Read(out decimal d)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[8];
        ReadFully(array, 8);
        var currency = BitConverter.ToInt64(array, 0);
        d = decimal.FromOACurrency(currency);
    }

    public void Read(out DateTime dt)
    {
        Read(out long n);
        dt = DateTime.FromBinary(n);
    }

    public void Read(out bool b)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        var array = new byte[1];
        ReadFully(array, 1);
        // Write(bool) stores one byte, and any non-zero byte reads back as true.
        b = BitConverter.ToBoolean(array, 0);
    }

    public void Read(out Guid guid)
    {
        Read(out var buffer, 16);
        guid = new Guid(buffer);
    }

    public void Read([NotNull]
    out byte[] buffer,
    int bufferSize)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        // A negative size makes the allocation throw; a size of zero returns an empty array
        // without reading.
        buffer = new byte[bufferSize];
        ReadFully(buffer, bufferSize);
    }

    /// <summary>
    /// A stream read may return fewer bytes than asked, so this loops until count bytes arrive. A
    /// zero return means the stream ended early and raises EndOfStreamException. Example: with
    /// count 8 and reads of 5 then 3, offset goes 0, 5, 8.
    /// </summary>
    private void ReadFully(byte[] buffer, int count)
    {
        var offset = 0;
        while (offset < count)
        {
            var read = Reader.Read(buffer, offset, count - offset);
            if (read == 0)
            {
                throw new EndOfStreamException();
            }

            offset += read;
        }
    }
}
