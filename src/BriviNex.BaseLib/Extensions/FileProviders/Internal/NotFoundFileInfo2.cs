using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Represents a file that is not found in a file provider.
/// </summary>
[ComVisible(false)]
[SurfacesPublicly(typeof(IFileInfo2))]
public class NotFoundFileInfo2 : NotFoundFileInfo, IFileInfo2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NotFoundFileInfo2"/> class
    /// given the supplied <paramref name="name"/>.
    /// </summary>
    public NotFoundFileInfo2([CanBeNull] string? name) :
        base(name)
    {
    }

    /// <summary>
    /// Returns a string like "Not found: \"Name\"".
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // A null Name prints as empty quotes.
        return $"Not found: \"{Name}\"";
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    public void Refresh()
    {
    }
}
