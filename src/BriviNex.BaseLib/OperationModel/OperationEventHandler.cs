using JetBrains.Annotations;

namespace BriviNex.BaseLib.OperationModel
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Represents the method that will handle the Operation type event of a distributed component.
	/// </summary>
	/// <param name="sender">
	/// The source of the event.
	/// </param>
	/// <param name="e">
	/// A OperationEventArgs that contains the event data.
	/// </param>
	/// ----------------------------------------------------------------------------------------------------

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(true)]
	public delegate void OperationEventHandler(
		[NotNull] object sender,
		[NotNull] OperationEventArgs e);
}
