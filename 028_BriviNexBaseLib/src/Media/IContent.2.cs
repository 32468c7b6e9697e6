using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Media;

/// <summary>
/// Interface implemented by classes that have content.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ContractClass(typeof(IContentContract))]
public interface IContent
{
    /// <summary>
    /// Set of media (MIME) types that can be requested or generated.
    /// </summary>
    [NotNull]
    ISet<string> MediaTypes { get; }

    /// <summary>
    /// Gets specified media from the class.
    /// </summary>
    /// <param name="mediaType">
    /// Media (MIME) type to get, e.g. text/xml.
    /// </param>
    /// <param name="rendering">
    ///      A rendering to use. <c>null</c> means standard rendering .
    /// </param>
    /// <returns>
    /// The generated media. <c>null</c> if the media type is not among the list of supported ones.
    /// </returns>
    [CanBeNull]
    object GetMedia([NotNull] string mediaType, [CanBeNull] object rendering);
}
