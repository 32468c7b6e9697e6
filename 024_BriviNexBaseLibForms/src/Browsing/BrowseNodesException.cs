#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    // ReSharper disable ClassCanBeSealed.Global
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Serializable, ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseNodesException : Exception
    {
        #region Construction

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public BrowseNodesException()
        {
        }

        /// <summary>
        /// Initializes an instance of this class with the specified message.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public BrowseNodesException([NotNull, LocalizationRequired(true)] string message)
            : base(message)
        {
            // Exception itself accepts a null message and substitutes a default text, so this
            // check is what enforces the NotNull contract. It runs after base(message), so nothing
            // is read from a null message before the throw.
            if (message == null) throw new ArgumentNullException("message", "value != null");
        }

        /// <summary>
        /// Initializes an instance of this class with a specified error message and a reference to the
        /// inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception. If the innerException parameter is not
        /// a null reference, the current exception is raised in a catch block that handles the inner exception.
        /// </param>
        public BrowseNodesException([NotNull, LocalizationRequired(true)] string message,
            [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // A null innerException is allowed and leaves InnerException null; only a missing
            // message is rejected, for the same reason as in the single-argument constructor.
            if (message == null) throw new ArgumentNullException("message", "value != null");
        }

        /// <summary>
        /// Initializes an instance of this class with serialized data.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        protected BrowseNodesException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already read the serialized fields by this point, so this
            // check only runs after base(info, context) returns; it keeps the NotNull contract on
            // info explicit for callers deriving from this type.
            if (info == null) throw new ArgumentNullException("info", "value != null");
        }

        #endregion
    }
    // ReSharper restore ClassCanBeSealed.Global
}
