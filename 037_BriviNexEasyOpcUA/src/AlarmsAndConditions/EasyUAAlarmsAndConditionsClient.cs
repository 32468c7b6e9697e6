/*
 * Exposes OPC UA alarm and condition operations on top of a general OPC UA client held by the
 * specialized-client base class. Each typed operation checks its arguments for null and then makes
 * one call to LicensedClient.CallMethod with the endpoint, the target node, a standard method id
 * from UAMethodIds and any input arguments. Explicit COM interface members accept loosely typed
 * objects and cast them to the typed parameters. Where they apply, they also convert an event id
 * array to bytes and replace a null comment with an empty string. They unwrap OperationException
 * so COM callers see the underlying error. The class declares no fields of its own, so
 * construction, cloning and serialization all forward to the base class.
 */
using JetBrains.Annotations;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Description;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Util;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
    /// A specialized OPC UA client object for alarms and conditions.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAAlarmsAndConditionsClient))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("A specialized OPC UA client object for alarms and conditions.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DesignableAttribute]
    [DisplayName("AlleRo Alarms And Conditions Client")]
    [Guid("BDE0A98B-801E-4A29-9428-946B7378E803")]
    public sealed class EasyUAAlarmsAndConditionsClient : EasyUASpecializedClient, ComTypes._EasyUAAlarmsAndConditionsClient, IEasyUAAlarmsAndConditionsClient
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUAAlarmsAndConditionsClient()
            : base((IEasyUAClient)null, typeof(EasyUAAlarmsAndConditionsClient), "EasyUAAlarmsAndConditionsClient")
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="alarmsAndConditionsClient">An object to copy data from.</param>
        public EasyUAAlarmsAndConditionsClient([NotNull] EasyUAAlarmsAndConditionsClient alarmsAndConditionsClient)
            : base(Always.PassThroughNonNull(alarmsAndConditionsClient, nameof(alarmsAndConditionsClient)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="originalClient"></param>
        public EasyUAAlarmsAndConditionsClient([JetBrains.Annotations.NotNull] IEasyUAClient originalClient)
            : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)), typeof(EasyUAAlarmsAndConditionsClient),
                "EasyUAAlarmsAndConditionsClient")
        {
        }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private EasyUAAlarmsAndConditionsClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates and returns a copy of this object.
        /// </summary>
        /// <returns>A copy of this <see cref="EasyUAAlarmsAndConditionsClient"/> object.</returns>
        public override object Clone()
        {
            // Cloning goes through DeepClone and the copy constructor, so what a clone carries is
            // whatever the base copy constructor transfers.
            return DeepClone();
        }

        #endregion

        /// <summary>
        /// Gets a service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of service to get.</param>
        /// <returns>A service of the specified type or null of such service is not available.</returns>
        public override object GetService(Type serviceType)
        {
            // A null serviceType is rejected here, so neither the base lookup nor the type
            // comparison below ever receives null.
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Try the base specialized client
            var service = base.GetService(serviceType);
            // Services the base specialized client knows take priority; this class offers itself
            // only when the base lookup comes back null.
            if (service != null)
                return service;

            // Try self: the alarms and conditions client
            if (serviceType == typeof(IEasyUAAlarmsAndConditionsClient))
                return this;

            // Any other requested type ends here with null rather than an exception, so callers
            // must test the result.
            return null;
        }

        #region Call - the Operation

        /// <summary>
        /// Acknowledges a condition event.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="comment">The comment.</param>
        public void Acknowledge(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
            byte[] eventId, string comment)
        {
            // All four arguments are checked before any server call, so a missing argument fails
            // locally without contacting the endpoint.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            Always.RequiresNotNull(eventId, nameof(eventId));
            // The comment may be empty but not null; the COM entry point turns a null comment into
            // an empty string before it reaches this check.
            Always.RequiresNotNull(comment, nameof(comment));
            // Invokes the Acknowledge method of the acknowledgeable condition type on the given
            // node. The input arguments go in a fixed order: first the event id bytes, then the
            // comment wrapped as localized text.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AcknowledgeableConditionType_Acknowledge, eventId, new UALocalizedText(comment));
        }

        /// <summary>
        /// Adds a comment to a condition event.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="comment">The comment.</param>
        public void AddComment(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
            byte[] eventId, string comment)
        {
            // The same four null checks as in Acknowledge guard this call, in the same order.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            Always.RequiresNotNull(eventId, nameof(eventId));
            Always.RequiresNotNull(comment, nameof(comment));
            // AddComment sends the same argument shape as Acknowledge and Confirm, event id then
            // localized comment; only the method id differs, here the ConditionType AddComment
            // method.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.ConditionType_AddComment, eventId, new UALocalizedText(comment));
        }

        /// <summary>
        /// Confirms a condition event.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="comment">The comment.</param>
        public void Confirm(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
            byte[] eventId, string comment)
        {
            // Argument rules match Acknowledge: endpoint, node, event id and comment must all be
            // non-null.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            Always.RequiresNotNull(eventId, nameof(eventId));
            Always.RequiresNotNull(comment, nameof(comment));
            // Uses the Confirm method of the acknowledgeable condition type, with the same event
            // id and localized-text comment arguments as Acknowledge.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AcknowledgeableConditionType_Confirm, eventId, new UALocalizedText(comment));
        }

        /// <summary>
        /// Disables a condition event.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        public void Disable(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            // Disable has no event id or comment, so only the endpoint and node are checked.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // No input arguments are sent; the method id alone selects the ConditionType Disable
            // operation on the node.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.ConditionType_Disable);
        }

        /// <summary>
        /// Enables a condition event.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        public void Enable(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // Enable mirrors Disable, calling the ConditionType Enable method with no input
            // arguments.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.ConditionType_Enable);
        }

        /// <summary>
        /// OneShot-shelves an alarm.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        public void OneShotShelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // One-shot shelving sends no arguments; the method id points at the OneShotShelve
            // method under the alarm condition type's ShelvingState.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AlarmConditionType_ShelvingState_OneShotShelve);
        }

        /// <summary>
        /// Responds to a condition event. 
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectNodeDescriptor">The node identification.</param>
        /// <param name="selectedResponse">The selected response.</param>
        public void Respond(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor, int selectedResponse)
        {
            // Here the node parameter is named objectNodeDescriptor, unlike the other operations,
            // but it is checked and used the same way.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            // selectedResponse goes to the DialogConditionType Respond method as a single int with
            // no range check here, so any value is sent as given.
            LicensedClient.CallMethod(endpointDescriptor, objectNodeDescriptor,
                UAMethodIds.DialogConditionType_Respond, selectedResponse);
        }

        /// <summary>
        /// Timed-shelves an alarm.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        /// <param name="millisecondsShelvingTime">The shelving time in milliseconds (see Remarks).</param>
        public void TimedShelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
            double millisecondsShelvingTime)
        {
            // Only the endpoint and node are checked; the shelving time is a value type and has no
            // null case.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // The shelving time is passed through unchanged as a double in milliseconds. For
            // example, 60000 requests one minute. Zero, negative or fractional values are sent on
            // as they are, with no local validation.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AlarmConditionType_ShelvingState_TimedShelve, millisecondsShelvingTime);
        }

        /// <summary>
        /// Unshelves an alarm.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint identification.</param>
        /// <param name="objectOrConditionNodeDescriptor">The node identification.</param>
        public void Unshelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // Unshelve sends no arguments, matching OneShotShelve, and targets the ShelvingState
            // Unshelve method of the alarm condition type.
            LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AlarmConditionType_ShelvingState_Unshelve);
        }

        #endregion

        #region HasTrait Method

        /// <summary>
        /// Determines whether the object has the specified trait.
        /// </summary>
        /// <param name="trait">The trait to check.</param>
        /// <returns>True of the object has the specified trait, false otherwise.</returns>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        public override bool HasTrait(object trait)
        {
            // A null trait throws ArgumentNullException, as the Throws attribute declares; any
            // other trait is answered entirely by the base class.
            return base.HasTrait(Always.PassThroughNonNull(trait, nameof(trait)));
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Supports GetObjectData.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // info must be non-null before the base class writes anything into it.
            Always.RequiresNotNull(info, nameof(info));

            // No extra entries are added, consistent with the serialization constructor, which
            // likewise only forwards to the base.
            base.GetObjectData(info, context);
        }

        #endregion

        #region _EasyUaClient getter properties implementation

        // Hidden from debugger views because it holds no state and only recomputes ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAAlarmsAndConditionsClient.DisplayString
        {
            // COM callers get a fresh ToString result on every read.
            get { return ToString(); }
        }

        // Hidden from the debugger because it only mirrors the class's own CustomReference
        // property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAAlarmsAndConditionsClient.CustomReference
        {
            // Reading returns whatever CustomReference currently holds.
            [ThrowsNothing]
            get { return CustomReference; }
            // A null assigned from COM is stored as an empty string, so a later read returns ""
            // rather than null.
            [ThrowsNothing]
            set { this.CustomReference = value ?? ""; }
        }

        #endregion

        #region _EasyUaClient method implementations

        // COM access to AsClient is routed to the base specialized client's implementation.
        EasyUAClient ComTypes._EasyUAAlarmsAndConditionsClient.AsClient()
        {
            // The cast selects the base COM interface's AsClient, so this explicit member forwards
            // instead of defining its own behavior.
            return ((BriviNex.EasyOpc.UA.ComTypes._EasyUASpecializedClient)this).AsClient();
        }

        // Service lookup by name for COM callers, handled by the base specialized client.
        object ComTypes._EasyUAAlarmsAndConditionsClient.GetServiceByName(string serviceTypeName)
        {
            // The name is passed through without a null check here; the base interface
            // implementation decides how a name maps to a service.
            return ((BriviNex.EasyOpc.UA.ComTypes._EasyUASpecializedClient)this).GetServiceByName(serviceTypeName);
        }

        // COM entry point: parameters arrive as object, are checked for null, cast to the typed
        // parameters and passed to the public Acknowledge above.
        void ComTypes._EasyUAAlarmsAndConditionsClient.Acknowledge(object endpointDescriptor, object objectOrConditionNodeDescriptor,
            object eventId, string comment)
        {
            // These checks cover the loosely typed arguments before any cast; comment is not
            // checked because a null comment is replaced below.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            Always.RequiresNotNull(eventId, nameof(eventId));
            // eventId must be an object[]; each element goes through Convert.ToByte. For example,
            // {1, 2, 255} becomes bytes 1, 2, 255, while an element of 256 throws
            // OverflowException and a non-array argument throws InvalidCastException. A wrapped
            // OperationException is replaced by the base exception of its inner exception, so COM
            // callers see the underlying error instead of the wrapper.
            try {Acknowledge((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor, ((object[]) eventId).Select(Convert.ToByte).ToArray(),
                comment ?? "");}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of AddComment, with the same conversion pattern as the Acknowledge entry
        // point.
        void ComTypes._EasyUAAlarmsAndConditionsClient.AddComment(object endpointDescriptor, object objectOrConditionNodeDescriptor,
            object eventId, string comment)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            Always.RequiresNotNull(eventId, nameof(eventId));
            // Same byte conversion and null-comment substitution as Acknowledge. Only
            // OperationException is unwrapped; cast or conversion errors propagate as they are.
            try {AddComment((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor, ((object[]) eventId).Select(Convert.ToByte).ToArray(),
                comment ?? "");}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of Confirm; the arguments are converted exactly as for Acknowledge.
        void ComTypes._EasyUAAlarmsAndConditionsClient.Confirm(object endpointDescriptor, object objectOrConditionNodeDescriptor,
            object eventId, string comment)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            Always.RequiresNotNull(eventId, nameof(eventId));
            // Event id elements must each convert to a byte in 0 to 255, and a null comment
            // becomes "", before the typed Confirm runs.
            try {Confirm((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor, ((object[]) eventId).Select(Convert.ToByte).ToArray(),
                comment ?? "");}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of Disable; it only has the endpoint and node to check and cast.
        void ComTypes._EasyUAAlarmsAndConditionsClient.Disable(object endpointDescriptor, object objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // A wrong object type for either descriptor fails the cast with InvalidCastException,
            // which is not caught here.
            try {Disable((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor);}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of Enable, following the same cast-and-unwrap pattern as Disable.
        void ComTypes._EasyUAAlarmsAndConditionsClient.Enable(object endpointDescriptor, object objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            try {Enable((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor);}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of OneShotShelve; both descriptors are checked, cast and forwarded.
        void ComTypes._EasyUAAlarmsAndConditionsClient.OneShotShelve(object endpointDescriptor, object objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // As in the other entry points, only an OperationException from the operation is
            // unwrapped to its inner base exception.
            try {OneShotShelve((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor);}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of Respond; selectedResponse already arrives as int, so only the
        // descriptors need casting.
        void ComTypes._EasyUAAlarmsAndConditionsClient.Respond(object endpointDescriptor, object objectOrConditionNodeDescriptor,
            int selectedResponse)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // The response value is forwarded unchanged to the typed Respond, which also leaves it
            // unchecked.
            try {Respond((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor, selectedResponse);}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of TimedShelve; the shelving time arrives as double and needs no
        // conversion.
        void ComTypes._EasyUAAlarmsAndConditionsClient.TimedShelve(object endpointDescriptor, object objectOrConditionNodeDescriptor,
            double millisecondsShelvingTime)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // The millisecond value is forwarded as is, so its range is handled the same way as in
            // the typed call.
            try {TimedShelve((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor, millisecondsShelvingTime);}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        // COM counterpart of Unshelve, with the same checks and exception unwrapping as
        // OneShotShelve.
        void ComTypes._EasyUAAlarmsAndConditionsClient.Unshelve(object endpointDescriptor, object objectOrConditionNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            // Casting and the OperationException unwrapping follow the same pattern as the other
            // parameterless COM operations.
            try {Unshelve((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor) objectOrConditionNodeDescriptor);}
            catch (OperationException e) {throw e.InnerException.GetBaseException();}
        }

        #endregion

        // Always returns a new instance, never this object, as the NotNull annotation states.
        [NotNull]
        private EasyUAAlarmsAndConditionsClient DeepClone()
        {
            // Goes through the public copy constructor, which rejects null and hands the source to
            // the base copy constructor.
            return new EasyUAAlarmsAndConditionsClient(this);
        }

        // Exposes the type query on the COM interface, where the inherited method would not
        // otherwise appear.
        Type ComTypes._EasyUAAlarmsAndConditionsClient.GetType()
        {
            // Forwards to the base class's GetType, so COM callers get the same answer as a plain
            // .NET call.
            return base.GetType();
        }
    }
}
