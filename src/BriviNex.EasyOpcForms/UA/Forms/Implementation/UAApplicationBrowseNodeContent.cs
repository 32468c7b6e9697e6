namespace BriviNex.EasyOpc.UA.Forms.Implementation
{

/// <summary>
/// Wraps an application browse node and renders its discovery details as RTF. Derived classes
/// override GetRichText to handle nodes that have no discovery element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class UAApplicationBrowseNodeContent<TUAApplicationBrowseNode>:
    BriviNex.BaseLib.ContentObject<TUAApplicationBrowseNode>
    where TUAApplicationBrowseNode: BriviNex.EasyOpc.UA.Browsing.UAApplicationBrowseNode
{

    //
    // Constructors and destructors
    //

    #region Constructors and destructors
    /// <summary>
    /// Creates a new content object.
    /// </summary>
    /// <param name="applicationBrowseNode">
    /// Application browse node.
    /// </param>

    public UAApplicationBrowseNodeContent(
        [JetBrains.Annotations.NotNull] TUAApplicationBrowseNode applicationBrowseNode
        )
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(applicationBrowseNode, "applicationBrowseNode"))
    {
    }
    #endregion


    //
    // Implementations of abstract methods
    //
    #region public override System.Collections.Generic.ISet<string> MediaTypes ...
    /// <summary>
    /// Returns the media types supported by this content.
    /// </summary>

    public override System.Collections.Generic.ISet<string> MediaTypes
    {
        get
        {
            // A new set is built on each call, so callers can modify the returned set without
            // affecting later calls. "application/rtf" is the only media type handled by GetMedia.
            return new System.Collections.Generic.HashSet<string>()
            {
                "application/rtf"
            };
        }
    }
    #endregion

    #region public override object GetMedia(string mediaType, object rendering) ...
    /// <summary>
    /// Returns the value with the specified media type.
    /// </summary>
    /// <param name="mediaType">
    /// Media type of the requested value.
    /// </param>
    /// <param name="rendering">
    /// Optional rendering object, indicating any restrictions on how the generated
    /// media should look like.
    /// </param>

    public override object GetMedia(string mediaType, object rendering)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(mediaType, "mediaType");

        switch (mediaType)
        {
            case "application/rtf":
                // A rendering that is null or not a PresentationScheme falls back to the default
                // scheme, so GetRichText always receives a non-null scheme.
                return (this.GetRichText(rendering as BriviNex.BaseLib.Forms.Common.PresentationScheme
                    ?? BriviNex.BaseLib.Forms.Common.PresentationScheme.Default));
            default:
                // Any media type not listed in MediaTypes yields null rather than an exception.
                return null;
        }
    }
    #endregion


    //
    // Public methods
    //
    #region public virtual string GetRichText([JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme) ...
    /// <summary>
    /// Gets RTF suitable for use for display of a node.
    /// </summary>
    /// <param name="presentationScheme">
    /// Presentation scheme.
    /// </param>

    [JetBrains.Annotations.NotNull]

    public virtual string GetRichText(
        [JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(presentationScheme, "presentationScheme");

        var discoveryElement = this.Data.DiscoveryElement;
        // With no discovery element there is nothing to show, so the base result is an empty
        // string. Derived classes replace this with a fallback line.
        if (discoveryElement == null)
            return string.Empty;

        // The same flag feeds both of the last two boolean arguments, so those two sections are
        // always shown or hidden together.
        bool includeAdditionalInfo = true;
        return UADiscoveryElementContent.GetRichText(
            discoveryElement,
            false,
            true,
            false,
            includeAdditionalInfo, includeAdditionalInfo,
            presentationScheme);
    }
    #endregion

    #region public string GetRichText(string applicationUriString, BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme) ...
    /// <summary>
    /// Gets RTF suitable for use for display of a node.
    /// </summary>
    /// <param name="applicationUriString">
    /// Application URI string.
    /// </param>
    /// <param name="presentationScheme">
    /// Presentation scheme.
    /// </param>

    [JetBrains.Annotations.NotNull]

    public string GetRichText(
        [JetBrains.Annotations.NotNull] string applicationUriString,
        [JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(applicationUriString, "applicationUriString");
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(presentationScheme, "presentationScheme");

        using (var rtfBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder())
        {
            // The label is written in the label style and the URI in the code style, and the URI
            // is added as copyable text so it can be copied from the dialog.
            rtfBuilder
                .SetStyle(presentationScheme.LabelStyle)
                .AppendText(Resource1.UAEndpointNodePresentation_ApplicationUriLabel)
                .SetStyle(presentationScheme.CodeStyle)
                .AppendCopyableTextLine(applicationUriString);
            return rtfBuilder.ToString();
        }
    }
    #endregion
}

}
