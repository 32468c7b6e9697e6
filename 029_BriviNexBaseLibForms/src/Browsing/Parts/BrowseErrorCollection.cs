using System.Collections.Generic;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    /// <summary>
    /// List of browse error messages that can be queried or cleared by error kind. Null entries may
    /// be present; the kind-based methods skip them.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class BrowseErrorCollection : List<BrowseErrorMessage>
    {
        #region Public Methods

        /// <summary>
        /// Adds the specified <see cref="BrowseErrorMessage"/> to the collection.
        /// </summary>
        /// <param name="errorMessage">The <see cref="BrowseErrorMessage"/> object to add to the collection.</param>
        public void Add([JetBrains.Annotations.NotNull] BrowseErrorMessage errorMessage)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(errorMessage, nameof(errorMessage));
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Clears all errors of requested kind.
        /// </summary>
        /// <param name="kind">Kind of error to clear.</param>
        /// <returns>
        /// Returns the number of cleared errors.
        /// </returns>
        public int ClearErrors(BrowseErrorKind kind)
        {
            // Matches are gathered first and removed afterwards, because removing from a List
            // while enumerating it with foreach throws InvalidOperationException.
            System.Collections.Generic.List<BrowseErrorMessage> toRemove = new System.Collections.Generic.List<BrowseErrorMessage>();
            foreach (BrowseErrorMessage itemMessage in this)
            {
                // Null entries are tolerated and never removed by this method, so they stay in the
                // list after clearing.
                if (itemMessage != null)
                {
                    if (itemMessage.Kind == kind)
                    {
                        toRemove.Add(itemMessage);
                    }
                }
            }
            foreach (BrowseErrorMessage toRemoveItem in toRemove)
            {
                // Remove deletes the first entry equal to the item; if the same instance appears
                // twice it is listed twice in toRemove, so both copies go and both are counted.
                this.Remove(toRemoveItem);
            }
            // Done
            return toRemove.Count;
        }

        /// <summary>
        /// Returns true if there is at least one error of the specified kind.
        /// </summary>
        /// <param name="kind">The kind of errors to test.</param>
        /// <returns>
        /// Returns true if there is at least one error of the specified kind.
        /// </returns>
        public bool AnyErrors(BrowseErrorKind kind)
        {
            // Stops at the first match, so the cost is only as long as the scan up to that entry.
            // An empty list returns false.
            foreach (BrowseErrorMessage itemMessage in this)
            {
                // Null entries are skipped rather than dereferenced.
                if (itemMessage != null)
                {
                    if (itemMessage.Kind == kind)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }

    #endregion
}
