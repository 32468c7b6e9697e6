/*
 * Archive variant for MFC-style data. Strings use a variable-length prefix through MfcStringReader
 * and MfcStringWriter, counts use an escalating 16/32/64-bit form, and booleans, decimals and
 * dates are read in their MFC/OLE layouts. Its members hide the base overloads rather than
 * override them, so they run only when called through an MfcArchive reference.
 */
namespace BriviNex.BaseLib.Runtime.ArchiveSerialization;

using Diagnostics;
using Extensions.Internal;

[ComVisible(false)]
public class MfcArchive : Archive
{
    public MfcArchive([NotNull]
    Stream stream,
    ArchiveOp op)
        : base(Always.PassThroughNonNull(stream, "stream"), op)
    {
    }

    /// <summary>
    /// The low half is widened through uint so its sign bit is not extended; MakeInt64(-1, 0) gives
    /// 4294967295, not -1.
    /// </summary>
    public static long MakeInt64(int l1, int l2) => (uint)l1 | (long)l2 << 32;

    public bool ForceUnicodeStore { get; set; }

    public void Read(out decimal d)
    {
        // The 12-byte layout is a status int followed by the high and low halves of the currency
        // value; any non-zero status yields 0.
        Read(out int status);
        Read(out int high);
        Read(out uint low);
        if (status != 0)
        {
            d = 0;
            return;
        }

        // Example: high 0 and low 15000 give currency 15000, which FromOACurrency turns into 1.5m.
        var currency = MakeInt64((int)low, high);
        d = decimal.FromOACurrency(currency);
    }

    public void Read(out bool b)
    {
        // Booleans take four bytes here, unlike the one-byte base form.
        Read(out int n);
        b = n != 0;
    }

    public void Read(out DateTime dt)
    {
        Read(out uint status);
        Read(out double d);
        // The date is an OLE automation double preceded by a status word.
        dt = DateTime.FromOADate(d);
        //  COleDateTime.status strangeness (B282)
        if (status is 2 or 1)
        {
            dt = DateTime.FromOADate(0.0);
        }
    }

    public void Read(out DateTime? dt)
    {
        Read(out uint status);
        Read(out double d);
        dt = DateTime.FromOADate(d);
        //  COleDateTime.status strangeness (B282)
        if (status is 2 or 1)
        {
            dt = null;
        }
    }

    public void Read([NotNull]
    out string s)
    {
        Always.RequiresStateNotNull(Reader, "Reader");
        s = MfcStringReader.ReadCString(Reader);
    }

    public ulong ReadCount()
    {
        // Each all-ones value is an escape meaning the next wider field holds the count. So 300
        // reads as two bytes, and 70000 reads as 0xFFFF followed by a four-byte 70000.
        Read(out ushort count16);
        if (count16 != ushort.MaxValue)
        {
            return count16;
        }

        Read(out uint count32);
        if (count32 != uint.MaxValue)
        {
            return count32;
        }

        Read(out ulong count64);
        return count64;
    }

    public void Write(bool b) => throw new NotImplementedException().SetErrorId("BriviNex.{05476FA3}");

    public void Write(char ch)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(ch);
    }

    public void Write(DateTime dt) => throw new NotImplementedException().SetErrorId("BriviNex.{93EC6CFD}");

    public void Write(DateTime? dt) => throw new NotImplementedException().SetErrorId("BriviNex.{C0061C36}");

    public void Write(decimal d) => throw new NotImplementedException().SetErrorId("BriviNex.{37C3C4C9}");

    public void Write(double d)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(d);
    }

    public void Write(short n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(n);
    }

    public void Write(int n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(n);
    }

    public void Write(long n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(n);
    }

    public void Write(float d)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(d);
    }

    public void Write([NotNull]
    string s)
    {
        Always.RequiresNotNull(s, "s");
        Always.RequiresStateNotNull(Writer, "Writer");
        MfcStringWriter.WriteCString(Writer, s, ForceUnicodeStore);
    }

    public void Write(ushort n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(n);
    }

    public void Write(uint n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(n);
    }

    public void Write(ulong n)
    {
        Always.RequiresStateNotNull(Writer, "Writer");
        base.Write(n);
    }

    public void WriteCount(ulong count)
    {
        switch (count)
        {
            // Strict less-than keeps 0xFFFF itself out of the 16-bit form, because that value is
            // the escape; a count of 65535 is written as 0xFFFF and then 65535 as a uint.
            case < 0xFFFFUL:
                Write((ushort)count);
                break;
            case < 0xFFFFFFFFUL:
                Write(ushort.MaxValue);
                Write((uint)count);
                break;
            default:
                Write(ushort.MaxValue);
                Write(uint.MaxValue);
                Write(count);
                break;
        }
    }
}
