/*
 * Supplies texts, column settings and icons for a generic browse form when a computer or server is
 * being chosen. The window caption comes from Title. The tree and list captions are empty. Column
 * widths are fixed per view. All other requests go to DefaultBrowsePresentation.Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Forms.Browsing
{

/// <summary>
/// Default browse presentation for <see cref="BrowseControl"/>.
/// </summary>

internal class OpcBrowsePresentation : IBrowsePresentation
{
	     #region Constructors and Destructor

	/// <summary>
	/// An instance constructor.
	/// </summary>

	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public OpcBrowsePresentation()
	{
		// Title starts empty rather than null, so the invariant that Title is non-null holds from
		// construction.
		Title = "";
		PresentationScheme = new PresentationScheme();
	}

	     #endregion

	     #region Public Properties

	/// <summary>
	/// Presentation scheme.
	/// </summary>

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	public PresentationScheme PresentationScheme { get; set; }

	/// <summary>
	/// Title.
	/// </summary>

	[NotNull]
	[LocalizationRequired(true)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	public string Title { get; set; }

	     #endregion

	     #region Implementation of IBrowsePresentation

	public IEnumerable<Guid> GetStaticColumns()
	{
		// No extra columns are offered; only the display-name column is shown.
		return Enumerable.Empty<Guid>();
	}

	public string GetText(BrowseNodesTextId id)
	{
		switch (id)
		{
			case BrowseNodesTextId.WindowCaption:
				return Title;

			case BrowseNodesTextId.TreeViewCaption:
				return "";

			case BrowseNodesTextId.ListViewCaption:
				return "";

			case BrowseNodesTextId.NodeInformation:
			{
				using (RichTextBuilder builder = new RichTextBuilder())
				{
					return builder.ToString();
				}
			}

			default:
				// Any text id not handled above falls back to the shared default presentation.
				return DefaultBrowsePresentation.Instance.GetText(id);

		}
	}

	public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
	{
		return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
	}

	public IEnumerable<BrowseStateIcon> GetDefaultIcons()
	{
		return DefaultBrowsePresentation.Instance.GetDefaultIcons();
	}

	public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
	{
		switch (view)
		{
			case BrowseNodesFormViews.Details:
				// Details view width is 100 × 1.7 = 170.
				return new BrowseColumnParameters(Resource1.OpcBrowsePresentation_NameCaption, (int)(100*1.7));
			case BrowseNodesFormViews.Tiles:
				// Tiles view width is 100 × 1.7 × 4.55 = 773.5, which the int cast truncates to
				// 773.
				return new BrowseColumnParameters(Resource1.OpcBrowsePresentation_NameCaption, (int)(100*1.7*4.55));

			default:
				// Any other view gets no display-name column parameters.
				return null;
		}
	}

	public string GetExceptionText(Exception exception)
	{
		return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
	}

	public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
	{
		return DefaultBrowsePresentation.Instance.GetIcon(iconId);
	}

	public BrowseNodesPresentationOptions GetPresentationOptions()
	{
		return DefaultBrowsePresentation.Instance.GetPresentationOptions();
	}

	     #endregion

	     #region Object Invariant

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Checked by the Code Contracts tools after public members run; both constructor
		// assignments exist so these hold from the start.
		Contract.Invariant(PresentationScheme != null);
		Contract.Invariant(Title != null);
	}

	     #endregion
}

}
