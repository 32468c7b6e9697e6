using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Event argument class for events that inform about new <see cref="BrowseDialog"/> current path.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [ComVisible(false)]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class BrowseCurrentPathEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseCurrentPathEventArgs"/> class.
        /// </summary>
        /// <param name="currentPath">The current browsing path.</param>
        /// <param name="terminalNodePlace">A <see cref="BrowseTerminalNodePlace"/>.</param>
        /// <param name="isFinal">Is final browse dialog confirmation.</param>
        public BrowseCurrentPathEventArgs(
            [NotNull] IEnumerable<object> currentPath,
            BrowseTerminalNodePlace terminalNodePlace, bool isFinal)
        {
            // A null path is rejected, but an empty sequence is accepted and stored as given.
            if (currentPath == null) throw new ArgumentNullException("currentPath");
            Contract.EndContractBlock();

            // The sequence is stored as a reference, not copied, so it reflects later changes made
            // by the sender.
            CurrentPath = currentPath;
            TerminalNodePlace = terminalNodePlace;
            IsFinal = isFinal;
        }

        /// <summary>
        /// Gets the current browse path.
        /// </summary>
        /// <value>An <see cref="IEnumerable{T}"/>, where T is <see cref="object"/>.</value>
        [NotNull]
        public IEnumerable<object> CurrentPath { get; private set; }

        /// <summary>
        /// A <see cref="BrowseTerminalNodePlace"/>.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is final browse dialog confirmation.
        /// </summary>
        public bool IsFinal { get; private set; }
    }
}
