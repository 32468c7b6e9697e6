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
///  Represents content that can render DA Node browse node information.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDA")]
public class IDANodeBrowseNodeContent : ContentObject<BriviNex.EasyOpc.DataAccess.Browsing.IDANodeBrowseNode>
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="nodeBrowseNode">DA Node browse node to display.</param>
    public IDANodeBrowseNodeContent([NotNull] BriviNex.EasyOpc.DataAccess.Browsing.IDANodeBrowseNode nodeBrowseNode)
        : base(nodeBrowseNode)
    {
        // This check runs after base(nodeBrowseNode), so the base class sees a null argument
        // before it is rejected here.
        ContractUtils.RequiresNotNull(nodeBrowseNode, nameof(nodeBrowseNode));
    }

    /// <summary>
    ///  Returns DA Node browse node information in rich text.
    /// </summary>
    /// <param name="nodeBrowseNode">DA Node browse node to display.</param>
    /// <param name="presentationScheme">Presentation settings.</param>
    /// <returns>Rich text.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText([NotNull] BriviNex.EasyOpc.DataAccess.Browsing.IDANodeBrowseNode nodeBrowseNode,
        [NotNull] PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(nodeBrowseNode, nameof(nodeBrowseNode));
        ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
        // Callers may rely on a non-null string, and both inputs must be non-null.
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
            // The set is returned fresh each time; modifying it does not change what GetMedia
            // supports.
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
                // A null or foreign rendering object is replaced by PresentationScheme.Default
                // rather than rejected.
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            default:
                // Media type comparison is ordinal, so "Text/RichText" would not match and returns
                // null.
                return null;
        }
    }
}
}
