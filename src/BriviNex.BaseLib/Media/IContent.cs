using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Media;

/// <summary>
/// Media Content Interface.
/// </summary>

[CLSCompliant(true)]
[ComVisible(false)]
public interface IContent
{
    /// <summary>
    /// Supported media types (MIME types), typically in format "type/subtype".
    /// </summary>
    [NotNull, ItemNotNull]
    ISet<string> MediaTypes { get; }
    
    /// <summary>
    /// Gets an object representing the media associated with this object.
    /// </summary>
    /// <param name="mediaType">Media type (MIME type), typically in format "type/subtype".</param>
    /// <param name="rendering">Requested rendering, i.e. how the media will be used. The client code and the <see cref="IContent"/> must agree on the actual meaning of this parameter. This can be useful when there are multiple possible media types, or for multiple variants of the same media type.</param>
    /// <exception cref="ArgumentNullException"><i>mediaType</i> is <c>null</c> or empty.</exception>
    /// <exception cref="NotSupportedException">This media type (<i>mediaType</i>) is not supported</exception>
    [CanBeNull]
    object GetMedia([NotNull] string mediaType, [CanBeNull] object rendering);
}
