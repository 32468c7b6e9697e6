using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Search box command event arguments.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class SearchBoxCommandEventArgs : EventArgs
    {
        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="command"><see cref="SearchEngineCommand"/></param>
        public SearchBoxCommandEventArgs(SearchEngineCommand command) : this(null, command)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="command"><see cref="SearchEngineCommand"/></param>
        /// <param name="text">Text - "text to search"</param>
        public SearchBoxCommandEventArgs(SearchEngineCommand command,
            [NotNull] [LocalizationRequired] string text) : this(Check.PassThroughNonNull(text, nameof(text)), command)
        {
        }

        /// <summary>
        /// All public constructors funnel here; only the command-only one leaves Text null.
        /// </summary>
        SearchBoxCommandEventArgs([CanBeNull] [LocalizationRequired] string text, SearchEngineCommand command)
        {
            // Text and Command are fixed at construction; only Result is set, by the handler, and
            // it is read back after Invoke returns.
            this.Text = text;
            this.Command = command;
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets the text to search for.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string Text { get; }

        /// <summary>
        /// Gets the command for searching.
        /// </summary>
        public SearchEngineCommand Command { get; }

        /// <summary>
        /// Gets or sets the result of search.
        /// </summary>
        public SearchEngineResult Result { get; set; }

        #endregion Public Properties
    }
}
