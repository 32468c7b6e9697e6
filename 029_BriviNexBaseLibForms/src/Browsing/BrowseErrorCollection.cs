using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <exclude />
    // ReSharper disable once ExceptionNotDocumented
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseErrorCollection : System.Collections.Generic.List<BrowseErrorMessage>
    {
        /// <summary>
        /// Adds specified error message to the collection.
        /// </summary>
        /// <param name="errorMessage">
        /// An error message to add.
        /// </param>
        public void Add([NotNull] BrowseErrorMessage errorMessage)
        {
            // Null messages are refused here, though items added through other List members can
            // still be null, which the searches below allow for.
            ContractUtils.RequiresNotNull(errorMessage, "errorMessage");
            base.Add(errorMessage);
        }

        /// <summary>
        /// Removes all errors of specified kind from the collection.
        /// </summary>
        /// <param name="kind">
        ///   A code specifying the kind of error.
        /// </param>
        /// <returns>
        /// A number of errors removed from the collection.
        /// </returns>
        public int ClearErrors(BrowseErrorKind kind)
        {
            // Matches are collected first because removing from the list while enumerating it
            // would throw.
            List<BrowseErrorMessage> arr = new List<BrowseErrorMessage>();
            foreach (BrowseErrorMessage browseErrorMessage in this)
            {
                if ( (browseErrorMessage != null)  &&  (browseErrorMessage.Kind == kind) )
                {
                    arr.Add(browseErrorMessage);
                }
            }
            foreach (BrowseErrorMessage browseErrorMessage in arr)
            {
                // Remove takes the first equal item, so duplicates listed twice are each removed
                // once per entry.
                Remove(browseErrorMessage);
            }
            // The count is the number of matches found; zero when none match or the list is empty.
            return arr.Count;
        }

        /// <summary>
        /// Checks whether there are any error of specified kind in the collection.
        /// </summary>
        /// <param name="kind">
        ///   A code specifying the kind of error.
        /// </param>
        /// <returns>
        /// True if there is any error in the collection, false otherwise.
        /// </returns>
        public bool AnyErrors(BrowseErrorKind kind)
        {
            foreach (BrowseErrorMessage browseErrorMessage in this)
            {
                // Null entries are skipped rather than failing the search.
                if ((browseErrorMessage != null) && (browseErrorMessage.Kind == kind))
                {
                    return true;
                }
            }
            // False also for an empty collection.
            return false;
        }
    }
}
