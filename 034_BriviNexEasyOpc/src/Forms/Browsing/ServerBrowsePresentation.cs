/*
 * Supplies the texts, column and icons for a browse form that lists the OPC servers at one
 * location. The node-information pane shows the location and the server families as label/value
 * pairs in rich text, styled by PresentationScheme. The display-name column has a fixed width for
 * every view, and the Running icon is replaced with a wheel image. All other requests go to
 * DefaultBrowsePresentation.Instance.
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
/// Browse presentation for selecting an OPC server.
/// </summary>

internal class ServerBrowsePresentation : IBrowsePresentation
{
	     #region Constructors and Destructor

	/// <summary>
	/// An instance constructor.
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public ServerBrowsePresentation([NotNull] string location, ServerFamilies serverFamilies)
	{
		// A null location is rejected, which keeps the invariant on Location true from
		// construction onward.
		ContractUtils.RequiresNotNull(location, "location");

		Location = location;
		ServerFamilies = serverFamilies;
		// A new scheme per instance supplies the label and data styles used in the
		// node-information text.
		PresentationScheme = new PresentationScheme();
	}

     #endregion

	     #region Public Properties

	/// <summary>
	/// Location of the browsed server.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	public string Location { get; set; }

	/// <summary>
	/// Presentation scheme.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	public PresentationScheme PresentationScheme { get; set; }

	/// <summary>
	/// The server family.
	/// </summary>

	public ServerFamilies ServerFamilies { get; set; }

	     #endregion

	     #region Implementation of IBrowsePresentation

	public IEnumerable<Guid> GetStaticColumns()
	{
		return Enumerable.Empty<Guid>();
	}

	public string GetText(BrowseNodesTextId id)
	{
		switch (id)
		{
			case BrowseNodesTextId.WindowCaption:
				return Resource1.OpcServerDialog_Title;

			// Here the pane caption is filled in, and the tree-view caption is left to the default
			// presentation.
			case BrowseNodesTextId.PaneCaption:
				return Resource1.OpcServerDialog_NodeInformationLabel;

			case BrowseNodesTextId.ListViewCaption:
				return Resource1.OpcServerDialog_ServerListLabel;

			case BrowseNodesTextId.NodeInformation:
			{
				using (RichTextBuilder builder = new RichTextBuilder())
				{
					// Each entry switches to the label style for its caption and then to the data
					// style for the value; the location line ends with a line break so the
					// families appear on the next line.
					builder
						.SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcServerDialog_LocationLabel)
						.SetStyle(PresentationScheme.DataStyle).AppendTextLine(Location);
					builder
						.SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcServerDialog_ServerFamiliesLabel)
						.SetStyle(PresentationScheme.DataStyle).AppendText(ServerFamilies.ToString());
					// Disposing the builder happens after ToString has produced the text, so the
					// returned string is still complete.
					return builder.ToString();
				}
			}

			default:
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
		// The view is ignored, so every view gets a column of width 498 titled from the
		// description resource.
		return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 498);
	}

	public string GetExceptionText(Exception exception)
	{
		return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
	}

	public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
	{
		// Only the Running state gets a custom wheel icon on white; every other icon comes from
		// the default presentation.
		if (iconId == BrowseNodesFormIcon.Running)
		{
			return new BrowseIcon(Properties.Resources.Wheel, Color.White);
		}
			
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
		// Location and PresentationScheme are both assigned non-null values in the constructor;
		// ServerFamilies is a value type and needs no check.
		Contract.Invariant(Location != null);
		Contract.Invariant(PresentationScheme != null);
	}

	     #endregion
}

}
