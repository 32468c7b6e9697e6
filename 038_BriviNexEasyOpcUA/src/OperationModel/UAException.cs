using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Exception resulting from acquiring data from an OPC-UA (Unified Architecture) source. This class derives from the
    /// <see cref="OperationException"/> class.
    /// </summary>
    #region Attributes
    [Serializable]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAException))]
    [Guid("7932FA12-C5A3-4DE6-826F-A9F57C99555E")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAExceptionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    #endregion
    [Description("Exceptions arising from OPC-UA (Unified Architecture) operations.")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAException : OperationException, _UAException
    {
        /// <summary>
        /// Creates a new <see cref="UAException"/> object that wraps the specified exception.
        /// </summary>
        /// <param name="innerException">The exception object being wrapped.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UAException Create([NotNull] Exception innerException)
        {
            // Null is checked before the message is read, so a null argument fails here as a
            // contract violation rather than as a NullReferenceException.
            ContractUtils.RequiresNotNull(innerException, nameof(innerException));
            ContractUtils.EnsuresNotNullResult<UAException>();
            // Keeps the inner exception's message as its own message, so the wrapper reads the
            // same as the error it wraps.
            return new UAException(innerException.Message, innerException);
        }

        /// <summary>
        /// Creates a new <see cref="UAException"/> object that wraps the specified exception, with arbitrary error code.
        /// </summary>
        /// <param name="errorCode">An error code.</param>
        /// <param name="innerException">The exception object being wrapped.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static UAException Create(int errorCode, [NotNull] Exception innerException)
        {
            // Only negative error codes are accepted; zero or a positive value throws
            // ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, nameof(errorCode));
            ContractUtils.RequiresNotNull(innerException, nameof(innerException));
            // Wrapping a UAException inside another UAException is not allowed, so only a single
            // layer of this type is ever built.
            Contract.Requires(!(innerException is UAException));
            ContractUtils.RequiresNotNull(innerException, nameof(innerException));
            ContractUtils.EnsuresNotNullResult<UAException>();
            // Uses the inner exception's message, and the constructor called here checks the error
            // code and null message again.
            return new UAException(innerException.Message, errorCode, innerException);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to serialize
        /// the new <see cref="UAException"/> object.</param>
        /// <param name="context">A <see cref="StreamingContext"/> structure containing the source and destination of the
        /// serialized stream associated with the new <see cref="UAException"/> object.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        private UAException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor already receives info before this check runs, so this line only
            // restates the contract.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public UAException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public UAException([NotNull, LocalizationRequired(true)] string message)
            : base(message)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public UAException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
            // Applies the same rule as Create: the inner exception may be null but must not itself
            // be a UAException.
            Contract.Requires(!(innerException is UAException));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="errorCode">An OPC-UA error code.</param>
        public UAException([NotNull, LocalizationRequired(true)] string message, int errorCode)
            : base(message, errorCode)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
            // Error codes given here must be negative, the same range required by the factory
            // methods.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, nameof(errorCode));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="errorCode">An OPC-UA error code.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public UAException([NotNull, LocalizationRequired(true)] string message, int errorCode, [CanBeNull] Exception innerException)
            : base(message, errorCode, innerException)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
            // Unlike the two-argument message constructor, this one does not reject a UAException
            // as the inner exception.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, nameof(errorCode));
        }

        /// <summary>
        /// Explicit implementation for the COM interface: DisplayString is visible to COM clients
        /// but not through a plain UAException reference.
        /// </summary>
        string _UAException.DisplayString => ToString();
    }
}
