/*
 * Declares content that can be marked stale with InvalidateContent and brought up to date with
 * ValidateContent. The abstract contract class exists only to host Code Contracts conditions and
 * returns defaults.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [ContractClass(typeof (IBrowseContentContract))]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    internal interface IBrowseContent
    {
        bool ValidateContent();
        void InvalidateContent();
    }

    [ContractClassFor(typeof (IBrowseContent))]
    internal abstract class IBrowseContentContract : IBrowseContent
    {
        public bool ValidateContent()
        {
            return default(bool);
        }

        public void InvalidateContent()
        {
        }
    }
}
