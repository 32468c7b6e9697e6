/*
 * Contract for the configuration events interface. The LogEntry handler must be given both sender0
 * and its LogEntryEventArgs, each checked under its own parameter name.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Instrumentation;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(DEasyDAClientConfigurationEvents))]
    internal abstract class DEasyDAClientConfigurationEventsContract : DEasyDAClientConfigurationEvents
    {
        /// <summary>
        /// Nothing is returned and no state is involved; the body only states the two argument
        /// checks.
        /// </summary>
        public void LogEntry(
            object sender0,
            LogEntryEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender0, "sender0");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }
}
