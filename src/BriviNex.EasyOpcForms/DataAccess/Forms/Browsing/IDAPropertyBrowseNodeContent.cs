namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

/// <summary>
///  Represents content that can render DA Property browse node information.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDA")]
public class IDAPropertyBrowseNodeContent : ContentObject<BriviNex.EasyOpc.DataAccess.Browsing.IDAPropertyBrowseNode>
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="propertyBrowseNode">DA Property browse node to display.</param>
    public IDAPropertyBrowseNodeContent([NotNull] BriviNex.EasyOpc.DataAccess.Browsing.IDAPropertyBrowseNode propertyBrowseNode)
        : base(propertyBrowseNode)
    {
        // The base constructor has already received the node by the time this check runs, since
        // the initializer executes first.
        ContractUtils.RequiresNotNull(propertyBrowseNode, nameof(propertyBrowseNode));
    }

    /// <summary>
    ///  Returns DA Property browse node information in rich text.
    /// </summary>
    /// <param name="propertyBrowseNode">DA Property browse node to display.</param>
    /// <param name="presentationScheme">Presentation settings.</param>
    /// <returns>Rich text.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText([NotNull] BriviNex.EasyOpc.DataAccess.Browsing.IDAPropertyBrowseNode propertyBrowseNode,
        [NotNull] PresentationScheme presentationScheme)
    {
        // Both arguments are required, and the result is promised non-null.
        ContractUtils.RequiresNotNull(propertyBrowseNode, nameof(propertyBrowseNode));
        ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
        ContractUtils.EnsuresNotNullResult<string>();
        return default!;
    }

    /// <summary>
    ///  The list of media types the content object can provide.
    /// </summary>
    public override ISet<string> MediaTypes
    {
        get
        {
            // A new set is returned on every read, so a caller that changes it affects no one
            // else.
            return new HashSet<string>
            {
                "text/richtext",
            };
        }
    }

    /// <summary>
    ///  Returns a media provided by the content object.
    /// </summary>
    public override object GetMedia(string mediaType, object rendering)
    {
        switch (mediaType)
        {
            case "text/richtext":
                // Any rendering that is not a PresentationScheme, null included, falls back to the
                // default scheme.
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            default:
                // The match is exact and case-sensitive; any other media type yields null rather
                // than an error.
                return null;
        }
    }
}
}
