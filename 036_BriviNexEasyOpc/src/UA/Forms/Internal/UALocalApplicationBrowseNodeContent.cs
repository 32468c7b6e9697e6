namespace BriviNex.EasyOpc.UA.Forms.Internal
{

/// <summary>
/// Handles local application nodes. It falls back to showing only the application URI when there is
/// no discovery element.
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
public class UALocalApplicationBrowseNodeContent: UAApplicationBrowseNodeContent<BriviNex.EasyOpc.UA.Browsing.UALocalApplicationBrowseNode>
{
    //
    // Constructors and destructors
    //
    #region Constructors and destructors
    /// <summary>
    /// Creates a new content object.
    /// </summary>
    /// <param name="localApplicationBrowseNode">
    /// Local application browse node.
    /// </param>

    public UALocalApplicationBrowseNodeContent(
        [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Browsing.UALocalApplicationBrowseNode localApplicationBrowseNode
        )
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(localApplicationBrowseNode, nameof(localApplicationBrowseNode)))
    {
    }
    #endregion


    //
    // Overridden public methods
    //
    #region public override string GetRichText(BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme) ...
    /// <summary>
    /// Gets RTF suitable for use for display of a node.
    /// </summary>
    /// <param name="presentationScheme">
    /// Presentation scheme.
    /// </param>

    public override string GetRichText(
        BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

        var discoveryElement = this.Data.DiscoveryElement;
        // The fallback calls the two-argument GetRichText, which throws if ApplicationUriString is
        // null.
        if (discoveryElement == null)
            return GetRichText(this.Data.ApplicationUriString, presentationScheme);

        // With a discovery element present, the base rendering is used unchanged.
        return base.GetRichText(presentationScheme);
    }
    #endregion
}

}
