using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Extensions;

/// <summary>
/// Provides extension methods for <see cref="TextWriter"/>.
/// </summary>
/// <remarks>
/// <para>
/// An extension method must be defined in a non-generic static class.
/// </para>
/// </remarks>
[ComVisible(false)]
public static class TextWriterExtension
{
    #region Methods

    /// <summary>
    /// Writes all lines to <see cref="TextWriter"/>.
    /// </summary>
    /// <param name="textWriter">The <see cref="TextWriter"/>.</param>
    /// <param name="lines">The <see cref="IEnumerable{T}" /> of <see cref="string" />.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <i>textWriter</i> is <see langword="null" />.
    /// <br />or<br />
    /// <i>lines</i> is <see langword="null" />.
    /// </exception>
    /// <exception cref="System.IO.IOException">
    /// An I/O error occurs.
    /// </exception>
    /// <exception cref="System.ObjectDisposedException">
    /// TextWriter is closed.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(ObjectDisposedException))]
    public static void WriteAllLines(
        [NotNull] this TextWriter textWriter,
        [NotNull] IEnumerable<string> lines)
    {
        // Both arguments are checked before anything is written, so a null argument leaves the
        // writer untouched.
        Always.RequiresNotNull(lines, nameof(lines));
        Always.RequiresNotNull(textWriter, nameof(textWriter));

        // Lines are written as they are enumerated; if the sequence or the writer throws partway,
        // the lines already written stay in the writer.
        foreach (var line in lines)
        {
            // WriteLine appends the writer's NewLine after every line, including the last, and a
            // null element writes only the line terminator.
            textWriter.WriteLine(line);
        }
    }
    #endregion
}
