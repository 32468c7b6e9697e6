/*
 * Wraps a HostBrowseNode as content offering one media type, rich text, rendered through
 * GetRichText. GetMedia picks the format by media type string and takes a PresentationScheme as
 * the rendering, falling back to PresentationScheme.Default when none is given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;


namespace BriviNex.BaseLib.Forms.Browsing
{

/// <summary>
/// Represents content of a <b>HostBrowseNode</b> class. 
/// </summary>
[ComVisible(false)]
public class HostBrowseNodeContent: ContentObject<HostBrowseNode>
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public HostBrowseNodeContent([NotNull] HostBrowseNode hostBrowseNode)
        : base(hostBrowseNode)
    {
        Contract.Requires<ArgumentNullException>(hostBrowseNode != null, nameof(hostBrowseNode));
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static string GetRichText([NotNull] HostBrowseNode hostBrowseNode,
        [NotNull] PresentationScheme presentationScheme)
    {
        Contract.Requires<ArgumentNullException>(hostBrowseNode != null, nameof(hostBrowseNode));
        Contract.Requires<ArgumentNullException>(presentationScheme != null, nameof(presentationScheme));

        using (var builder = new RichTextBuilder())
        {
        // The checks run in order, so a node that is both IsAny and IsLocal shows the any-host
        // text; only a node that is neither gets the label and its HostName, in two styles on one
        // line.
        if (hostBrowseNode.IsAny)
            builder.SetStyle(presentationScheme.TextStyle).AppendTextLine(Resource1.HostNodePresentation_AnyHost);
        else if (hostBrowseNode.IsLocal)
            builder.SetStyle(presentationScheme.TextStyle).AppendTextLine(Resource1.HostNodePresentation_LocalHost);
        else
        {
            builder
                .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.HostNodePresentation_HostNameLabel)
                .SetStyle(presentationScheme.DataStyle).AppendTextLine(hostBrowseNode.HostName);
        }

        // Read inside the using block, before the builder is disposed.
        return builder.ToString();
        }
    }

    #region Overridden virtual properties

    public override ISet<string> MediaTypes
    {
        get
        {
            // A new set on each read, so a caller changing it does not alter what later reads
            // return.
            return new HashSet<string> {"text/richtext"};
        }
    }

    #endregion

    #region Overridden virtual methods

    /// <param name="rendering">In the current design, <b>rendering</b> must be PresentationScheme. </param>
    /// <seealso cref="ContentObject.GetMedia"/>
    public override object GetMedia(string mediaType, object rendering)
    {
        Contract.Requires<ArgumentNullException>(mediaType != null, nameof(mediaType));

        switch (mediaType)
        {
        case "text/richtext":
            // A null rendering, or one of another type, falls back to the default scheme.
            return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
        default:
            // Any other media type, including a case variant of text/richtext, gives null.
            return null;
        }
    }

    #endregion

}

}
