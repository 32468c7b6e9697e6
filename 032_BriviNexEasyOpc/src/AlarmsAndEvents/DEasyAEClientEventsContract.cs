/*
 * Code Contracts contract class for DEasyAEClientEvents, giving the argument preconditions for the
 * Notification handler.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	#region Using Directives

	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using JetBrains.Annotations;
	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
	using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
	#endregion

	/// <exclude/>
	[ContractClassFor(typeof(DEasyAEClientEvents))]
	internal abstract class DEasyAEClientEventsContract : DEasyAEClientEvents
	{
		/// <summary>
		/// A caller must pass a non-null sender and non-null notification arguments; the empty rest
		/// of the body means the contract adds no behaviour.
		/// </summary>
		public void Notification(object sender, global::BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}
	}
}
