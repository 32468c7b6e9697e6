/*
 * Packages a browse path, where its terminal node sits and three flags as read-only event data;
 * the constructor stores each argument once and the get-only properties return them unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;

// ReSharper disable ArgumentsStyleOther
// ReSharper disable ArgumentsStyleNamedExpression


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    //// -------------- BrowseCurrentPathEventArgs --------------

#pragma warning disable 1591

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once StyleCop.SA1639
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class BrowseCurrentPathEventArgs : System.EventArgs
    {
        /// <summary>
        /// Keeps the path reference as given, with no null check or copy here, so later changes to
        /// the source collection show through CurrentPath.
        /// </summary>
        public BrowseCurrentPathEventArgs([NotNull] IEnumerable<object> currentPath,
            BrowseTerminalNodePlace terminalNodePlace, bool isFinal, bool isFirstFinalAsCurrentPathAtActivation,
            bool isFirstFinalAsCurrentPathAtSetting)
        {
            CurrentPath = currentPath;
            TerminalNodePlace = terminalNodePlace;
            IsFinal = isFinal;
            IsFirstFinalAsCurrentPathAtActivation = isFirstFinalAsCurrentPathAtActivation;
            IsFirstFinalAsCurrentPathAtSetting = isFirstFinalAsCurrentPathAtSetting;
        }

        [NotNull]
        public IEnumerable<object> CurrentPath
        {
            get;
        }

        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get;
        }

        public bool IsFinal
        {
            get;
        }

        public bool IsFirstFinalAsCurrentPathAtActivation
        {
            get;
        }

        public bool IsFirstFinalAsCurrentPathAtSetting
        {
            get;
        }

        /// <summary>
        /// Empty, so it enforces no rule on the stored values; UsedImplicitly stops the analyzer
        /// from flagging it as unused.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

#pragma warning restore 1591
}
