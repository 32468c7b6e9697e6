using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing
{
    /// <summary>
    /// Data stored in our default representation for an OPC CEP UA Data Change Notification Event.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public partial class UADataChangeNotificationPayload<TValue>
    {
        /// <summary>
        /// Constructor, to create an instance initially set to its default property values.
        /// </summary>
        public UADataChangeNotificationPayload()
            : this("", "", "", new UAAttributeDataPayload<TValue>())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventArgs">Event arguments for OPC UA server. Cannot be <see langword="null"/>.</param>
        public UADataChangeNotificationPayload(
            [NotNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs
            )
            : this(Always.PassThroughNonNull(eventArgs, "eventArgs"), new UAAttributeDataPayload<TValue>())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventArgs">Event arguments for OPC UA server. Cannot be <see
        /// langword="null"/>.</param>
        /// <param name="defaultAttributeDataPayload">Default attribute data payload to be used. Cannot be <see langword="null"/>.</param>
        public UADataChangeNotificationPayload([NotNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs,
            [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
            : this(Always.PassThroughNonNull(eventArgs, "eventArgs").Arguments.EndpointDescriptor.UrlString,
                GetAttributeFromArguments(Always.PassThroughNonNull(eventArgs, "eventArgs").Arguments),
                GetErrorId(Always.PassThroughNonNull(eventArgs, "eventArgs"), "??"),
                GetAttributeDataPayload(Always.PassThroughNonNull(eventArgs, "eventArgs").TypedAttributeData,
                    Always.PassThroughNonNull(defaultAttributeDataPayload,
                        "defaultAttributeDataPayload")))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpoint">The endpoint URL.</param>
        /// <param name="attribute">The attribute ID.</param>
        /// <param name="errorId">Error ID. Should be empty string if the call succeeded.</param>
        /// <param name="attributeDataPayload">Attribute data payload. Cannot be <see langword="null"/>.</param>
        public UADataChangeNotificationPayload([NotNull] string endpoint, [NotNull] string attribute, [NotNull] string errorId, [NotNull] UAAttributeDataPayload<TValue> attributeDataPayload)
        {
            // All four fields must be non-null from here on; ToString and the contract invariant
            // rely on this, and the property setters keep the same rule.
            Always.RequiresNotNull(endpoint, "endpoint");
            Always.RequiresNotNull(attribute, "attribute");
            Always.RequiresNotNull(errorId, "errorId");
            Always.RequiresNotNull(attributeDataPayload, "attributeDataPayload");

            // The payload reference is stored as given, so later changes made through the caller's
            // reference show up in this record.
            _endpoint = endpoint;
            _attribute = attribute;
            _errorId = errorId;
            _attributeDataPayload = attributeDataPayload;
        }

        /// <summary>
        /// Converts event arguments for OPC UA server to <see cref="UADataChangeNotificationPayload{TValue}"/>.
        /// </summary>
        /// <param name="eventArgs">Event arguments for OPC UA server, or <see langword="null"/> to represent an
        /// empty reference.
        /// </param>
        /// <returns>Instance of <see cref="UADataChangeNotificationPayload{TValue}"/>.</returns>
        [CanBeNull]
        public static implicit operator UADataChangeNotificationPayload<TValue>(
            [CanBeNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
        {
            // Unlike the constructors, this conversion accepts null; whether it returns null then
            // depends on FromEasyUADataChangeNotificationEventArgs.
            return FromEasyUADataChangeNotificationEventArgs(eventArgs);
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Endpoint
        {
            get { return _endpoint; }
            // Rejects null with the same check as the constructor, which keeps the invariant true
            // after construction.
            set { _endpoint = Always.PassThroughNonNull(value, "value"); }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = Always.PassThroughNonNull(value, "value"); }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ErrorId
        {
            get { return _errorId; }
            set { _errorId = Always.PassThroughNonNull(value, "value"); }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAAttributeDataPayload<TValue> AttributeDataPayload
        {
            get { return _attributeDataPayload; }
            set { _attributeDataPayload = Always.PassThroughNonNull(value, "value"); }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Note: objects of this class are always ensured not to contain nulls at construction time, and the
            // properties are checked for null. Therefore, everything here can be done without the understanding that
            // some of the members (strings) may contain nulls.
            if (!String.IsNullOrEmpty(ErrorId))
                return String.Format(System.Globalization.CultureInfo.CurrentCulture, "*** Error ID: {0}", ErrorId);

            // Only reached when ErrorId is empty, so a record with an error never shows its value
            // data.
            return AttributeDataPayload.ToString();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static string GetAttributeFromArguments([NotNull] UAAttributeArguments arguments)
        {
            // The node text always comes first, and only non-default parts are added, so a plain
            // Value read with no index range is just the node argument string. For example, a
            // non-Value attribute with an index range gives
            // "<node>,AttributeId=<id>,IndexRangeList=<ranges>".
            string attribute = arguments.NodeDescriptor.ArgumentString;
            if (arguments.AttributeId != UAAttributeId.Value)
                attribute += ",AttributeId=" + arguments.AttributeId;
            if (arguments.IndexRangeList != UAIndexRangeList.Empty)
                attribute += ",IndexRangeList=" + arguments.IndexRangeList;
            return attribute;
        }

        [NotNull]
        private static string GetErrorId([NotNull] OperationEventArgs eventArgs, [NotNull] string defaultErrorId)
        {
            // A failed notification always yields a non-empty error ID: if the server gave none,
            // the supplied default ("??" from the event-args constructor) is used, so ToString
            // shows it as an error. A successful one yields its own error ID, or an empty string
            // when that is null, so the error ID never becomes null.
            return eventArgs.Succeeded || !String.IsNullOrEmpty(eventArgs.ErrorId) ? (eventArgs.ErrorId ?? "") : defaultErrorId;
        }

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // These invariants mirror the null checks in the constructor and setters; removing a
            // check there would break them.
            Contract.Invariant(_endpoint != null);
            Contract.Invariant(_attribute != null);
            Contract.Invariant(_errorId != null);
            Contract.Invariant(_attributeDataPayload != null);
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _endpoint;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _attribute;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAAttributeDataPayload<TValue> _attributeDataPayload;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _errorId;
    }
}
