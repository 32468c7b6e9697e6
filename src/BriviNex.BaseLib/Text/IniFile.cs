using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Text.Implementation;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Provides methods dealing with the INI types.
/// </summary>
[ComVisible(false)]
public static class IniFile
{
    /// <summary>
    /// Returns an interface on a read-only INI file that is "empty", i.e. has no sections.
    /// </summary>
    [NotNull]
    public static IIniFile2 Empty => EmptyIniFile.Instance;

    /// <summary>
    /// Returns an interface on a read-only INI file that will set its contents from the specified stream, without keeping the stream open.
    /// </summary>
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(System.OutOfMemoryException))]
    public static IIniFile2 CreateForRead([NotNull] System.IO.Stream stream)
    {
        Always.RequiresNotNull(stream, nameof(stream));

        // This StreamReader is created without leaveOpen, so disposing it also closes the caller's
        // stream once the lines are read.
        using (var reader = new System.IO.StreamReader(stream))
        {
            return new LinkedListIniFile(reader.ReadAllLines(), false);
        }
    }

    /// <summary>
    /// Returns an interface on a read-write INI file that will set its contents from the specified stream, and whenever its contents changes,
    /// it will write it into the stream.
    /// </summary>
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(System.OutOfMemoryException))]
    public static IIniFile2 CreateForReadWrite([NotNull] System.IO.Stream stream)
    {
        Always.RequiresNotNull(stream, nameof(stream));

        // leaveOpen is true because the write callback below keeps using the stream after this
        // reader is disposed. A byte order mark, if present, overrides the default encoding.
        using (var reader = new System.IO.StreamReader(stream, System.Text.Encoding.Default, true, 8192, true))
        {
            // Each change rewrites the whole content. SetLength(0) requires a stream that is
            // writable and seekable. The stream's Dispose is passed along so the returned object
            // is given the means to close it.
            return new MemoryBackedIniFile(reader.ReadAllLines(),
                (data) =>
                {
                    // Wipe the contents of the stream
                    stream.SetLength(0);

                    // Write
                    using (var writer = new System.IO.StreamWriter(stream, System.Text.Encoding.Default, 8192,
                                       true))
                    {
                        // The writer also leaves the stream open. Disposing the writer flushes the
                        // data into the stream.
                        writer.WriteAllLines(data);
                    }
                },
                stream.Dispose);
        }
    }
}
