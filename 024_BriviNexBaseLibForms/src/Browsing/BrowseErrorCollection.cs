using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Browse error collection.
    /// </summary>
    [ComVisible(false)]
    [Tester(ReflectionTesterRepository.DefaultCtorTesterText)]
    public class BrowseErrorCollection : List<BrowseErrorMessage>
    {
        /// <summary>
        /// Adds specified browse error message to error collection.
        /// </summary>
        /// <param name="errorMessage">Browse error message.</param>
        public void Add([NotNull] BrowseErrorMessage errorMessage)
        {
            // Hides the inherited Add so that nulls are rejected; a call made through the base
            // List type still accepts null.
            if (errorMessage == null) throw new ArgumentNullException("errorMessage");
            Contract.EndContractBlock();

            base.Add(errorMessage);
        }

        /// <summary>
        /// Clear errors by kind.
        /// </summary>
        /// <param name="kind">Browse error kind.</param>
        /// <returns>Count of removed errors.</returns>
        public int ClearErrors(BrowseErrorKind kind)
        {
            // Matches are gathered first because removing items while enumerating the list would
            // throw.
            var errorsForRemove = new List<BrowseErrorMessage>();
            foreach (var error in this)
                if ((error != null) && (error.Kind == kind))
                    errorsForRemove.Add(error);

            // Remove deletes the first equal item, so a message added twice is removed once per
            // collected copy; the count covers both copies.
            foreach (var error in errorsForRemove)
                Remove(error);

            return errorsForRemove.Count;
        }

        /// <summary>
        /// Check error kind existence in errors collection.
        /// </summary>
        /// <param name="kind">Browse error kind.</param>
        public bool AnyErrors(BrowseErrorKind kind)
        {
            // Null entries added through the base list are skipped rather than dereferenced.
            foreach (var error in this)
                if ((error != null) && (error.Kind == kind))
                    return true;

            return false;
        }
    }
}
