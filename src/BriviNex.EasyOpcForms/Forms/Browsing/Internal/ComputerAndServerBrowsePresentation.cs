/*
 * Supplies the texts, icons and column settings for a browse dialog that lists computers and OPC
 * servers, filtered by a fixed set of server families. Most queries are handed to
 * DefaultBrowsePresentation.Instance, and only a few text ids and the form icon are answered here.
 * The family set is fixed by the constructor and shown in the form information text. The
 * presentation scheme can be replaced at any time, and each GetText call reads it at that moment.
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

#endregion

/// <summary>
///
/// </summary>
[GeneratedTestCategory("OpcClassic")]
internal class ComputerAndServerBrowsePresentation : IBrowsePresentation
{
    #region Constructor and Factory Methods

    /// <summary>
    ///
    /// </summary>
    /// <param name="serverFamilies"></param>
    public ComputerAndServerBrowsePresentation(ServerFamilies serverFamilies)
    {
        // The families are stored once here, and the private setter keeps them unchanged for the
        // object's lifetime.
        ServerFamilies = serverFamilies;
        // Starts with a fresh scheme so the non-null rule on _presentationScheme holds before any
        // setter call.
        _presentationScheme = new PresentationScheme();
    }

    #endregion

    #region IBrowsePresentation members

    /// <summary>
    ///
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public PresentationScheme PresentationScheme
    {
        get { return _presentationScheme; }
        // A null value is rejected here, so GetText can use LabelStyle and DataStyle without null
        // checks.
        set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///
    /// </summary>
    public ServerFamilies ServerFamilies { get; private set; }

    #endregion

    #region IBrowsePresentation members

    /// <summary>
    ///
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Guid> GetStaticColumns()
    {
        // This presentation has no static columns, so an empty array is returned for every call.
        return Array.Empty<Guid>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetText(BrowseNodesTextId id)
    {
        // Only four text ids are answered here, and every other id falls through to the default
        // presentation.
        switch (id)
        {
            case BrowseNodesTextId.Title:
                return Resource1.OpcComputerAndServerDialog_Title;
            case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                return Resource1.OpcComputerAndServerDialog_NodeInformationLabel;
            case BrowseNodesTextId.NodesListViewLabelFormat:
                return Resource1.OpcComputerAndServerDialog_ServerListLabel;

            // Builds rich text of one label followed by the family set in data style, using the
            // scheme that is current at call time.
            case BrowseNodesTextId.FormInformationText:
            {
                using (var builder = new RichTextBuilder())
                {
                    builder
                        .AppendLabel(PresentationScheme.LabelStyle, Resource1.OpcComputerAndServerDialog_ServerFamiliesLabel)
                        .SetStyle(PresentationScheme.DataStyle)
                        .AppendText(
                            ServerFamilies.ToString());
                    // ToString runs inside the using block, so the text is taken before the
                    // builder is disposed.
                    return builder.ToString();
                }
            }

            default:
                // Ids not handled above, such as the form information label, use the shared
                // default text.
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
        // No tool menu items are offered, whatever the view or host.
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
        // The view argument is ignored, so the same title and the value 418 are returned for every
        // view.
        return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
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
        // Only the form icon is replaced, with the Wheel resource paired with Color.White, and all
        // other icon ids come from the default presentation.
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
    /// Must never be null. The constructor and the PresentationScheme setter both keep this rule.
    /// </summary>
    [NotNull]
    private PresentationScheme _presentationScheme;

    #endregion
}
}
