/*
 * Supplies the texts, icons and column settings for an endpoint browsing dialog, mostly by
 * delegating to DefaultBrowsePresentation.Instance and overriding only a few entries. GetText and
 * GetIcon switch on the requested id and fall through to the default for anything they do not
 * handle. The PresentationScheme property carries a non-null contract backed by an object
 * invariant.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.UnitTestLib.Testers;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

[ComVisible(false)]
[Tester(typeof(DefaultCtorTester))]
[Tester(typeof(InvalidValueDataMemberTester))]
public class EndpointBrowsePresentation : IBrowsePresentation
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private PresentationScheme _presentationScheme;

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EndpointBrowsePresentation()
    {
        // Assigns through the property so the setter's non-null precondition applies from
        // construction onward.
        PresentationScheme = new PresentationScheme();
    }

    /// <summary>
    /// Pairs null with ArgumentNullException as the invalid value for this property, matching the
    /// setter's RequiresNotNull.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<PresentationScheme>();
            return default(PresentationScheme);
        }

        set
        {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    public virtual IEnumerable<Guid> GetStaticColumns()
    {
        return Enumerable.Empty<Guid>();
    }

    /// <summary>
    /// Only Title, CurrentNodeInformationLabelFormat and NodesListViewLabelFormat get
    /// endpoint-specific resources; any other id is answered by DefaultBrowsePresentation.Instance.
    /// </summary>
    public virtual string GetText(BrowseNodesTextId id)
    {
        switch (id)
        {
            case BrowseNodesTextId.Title:
                return Resource1.EndpointDialog_Title;
            case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                return Resource1.EndpointDialog_NodeInformationLabel;
            case BrowseNodesTextId.NodesListViewLabelFormat:
                return Resource1.EndpointDialog_EndpointListLabel;
            default:
                return DefaultBrowsePresentation.Instance.GetText(id);
        }
    }

    public virtual IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
    {
        return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
    }

    public virtual IEnumerable<BrowseStateIcon> GetDefaultIcons()
    {
        return DefaultBrowsePresentation.Instance.GetDefaultIcons();
    }

    public virtual BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
    {
        // The view argument is not consulted, so every view gets the same column title and the
        // same value 593.
        return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 593);
    }

    public virtual string? GetExceptionText(Exception exception)
    {
        return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
    }

    public virtual BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
    {
        switch (iconId)
        {
            // Only the empty-browse icon is replaced, paired with Color.White; every other id goes
            // to the default presentation.
            case BrowseNodesFormIcon.BrowseOnEmpty:
                return new BrowseIcon(Resource1.Wheel_turquoise, Color.White);
        }
        return DefaultBrowsePresentation.Instance.GetIcon(iconId);
    }

    public virtual BrowseNodesPresentationOptions GetPresentationOptions()
    {
        return DefaultBrowsePresentation.Instance.GetPresentationOptions();
    }

    #region ObjectInvariant method

    /// <summary>
    /// Code Contracts treats this as the class invariant: _presentationScheme must stay non-null
    /// after each public member when contract checking is enabled.
    /// </summary>
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_presentationScheme != null);
    }

    #endregion // ObjectInvariant method
}

} // namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
