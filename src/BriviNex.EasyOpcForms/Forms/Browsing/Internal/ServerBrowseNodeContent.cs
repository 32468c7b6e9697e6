/*
 * Turns a server browse node into RTF content for display, built on ContentObject with the node
 * held as Data. GetMedia handles only the RTF media type and calls the static GetRichText.
 * GetRichText picks one of two renderers. When the node carries a server element, that element is
 * rendered. Otherwise the node's server descriptor is rendered.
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
using BriviNex.EasyOpc.Forms.Implementation;

#endregion

/// <summary>
///
/// </summary>
[GeneratedTestCategory("OpcClassic")]
[ComVisible(false)]
public class ServerBrowseNodeContent : BriviNex.BaseLib.ContentObject<ServerBrowseNode>
{
    #region Constructor and Factory Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="serverBrowseNode"></param>
    /// <param name="context"></param>
    public ServerBrowseNodeContent(
        [NotNull] ServerBrowseNode serverBrowseNode, [CanBeNull] object context)
        : base(Always.PassThroughNonNull(serverBrowseNode, nameof(serverBrowseNode)))
    {
    }

    #endregion

    #region Public Static Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="serverBrowseNode"></param>
    /// <param name="presentationScheme"></param>
    /// <returns></returns>
    [NotNull]
    public static string GetRichText([NotNull] ServerBrowseNode serverBrowseNode,
        [NotNull] PresentationScheme presentationScheme)
    {
        // Both arguments are checked up front, before either branch reads from the node.
        Always.RequiresNotNull(serverBrowseNode, nameof(serverBrowseNode));
        Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

        var serverElement = serverBrowseNode.ServerElement;
        // The server element is preferred whenever it is present. For example, a node with both an
        // element and a descriptor is rendered from the element alone.
        if (serverElement != null)
            return ServerElementContent.GetRichText(serverElement, presentationScheme);

        // Reached only when ServerElement is null, and the descriptor is passed on without a null
        // check here.
        return ServerDescriptorContent.GetRichText(serverBrowseNode.ServerDescriptor, presentationScheme);
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///
    /// </summary>
    public override ISet<string> MediaTypes
    {
        // Returns a new one-entry set on each read, so the set can be changed without side
        // effects.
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

        // Only the exact RTF string is served, and a missing or wrongly typed rendering falls back
        // to PresentationScheme.Default.
        if (mediaType == "application/rtf")
            return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

        // Unsupported media types give null.
        return null;
    }

    #endregion
}
}
