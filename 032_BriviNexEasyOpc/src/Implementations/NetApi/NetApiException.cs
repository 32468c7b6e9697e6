/*
 * Serializable exception for failures in this NetApi layer. Its constructors take a message, a
 * message with an inner exception, or only an inner exception, which is then wrapped with a fixed
 * resource text.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi
{
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class NetApiException : Exception
    {
        /// <summary>
        /// The message must be non-null, and the contract check runs after the base constructor has
        /// stored it.
        /// </summary>
        public NetApiException([NotNull] string message)
            : base(message)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        public NetApiException([NotNull] string message, [CanBeNull] Exception inner)
            : base(message, inner)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Uses the localized ToOperationResult_ExceptionOccurred_Text as the message and keeps e
        /// as InnerException.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "e")]
        public NetApiException([NotNull] Exception e)
            : this(Resource1.ToOperationResult_ExceptionOccurred_Text, e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Serialization constructor used when the exception is deserialized; info must be
        /// non-null.
        /// </summary>
        protected NetApiException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }
    }
}
