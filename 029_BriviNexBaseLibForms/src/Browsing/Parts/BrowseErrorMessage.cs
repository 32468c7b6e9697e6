using System;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    /// <summary>
    /// One browse error: its kind, severity, origin and message. All properties are settable, so an
    /// instance may be filled in piecemeal after construction.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class BrowseErrorMessage
    {
        #region Public Properties

        /// <summary>
        /// Gets the error kind.
        /// </summary>
        /// <value>
        /// The error kind.
        /// </value>
        public BrowseErrorKind Kind { get; set; }

        /// <summary>
        /// Gets the severity level of the error.
        /// </summary>
        /// <value>
        /// The severity level of the error.
        /// </value>
        public BrowseErrorLevel Level { get; set;}

        /// <summary>
        /// Gets the sender of the error.
        /// </summary>
        /// <value>
        /// The sender of the error.
        /// </value>
        [JetBrains.Annotations.CanBeNull]
        public Object Sender { get; set; }

        /// <summary>
        /// Gets the parent node of the error.
        /// </summary>
        /// <value>
        /// The parent node of the error.
        /// </value>
        [JetBrains.Annotations.CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BrowseNodeWithParent Parent { get; set; }

        /// <summary>
        /// Gets the detailed, formatted error message.
        /// </summary>
        /// <value>
        /// The formatted primary message of the error in the RTF format.
        /// </value>
        [JetBrains.Annotations.LocalizationRequired(true)]
        [JetBrains.Annotations.CanBeNull]
        public string Message { get; set; }

        /// <summary>
        /// Gets the detailed error message as plain text.
        /// </summary>
        /// <value>
        /// The primary message of the error without any formatting.
        /// </value>
        [JetBrains.Annotations.LocalizationRequired(true)]
        [JetBrains.Annotations.CanBeNull]
        public string MessageText
        {
            // Derived on every read from Message, which holds RTF; nothing is cached, so changing
            // Message changes this value at once. Whether a null Message yields null or throws
            // depends on the ConvertRtfToText extension.
            get { return this.Message.ConvertRtfToText(); }
        }

        /// <summary>
        /// Gets the exception from which the error originated.
        /// </summary>
        /// <value>
        /// Exception from which the error originated.
        /// </value>
        [JetBrains.Annotations.CanBeNull]
        public System.Exception Exception { get; set; }

        #endregion
    }

    #endregion
}
