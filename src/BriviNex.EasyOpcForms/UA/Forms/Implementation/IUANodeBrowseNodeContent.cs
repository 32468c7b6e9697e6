namespace BriviNex.EasyOpc.UA.Forms.Implementation
{

/// <summary>
/// A media content for <see cref="BriviNex.EasyOpc.UA.Browsing.IUANodeBrowseNode"/>.
/// </summary>

[BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcUA")]
internal class IUANodeBrowseNodeContent : BriviNex.BaseLib.ContentObject<BriviNex.EasyOpc.UA.Browsing.IUANodeBrowseNode>
{
    //
    // Constructors and destructors
    //

    #region Constructors and destructors
    /// <summary>
    /// Creates a new content object.
    /// </summary>
    /// <param name="nodeBrowseNode">
    /// Node browse node.
    /// </param>

    public IUANodeBrowseNodeContent(
        [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Browsing.IUANodeBrowseNode nodeBrowseNode)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(nodeBrowseNode, nameof(nodeBrowseNode)))
    {
    }
    #endregion


    //
    // Public static methods
    //

    #region public static string GetRichText([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Browsing.IUANodeBrowseNode nodeBrowseNode, [JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme) ...
    /// <summary>
    /// Gets RTF suitable for use for display of a node.
    /// </summary>
    /// <param name="nodeBrowseNode">
    /// Node browse node.
    /// </param>
    /// <param name="presentationScheme">
    /// Presentation scheme.
    /// </param>

    [JetBrains.Annotations.NotNull]

    public static string GetRichText(
        [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Browsing.IUANodeBrowseNode nodeBrowseNode,
        [JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.PresentationScheme presentationScheme)
    {
        // Unlike the instance path through GetMedia, this static method does not check its
        // arguments for null. A null node or scheme fails at the first dereference.
        using (var rtfBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder())
        {
            // The node ID and browse path come from the descriptor and are always written. The
            // detail lines below depend on the node element being present.
            var nodeId = nodeBrowseNode.NodeDescriptor.NodeId;
            rtfBuilder
                .SetStyle(presentationScheme.LabelStyle)
                .AppendText(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1.UANodeNodePresentation_NodeIdLabel)
                .SetStyle(presentationScheme.CodeStyle)
                .AppendCopyableTextLine(nodeId.ToString());

            // The browse path is added as plain text, not copyable text, unlike the node ID.
            var browsePath = nodeBrowseNode.NodeDescriptor.BrowsePath;
            rtfBuilder
                .SetStyle(presentationScheme.LabelStyle)
                .AppendText(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1.UANodeNodePresentation_BrowsePathLabel)
                .SetStyle(presentationScheme.DataStyle)
                .AppendTextLine(browsePath.ToString());

            var nodeElement = nodeBrowseNode.NodeElement;
            // When the node element is null, only the node ID and browse path lines are produced.
            // The node class, browse name, type definition and reference type lines are then
            // omitted together.
            if (nodeElement != null)
            {
                rtfBuilder
                    .SetStyle(presentationScheme.LabelStyle)
                    .AppendText(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1.UANodeNodePresentation_NodeClassLabel)
                    .SetStyle(presentationScheme.DataStyle)
                    .AppendTextLine(nodeElement.NodeClass.ToString());

                // Browse name, type definition and reference type are each converted with
                // ToString, so any of them being null throws.
                var browseName = nodeElement.BrowseName;
                rtfBuilder
                    .SetStyle(presentationScheme.LabelStyle)
                    .AppendText(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1.UANodeNodePresentation_BrowseNameLabel)
                    .SetStyle(presentationScheme.DataStyle)
                    .AppendCopyableTextLine(browseName.ToString());

                var typeDefinition = nodeElement.TypeDefinition;
                rtfBuilder
                    .SetStyle(presentationScheme.LabelStyle)
                    .AppendText(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1.UANodeNodePresentation_TypeDefinitionLabel)
                    .SetStyle(presentationScheme.CodeStyle)
                    .AppendCopyableTextLine(typeDefinition.ToString());

                var referenceTypeId = nodeElement.ReferenceTypeId;
                rtfBuilder
                    .SetStyle(presentationScheme.LabelStyle)
                    .AppendText(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1.UANodeNodePresentation_ReferenceTypeLabel)
                    .SetStyle(presentationScheme.CodeStyle)
                    .AppendCopyableTextLine(referenceTypeId.ToString());
            }

            // The builder is disposed after ToString runs, so the RTF string must be taken inside
            // the using block.
            return rtfBuilder.ToString();
        }
    }
    #endregion

    /// <summary>
    /// Appends the node ID as copyable text in the current style, and ends the line.
    /// </summary>
    /// <param name="rtfBuilder">The rich text builder.</param>
    /// <param name="nodeId">The node ID to append.</param>
    public static void AppendNodeIdLine(
        [JetBrains.Annotations.NotNull] BriviNex.BaseLib.Forms.Common.RichTextBuilder rtfBuilder,
        [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.AddressSpace.UANodeId nodeId)
    {
        rtfBuilder.AppendCopyableTextLine(nodeId.ToString());
    }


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
        // There is no null check on mediaType here. A null value simply falls through to the
        // default case and returns null.
        switch (mediaType)
        {

            case "application/rtf":
                // A missing or foreign rendering object falls back to the default presentation
                // scheme.
                return (GetRichText(this.Data, rendering as BriviNex.BaseLib.Forms.Common.PresentationScheme
                    ?? BriviNex.BaseLib.Forms.Common.PresentationScheme.Default));

            default:
                return (null);

        }
    }
    #endregion
}

}
