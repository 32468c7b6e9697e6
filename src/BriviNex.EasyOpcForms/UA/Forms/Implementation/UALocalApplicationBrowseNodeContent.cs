using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
/// <summary>
/// Represents the local application browse node as a content.
/// </summary>
[Designable(false)]
internal class UALocalApplicationBrowseNodeContent : UAApplicationBrowseNodeContent<UALocalApplicationBrowseNode>
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public UALocalApplicationBrowseNodeContent([NotNull] UALocalApplicationBrowseNode localApplicationBrowseNode, [CanBeNull] object context)
        : base(Check.PassThroughNonNull(localApplicationBrowseNode, nameof(localApplicationBrowseNode)))
    {
    }

    public override string GetRichText(PresentationScheme presentationScheme)
    {
        // Without a discovery element, only the application URI string is shown, through the
        // string overload.
        if (Data.DiscoveryElement == null)
        {
            return GetRichText(Data.ApplicationUriString, presentationScheme);
        }

        // With a discovery element, the base class renders the full application info.
        return base.GetRichText(presentationScheme);
    }
}
}
