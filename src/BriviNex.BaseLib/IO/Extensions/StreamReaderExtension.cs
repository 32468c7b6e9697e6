using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Extensions;

/// <summary>
/// Provides extension methods for <see cref="StreamReader"/>.
/// </summary>
/// <remarks>
/// <para>
/// An extension method must be defined in a non-generic static class.
/// </para>
/// </remarks>
[ComVisible(false)]
public static class StreamReaderExtension
{
    #region Methods

    /// <summary>
    /// Reads all lines from a <see cref="StreamReader" />.
    /// </summary>
    /// <param name="streamReader">The <see cref="StreamReader" />.</param>
    /// <returns>An <see cref="IEnumerable{T}" /> of <see cref="string" />.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <i>streamReader</i> is <see langword="null" />.
    /// </exception>
    /// <exception cref="System.IO.IOException">
    /// An I/O error occurs.
    /// </exception>
    /// <exception cref="System.ObjectDisposedException">
    /// StreamReader is closed.
    /// </exception>
    /// <exception cref="System.OutOfMemoryException">
    /// There is insufficient memory to allocate a buffer for the returned string.
    /// </exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(OutOfMemoryException))]
    public static IEnumerable<string> ReadAllLines(
        [NotNull] this StreamReader streamReader)
    {
        // This check runs eagerly, at the call, because the body is not an iterator; a null reader
        // fails here instead of on the first MoveNext.
        Always.RequiresNotNull(streamReader, nameof(streamReader));

        // The iterator reads lazily, so the reader must stay open until enumeration ends, and
        // enumerating twice continues from where the reader already is rather than restarting.
        return ReadAllLinesIterator(streamReader);
    }

    /// <summary>
    /// Reads all lines from a <see cref="StreamReader" /> to a <see cref="List{T}" /> of <see cref="string" />.
    /// </summary>
    /// <param name="streamReader">The <see cref="StreamReader" />.</param>
    /// <returns>A <see cref="List{T}" /> of <see cref="string" />.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <i>streamReader</i> is <see langword="null" />.
    /// </exception>
    /// <exception cref="System.IO.IOException">
    /// An I/O error occurs.
    /// </exception>
    /// <exception cref="System.ObjectDisposedException">
    /// StreamReader is closed.
    /// </exception>
    /// <exception cref="System.OutOfMemoryException">
    /// There is insufficient memory to allocate a buffer for the returned string.
    /// </exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(OutOfMemoryException))]
    public static List<string> ReadAllToList(
        [NotNull] this StreamReader streamReader)
    {
        Always.RequiresNotNull(streamReader, nameof(streamReader));

        var list = new List<string>();
        // EndOfStream is tested before each read, so an empty stream yields an empty list, and a
        // trailing newline does not add a final empty line.
        while (!streamReader.EndOfStream)
        {
            list.Add(streamReader.ReadLine());
        }
        return list;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Kept separate from ReadAllLines so the null check is not deferred; nothing is read until the
    /// caller starts enumerating.
    /// </summary>
    private static IEnumerable<string> ReadAllLinesIterator(StreamReader streamReader)
    {
        // Each step reads one line from the shared reader, so other reads on the same reader
        // between steps shift which lines are yielded.
        while (!streamReader.EndOfStream)
        {
            yield return streamReader.ReadLine();
        }
    }
    #endregion
}
