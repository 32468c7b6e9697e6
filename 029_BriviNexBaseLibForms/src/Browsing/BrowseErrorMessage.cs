using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <exclude />
    // ReSharper disable once ExceptionNotDocumented
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseErrorMessage
    {
        /// <summary>
        /// Gets or sets the error kind.
        /// </summary>
        /// <value>
        /// Error kind.
        /// </value>
        public BrowseErrorKind Kind { get; set; }

        /// <summary>
        /// Gets or sets the error level.
        /// </summary>
        /// <value>
        /// Error level.
        /// </value>
        public BrowseErrorLevel Level { get; set; }

        /// <summary>
        /// Object to which the error pertains.
        /// </summary>
        /// <value>
        /// Sender.
        /// </value>
        [CanBeNull]
        public object Sender { get; set; }

        /// <summary>
        /// Gets or sets the sender's parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [CanBeNull]
        internal BrowseNodeWithParent Parent { get; set; }

        /// <summary>
        /// Gets or sets the message string.
        /// </summary>
        /// <value>
        /// The message to the user.
        /// </value>
        [CanBeNull]
        [JetBrains.Annotations.LocalizationRequiredAttribute(true)]
        public string Message { get; set; }

        /// <summary>
        /// Gets the message string in text format.
        /// </summary>
        /// <value>
        /// The message to the user in text format.
        /// </value>
        [CanBeNull]
        [JetBrains.Annotations.LocalizationRequiredAttribute(true)]
        public string MessageText
        {
            get
            {
                // Computed on every read from the current Message; a null Message goes to the
                // converter as is.
                return RichTextBoxExtension.ConvertRtfToText(Message);
            }
        }

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        /// <value>
        /// The exception object.
        /// </value>
        [CanBeNull]
        public Exception Exception { get; set; }
    }
}
