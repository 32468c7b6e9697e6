using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the method of the <see cref="IBrowseNodesBrowsing"/> to be invoked through control invoke.
    /// </summary>
    /// <param name="prms">
    /// The parameters.
    /// </param>
    /// <param name="isReCall">
    /// <see langword="true"/> when one of the following cases applies:
    /// <list type="bullet">
    /// <item>
    /// The <see cref="BrowseNodesCallBackParameters.Function"/> has value greater than <see cref="BrowseNodesCallBackFunction.ReCall"/>.
    /// </item>
    /// <item>
    /// The method call is a branch callback continue.
    /// </item>
    /// </list>
    /// Otherwise <see langword="false"/>.
    /// </param>
    internal delegate void BrowseNodesCallBackMethod([CanBeNull] BrowseNodesCallBackParameters prms, bool isReCall = false);
}
