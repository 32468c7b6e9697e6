using System;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Navigation.Internal;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// Presents the nodes of a navigable (see <see cref="INavigable"/>) to the user: their names, icons, tooltips and
	/// styles. A member that has nothing to supply returns <c>null</c> (or <c>false</c>).
	/// </summary>
	[ComVisible(false)]
	public interface INavigablePresentation
	{
		/// <summary>
		/// Gets the icon with the specified identifier.
		/// </summary>
		[CanBeNull]
		Icon GetIcon(Guid iconGuid);

		/// <summary>
		/// Gets the description of the icon with the specified identifier (for the legend).
		/// </summary>
		[CanBeNull]
		string GetIconDescription(Guid iconGuid);

		/// <summary>
		/// Gets the display name of the icon with the specified identifier (for the legend).
		/// </summary>
		[CanBeNull]
		string GetIconDisplayName(Guid iconGuid);

		/// <summary>
		/// Gets the display name of a node.
		/// </summary>
		[CanBeNull]
		string GetNodeDisplayName([NotNull] INavigableNode node);

		/// <summary>
		/// Gets the identifier of the icon of a node.
		/// </summary>
		[CanBeNull]
		Guid? GetNodeIconGuid([NotNull] INavigableNode node);

		/// <summary>
		/// Gets the tooltip text of a node.
		/// </summary>
		[CanBeNull]
		string GetNodeTooltipText([NotNull] INavigableNode node);

		/// <summary>
		/// Modifies the style in which a node is shown; returns whether the style was changed.
		/// </summary>
		bool ModifyNodeStyle([NotNull] INavigableNode node, [NotNull] TextStyle textStyle);
	}
}
