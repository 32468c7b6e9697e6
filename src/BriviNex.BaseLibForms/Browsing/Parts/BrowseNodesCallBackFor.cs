/*
 * Maps a browse node kind to a shared two-slot array of update phases, the first slot for branches
 * and the second for leaves, as the branch-only arrays fill only the first slot and the leaf-only
 * ones only the second. ForPart and ForPartOrDone pick among these fixed arrays.
 */
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal static class BrowseNodesCallBackFor
    {
        #region Advise/Unadvise Matrix
        [NotNull]
        public static BrowseNodeUpdatePhases[] BranchesForPartOrDone = { BrowseNodeUpdatePhases.PartAndDone, BrowseNodeUpdatePhases.None };
        [NotNull]
        public static BrowseNodeUpdatePhases[] BranchesForPart = { BrowseNodeUpdatePhases.Part, BrowseNodeUpdatePhases.None };
        [NotNull]
        public static BrowseNodeUpdatePhases[] LeavesForPart = { BrowseNodeUpdatePhases.None, BrowseNodeUpdatePhases.Part };
        [NotNull]
        public static BrowseNodeUpdatePhases[] LeavesForPartOrDone = { BrowseNodeUpdatePhases.None, BrowseNodeUpdatePhases.PartAndDone };
        [NotNull]
        public static BrowseNodeUpdatePhases[] AllForDone = { BrowseNodeUpdatePhases.Done, BrowseNodeUpdatePhases.Done };
        /// <summary>
        /// A fresh two-element array holds the enum's zero value in both slots; it is the fallback
        /// of both pickers.
        /// </summary>
        [NotNull]
        public static BrowseNodeUpdatePhases[] AllForNone = new BrowseNodeUpdatePhases[2];
        [NotNull]
        public static BrowseNodeUpdatePhases[] AllForPart = { BrowseNodeUpdatePhases.Part, BrowseNodeUpdatePhases.Part };
        [NotNull]
        public static BrowseNodeUpdatePhases[] AllForPartOrDone = { BrowseNodeUpdatePhases.PartAndDone, BrowseNodeUpdatePhases.PartAndDone };

        #region Pickings
        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller writing into it changes the
        /// result for every later call; for example Leaf yields LeavesForPart, with Part only in
        /// the second slot.
        /// </summary>
        [NotNull]
        public static BrowseNodeUpdatePhases[] ForPart(BrowseNodeKinds kinds)
        {
            switch (kinds)
            {
                case BrowseNodeKinds.Branch:
                    return BranchesForPart;
                case BrowseNodeKinds.Leaf:
                    return LeavesForPart;
                case BrowseNodeKinds.All:
                    return AllForPart;
                default: // no browse node kinds
                    return AllForNone;
            }
        }

        /// <summary>
        /// Same choice as ForPart but with PartAndDone phases; any kinds value other than Branch,
        /// Leaf or All falls to AllForNone.
        /// </summary>
        [NotNull]
        public static BrowseNodeUpdatePhases[] ForPartOrDone(BrowseNodeKinds kinds)
        {
            switch (kinds)
            {
                case BrowseNodeKinds.Branch:
                    return BranchesForPartOrDone;
                case BrowseNodeKinds.Leaf:
                    return LeavesForPartOrDone;
                case BrowseNodeKinds.All:
                    return AllForPartOrDone;
                default: // no browse node kinds
                    return AllForNone;
            }
        }
        #endregion

        /// <summary>
        /// Same contents as AllForPartOrDone yet a separate array, so the two can be told apart by
        /// reference.
        /// </summary>
        [NotNull]
        public static BrowseNodeUpdatePhases[] ToDoIdontKnow = { BrowseNodeUpdatePhases.PartAndDone, BrowseNodeUpdatePhases.PartAndDone };

        #endregion
    }
}
