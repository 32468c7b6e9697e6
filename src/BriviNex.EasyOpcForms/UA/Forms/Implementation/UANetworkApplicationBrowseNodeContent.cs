/*
 * Renders an application found on the network as rich text. Without discovery data, only the
 * application name is shown. Otherwise the text comes from UADiscoveryElementContent, with the
 * sections chosen by what the discovery element holds.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
/// <summary>
/// Represents an application browse node on the network as a content.
/// </summary>
[Designable(false)]
internal class UANetworkApplicationBrowseNodeContent : UAApplicationBrowseNodeContent<UANetworkApplicationBrowseNode>
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public UANetworkApplicationBrowseNodeContent([NotNull] UANetworkApplicationBrowseNode networkOrGlobalApplicationBrowseNode, [CanBeNull] object context)
        : base(Check.PassThroughNonNull(networkOrGlobalApplicationBrowseNode, nameof(networkOrGlobalApplicationBrowseNode)))
    {
    }

    /// <summary>
    /// Gets the rich text representation of the object.
    /// </summary>
    /// <param name="applicationOrServerName">Name of the application..</param>
    /// <param name="presentationScheme">The presentation scheme to use.</param>
    [NotNull]
    public static string GetRichText([NotNull] string applicationOrServerName,
        [NotNull] PresentationScheme presentationScheme)
    {
        // Shows only the labeled application name, which is the fallback when nothing else is
        // known.
        using (var richTextBuilder = new RichTextBuilder())
        {
            richTextBuilder.
                AppendLabel(presentationScheme.LabelStyle, "Application name:\t").
                SetStyle(presentationScheme.DataStyle).AppendTextLine(applicationOrServerName);
            return richTextBuilder.ToString();
        }
    }

    //=== Methods ======================================================================================================

    public override string GetRichText(PresentationScheme presentationScheme)
    {
        UADiscoveryElement discoveryElement = Data.DiscoveryElement;
        if (discoveryElement == null)
        {
            return GetRichText(Data.ApplicationOrServerName, presentationScheme);
        }

        // True when any of the application, gateway or discovery profile URIs is non-empty; it
        // switches on both the identification and the connection details sections.
        bool includeConnectionDetails = !String.IsNullOrEmpty(discoveryElement.ApplicationUriString) || !String.IsNullOrEmpty(discoveryElement.GatewayServerUriString) || !String.IsNullOrEmpty(discoveryElement.DiscoveryProfileUriString);
        // The address is never shown. Capabilities appear when there are any, or when no URI is
        // present, so that something beyond name and type is shown. Example: only an application
        // URI and no capabilities gives name, type, identification and connection details; no URIs
        // and no capabilities gives name, type and an empty capabilities line.
        return UADiscoveryElementContent.GetRichText(discoveryElement, false, true, discoveryElement.ServerCapabilities.Count != 0 || !includeConnectionDetails, includeConnectionDetails, includeConnectionDetails, presentationScheme);
    }
}
}
