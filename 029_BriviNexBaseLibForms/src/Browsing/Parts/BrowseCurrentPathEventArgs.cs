/*
 * Carries one change of a browse control's current path as event data: the path as a sequence of
 * objects, where its terminal node sits, and three flags. The flags say whether the path is final,
 * and whether it is the first final path at activation or at setting. Every value is assigned only
 * in the constructor. The expandable type converter lets a property grid open an instance and show
 * these values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class BrowseCurrentPathEventArgs : EventArgs
    {
        #region Construction

        public BrowseCurrentPathEventArgs([NotNull] IEnumerable<object> currentPath,
            BrowseTerminalNodePlace terminalNodePlace, bool isFinal, bool isFirstFinalAsCurrentPathAtActivation,
            bool isFirstFinalAsCurrentPathAtSetting)
        {
            // This precondition and the invariant below both require CurrentPath never to be null.
            ContractUtils.RequiresNotNull(currentPath, "currentPath");

            // Only the reference is stored. A lazy query passed in is evaluated again by each
            // reader that enumerates it.
            CurrentPath = currentPath;

            TerminalNodePlace = terminalNodePlace;
            IsFinal = isFinal;
            IsFirstFinalAsCurrentPathAtActivation = isFirstFinalAsCurrentPathAtActivation;
            IsFirstFinalAsCurrentPathAtSetting = isFirstFinalAsCurrentPathAtSetting;
        }

        #endregion

        #region 'Value' Properties

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        [NotNull]
        public IEnumerable<object> CurrentPath { get; private set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public BrowseTerminalNodePlace TerminalNodePlace { get; private set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public bool IsFinal { get; private set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public bool IsFirstFinalAsCurrentPathAtActivation { get; private set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public bool IsFirstFinalAsCurrentPathAtSetting { get; private set; }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Code Contracts tooling checks this after public members. It holds the constructor's
        /// non-null rule for the object's whole life.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(CurrentPath != null);
        }

        #endregion
    }
}
