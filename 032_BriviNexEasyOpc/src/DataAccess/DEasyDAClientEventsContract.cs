/*
 * Supplies the code contract for DEasyDAClientEvents: every ItemChanged call must pass a non-null
 * sender and non-null event arguments.
 */
namespace BriviNex.EasyOpc.DataAccess
{
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.OperationModel;

    //
    // Code contract for DEasyDAClientEvents
    //
    [ContractClassFor(typeof (DEasyDAClientEvents))]
    internal abstract class DEasyDAClientEventsContract : DEasyDAClientEvents
    {
        public void ItemChanged(object sender, EasyDAItemChangedEventArgs eventArgs)
        {
            // Sender is checked first, so a call with both arguments null reports sender.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }
}
