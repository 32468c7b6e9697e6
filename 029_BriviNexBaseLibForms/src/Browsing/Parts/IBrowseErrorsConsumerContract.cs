/*
 * Code Contracts contract class for IBrowseErrorsConsumer; being abstract, it is never
 * instantiated itself.
 */
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

//
// Contracts for IBrowseErrorsConsumer
//
[ContractClassFor(typeof(IBrowseErrorsConsumer))]
internal abstract class IBrowseErrorsConsumerContract : IBrowseErrorsConsumer
{
    public void AddBrowseErrors(System.Collections.Generic.IEnumerable<BrowseErrorMessage> messages)
    {
    }

    public void ClearBrowseErrors(object sender)
    {
    }

    public void ProcessBrowseErrorsEvent(object sender, BrowseErrorsEventArgs e)
    {
        // Only this member states a precondition: e must be non-null.
        ContractUtils.RequiresNotNull(e, nameof(e));
    }
}

} //namespace
