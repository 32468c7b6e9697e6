using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
	/// <summary>
	/// An optional protocol that the item (node) in <see cref="ToggleablePropertyGrid"/>'s <see cref="System.Windows.Forms.PropertyGrid.SelectedGridItem">SelectedGridItem</see>
	/// hierarchy can implement. If implemented, the item is queried and supplies "name", which the grid uses in place of what it had inside.
	/// </summary>
	internal interface IPropertyDisplayName
	{
		/// <summary>
		/// The "the name", which the <see cref="ToggleablePropertyGrid"/> uses when it performs actions (such as <see cref="ToggleablePropertyGrid.Select(string)">Select</see>)
		/// against nodes with which this interface is implemented.
		/// If <see langword="null"/> or <see cref="string.Empty"/>, "natural" label is chosen.
		/// </summary>
		[LocalizationRequired(false)]
		[NotNull]
		string DisplayName { get; }

	}
}
