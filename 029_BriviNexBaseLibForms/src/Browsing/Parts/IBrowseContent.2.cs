/*
 * Declares a pair of calls: one validates a browse part's content and reports success, the other
 * marks it invalid.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [ContractClass(typeof(IBrowseContentContract))]
    internal interface IBrowseContent
    {
        bool ValidateContent();
        void InvalidateContent();
    }
}
