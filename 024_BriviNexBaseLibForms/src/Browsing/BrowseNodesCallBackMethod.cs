using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents a method called back during browsing.
    /// </summary>
    internal delegate void BrowseNodesCallBackMethod
    ([CanBeNull] BrowseNodesCallBackParameters prms, bool isReCall = false);
}
