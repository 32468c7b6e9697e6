/*
 * Code Contracts contract class for DEasyAEClientConfigurationEvents, stating the preconditions
 * that implementations of its LogEntry handler must meet.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	#region Using Directives

	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	#endregion

	/// <exclude/>
	[ContractClassFor(typeof(DEasyAEClientConfigurationEvents))]
	internal abstract class DEasyAEClientConfigurationEventsContract : DEasyAEClientConfigurationEvents
	{
		/// <summary>
		/// Both arguments must be non-null; the body only carries these checks and does no logging.
		/// </summary>
		public void LogEntry(object sender, global::BriviNex.BaseLib.Diagnostics.LogEntryEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}
	}
}
