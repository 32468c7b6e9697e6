using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Enumeration of browse error kinds.
/// </summary>
/// <seealso cref="UnfulfilledRequestEventArgs.ErrorKind"/>
[ComVisible(false)]
public enum BrowseErrorKind
{
    /// <summary>
    /// Browse error of the branch node.
    /// </summary>
    Branch,

    /// <summary>
    /// Browse error of the leaf node.
    /// </summary>
    Leaf,

    /// <summary>
    /// Another kind of the browse error requests.
    /// </summary>
    Other,
}
