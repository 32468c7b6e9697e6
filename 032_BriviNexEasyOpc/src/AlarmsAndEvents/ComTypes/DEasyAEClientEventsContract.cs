/*
 * Requires, through Code Contracts, that Notification implementations of DEasyAEClientEvents
 * receive a non-null sender and non-null EasyAENotificationEventArgs.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

	/// <summary>
	///  Contract class for interface <see cref="DEasyAEClientEvents"/>.
	/// </summary>
	[ContractClassFor(typeof(DEasyAEClientEvents))]
	internal abstract class DEasyAEClientEventsContract : DEasyAEClientEvents
	{
		/// <include path='ContractDoc/EasyAEClient/*[@name="DEasyAEClientEvents.Notification"]/*' file="DocContracts.xml" />
		public void Notification(object sender0, EasyAENotificationEventArgs eventArgs)
		{
			// The body holds only these preconditions, and handling a notification is left to
			// implementing classes.
			ContractUtils.RequiresNotNull(sender0, "sender0");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}
	}
}
