/*
 * Wraps an EndpointBrowseNode so it can be offered as application/rtf content: MediaTypes
 * advertises that single type, and GetMedia maps it to the static GetRichText, passing the base
 * class's Data and a PresentationScheme.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
[ComVisible(false)]
public class EndpointBrowseNodeContent : ContentObject<EndpointBrowseNode>
{
    /// <summary>
    /// The base constructor receives the node before this body's null check runs.
    /// </summary>
    public EndpointBrowseNodeContent([NotNull] EndpointBrowseNode endpointBrowseNode)
        : base(endpointBrowseNode)
    {
        ContractUtils.RequiresNotNull(endpointBrowseNode, "endpointBrowseNode");
    }

    /// <summary>
    /// Static and contract-checked: both arguments must be non-null and the result is declared
    /// non-null.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText([NotNull] EndpointBrowseNode endpointBrowseNode, [NotNull] PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(endpointBrowseNode, "endpointBrowseNode");
        ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
        ContractUtils.EnsuresNotNullResult<string>();
        return default(string);
    }

    public override ISet<string> MediaTypes
    {
        get
        {
            return new HashSet<string>
            {
                "application/rtf",
            };
        }
    }

    public override object? GetMedia(string mediaType, object? rendering)
    {
        switch (mediaType)
        {
            case "application/rtf":
                // A null rendering or one of another type yields PresentationScheme.Default; any
                // media type not matched by the case returns null.
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
        }
        return null;
    }
}

} // namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
