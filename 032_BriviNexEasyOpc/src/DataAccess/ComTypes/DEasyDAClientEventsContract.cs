/*
 * Contract for DEasyDAClientEvents. Each ItemChanged notification must carry a sender0 and an
 * EasyDAItemChangedEventArgs, checked in that order.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(DEasyDAClientEvents))]
    internal abstract class DEasyDAClientEventsContract : DEasyDAClientEvents
    {
        /// <summary>
        /// The body only states conditions; it reports nothing and holds no state.
        /// </summary>
        public void ItemChanged(
            object sender0,
            EasyDAItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender0, "sender0");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }
}
