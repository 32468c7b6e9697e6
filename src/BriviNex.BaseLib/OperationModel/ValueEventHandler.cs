using JetBrains.Annotations;

namespace BriviNex.BaseLib.OperationModel
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Represents the method that will handle the Value type event of a DataContainer.
	/// </summary>
	/// <param name="sender">
	/// The source of the event.
	/// </param>
	/// <param name="e">
	/// A ValueEventArgs that contains the event data.
	/// </param>
	/// ----------------------------------------------------------------------------------------------------

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(true)]
	public delegate void ValueEventHandler(
		[NotNull] object sender,
		[NotNull] ValueEventArgs e);
}
