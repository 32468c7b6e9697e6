using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
/// <summary>
/// Represents the discovery element as a content.
/// </summary>
[GeneratedTestCategory("OpcUA")]
internal class UADiscoveryElementContent : BriviNex.BaseLib.ContentObject<UADiscoveryElement>
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public UADiscoveryElementContent([NotNull] UADiscoveryElement discoveryElement, [CanBeNull] object context)
        : base(Check.PassThroughNonNull(discoveryElement, nameof(discoveryElement)))
    {
    }

    /// <summary>
    /// Gets the rich text representation of the object.
    /// </summary>
    /// <param name="discoveryElement">The object to get data for.</param>
    /// <param name="includeAddress">True to include the discovery address; false otherwise.</param>
    /// <param name="includeApplicationNameAndType">True to include the application name and type; false otherwise.</param>
    /// <param name="includeApplicationCapabilities">True to include the application capabilities; false otherwise.</param>
    /// <param name="includeApplicationIdentification">True to include the application identification (product and application URIs); false otherwise.</param>
    /// <param name="includeConnectionDetails">True to include the connection details (discovery profile and gateway URIs); false otherwise.</param>
    /// <param name="presentationScheme">The presentation scheme to use.</param>
    [NotNull]
    public static string GetRichText([NotNull] UADiscoveryElement discoveryElement,
        bool includeAddress, bool includeApplicationNameAndType, bool includeApplicationCapabilities,
        bool includeApplicationIdentification, bool includeConnectionDetails,
        [NotNull] PresentationScheme presentationScheme)
    {
        using (var richTextBuilder = new RichTextBuilder())
        {
            // Each label is kept in a local because the same string is both measured for the
            // hanging indent and appended below. Changing one copy without the other misaligns the
            // values.
            var applicationNameLabel = "Application name:\t";
            var serverCapabilitirsLabel = "Server capabilities:\t";

            // The indent is set before any text, so all label/value pairs share one tab position.
            // A null entry stands for a section that is not shown. The labels passed here must
            // match the sections appended below.
            richTextBuilder.SetHangingIndentBy(presentationScheme.LabelStyle.Font,
                includeAddress ? Resource1.UADiscoveryElementContent_DiscoveryUriLabel : null,
                includeApplicationNameAndType ? applicationNameLabel : null,
                includeApplicationNameAndType ? Resource1.UADiscoveryElementContent_ApplicationTypeLabel : null,
                includeApplicationCapabilities ? serverCapabilitirsLabel : null,
                includeApplicationIdentification ? Resource1.UADiscoveryElementContent_ProductUriLabel : null,
                includeApplicationIdentification ? Resource1.UADiscoveryElementContent_ApplicationUriLabel : null,
                includeConnectionDetails ? Resource1.UADiscoveryElementContent_DiscoveryProfileUriLabel : null,
                includeConnectionDetails ? Resource1.UADiscoveryElementContent_GatewayUriLabel : null);

            if (includeAddress)
            {
                // URIs use the code style and copyable lines so the user can copy them. Names and
                // types use the plain data style.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UADiscoveryElementContent_DiscoveryUriLabel)
                    .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.DiscoveryUriString);
            }

            // A blank line separates the address from the application sections only when one of
            // them follows. A connection-details section alone does not get this separator.
            if (includeAddress && (includeApplicationNameAndType || includeApplicationCapabilities || includeApplicationIdentification))
                richTextBuilder.AppendTextLine();

            if (includeApplicationNameAndType)
            {
                richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(applicationNameLabel)
                        .SetStyle(presentationScheme.DataStyle).AppendTextLine(discoveryElement.ApplicationOrServerName)
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UADiscoveryElementContent_ApplicationTypeLabel)
                        .SetStyle(presentationScheme.DataStyle).AppendTextLine(discoveryElement.ApplicationType.ToString())
                    ;
            }

            if (includeApplicationCapabilities)
            {
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(serverCapabilitirsLabel)
                    .SetStyle(presentationScheme.DataStyle).AppendTextLine(String.Join(", ", discoveryElement.ServerCapabilities))
                    ;
            }

            if (includeApplicationIdentification)
            {
                richTextBuilder.
                        SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UADiscoveryElementContent_ProductUriLabel).
                        SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.ProductUriString).
                    SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UADiscoveryElementContent_ApplicationUriLabel).
                        SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.ApplicationUriString);
            }

            if (includeConnectionDetails)
            {
                richTextBuilder.
                        SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UADiscoveryElementContent_DiscoveryProfileUriLabel).
                        SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.DiscoveryProfileUriString).
                    SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UADiscoveryElementContent_GatewayUriLabel).
                        SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.GatewayServerUriString);
            }

            // The text is taken before the using block disposes the builder.
            return richTextBuilder.ToString();
        }
    }

    //=== Properties ===================================================================================================

    /// <summary>
    /// Gets the types of this media.
    /// </summary>
    public override ISet<string> MediaTypes => new HashSet<string>{"application/rtf"};

    /// <summary>
    /// Gets the serialized form of this object in a targeted media MIME type.
    /// </summary>
    /// <param name="mediaType">The targeted media type.</param>
    /// <param name="rendering">The rendering to generate for.</param>
    public override object GetMedia(string mediaType, object rendering)
    {
        // Only "application/rtf" is produced, matching MediaTypes. Any other type yields null.
        switch (mediaType)
        {
            case "application/rtf":
                // Address, name and type, identification, and connection details are on;
                // capabilities are off. A rendering that is not a PresentationScheme, including
                // null, falls back to the default scheme.
                return GetRichText(Data, true, true, false,
                    true, true, rendering as PresentationScheme ?? PresentationScheme.Default
                    );
            default:
                return null;
        }
    }
}
}
