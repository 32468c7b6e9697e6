/*
 * Holds the outcome of one monitored-item change as a plain data object: endpoint URL string,
 * attribute text, integer error code and attribute data payload. All constructors chain to the
 * four-argument one, which checks the reference values for null and assigns them. The event-args
 * constructors take the endpoint URL, attribute and typed data from the event args, and the typed
 * data comes with a caller-supplied fallback payload. An implicit conversion lets event args be
 * used where this payload is expected. ToString reports the error code when it is nonzero, and
 * otherwise the data payload's text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing
{
    /// -
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UAMonitoredItemChangedPayload<TValue>
    {
        /// -
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemChangedPayload()
            : this("", "", 0, new UAAttributeDataPayload<TValue>()) {}

        /// -
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAMonitoredItemChangedPayload([NotNull] EasyUAMonitoredItemChangedEventArgs<TValue> eventArgs)
            : this(eventArgs, new UAAttributeDataPayload<TValue>())
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        /// -
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAMonitoredItemChangedPayload([NotNull] EasyUAMonitoredItemChangedEventArgs<TValue> eventArgs,
            [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
            : this(eventArgs.Arguments.EndpointDescriptor.UrlString,
                GetAttributeFromArguments(eventArgs.Arguments), eventArgs.ErrorCode,
                GetAttributeDataPayload(eventArgs.TypedAttributeData, defaultAttributeDataPayload))
        {
            // Contract requirements
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.RequiresNotNull(defaultAttributeDataPayload, "defaultAttributeDataPayload");
        }

        /// -
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemChangedPayload([NotNull] string endpoint,
            [NotNull] string attribute, int errorCode,
            [NotNull] UAAttributeDataPayload<TValue> attributeDataPayload)
        {
            // Contract requirements
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(attribute, "attribute");
            ContractUtils.RequiresNotNull(attributeDataPayload, "attributeDataPayload");

            // Values are stored as given, and empty strings are accepted; the parameterless
            // constructor relies on this by passing empty endpoint and attribute strings, error
            // code 0 and a new empty data payload.
            Endpoint = endpoint;
            Attribute = attribute;
            ErrorCode = errorCode;
            AttributeDataPayload = attributeDataPayload;
        }

        [NotNull]
        private static UAAttributeDataPayload<TValue> GetAttributeDataPayload(
            [CanBeNull] UAAttributeData<TValue> attributeData,
            [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
        {
            // Receives the possibly-null typed attribute data from the event args together with a
            // fallback payload, and only the fallback is required to be non-null.
            ContractUtils.RequiresNotNull(defaultAttributeDataPayload, "defaultAttributeDataPayload");
            // Declares a non-null-result postcondition for contract-aware tooling.
            ContractUtils.EnsuresNotNullResult<UAAttributeDataPayload<TValue>>();

            return default(UAAttributeDataPayload<TValue>);
        }

        [NotNull]
        private static string GetAttributeFromArguments([NotNull] UAAttributeArguments arguments)
        {
            // The same arguments object also supplies the endpoint URL string in the chained
            // constructor call.
            ContractUtils.RequiresNotNull(arguments, "arguments");
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// The Code Contracts invariant repeats the constructor's null checks for the three
        /// reference-typed properties, while ErrorCode has no constraint. The public setters are
        /// covered only by the InvalidValue attributes.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(Endpoint != null);
            Contract.Invariant(Attribute != null);
            Contract.Invariant(AttributeDataPayload != null);
            // ReSharper restore InvocationIsSkipped
        }

        [CanBeNull]
        public static implicit operator UAMonitoredItemChangedPayload<TValue>(
            [CanBeNull] EasyUAMonitoredItemChangedEventArgs<TValue> eventArgs)
        {
            // Delegates to the factory method, so its behaviour on a null operand decides the
            // result; the operand and the result are both annotated as possibly null.
            return FromEasyUAMonitoredItemChangedEventArgs(eventArgs);
        }

        /// -
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public string Endpoint { get; set; }

        /// -
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public string Attribute { get; set; }

        /// -
        public int ErrorCode { get; set; }

        /// -
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public UAAttributeDataPayload<TValue> AttributeDataPayload { get; set; }

        /// <summary>
        /// Returns a string that represents this payload.
        /// </summary>
        /// <returns>String representing this payload.</returns>
        public override string ToString()
        {
            // Any nonzero code takes precedence over the data: for example, ErrorCode 5 yields
            // "*** Error code: 5", formatted with the current culture.
            if (ErrorCode != 0)
                return String.Format(System.Globalization.CultureInfo.CurrentCulture, "*** Error code: {0}", ErrorCode);

            // With error code 0 the text comes from the attribute data payload, which the
            // invariant keeps non-null.
            return AttributeDataPayload.ToString();
        }
    }
}
