using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Error message for browse errors.
    /// </summary>
    [ComVisible(false)]
    [Tester(ReflectionTesterRepository.DefaultCtorTesterText)]
    public class BrowseErrorMessage
    {
        /// <summary>
        /// Gets or sets the kind of browse error.
        /// </summary>
        /// <value>A <see cref="BrowseErrorKind"/>.</value>
        public BrowseErrorKind Kind { get; set; }

        /// <summary>
        /// Gets or sets the level of browse error.
        /// </summary>
        /// <value>The level of browse error.</value>
        public BrowseErrorLevel Level { get; set; }

        /// <summary>
        /// Gets or sets the owner of browse error.
        /// </summary>
        /// <value>The owner of browse error.</value>
        [CanBeNull]
        public object Sender { get; set; }

        /// <summary>
        /// Internal and unset in this code; it is not part of the public surface of the message.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [CanBeNull]
        internal BrowseNodeWithParent Parent { get; set; }

        /// <summary>
        /// Gets or sets the error message (rich text).
        /// </summary>
        /// <value>The error message.</value>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string Message { get; set; }

        /// <summary>
        /// Gets the error message (plain text, rich text tags are removed).
        /// </summary>
        /// <value>The error message.</value>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string MessageText
        {
            get
            {
                // Converted on every read, so it always matches the current Message, including
                // when Message is null.
                return RichTextBoxExtension.ConvertRtfToText(Message);
            }
        }

        /// <summary>
        /// Gets or sets the browse error exception.
        /// </summary>
        /// <value>The browse error exception.</value>
        [CanBeNull]
        public Exception Exception { get; set; }
    }
}
