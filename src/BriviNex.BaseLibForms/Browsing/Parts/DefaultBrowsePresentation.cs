using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
/// <summary>
/// Default no-op evaluation of browse user interface presentation.
/// </summary>
/// <overview>
/// <para>
/// <i>Type Description</i>
/// </para>
/// <para>
/// Default objects have default no-op behavior. They are sometimes used in the place of references that would
/// otherwise be nulls. This design is also an application of the <i>Null Object</i> pattern.
/// </para>
/// </overview>
/// <seealso cref="IBrowsePresentation"/>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DefaultBrowsePresentation : IBrowsePresentation
{

#region Public Methods

    /// <summary>
    /// Null-object defaults: each member returns an empty collection, null or false, never an
    /// error, except for null-argument checks.
    /// </summary>
    public IEnumerable<Guid> GetStaticColumns()
    {
        return Array.Empty<Guid>();
    }

    public string GetText(BrowseNodesTextId id)
    {
        return null;
    }

    public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view)
    {
        // The host is checked even though it is not used, so callers that pass null fail here the
        // same way they would with a real presentation.
        Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
        return Array.Empty<ToolStripItem>();
    }

    public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
    {
        return Array.Empty<Rectangle>();
    }

    public IEnumerable<BrowseStateIcon> GetDefaultIcons()
    {
        return Array.Empty<BrowseStateIcon>();
    }

    public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
    {
        // Only the List and Selected views get a name column. The Selected view shows the parent
        // path as well.
        switch (view)
        {
        case BrowseNodesFormViews.List:
            return new BrowseColumnParameters {HeaderText = BrowsingResource.DefaultBrowsePresentation_GetDisplayNameColumnParameters_Name};
        case BrowseNodesFormViews.Selected:
            return new BrowseColumnParameters {
                HeaderText = BrowsingResource.DefaultBrowsePresentation_GetDisplayNameColumnParameters_Path,
                ShowParentNodePath = true
            };
        }

        return null;
    }

    /// <summary>
    /// Provides a text representation of an exception.
    /// </summary>
    /// <param name="exception">Exception object whose representation is to be obtained.</param>
    /// <returns>Text describing the exception.</returns>
    public string GetExceptionText(Exception exception)
    {
        Always.RequiresNotNull(exception, nameof(exception));

        // Reports the innermost exception's message and turns a null message into an empty string.
        return exception.GetBaseException().Message ?? "";
    }

    [CanBeNull]
    public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
    {
        return null;
    }

    public BrowseNodesPresentationOptions GetPresentationOptions()
    {
        return new BrowseNodesPresentationOptions();
    }

#endregion

#region Object Invariant

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

#endregion

#region Public Fields

    /// <summary>
    /// Read-only singleton instance.
    /// </summary>
    [NotNull]
    public static readonly IBrowsePresentation Instance = new DefaultBrowsePresentation();

#endregion
}

}
