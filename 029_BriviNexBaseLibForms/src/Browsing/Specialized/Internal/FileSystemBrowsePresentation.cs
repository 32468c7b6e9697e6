/*
 * Implements IBrowsePresentation for file system browsing. Seven of the eight members forward
 * unchanged to the shared DefaultBrowsePresentation.Instance; only GetStaticColumns answers on its
 * own. The class holds no state.
 */
using System.Collections.Generic;
using System.Drawing;

using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

/// <summary>
/// Implements a browse presentation interface for browsing the file system.
/// </summary>
// ncrunch: no coverage start
internal class FileSystemBrowsePresentation : IBrowsePresentation
{
    #region IBrowsePresentation Members

    public IEnumerable<BrowseStateIcon> GetDefaultIcons()
    {
        // The shared default instance supplies the icons, so any change there also shows up here.
        return DefaultBrowsePresentation.Instance.GetDefaultIcons();
    }

    public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
    {
        return DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(view);
    }

    public string GetExceptionText(System.Exception exception)
    {
        return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
    }

    public BrowseNodesPresentationOptions GetPresentationOptions()
    {
        return DefaultBrowsePresentation.Instance.GetPresentationOptions();
    }

    public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
    {
        return DefaultBrowsePresentation.Instance.GetIcon(iconId);
    }

    /// <inheritdoc />
    public IEnumerable<System.Guid> GetStaticColumns()
    {
        // Unlike every other member, this does not consult the default presentation. It returns an
        // empty sequence, never null.
        return System.Linq.Enumerable.Empty<System.Guid>();
    }

    public string GetText(BrowseNodesTextId id)
    {
        return DefaultBrowsePresentation.Instance.GetText(id);
    }

    public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
    {
        return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
    }

    #endregion
}

// ncrunch: no coverage end

}
