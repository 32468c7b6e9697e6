using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Allows static configuration of the <see cref="EasyAEClient"/> object.
    /// </summary>
    [ContractClassFor(typeof(DEasyAEClientConfigurationEvents))]
    internal abstract class DEasyAEClientConfigurationEventsContract : DEasyAEClientConfigurationEvents
    {
        #region Contract-only members
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the <see cref="EasyAEClient"/> component.
        /// </summary>
        /// <param name="sender">The object that raised the event. Never <see langword="null"/>.</param>
        /// <param name="eventArgs">Arguments of the event. Never <see langword="null"/>.</param>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        public abstract void LogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs eventArgs);
        #endregion
    }
}
