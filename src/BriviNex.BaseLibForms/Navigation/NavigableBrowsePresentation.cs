/*
 * Supplies a minimal, fixed presentation for navigable browsing. It has no static columns, tool
 * menu items or default icons, returns null for texts, icons and display-name column parameters,
 * and creates a fresh default options object on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Navigation.Internal;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// A (browse) presentation for a <see cref="INavigable"/>.
	/// </summary>
	internal class NavigableBrowsePresentation : IBrowsePresentation
	{
		/// <remarks/>
		public IEnumerable<Guid> GetStaticColumns()
		{
			return Array.Empty<Guid>();
		}


		/// <remarks/>
		public string GetText(BrowseNodesTextId id)
		{
			return null;
		}


		/// <remarks/>
		public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view)
		{
			return Array.Empty<ToolStripItem>();
		}


		/// <remarks/>
		public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
		{
			if (view == BrowseNodesFormView.LegendPane)
				return Array.Empty<Rectangle>();
			// Two 16 by 16 icon slots sit side by side, at x 0 and x 16, for every view except the
			// legend pane. imageSize is not consulted, so the same layout is returned for any
			// size.
			return new[]
			{
				new Rectangle(0, 0, 16, 16),
				new Rectangle(16, 0, 16, 16),
			};
		}


		/// <remarks/>
		public IEnumerable<BrowseStateIcon> GetDefaultIcons()
		{
			return Array.Empty<BrowseStateIcon>();
		}


		/// <remarks/>
		public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
		{
			return null;
		}


		/// <remarks/>
		public string GetExceptionText(Exception exception)
		{
			// Reports the innermost exception's message, falling back to an empty string so that
			// callers never receive null.
			return exception.GetBaseException().Message ?? "";
		}


		/// <remarks/>
		public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
		{
			return null;
		}


		/// <remarks/>
		public BrowseNodesPresentationOptions GetPresentationOptions()
		{
			return new BrowseNodesPresentationOptions();
		}
	}
}
