using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Serializable, with the protected serialization constructor below, so the exception can be
    /// restored after crossing a serialization boundary.
    /// </summary>
    [Serializable]
    [CLSCompliant(true), ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UICommandRoutingException : Exception
    {
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandRoutingException"/> class.
        /// </summary>
        public UICommandRoutingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandRoutingException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UICommandRoutingException([NotNull] [LocalizationRequired(true)] string message)
            : base(message.PassThroughNonNull(nameof(message)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandRoutingException" /> class
        /// with a specified error message and a reference to the inner exception that is the
        /// cause of this exception.
        /// </summary>
        /// <param name="message">The error message that describes the error.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception, or a null reference if no
        /// inner exception is specified.
        /// </param>
        public UICommandRoutingException(
            [NotNull] [LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(message.PassThroughNonNull(nameof(message)), innerException)
        {
            // Checked again after base construction so the null precondition is still enforced
            // even when the base call only passes the value through.
            message.RequiresNotNull(nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandRoutingException"/> class with
        /// serialized data.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo that holds the serialized object data about the exception being
        /// thrown.
        /// </param>
        /// <param name="context">
        /// The StreamingContext that contains contextual information about the source or
        /// destination.
        /// </param>
        /// <remarks>
        /// This constructor is called during deserialization to reconstitute the
        /// exception object transmitted over a stream.
        /// </remarks>
        protected UICommandRoutingException([NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Repeats the null check on info after the base deserialization call, as in the
            // message constructors.
            info.RequiresNotNull(nameof(info));
        }

        #endregion
    }
}
