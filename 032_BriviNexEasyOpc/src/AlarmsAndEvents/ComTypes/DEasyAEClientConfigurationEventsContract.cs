/*
 * Requires, through Code Contracts, that LogEntry implementations of
 * DEasyAEClientConfigurationEvents receive a non-null sender and non-null event arguments.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Instrumentation;

	/// <summary>
	///  Contract class for interface <see cref="DEasyAEClientConfigurationEvents"/>.
	/// </summary>
	[ContractClassFor(typeof(DEasyAEClientConfigurationEvents))]
	internal abstract class DEasyAEClientConfigurationEventsContract : DEasyAEClientConfigurationEvents
	{
		/// <include path='ContractDoc/DgLogProvider/*[@name="DEasyAEClientConfigurationEvents.LogEntry"]/*' file="DocContracts.xml" />
		public void LogEntry(object sender0, LogEntryEventArgs eventArgs)
		{
			// Sender and arguments are checked separately, and each check is paired with its own
			// parameter name.
			ContractUtils.RequiresNotNull(sender0, "sender0");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}
	}
}
