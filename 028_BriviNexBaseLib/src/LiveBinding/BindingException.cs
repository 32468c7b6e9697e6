namespace BriviNex.BaseLib.LiveBinding
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;

    using Diagnostics.Contracts;
    using Testing;

    #endregion

    /// <summary>
    /// Exception that occurs when failing to establish a binding.
    /// </summary>
    /// <seealso cref="IAbstractBinding"/>
    [CLSCompliant(true)]
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BindingException : Exception
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingException"/> class.
        /// </summary>
        public BindingException()
            : this(Resource1.BindingException_DefaultMessage)
        {
            // Nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingException"/> class.
        /// </summary>
        public BindingException([LocalizationRequired(true)] [NotNull] string message)
            : base(message)
        {
            // The message must not be null; the parameterless constructor passes the default
            // resource text through here.
            ContractUtils.RequiresNotNull(message, "message");
            // More Contract.Requires
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingException"/> class.
        /// </summary>
        public BindingException([LocalizationRequired(true)] [NotNull] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // Same rule as above; the inner exception may be null.
            ContractUtils.RequiresNotNull(message, "message");
            // More Contract.Requires
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingException"/> class with serialized data.
        /// </summary>
        protected BindingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This is the deserialization constructor that Serializable exceptions need; the base
            // class restores message and inner exception from info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        /// <inheritdoc/>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // More Contract.Requires
            ContractUtils.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }
    }
}
