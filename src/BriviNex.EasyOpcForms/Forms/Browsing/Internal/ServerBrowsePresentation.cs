/*
 * Supplies the texts, icons and column settings for a dialog that browses the OPC servers on one
 * computer. Location is fixed by the constructor, while ServerFamilies and PresentationScheme can
 * be changed later. Each GetText call reads their current values, so a change shows up the next
 * time the host asks for a text. Text ids, icons and options not handled here are passed on to
 * DefaultBrowsePresentation.Instance.
 */
namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
#region Using directives

using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

#endregion

/// <summary>
///
/// </summary>
[GeneratedTestCategory("OpcClassic")]
internal class ServerBrowsePresentation : IBrowsePresentation
{
    #region Constructor and Factory Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="location"></param>
    /// <param name="serverFamilies"></param>
    public ServerBrowsePresentation([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
        ServerFamilies serverFamilies)
    {
        // The constructor stores location as given. The value domain and NotNull attributes
        // declare its rules but add no check in this code.
        Location = location;
        ServerFamilies = serverFamilies;
        // A fresh scheme is created so the PresentationScheme getter never returns null.
        _presentationScheme = new PresentationScheme();
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///
    /// </summary>
    [NotNull]
    [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string Location { get; }

    /// <summary>
    ///
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public PresentationScheme PresentationScheme
    {
        get { return _presentationScheme; }
        // Null is refused, so the styles read in GetText are always available.
        set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    ///
    /// </summary>
    public ServerFamilies ServerFamilies { get; set; }

    #endregion

    #region IBrowsePresentation members

    /// <summary>
    ///
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Guid> GetStaticColumns()
    {
        // No static columns are defined for this dialog.
        return Array.Empty<Guid>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetText(BrowseNodesTextId id)
    {
        // Title and the two label formats come from resources, and only FormInformationText is
        // built here.
        switch (id)
        {
            case BrowseNodesTextId.Title:
                return Resource1.OpcServerDialog_Title;
            case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                return Resource1.OpcServerDialog_NodeInformationLabel;
            case BrowseNodesTextId.NodesListViewLabelFormat:
                return Resource1.OpcServerDialog_ServerListLabel;

            case BrowseNodesTextId.FormInformationText:
            {
                using (var builder = new RichTextBuilder())
                {
                    // The hanging indent is set from the label font and both label texts before
                    // any text is appended, so it applies to the location line and the families
                    // line alike.
                    builder.SetHangingIndentBy(PresentationScheme.LabelStyle.Font, Resource1.OpcServerDialog_LocationLabel,
                        Resource1.OpcServerDialog_ServerFamiliesLabel);
                    // First line: the location label in label style, then Location in data style,
                    // ending with a line break.
                    builder
                        .SetStyle(PresentationScheme.LabelStyle)
                        .AppendText(Resource1.OpcServerDialog_LocationLabel)
                        .SetStyle(PresentationScheme.DataStyle)
                        .AppendTextLine(
                            Location);
                    // Second line: the families label, then ServerFamilies in data style, with no
                    // line break after it.
                    builder
                        .SetStyle(PresentationScheme.LabelStyle)
                        .AppendText(Resource1.OpcServerDialog_ServerFamiliesLabel)
                        .SetStyle(PresentationScheme.DataStyle)
                        .AppendText(
                            ServerFamilies.ToString());
                    // ToString is called before the using block disposes the builder.
                    return builder.ToString();
                }
            }

            default:
                // Every other id uses the default presentation's text.
                return DefaultBrowsePresentation.Instance.GetText(id);
        }
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="browsePresentationHost"></param>
    /// <param name="view"></param>
    /// <returns></returns>
    public IEnumerable<System.Windows.Forms.ToolStripItem> GetToolMenuItems(
        IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view)
    {
        // No tool menu items are offered for any view.
        return Array.Empty<System.Windows.Forms.ToolStripItem>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="view"></param>
    /// <param name="imageSize"></param>
    /// <returns></returns>
    public IEnumerable<System.Drawing.Rectangle> GetIconLayout(
        BrowseNodesFormView view, BrowseImageSize imageSize)
    {
        return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
    }

    /// <summary>
    ///
    /// </summary>
    /// <returns></returns>
    public IEnumerable<BrowseStateIcon> GetDefaultIcons()
    {
        return DefaultBrowsePresentation.Instance.GetDefaultIcons();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="view"></param>
    /// <returns></returns>
    public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
    {
        // The view is ignored, and every view gets the same title and the value 498.
        return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 498);
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="exception"></param>
    /// <returns></returns>
    public string GetExceptionText(Exception exception)
    {
        return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="iconId"></param>
    /// <returns></returns>
    public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
    {
        // Only the form icon is replaced, with Wheel and Color.White, and all other ids use the
        // default presentation.
        switch (iconId)
        {
            case BrowseNodesFormIcon.FormIcon:
                return new BrowseIcon(Properties.Resources.Wheel, System.Drawing.Color.White);
            default:
                return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }
    }

    /// <summary>
    ///
    /// </summary>
    /// <returns></returns>
    public BrowseNodesPresentationOptions GetPresentationOptions()
    {
        return DefaultBrowsePresentation.Instance.GetPresentationOptions();
    }

    #endregion

    /// <summary>
    ///
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #region Private Fields

    /// <summary>
    /// Non-null from construction onward, because the PresentationScheme setter rejects null.
    /// </summary>
    [NotNull]
    private PresentationScheme _presentationScheme;

    #endregion
}
}
