using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    ///   UI command routing exception.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1058:TypesShouldNotExtendCertainBaseTypes")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Serializable]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    public class UICommandRoutingException : Exception
    {
        #region Construction and destruction

        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        public UICommandRoutingException()
        {
        }

        /// <summary>
        ///   Constructs a new instance of this class with the specified message.
        /// </summary>
        public UICommandRoutingException([NotNull, LocalizationRequired(true)] string message)
            : base(message)
        {
            // A null message is rejected, though the base Exception accepts one; use the
            // parameterless constructor for no message.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        ///   Constructs a new instance of this class with the specified message
        ///   and inner exception.
        /// </summary>
        public UICommandRoutingException([NotNull, LocalizationRequired(true)] string message,
            [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // The inner exception may be null; the message may not.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        ///   Constructs a new instance of this class with the specified serialization info
        ///   and contexts.
        /// </summary>
        protected UICommandRoutingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The info argument must be non-null for deserialization; this constructor is
            // protected so only derived classes and the serializer call it.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion
    }
}
