using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <exclude />
    // ReSharper disable once ExceptionNotDocumented
    [ComVisible(false)]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    public class BrowseCurrentPathEventArgs : System.EventArgs
    {
        #region Construction

        /// <summary>
        /// Constructs an instance of the <see cref="BrowseCurrentPathEventArgs"/> class.
        /// </summary>
        /// <param name="currentPath">
        ///    The current path.
        /// </param>
        /// <param name="terminalNodePlace">
        ///   A <see cref="BrowseTerminalNodePlace"/> value specifying whether the current path leads to
        ///    a terminal node or not.
        /// </param>
        /// <param name="isFinal">
        ///    A boolean value specifying whether the browsing is complete and all available browsing results were
        ///    provided.
        /// </param>
        public BrowseCurrentPathEventArgs([NotNull] System.Collections.Generic.IEnumerable<object> currentPath,
            BrowseTerminalNodePlace terminalNodePlace, bool isFinal)
        {
            // Null is rejected so the CurrentPath invariant holds; an empty path is allowed.
            ContractUtils.RequiresNotNull(currentPath, nameof(currentPath));
            // The sequence is kept as given, not copied, so a caller that changes it later changes
            // what handlers see.
            CurrentPath = currentPath;
            TerminalNodePlace = terminalNodePlace;
            // All three properties have private setters, so the values are fixed once the
            // constructor returns.
            IsFinal = isFinal;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current browse path.
        /// </summary>
        /// <value>
        /// The current path.
        /// </value>
        [NotNull]
        public IEnumerable<object> CurrentPath { get; private set; }

        /// <summary>
        /// Gets or sets a value specifying whether the current path leads to
        /// a <see cref="BrowseTerminalNodePlace">terminal node</see> or not.
        /// </summary>
        /// <value>
        /// A <see cref="BrowseTerminalNodePlace"/> value.
        /// </value>
        public BrowseTerminalNodePlace TerminalNodePlace { get; private set; }

        /// <summary>
        /// Gets or sets a boolean value specifying whether the browse operation is complete and all available
        /// browse results were provided.
        /// </summary>
        /// <value>
        /// True if the browsing is complete and all browsing results transcended.
        /// </value>
        public bool IsFinal { get; private set; }

        #endregion

        #region Object Invariant

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Backed only by the constructor's null check, since the setter is private.
            System.Diagnostics.Contracts.Contract.Invariant(CurrentPath != null);
        }

        #endregion
    }
}
