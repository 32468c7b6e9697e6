/*
 * Code Contracts class for IBrowseContent; it states no conditions, and its bodies only return
 * placeholder values.
 */
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ContractClassFor(typeof (IBrowseContent))]
    internal abstract class IBrowseContentContract : IBrowseContent
    {
        public bool ValidateContent()
        {
            return false;
        }

        public void InvalidateContent()
        {
        }
    }
}
