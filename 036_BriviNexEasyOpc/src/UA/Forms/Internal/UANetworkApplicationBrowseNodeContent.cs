/*
 * Builds RTF for a network or global application browse node. If the node has no discovery
 * element, only an application-name line is produced, using the static GetRichText. If it has one,
 * the text comes from UADiscoveryElementContent.GetRichText. The flags passed there depend on
 * which URI strings the element carries and on whether it lists server capabilities.
 */
namespace BriviNex.EasyOpc.UA.Forms.Internal
{
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
public class UANetworkApplicationBrowseNodeContent: UAApplicationBrowseNodeContent<BriviNex.EasyOpc.UA.Browsing.Internal.UANetworkOrGlobalApplicationBrowseNode>
{
    //
    // Constructors and destructors
    //
    #region Constructors and destructors
    /// <summary>
    /// Creates a new content object.
    /// </summary>
    /// <param name="networkOrGlobalApplicationBrowseNode">
    /// Network or global application browse node.
    /// </param>

    public UANetworkApplicationBrowseNodeContent(
        [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Browsing.Internal.UANetworkOrGlobalApplicationBrowseNode networkOrGlobalApplicationBrowseNode
        )
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(networkOrGlobalApplicationBrowseNode, nameof(networkOrGlobalApplicationBrowseNode)))
    {
    }
    #endregion


    //
    // Public static methods
    //
    #region public static string GetRichText(string applicationOrServerName, BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme) ...
    /// <summary>
    /// Gets RTF suitable for use for display of a node.
    /// </summary>
    /// <param name="applicationOrServerName">
    /// Application or server name.
    /// </param>
    /// <param name="presentationScheme">
    /// Presentation scheme.
    /// </param>

    [JetBrains.Annotations.NotNull]

    public static string GetRichText(
        [JetBrains.Annotations.NotNull] string applicationOrServerName,
        [JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme)
    {
        // Being static, this overload needs no node instance; both arguments are checked, so
        // passing null fails here before any text is built.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(applicationOrServerName, nameof(applicationOrServerName));
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

        using (var rtfBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder())
        {
            // The label is written in label style and the name in data style; the two tabs align
            // the name with other label columns.
            rtfBuilder
                .SetStyle(presentationScheme.LabelStyle)
                .AppendText("Application name:\t\t")
                .SetStyle(presentationScheme.DataStyle)
                .AppendTextLine(applicationOrServerName);
            return rtfBuilder.ToString();
        }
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
        // With no discovery element there is nothing richer to show, so the display falls back to
        // the stored application or server name.
        if (discoveryElement == null)
            return GetRichText(this.Data.ApplicationOrServerName, presentationScheme);

        // This is true when at least one of the three URI strings is non-empty. For example, if
        // all three are empty it is false, so the last two flags are false and the third flag
        // becomes true whatever the capability count.
        var includeCriticalAppInfo =
            !string.IsNullOrEmpty(discoveryElement.ApplicationUriString)
            || !string.IsNullOrEmpty(discoveryElement.GatewayServerUriString)
            || !string.IsNullOrEmpty(discoveryElement.DiscoveryProfileUriString);
        // Example: if ApplicationUriString is set and there are zero server capabilities, the
        // third flag is false and the last two flags are true.
        return UADiscoveryElementContent.GetRichText(
            discoveryElement,
            false,
            true,
            discoveryElement.ServerCapabilities.Count != 0 || !includeCriticalAppInfo,
            includeCriticalAppInfo, includeCriticalAppInfo,
            presentationScheme);
    }
    #endregion
}

}
