/*
 * Renders an endpoint browse node as rich text by adding sections onto the base endpoint text.
 * Session endpoints with a selection policy gain their transport profile and communication profile
 * specifier. Nodes with discovery data and ShowApplicationInfo set gain the application details
 * from UADiscoveryElementContent. A user identity line is then placed ahead of everything else.
 * Discovery endpoints also get their own URL label.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
/// <summary>
/// Represents the endpoint browse node as a content.
/// </summary>
[GeneratedTestCategory("OpcUA")]
internal class UAEndpointBrowseNodeContent : EndpointBrowseNodeContent
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public UAEndpointBrowseNodeContent([NotNull] UAEndpointBrowseNode endpointBrowseNode, [CanBeNull] object context)
        : base(Check.PassThroughNonNull(endpointBrowseNode, nameof(endpointBrowseNode)), context)
    {
    }

    //=== Properties ===================================================================================================

    /// <summary>
    /// Gets the browse node this instance is serving as a content for.
    /// </summary>
    /// <value>The browse node this instance is serving as a content for.</value>
    [NotNull]
    public new UAEndpointBrowseNode Data => (UAEndpointBrowseNode) base.Data;


    //=== Methods ======================================================================================================

    public override string GetRichText(PresentationScheme presentationScheme)
    {
        // The base text is the starting point; each section below wraps it in a new builder and
        // replaces it with the extended result.
        string richText = base.GetRichText(presentationScheme);

        // Session endpoint -- communication profile (an endpoint descriptor without a selection
        // policy, such as a URL found by discovery, has none to show)
        UAEndpointSelectionPolicy endpointSelectionPolicy = Data.EndpointDescriptor.EndpointSelectionPolicy;
        // Both a session endpoint and a selection policy are required; otherwise the base text
        // passes on unchanged.
        if (Data.IsSessionEndpoint && (endpointSelectionPolicy != null))
        {
            using (RichTextBuilder richTextBuilder = new RichTextBuilder(richText))
            {
                string transportProfileLabel = "Transport Profile Name:\t";
                string communicationProfileSpecifierLabel = "Communication Profile Specifier:\t";
                // Indenting by both labels lines up the two values after their tabs.
                richTextBuilder.
                        SetHangingIndentBy(presentationScheme.LabelStyle.Font, transportProfileLabel, communicationProfileSpecifierLabel);
                richTextBuilder.
                    SetStyle(presentationScheme.LabelStyle).AppendText(transportProfileLabel).
                        SetStyle(presentationScheme.DataStyle).AppendTextLine(
                            endpointSelectionPolicy.CommunicationProfile.TransportProfileDisplayName).
                    SetStyle(presentationScheme.LabelStyle).AppendText(communicationProfileSpecifierLabel).
                        SetStyle(presentationScheme.DataStyle).AppendTextLine(endpointSelectionPolicy.CommunicationProfileSpecifier);
                richText = richTextBuilder.ToString();
            }
        }

        // Application info
        UADiscoveryElement discoveryElement = Data.DiscoveryElement;
        // Skipped when the node has no discovery data or is told not to show it.
        if (discoveryElement != null && Data.ShowApplicationInfo)
        {
            using (RichTextBuilder richTextBuilder = new RichTextBuilder(richText))
            {
                // A blank line separates the block, and the flags drop the discovery address and
                // capabilities while keeping name and type, identification and connection details.
                richTextBuilder.
                    AppendTextLine().
                    AppendRtf(UADiscoveryElementContent.GetRichText(discoveryElement,
                        false, true, false, true, true,
                        presentationScheme), true);
                richText = richTextBuilder.ToString();
            }
        }

        // User identity
        using (var richTextBuilder = new RichTextBuilder())
        {
            var userIdentityInfo = Data.EndpointDescriptor.UserIdentityInfo;
            // The identity label is written first and the text gathered so far is appended after
            // it, so the identity ends up at the top. The value turns bold unless the info is the
            // very UserIdentityInfo.Default instance; the check is by reference, so an equal but
            // separate object is still shown bold.
            richTextBuilder
                .AppendLabel(presentationScheme.LabelStyle, Resource1.UAEndpointBrowseNodeContent_GetRichText_UserIdentityProvidedLabel)
                .SetStyle(presentationScheme.DataStyle)
                .SetStyle(ReferenceEquals(userIdentityInfo, UserIdentityInfo.Default) ? richTextBuilder.Style : new RichTextStyle(richTextBuilder.Style, System.Drawing.FontStyle.Bold))
                .AppendTextLine(userIdentityInfo.ToString())
                .AppendRtf(richText, true);
            return richTextBuilder.ToString();
        }
    }

    protected override string GetUrlLabel()
    {
        // Discovery endpoint -- different URL label
        if (Data.IsDiscoveryEndpoint)
        {
            // Replaces the base label only for discovery endpoints; all other endpoints keep the
            // base label.
            return "Discovery URI:\t";
        }

        return base.GetUrlLabel();
    }
}
}
