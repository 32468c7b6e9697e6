/*
 * Turns an OPC computer browse node into RTF content for display. It is built on ContentObject,
 * which holds the node as Data. GetMedia is the entry point for callers. It hands the RTF media
 * type to the static GetRichText, which extends the general computer text with a line listing the
 * node's technologies. The constructor accepts a context argument but does not use it.
 */
namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
#region Using directives

using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

using BriviNex.EasyOpc.Browsing;

#endregion

/// <summary>
///
/// </summary>
[GeneratedTestCategory("OpcClassic")]
[ComVisible(false)]
public class OpcComputerBrowseNodeContent : BriviNex.BaseLib.ContentObject<OpcComputerBrowseNode>
{
    #region Constructor and Factory Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="opcComputerBrowseNode"></param>
    /// <param name="context"></param>
    public OpcComputerBrowseNodeContent(
        [NotNull] OpcComputerBrowseNode opcComputerBrowseNode, [CanBeNull] object context)
        : base(Always.PassThroughNonNull(opcComputerBrowseNode, nameof(opcComputerBrowseNode)))
    {
    }

    #endregion

    #region Public Static Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="opcComputerBrowseNode"></param>
    /// <param name="presentationScheme"></param>
    /// <returns></returns>
    [NotNull]
    public static string GetRichText([NotNull] OpcComputerBrowseNode opcComputerBrowseNode,
        [NotNull] PresentationScheme presentationScheme)
    {
        // Both checks run before the builder is created, so a null argument fails here and not
        // partway through building the text.
        Always.RequiresNotNull(opcComputerBrowseNode, nameof(opcComputerBrowseNode));
        Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

        // The builder is seeded with the general computer rich text for the same node, so the
        // technologies line is added after that content.
        using (var builder = new RichTextBuilder(ComputerBrowseNodeContent.GetRichText(opcComputerBrowseNode,
            presentationScheme)))
        {
            // Appends one technologies line, with the label in label style and the display text in
            // data style, ending in a line break.
            builder
                .AppendLabel(presentationScheme.LabelStyle, EasyOpc.Forms.Resource1.OpcComputerBrowseNodeContent_GetRichText_TechnologiesLabel)
                .SetStyle(presentationScheme.DataStyle)
                .AppendTextLine(
                    opcComputerBrowseNode.Technologies.GetDisplayText());
            return builder.ToString();
        }
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///
    /// </summary>
    public override ISet<string> MediaTypes
    {
        // A new set is built on each read, so a caller that changes the returned set does not
        // affect later reads.
        get { return new HashSet<string> {"application/rtf"}; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="mediaType"></param>
    /// <param name="rendering"></param>
    /// <returns></returns>
    public override object GetMedia(string mediaType, object rendering)
    {
        Always.RequiresNotNull(mediaType, nameof(mediaType));

        // The comparison is exact and case-sensitive. A rendering that is not a
        // PresentationScheme, null included, falls back to PresentationScheme.Default.
        if (mediaType == "application/rtf")
            return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

        // Any other media type gives null rather than an exception.
        return null;
    }

    #endregion
}
}
