/*
 * Lets a user step through a sequence interactively. It announces the sequence, then repeatedly
 * shows the current element with one of three value viewers and asks for a browse command through
 * IGenericInteraction.ChooseSingle. Elements are cached as they are enumerated, so moving back and
 * forth does not enumerate the source again. All viewers are built over the single generic
 * interaction passed to the constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// A specialized invocation via <see cref="IGenericInteraction"/>.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class GenericInteractionBrowseViewSequenceInteraction : BaseLib.Interaction.IViewSequenceInteraction, ICloneable
    {
        /// <summary>
        /// The three viewer fields are created once in the constructor, all over the same generic
        /// interaction. InternalViewSequence picks one of them for each display according to the
        /// current view mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly GenericInteractionDumpViewValueInteraction _dumpValueInteraction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IGenericInteraction _genericInteraction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BaseLib.Interaction.GenericInteractionSimpleViewValueInteraction _simpleValueInteraction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly GenericInteractionWriteViewValueInteraction _writeValueInteraction;
        #region Constructors and Destructor

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="genericInteraction">
        /// Generic interaction that should be used under the hood
        /// for missing methods of the <see cref="IViewSequenceInteraction"/> interface.</param>
        public GenericInteractionBrowseViewSequenceInteraction(IGenericInteraction genericInteraction)
        {
            Always.RequiresNotNull(genericInteraction);

            _genericInteraction = genericInteraction;
            _dumpValueInteraction = new GenericInteractionDumpViewValueInteraction(_genericInteraction);
            _simpleValueInteraction = new BaseLib.Interaction.GenericInteractionSimpleViewValueInteraction(_genericInteraction);
            _writeValueInteraction = new GenericInteractionWriteViewValueInteraction(_genericInteraction);
        }

        /// <summary>
        /// Creates a copy of an instance of this class.
        /// </summary>
        /// <param name="genericInteractionBrowseViewSequenceInteraction">The other instance to be copied.</param>
        public GenericInteractionBrowseViewSequenceInteraction(GenericInteractionBrowseViewSequenceInteraction genericInteractionBrowseViewSequenceInteraction)
            : this(Always.PassThroughNonNull(genericInteractionBrowseViewSequenceInteraction)._genericInteraction)
        {
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        public virtual object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region IViewSequenceInteraction Members

        /// <summary>
        /// Presents a sequence to the user.
        /// </summary>
        /// <param name="serviceProvider">
        /// Service provider for the interaction.
        /// </param>
        /// <param name="elementType">The type of the elements in the collection.</param>
        /// <param name="sequence">The sequence.</param>
        /// <param name="title">The title.</param>
        public void ViewSequence(IServiceProvider serviceProvider, Type elementType, IEnumerable sequence, string title)
        {
            Always.RequiresNotNull(serviceProvider);
            Always.RequiresNotNull(elementType);
            Always.RequiresNotNull(sequence);
            Always.RequiresNotNull(title);

            // The caption text of the whole sequence is computed once here and shown as a header
            // before browsing starts.
            var captionText = sequence.DisplayText();

            InternalViewSequence(serviceProvider, elementType, sequence, title, captionText);
        }

        #endregion

        #region Deep Cloning

        private GenericInteractionBrowseViewSequenceInteraction DeepClone()
        {
            return new GenericInteractionBrowseViewSequenceInteraction(this);
        }

        #endregion

        /// <summary>
        /// Each value is the index of its label in the commandNames array of InternalViewSequence.
        /// ChooseSingle returns that index, so the order here and the order of the labels must stay
        /// in step. _Count equals the number of labels, 8.
        /// </summary>
        private static class BrowseElementCommands
        {
            public const int Next = 0;
            public const int Previous = 1;
            public const int Begin = 2;
            public const int End = 3;
            public const int Simple = 4;
            public const int Write = 5;
            public const int Dump = 6;
            public const int Exit = 7;
            public const int _Count = 8;

        }

        private void InternalViewSequence(IServiceProvider serviceProvider, Type elementType, IEnumerable sequence, string title, string captionText)
        {
            _genericInteraction.Information(serviceProvider, title + ": ", captionText);
            // A negative result is treated as an unknown count, and the count is then left out of
            // the caption.
            var knownCount = sequence.CountIfMaterialized();
            // Enumerated elements are cached here, so Previous and Begin reuse elements that were
            // already read instead of enumerating the source again.
            var elements = sequence.Cast<object>().MemoizeAll();
            string[] commandNames = {"&Next", "&Previous", "&Begin", "&End", "&Simple", "&Write", "&Dump", "E&xit"};
            var viewValueType = ViewValueType.Simple;

            // Positions are zero-based. With three known elements, the first prompt reads "Showing
            // element #0 of 3".
            int position = 0;
            while (true)
            {
                var captionValue = FormattableString.Invariant($"Showing element #{position}");
                if (knownCount >= 0)
                {
                    captionValue += FormattableString.Invariant($" of {knownCount}");
                }

                // Check if we are in the bounds and, if yes, view the value
                if (elements.HasLengthAtLeast(position + 1))
                {
                    // Get the value
                    object elementValue = elements.ElementAt(position);

                    // Find the interaction
                    BaseLib.Interaction.IViewValueInteraction? interaction = null;
                    // Only the three listed modes select a viewer. The null-conditional call below
                    // shows nothing when no case matches.
                    switch (viewValueType)
                    {
                        case ViewValueType.Simple: interaction = _simpleValueInteraction; break;
                        case ViewValueType.Write: interaction = _writeValueInteraction; break;
                        case ViewValueType.Dump: interaction = _dumpValueInteraction; break;
                    }

                    // Invoke the interaction
                    interaction?.ViewValue(serviceProvider, elementValue, elementType, captionValue, false);
                }
                else
                {
                    // We are after the end
                    _genericInteraction.Information(serviceProvider, captionValue + ": Position is after end of sequence.");
                    // Position can pass the end by one step only, through Next on the last
                    // element. At that point the length is exactly position, so it becomes the
                    // known count. For example, with 3 elements, Next from #2 gives position 3:
                    // HasLengthAtLeast(4) is false and HasLengthAtLeast(3) is true, so knownCount
                    // becomes 3.
                    if (knownCount < 0 && elements.HasLengthAtLeast(position))
                    {
                        knownCount = position;
                    }
                }

                // Choose an action
                const string interactionContextAlias = "BriviNex.{55DE884F}";
                // The prompt tells the user that Enter selects the next element, which is index 0
                // among the command names.
                var singleChoosingResult = _genericInteraction.ChooseSingle(serviceProvider, string.Empty, "Browse element command (Enter for next element)", commandNames, interactionContextAlias, false, 0, -1);
                // A result that matches no case changes nothing, so the loop shows the same
                // element again.
                switch (singleChoosingResult.Result)
                {
                    // Exit
                    case BrowseElementCommands.Exit:
                        return;

                    // Next
                    case BrowseElementCommands.Next:
                        // Moves at most one step past the last element and no further.
                        if (elements.HasLengthAtLeast(position + 1))
                            position++;
                        break;

                    // Previous
                    case BrowseElementCommands.Previous:
                        if (position > 0)
                            position--;
                        break;

                    // Begin
                    case BrowseElementCommands.Begin:
                        position = 0;
                        break;

                    // End
                    case BrowseElementCommands.End:
                        // Count() enumerates the rest of the source into the cache. For an empty
                        // sequence, Math.Max keeps the position at 0.
                        position = Math.Max(elements.Count()-1, 0);
                        break;

                    // Simple
                    case BrowseElementCommands.Simple:
                        // A mode change does not move the position. The same element is shown
                        // again in the new mode on the next pass.
                        viewValueType = ViewValueType.Simple;
                        break;

                    // Write
                    case BrowseElementCommands.Write:
                        viewValueType = ViewValueType.Write;
                        break;

                    // Dump
                    case BrowseElementCommands.Dump:
                        viewValueType = ViewValueType.Dump;
                        break;
                }
            }
        }
    }
}
