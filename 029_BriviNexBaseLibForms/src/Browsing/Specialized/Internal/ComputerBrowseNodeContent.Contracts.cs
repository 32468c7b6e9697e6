/*
 * Exposes a ComputerBrowseNode as rich-text content: GetMedia accepts the single media type that
 * MediaTypes lists and hands the base class's Data plus a PresentationScheme to the static
 * GetRichText, whose contracts demand non-null arguments and a non-null result.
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
public class ComputerBrowseNodeContent : ContentObject<ComputerBrowseNode>
{
    public ComputerBrowseNodeContent([NotNull] ComputerBrowseNode computerBrowseNode)
        : base(computerBrowseNode)
    {
        ContractUtils.RequiresNotNull(computerBrowseNode, "computerBrowseNode");
    }

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText([NotNull] ComputerBrowseNode computerBrowseNode, [NotNull] PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(computerBrowseNode, "computerBrowseNode");
        ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
        ContractUtils.EnsuresNotNullResult<string>();
        return default(string);
    }

    /// <summary>
    /// Built anew on each read, so changes a caller makes to the returned set are not seen by other
    /// callers.
    /// </summary>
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
                // A rendering that is null or not a PresentationScheme falls back to
                // PresentationScheme.Default, keeping GetRichText's precondition met; any other
                // media type gets null below.
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
        }
        return null;
    }
}

} // namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
