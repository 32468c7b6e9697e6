/*
 * Provides a general browse presentation whose title the caller sets and whose other labels are
 * mostly empty. Queries it does not answer itself go to DefaultBrowsePresentation.Instance. Title
 * and PresentationScheme are both non-null properties. The constructor gives them safe starting
 * values, and their setters reject null. The display-name column is defined only for the List and
 * Selected views.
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
internal class OpcBrowsePresentation : IBrowsePresentation
{
    #region Constructor and Factory Methods

    /// <summary>
    ///
    /// </summary>
    public OpcBrowsePresentation()
    {
        // Title starts as an empty string rather than null, so GetText can return it before a
        // caller assigns a real title.
        _title = "";
        _presentationScheme = new PresentationScheme();
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public PresentationScheme PresentationScheme
    {
        get { return _presentationScheme; }
        set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    ///
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [LocalizationRequired(true)]
    public string Title
    {
        get { return _title; }
        // Null is rejected, so the Title case in GetText never returns null.
        set { _title = Check.PassThroughNonNull(value, nameof(value)); }
    }

    #endregion

    #region IBrowsePresentation members

    /// <summary>
    ///
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Guid> GetStaticColumns()
    {
        return Array.Empty<Guid>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetText(BrowseNodesTextId id)
    {
        switch (id)
        {
            case BrowseNodesTextId.Title:
                return Title;
            case BrowseNodesTextId.FormInformationLabel:
                // The form information label and the list view label are blanked out here instead
                // of taking the default text.
                return "";
            case BrowseNodesTextId.NodesListViewLabelFormat:
                return "";

            case BrowseNodesTextId.FormInformationText:
            {
                // No content is appended, so the information text is whatever an empty
                // RichTextBuilder renders.
                using (var builder = new RichTextBuilder())
                {
                    return builder.ToString();
                }
            }

            default:
                // Every other id, including CurrentNodeInformationLabelFormat, is answered by the
                // default presentation.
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
        // The switch needs an exact value. A combined flags value such as List together with
        // Selected matches no case and returns null, and so do Tree and every other view.
        switch (view)
        {
            case BrowseNodesFormViews.List:
                // List and Selected share the same caption and differ only in the second argument,
                // 170 against 773.
                return new BrowseColumnParameters(Resource1.OpcBrowsePresentation_NameCaption, 170);
            case BrowseNodesFormViews.Selected:
                return new BrowseColumnParameters(Resource1.OpcBrowsePresentation_NameCaption, 773);
            default:
                // Callers must handle a null result for any view not listed above.
                return null;
        }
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
        // Unlike the other presentations, this one takes even the form icon from the default
        // presentation.
        return DefaultBrowsePresentation.Instance.GetIcon(iconId);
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
    /// Kept non-null by the constructor and the PresentationScheme setter.
    /// </summary>
    [NotNull]
    private PresentationScheme _presentationScheme;

    /// <summary>
    /// Kept non-null by the constructor and the Title setter.
    /// </summary>
    [NotNull]
    private string _title;

    #endregion
}
}
