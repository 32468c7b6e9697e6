using System.Collections.Generic;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Collection of <see cref="BrowseErrorMessage"/> objects.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class BrowseErrorCollection : List<BrowseErrorMessage>
    {
        /// <summary>
        /// Adds an error message to this collection.
        /// </summary>
        public void Add([NotNull] BrowseErrorMessage errorMessage)
        {
            base.Add(errorMessage);
        }

        /// <summary>
        /// Clears all errors of specified kind.
        /// </summary>
        /// <param name="kind">Error kind to clear.</param>
        public int ClearErrors(BrowseErrorKind kind)
        {
            // Matches are collected first because removing from the list inside its own foreach
            // throws InvalidOperationException. Duplicates are collected once each, so all of them
            // get removed.
            var errorsToRemove = new List<BrowseErrorMessage>();
            foreach (var message in this)
            {
                // Null entries are skipped here and in AnyErrors.
                if (message != null && (message.Kind == kind))
                    errorsToRemove.Add(message);
            }
            foreach (var errorMessage in errorsToRemove)
            {
                this.Remove(errorMessage);
            }
            // Returns the number removed, for example 2 when two entries of the kind were present.
            return errorsToRemove.Count;
        }

        /// <summary>
        /// Indicates whether there is any error of specified kind.
        /// </summary>
        /// <param name="kind">Error kind to clear.</param>
        public bool AnyErrors(BrowseErrorKind kind)
        {
            foreach (var message in this)
            {
                if (message != null && (message.Kind == kind))
                    return true;
            }
            return false;
        }
    }
}
