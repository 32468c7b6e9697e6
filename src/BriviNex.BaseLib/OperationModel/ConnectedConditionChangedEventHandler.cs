using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;

namespace BriviNex.BaseLib.OperationModel
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Represents the method that will handle the ConnectedConditionChanged type event of a distributed object.
	/// </summary>
	/// <param name="sender">
	/// The source of the event.
	/// </param>
	/// <param name="e">
	/// A <see cref="ConnectedConditionChangedEventArgs"/> that contains the event data.
	/// </param>
	/// ----------------------------------------------------------------------------------------------------

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(true)]
	public delegate void ConnectedConditionChangedEventHandler(
		[NotNull] object sender,
		[NotNull] ConnectedConditionChangedEventArgs e);
}
