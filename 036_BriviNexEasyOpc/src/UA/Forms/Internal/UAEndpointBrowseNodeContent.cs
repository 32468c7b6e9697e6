/*
 * Builds the rich-text (RTF) description of an OPC UA endpoint browse node. GetRichText starts
 * from the base endpoint text. For session endpoints it adds transport and policy lines. When the
 * node has a discovery element and application info is to be shown, it appends the discovery
 * element text. Finally it puts a user-identity line in front of everything built so far.
 * GetUrlLabel changes the URL label when the node is a discovery endpoint, and Data exposes the
 * wrapped node under its UA type.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
/// <summary>
/// A media content for UA endpoint browse node.
/// </summary>

[BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcUA")]
internal class UAEndpointBrowseNodeContent: BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.EndpointBrowseNodeContent
{
    //
    // Constructors and destructors
    //
    #region Constructors and destructors
    /// <summary>
    /// constructor
    /// </summary>

    public UAEndpointBrowseNodeContent([NotNull] BriviNex.EasyOpc.UA.Browsing.Internal.UAEndpointBrowseNode endpointBrowseNode)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(endpointBrowseNode, nameof(endpointBrowseNode)))
    {
    }
    #endregion


    //
    // Public properties
    //
    #region public BriviNex.EasyOpc.UA.Browsing.Internal.UAEndpointBrowseNode Data { get; }...
    /// <summary>
    /// Returns the object wrapped by this object.
    /// </summary>

    [JetBrains.Annotations.NotNull]

    public new BriviNex.EasyOpc.UA.Browsing.Internal.UAEndpointBrowseNode Data
    {
        get
        {
            // The constructor passes only a UAEndpointBrowseNode to the base, so this cast of
            // base.Data matches that argument; the new property hides the base one to give callers
            // the narrower type.
            return ((BriviNex.EasyOpc.UA.Browsing.Internal.UAEndpointBrowseNode)(base.Data));
        }
    }
    #endregion


    //
    // Overridden instance methods
    //

    #region public override string GetRichText(PresentationScheme presentationScheme) ...
    /// <summary>
    /// Gets RTF suitable for use for display of the data.
    /// </summary>
    /// <param name="presentationScheme">
    /// Contains parameters for customizing the presentation
    /// </param>

    public override string GetRichText(BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme)
    {
        // Each later step seeds a builder from this text or appends it, so the base endpoint
        // details always come before the additions.
        string rtfText = base.GetRichText(presentationScheme);

        // Transport profile and policy lines are added only for session endpoints; other endpoints
        // keep just the base text at this step.
        if (this.Data.IsSessionEndpoint)
        {
            var endpointSelectionPolicy = this.Data.EndpointDescriptor.EndpointSelectionPolicy;

            // Seeding the builder with the existing RTF places the new lines after the base text
            // rather than replacing it.
            using (var rtfBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder(rtfText))
            {
                rtfBuilder
                    .SetStyle(presentationScheme.LabelStyle)
                    .AppendText("Transport Profile Name:\t")
                    .SetStyle(presentationScheme.DataStyle)
                    .AppendTextLine(endpointSelectionPolicy.TransportProfileDisplayName)
                    .SetStyle(presentationScheme.LabelStyle)
                    .AppendText("Custom Policy Specifier:\t")
                    .SetStyle(presentationScheme.DataStyle)
                    .AppendTextLine(endpointSelectionPolicy.CustomPolicySpecifier);
                // The result is written back so the discovery step and the identity step both
                // build on the extended text.
                rtfText = rtfBuilder.ToString();
            }
        }

        var discoveryElement = this.Data.DiscoveryElement;
        // Both conditions must hold: a node without a discovery element, or one that hides
        // application info, gets no discovery section.
        if ((discoveryElement != null) && this.Data.ShowApplicationInfo)
        {
            using (var rtfBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder(rtfText))
            {
                // The leading empty line separates the discovery block from the endpoint details
                // above it.
                rtfBuilder
                    .AppendTextLine()
                    .AppendRtf(UADiscoveryElementContent.GetRichText(
                        discoveryElement,
                        false,
                        true,
                        false,
                        true, true,
                        presentationScheme));
                rtfText = rtfBuilder.ToString();
            }
        }

        // The builder starts empty so the identity line comes first, and all earlier text is
        // appended after it through AppendRtf.
        using (var rtfBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder())
        {
            var userIdentity = this.Data.EndpointDescriptor.UserIdentity;
            // When the identity equals UserIdentity.Default, the text keeps the plain data style.
            // Any other identity is shown in a bold form of the current style, so a supplied
            // identity stands out.
            rtfBuilder
                .SetStyle(presentationScheme.LabelStyle)
                .AppendText(Resource1.UAEndpointBrowseNodeContent_GetRichText_UserIdentityProvidedLabel)
                .SetStyle(presentationScheme.DataStyle)
                .SetStyle(userIdentity == BriviNex.BaseLib.IdentityModel.User.UserIdentity.Default ? rtfBuilder.Style : new BriviNex.BaseLib.Forms.Common.RichTextStyle(
                    rtfBuilder.Style, System.Drawing.FontStyle.Bold))
                .AppendTextLine(userIdentity.ToString())
                .AppendRtf(rtfText);
            return (rtfBuilder.ToString());
        }
    }
    #endregion


    //
    // Overridden protected methods
    //
    #region protected override string GetUrlLabel() ...
    /// <summary>
    /// Gets URL label.
    /// </summary>
    /// <returns>
    /// URL label.
    /// </returns>

    protected override string GetUrlLabel()
    {
        // Endpoints that are not discovery endpoints keep the label from the base class.
        if (!this.Data.IsDiscoveryEndpoint)
            return base.GetUrlLabel();

        // The two tabs keep the value in the same column as the other tab-aligned labels.
        return
            "Discovery URI:\t\t";
    }
    #endregion
}

}
