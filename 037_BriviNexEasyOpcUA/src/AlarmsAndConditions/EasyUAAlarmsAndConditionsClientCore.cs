/*
 * Maps OPC UA Alarms and Conditions operations onto server method calls made through the licensed
 * UA client. Every operation follows the same path: it checks its reference arguments for null,
 * rejects use after disposal, and then passes the endpoint, the target node, a standard method Id
 * from UAMethodIds and any input arguments to IEasyUAClientExtension.CallMethod. Text comments are
 * wrapped into UALocalizedText before they are sent. Cloning goes through the copy constructor,
 * and GetService adds this interface on top of whatever the base class already serves.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;
using static BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
    /// The core part of the EasyUAAlarmsAndConditionsClient object.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("The core part of the EasyUAAlarmsAndConditionsClient object.")]
    [DisplayName("AlleRo Alarms And Conditions Client Core")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class EasyUAAlarmsAndConditionsClientCore : EasyUASpecializedClient, IEasyUAAlarmsAndConditionsClient
    {
        #region Constructors and destructors
        /// <summary>
        /// Explicit constructor.
        /// </summary>
        public EasyUAAlarmsAndConditionsClientCore()
            : base(null, typeof(EasyUAAlarmsAndConditionsClientCore), "EasyUAAlarmsAndConditionsClient")
        {
        }

        /// <summary>
        /// Explicit constructor.
        /// </summary>
        /// <param name="alarmsAndConditionsClient">The client to copy settings from.</param>
        public EasyUAAlarmsAndConditionsClientCore([NotNull] EasyUAAlarmsAndConditionsClientCore alarmsAndConditionsClient)
            : base(alarmsAndConditionsClient.PassThroughNonNull(nameof(alarmsAndConditionsClient)))
        {
        }

        /// <summary>
        /// Explicit constructor.
        /// </summary>
        /// <param name="originalClient">The UA client to use.</param>
        public EasyUAAlarmsAndConditionsClientCore([NotNull] IEasyUAClient originalClient)
            : base(originalClient.PassThroughNonNull(nameof(originalClient)), typeof(EasyUAAlarmsAndConditionsClientCore), "EasyUAAlarmsAndConditionsClient")
        {
        }
        #endregion

        #region Serialization
        /// <inheritdoc cref="EasyUAClient.EasyUAClient(System.Runtime.Serialization.SerializationInfo,System.Runtime.Serialization.StreamingContext)" />
        protected EasyUAAlarmsAndConditionsClientCore([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }
        #endregion

        /// <inheritdoc />
        public override object Clone()
        {
            // The copy comes from the copy constructor via DeepClone, so the base class copy
            // constructor decides which settings the clone receives.
            return DeepClone();
        }

        /// <inheritdoc/>
        public override object? GetService(Type serviceType)
        {
            // The null check runs before the base lookup, so a null type fails here with this
            // method's parameter name rather than somewhere inside the base class.
            serviceType.RequiresNotNull(nameof(serviceType));

            // The base result takes precedence; if the base class ever returns a non-null object
            // for IEasyUAAlarmsAndConditionsClient, that object is returned instead of this
            // instance.
            var baseResult = base.GetService(serviceType);
            if (baseResult != null)
                return baseResult;
            // The test is exact type equality, not assignability, so asking for a type that this
            // interface derives from does not match here.
            if (serviceType == typeof(IEasyUAAlarmsAndConditionsClient))
                return this;
            // An unrecognised service type yields null rather than an exception, as
            // IServiceProvider callers expect.
            return null;
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Acknowledge(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor, byte[] eventId, string comment)
        {
            // Arguments are checked in declaration order and then the disposed state, so a null
            // argument on a disposed client is reported as ArgumentNullException, not
            // ObjectDisposedException.
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            eventId.RequiresNotNull(nameof(eventId));
            comment.RequiresNotNull(nameof(comment));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // The inputs are passed in the order the server method expects: the event Id bytes
            // first, then the comment as localized text. Only the comment string is given, so the
            // UALocalizedText carries no explicit locale.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AcknowledgeableConditionType_Acknowledge, eventId, new UALocalizedText(comment));
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void AddComment(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor, byte[] eventId, string comment)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            eventId.RequiresNotNull(nameof(eventId));
            comment.RequiresNotNull(nameof(comment));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // This call has the same argument shape as Acknowledge, but it targets the
            // ConditionType method rather than the AcknowledgeableConditionType one.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.ConditionType_AddComment, eventId, new UALocalizedText(comment));
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Confirm(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor, byte[] eventId, string comment)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            eventId.RequiresNotNull(nameof(eventId));
            comment.RequiresNotNull(nameof(comment));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // Only the method Id differs from Acknowledge; the event Id and the comment are
            // forwarded in the same order.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AcknowledgeableConditionType_Confirm, eventId, new UALocalizedText(comment));
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Disable(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // Disable takes no input arguments, so only the node and the method Id reach the
            // server.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.ConditionType_Disable);
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Enable(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // This mirrors Disable, with no input arguments and only the method Id changed.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.ConditionType_Enable);
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void OneShotShelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // A one-shot shelve sends no duration, unlike TimedShelve, so only the node and the
            // method Id are passed.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AlarmConditionType_ShelvingState_OneShotShelve);
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Respond(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor, int selectedResponse)
        {
            // Only the two descriptors are null-checked; selectedResponse is a value type and is
            // not range-checked here.
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectNodeDescriptor.RequiresNotNull(nameof(objectNodeDescriptor));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // The selected response index goes to the server unchanged, so any out-of-range value
            // is judged by the server, and a failure there surfaces from CallMethod.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectNodeDescriptor,
                UAMethodIds.DialogConditionType_Respond, selectedResponse);
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void TimedShelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor, double millisecondsShelvingTime)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // The shelving time is forwarded as a double without any client-side check, so zero or
            // negative values reach the server unchanged; under the OPC UA Duration convention,
            // 60000 asks for a one-minute shelve.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AlarmConditionType_ShelvingState_TimedShelve, millisecondsShelvingTime);
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Unshelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            objectOrConditionNodeDescriptor.RequiresNotNull(nameof(objectOrConditionNodeDescriptor));
            RequiresState<ObjectDisposedException>(!IsDisposed);

            // Unshelve has no input arguments; it undoes either kind of shelving on the target
            // node.
            IEasyUAClientExtension.CallMethod(LicensedClient, endpointDescriptor, objectOrConditionNodeDescriptor,
                UAMethodIds.AlarmConditionType_ShelvingState_Unshelve
            );
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        public override bool HasTrait(object trait)
        {
            // The null check is added here because the base call does not make it; otherwise the
            // result comes entirely from the base class.
            return base.HasTrait(trait.PassThroughNonNull(nameof(trait)));
        }

        /// <inheritdoc/>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The info object is validated before the base class writes the serialized state into
            // it.
            info.RequiresNotNull(nameof(info));

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Makes a deep copy of the current object.
        /// </summary>
        [NotNull]
        private EasyUAAlarmsAndConditionsClientCore DeepClone()
        {
            // A new instance built from this one through the copy constructor, which is also what
            // Clone returns.
            return new EasyUAAlarmsAndConditionsClientCore(this);
        }
    }
}
