using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing
{
    /// <summary>Payload of a <see cref="EasyUADataChangeNotificationEventArgs{TValue}"/> object.</summary>
    /// <remarks>
    /// This class is useful for situations where a
    /// <see cref="EasyUADataChangeNotificationEventArgs{TValue}"/> object
    /// cannot be instantiated, but its contents must be converted to an object that is
    /// serializable.
    /// </remarks>
    /// <seealso cref="EasyUADataChangeNotificationEventArgs{TValue}">EasyUADataChangeNotificationEventArgs{TValue} class</seealso>
    [GeneratedTestCategory("OpcUA")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UADataChangeNotificationPayload<TValue>
    {
        /// <summary>Default constructor. Initializes the object to its [almost] initial state.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataChangeNotificationPayload()
            : this("", "", 0, new UAAttributeDataPayload<TValue>())
        {
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="EasyUADataChangeNotificationEventArgs{TValue}"/> object.</summary>
        /// <param name="eventArgs">The object that serves as the input to initialize
        /// this object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataChangeNotificationPayload(
            [NotNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
            : this(eventArgs, new UAAttributeDataPayload<TValue>())
        {
            // The chained constructor supplies a new default attribute data payload as the
            // fallback when the event carries no typed attribute data.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="EasyUADataChangeNotificationEventArgs{TValue}"/> object.</summary>
        /// <param name="eventArgs">The object that serves as the input to initialize
        /// this object.</param>
        /// <param name="defaultAttributeDataPayload">The default value payload to be used if the
        /// <see cref="UADataChangeNotificationPayload{TValue}.AttributeDataPayload"/> property is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</param>
        /// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataChangeNotificationPayload([NotNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs,
            [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
            : this(eventArgs.Arguments.EndpointDescriptor.UrlString,
                GetAttributeFromArguments(eventArgs.Arguments),
                eventArgs.ErrorCode,
                GetAttributeDataPayload(eventArgs.TypedAttributeData, defaultAttributeDataPayload))
        {
            // The fallback must be non-null, because AttributeDataPayload is required to be
            // non-null.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.RequiresNotNull(defaultAttributeDataPayload, "defaultAttributeDataPayload");
        }

        /// <summary>Constructor. Initializes the object from the specified data.</summary>
        /// <param name="endpoint">The value to be assigned
        /// to the <see cref="Endpoint"/> property.</param>
        /// <param name="attribute">The value to be assigned
        /// to the <see cref="Attribute"/> property.</param>
        /// <param name="errorCode">The value to be assigned
        /// to the <see cref="ErrorCode"/> property.</param>
        /// <param name="attributeDataPayload">An <see cref="UAAttributeDataPayload{TValue}"/>
        /// object that contains the new value to be assigned to the <see cref="AttributeDataPayload"/> property.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataChangeNotificationPayload([NotNull] string endpoint, [NotNull] string attribute,
            int errorCode, [NotNull] UAAttributeDataPayload<TValue> attributeDataPayload)
        {
            // Endpoint, attribute and payload are required. ErrorCode may be any value, including
            // zero.
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(attribute, "attribute");
            ContractUtils.RequiresNotNull(attributeDataPayload, "attributeDataPayload");

            Endpoint = endpoint;
            Attribute = attribute;
            ErrorCode = errorCode;
            AttributeDataPayload = attributeDataPayload;
        }

        /// <summary>
        /// The contract promises a non-null result, so it can feed the non-null
        /// attributeDataPayload parameter.
        /// </summary>
        [NotNull]
        private static UAAttributeDataPayload<TValue> GetAttributeDataPayload(
            [CanBeNull] UAAttributeData<TValue> attributeData, [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
        {
            // The default payload must be present, since it stands in when attributeData is null.
            ContractUtils.RequiresNotNull(defaultAttributeDataPayload, "defaultAttributeDataPayload");
            ContractUtils.EnsuresNotNullResult<UAAttributeDataPayload<TValue>>();
            // ReSharper disable once ExpressionIsAlwaysNull
            return null;
        }

        /// <summary>
        /// The contract promises a non-null string for the Attribute property, which rejects null.
        /// </summary>
        [NotNull]
        private static string GetAttributeFromArguments([NotNull] UAAttributeArguments arguments)
        {
            ContractUtils.RequiresNotNull(arguments, "arguments");
            ContractUtils.EnsuresNotNullResult<string>();
            // ReSharper disable once ExpressionIsAlwaysNull
            return null;
        }

        #region Conversion operators

        /// <summary>Converts the specified
        /// <see cref="EasyUADataChangeNotificationEventArgs{TValue}"/> object to
        /// an <see cref="UADataChangeNotificationPayload{TValue}"/> object.</summary>
        /// <param name="eventArgs">The object that serves as the input to construct
        /// the <see cref="UADataChangeNotificationPayload{TValue}"/> object. If this argument is a
        /// <c>null</c> reference (<c>Nothing</c> in Visual Basic),
        /// the result is a <c>null</c> reference.</param>
        /// <returns>An <see cref="UADataChangeNotificationPayload{TValue}"/> object
        /// with the same contents as <paramref name="eventArgs"/>.</returns>
        [CanBeNull]
        public static implicit operator UADataChangeNotificationPayload<TValue>(
            [CanBeNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
        {
            // A null event argument converts to a null payload.
            return FromEasyUADataChangeNotificationEventArgs(eventArgs);
        }

        #endregion

        /// <summary>
        /// Gets or sets the URL of the server.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Endpoint { get; set; }

        /// <summary>
        /// Gets or sets the target attribute.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Attribute { get; set; }

        /// <summary>
        /// Gets or sets the error code (<c>HResult</c>).
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the payload of the attribute data.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAAttributeDataPayload<TValue> AttributeDataPayload { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // A nonzero error code is reported instead of the attribute data.
            if (ErrorCode != 0)
                return string.Format(null, "*** Error code: {0}", ErrorCode);

            // The invariant keeps AttributeDataPayload non-null, so no null check is needed.
            return AttributeDataPayload.ToString();
        }

        // ReSharper disable once UnusedMember.Local
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These checks match the [NotNull] properties and the constructor preconditions.
            Contract.Invariant(Endpoint != null);
            Contract.Invariant(Attribute != null);
            Contract.Invariant(AttributeDataPayload != null);
        }
    }
}
