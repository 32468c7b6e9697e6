using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Office.Excel
{
    /// <summary>
    /// Provides utility functions for working with Excel RTD server.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rtd")]
    public static partial class RtdUtilities
    {
        #region Private Constants

        /// <summary>
        /// Separator for identifier spans; no member shown here reads it.
        /// </summary>
        private const char IdentifierSpanSeparator = ',';

        /// <summary>
        /// A maximum length of RTD identifier.
        /// </summary>
        private const int MaxRtdIdentifierLength = 255;

        #endregion

        /// <summary>
        /// Merges a sequence of string RTD identifiers by length.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [NotNull]
        public static List<string> MergeIdentifiersByLength([CanBeNull] IList<int> identifierSpans,
            [NotNull] List<string> splitIdentifiers)
        {
            // The list passed in is modified in place, since merged chunks are joined and removed
            // from it.
            if (splitIdentifiers == null) throw new System.ArgumentNullException(nameof(splitIdentifiers));
            ContractUtils.EnsuresNotNullResult<List<string>>();

            if (identifierSpans == null)
            {
                // Identifiers were not provided per its span.
                // Assume that identifiers should be split just based on 255 characters limit.
                var mergeResult = MergeRtdIdentifiersByText(splitIdentifiers);
                // Without spans, merging relies only on chunk text and the length limit.
                return mergeResult;
            }
            else
            {
                #region Determine indexes of fields that are identifiers and spread points.

                // Running sums of the spans give the index of each identifier's first chunk; spans
                // 2,3 give 0,2.
                var indexes = new List<int>();
                int currentIndex = 0;
                for (int i = 0; i < identifierSpans.Count; i++)
                {
                    indexes.Add(currentIndex);
                    currentIndex += identifierSpans[i];
                }

                // Full list ends with an empty string.
                // Determine whether to remove the last.
                if (identifierSpans.Count != 0 && identifierSpans[identifierSpans.Count - 1] == 1)
                    indexes.RemoveAt(indexes.Count - 1);

                #endregion

                // Put the identifiers items together if necessary
                for (int j = 0; j < indexes.Count; j++)
                {
                    int index = indexes[j];
                    int combiningCount;
                    // Each pass joins the next chunk onto this one while the chunk still reports
                    // that more pieces follow.
                    while ((combiningCount = GetNeedToCombine(splitIdentifiers[index])) > 0)
                    {
                        // Add the following item
                        // Note: if IdentifierSpan attribute didn't match the data, this code can generate
                        // IndexOutOfRangeExceptions if the combiningCount goes beyond the bounds. We think
                        // this is acceptable risk, since the original code didn't do any checking either.
                        System.Diagnostics.Debug.Assert(splitIdentifiers != null);

                        splitIdentifiers[index] += splitIdentifiers[index + 1];
                        // Removing the joined chunk moves every later element down one place, so
                        // later indexes must follow.
                        splitIdentifiers.RemoveAt(index + 1);
                        if (combiningCount == 1)
                        {
                            // Next item will be the last chunk.
                            // Adjust further indexes in the index list by one, as below.
                            for (int k = j + 1; k < indexes.Count; k++)
                                indexes[k]--;
                            break;
                        }
                        else
                        {
                            // There will be more chunks.
                            // Adjust further indexes in the index list by one.
                            System.Diagnostics.Debug.Assert(indexes != null);

                            for (int k = j + 1; k < indexes.Count; k++)
                            {
                                // Each later index moves down one to match the removal.
                                indexes[k]--;
                            }
                        }
                    }
                }

                // Rebuild identifier list according to the index array
                var identifiers = new List<string>();
                // Only the merged entries at the recorded indexes are returned; other fields are
                // left out.
                foreach (int index in indexes)
                    identifiers.Add(splitIdentifiers[index]);

                return identifiers;
            }
        }
    }
}
