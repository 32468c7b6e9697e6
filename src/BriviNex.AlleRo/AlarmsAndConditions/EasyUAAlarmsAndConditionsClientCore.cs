/*
 * Exposes OPC UA alarm and condition actions (acknowledge, confirm, comment, enable, disable,
 * shelve, unshelve and dialog response) as methods of a specialized client. Each action method
 * validates its arguments, then checks that the client is not disposed, and only then calls a
 * standard method node through LicensedClient.CallMethod, so no server call happens after a failed
 * check. Cloning goes through the copy constructor, while the constructor taking IEasyUAClient
 * makes an instance that shares state with the client it is given. Serialization and trait queries
 * add only null checks before deferring to the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions;

/// <summary>
/// The core part of the EasyUAAlarmsAndConditionsClient object.
/// </summary>
[Description("The core part of the EasyUAAlarmsAndConditionsClient object.")]
[DisplayName("AlleRo Alarms And Conditions Client Core")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Serializable]
[ComVisible(false)]
public class EasyUAAlarmsAndConditionsClientCore : EasyUASpecializedClient, IEasyUAAlarmsAndConditionsClient
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public EasyUAAlarmsAndConditionsClientCore()
        : base(null, typeof(EasyUAAlarmsAndConditionsClientCore), "EasyUAAlarmsAndConditionsClient")
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="alarmsAndConditionsClient">The <see cref="EasyUAAlarmsAndConditionsClientCore"/> object to copy.</param>
    public EasyUAAlarmsAndConditionsClientCore([NotNull] EasyUAAlarmsAndConditionsClientCore alarmsAndConditionsClient)
        : base(alarmsAndConditionsClient.PassThroughNonNull(nameof(alarmsAndConditionsClient)))
    {
    }

    /// <summary>
    /// Lightweight cloning constructor.
    /// </summary>
    /// <param name="originalClient">Allows the new instance to share state with the original object.</param>
    /// <remarks>
    /// <para>The new instance will be sharing state with the original object.</para>
    /// </remarks>
    public EasyUAAlarmsAndConditionsClientCore([NotNull] IEasyUAClient originalClient)
        : base(originalClient.PassThroughNonNull(nameof(originalClient)), typeof(EasyUAAlarmsAndConditionsClientCore),
            "EasyUAAlarmsAndConditionsClient")
    {
    }

    /// <summary>
    /// Constructor for serialization support.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> object to fill during serialization.</param>
    /// <param name="context">The <see cref="StreamingContext"/> to fill during serialization.</param>
    protected EasyUAAlarmsAndConditionsClientCore([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
    }

    #endregion

    #region ICloneable implementation

    /// <summary>
    /// Implements the <see cref="ICloneable.Clone"/> method.
    /// </summary>
    /// <returns></returns>
    /// <remarks>
    /// Implements a deep clone.
    /// </remarks>
    public override object Clone()
    {
        // DeepClone builds the copy through the copy constructor, not the state-sharing
        // constructor.
        return DeepClone();
    }

    #endregion

    #region IServiceProvider implementation

    /// <summary>
    /// Implements the <see cref="IServiceProvider.GetService"/> method.
    /// </summary>
    /// <param name="serviceType"></param>
    /// <returns></returns>
    public override object GetService(Type serviceType)
    {
        // A null serviceType is rejected before the base class is asked.
        Always.RequiresNotNull(serviceType);
        // The base class is asked first, so any non-null answer it gives wins, even for
        // IEasyUAAlarmsAndConditionsClient.
        var result = base.GetService(serviceType);
        if (result != null)
        {
            return result;
        }
        // This client answers for its own alarms interface only when the base returned null. Any
        // other unknown type yields null, as IServiceProvider callers expect.
        if (serviceType == typeof(IEasyUAAlarmsAndConditionsClient))
        {
            return this;
        }
        return null;
    }

    #endregion

    #region IEasyUAAlarmsAndConditionsClient implementation
    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.Acknowledge"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Acknowledge(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
        byte[] eventId, string comment)
    {
        // Arguments are checked before the disposed state, so a null argument on a disposed client
        // reports ArgumentNullException rather than ObjectDisposedException. The same order holds
        // in every action method below. Only null is rejected: an empty eventId array or an empty
        // comment passes through to the server.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresNotNull(eventId, nameof(eventId));
        Always.RequiresNotNull(comment, nameof(comment));
        // Throws ObjectDisposedException once the client is disposed, so no server call is
        // attempted.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The input arguments go in the order the Acknowledge method expects: the event identifier
        // first, then the comment wrapped as localized text.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.AcknowledgeableConditionType_Acknowledge,
            new object[] { eventId, new UALocalizedText(comment) });
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.AddComment"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void AddComment(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
        byte[] eventId, string comment)
    {
        // Same checks as Acknowledge; empty strings and empty arrays are accepted here.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresNotNull(eventId, nameof(eventId));
        Always.RequiresNotNull(comment, nameof(comment));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // AddComment takes the same two inputs as Acknowledge but targets the ConditionType method
        // instead of the acknowledgeable one.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.ConditionType_AddComment,
            new object[] { eventId, new UALocalizedText(comment) });
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.Confirm"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Confirm(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor,
        byte[] eventId, string comment)
    {
        // Same checks as Acknowledge; the eventId is expected to identify the event being
        // confirmed.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresNotNull(eventId, nameof(eventId));
        Always.RequiresNotNull(comment, nameof(comment));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Confirm has the same argument shape as Acknowledge; only the method identifier differs.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.AcknowledgeableConditionType_Confirm,
            new object[] { eventId, new UALocalizedText(comment) });
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.Disable"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Disable(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
    {
        // Enable and Disable carry no payload, so only the two descriptors need checking.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // No input argument array is passed, because the Disable method takes no inputs.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.ConditionType_Disable);
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.Enable"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Enable(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
    {
        // The checks mirror Disable.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // This is the no-input call again; Enable and Disable differ only in the method
        // identifier.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor, UAMethodIds.ConditionType_Enable);
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.OneShotShelve"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void OneShotShelve(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor objectOrConditionNodeDescriptor)
    {
        // Only the descriptors are checked; one-shot shelving needs no duration.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Calls the method under the alarm's ShelvingState rather than on the condition itself.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
            UAMethodIds.AlarmConditionType_ShelvingState_OneShotShelve);
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.Respond"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Respond(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor,
        int selectedResponse)
    {
        // This parameter is the dialog object rather than an object-or-condition descriptor. Its
        // name differs from the other methods, but the null check is the same.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // selectedResponse is boxed as an int and sent unchecked. Whether an index such as -1 or
        // one past the last option is valid is left to the server.
        LicensedClient.CallMethod(endpointDescriptor, objectNodeDescriptor,
            UAMethodIds.DialogConditionType_Respond, new object[] { selectedResponse });
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.TimedShelve"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void TimedShelve(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor objectOrConditionNodeDescriptor, double millisecondsShelvingTime)
    {
        // No range check is made on millisecondsShelvingTime. Zero, negative or NaN values reach
        // the server unchanged.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The duration is sent as a double of milliseconds; for example, 1.5 minutes is passed as
        // 90000.0.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,UAMethodIds.AlarmConditionType_ShelvingState_TimedShelve, new object[] { millisecondsShelvingTime });
    }

    /// <summary>
    /// Implements the <see cref="IEasyUAAlarmsAndConditionsClient.Unshelve"/> method.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Unshelve(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectOrConditionNodeDescriptor)
    {
        // The checks mirror OneShotShelve.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Unshelving uses the same ShelvingState method family as the two shelve calls and takes
        // no inputs.
        LicensedClient.CallMethod(endpointDescriptor, objectOrConditionNodeDescriptor,
            UAMethodIds.AlarmConditionType_ShelvingState_Unshelve);
    }
    #endregion

    #region IHasTrait implementation

    /// <summary>
    /// Implements the <see cref="IHasTrait.HasTrait"/> method.
    /// </summary>
    /// <param name="trait"></param>
    /// <returns></returns>
    [Throws(typeof(ArgumentNullException))]
    public override bool HasTrait(object trait)
    {
        // Adds a null check on trait before the base class evaluates it.
        return base.HasTrait(trait.PassThroughNonNull(nameof(trait)));
    }

    #endregion

    #region ISerializable implementation

    /// <summary>
    /// Implements the <see cref="ISerializable.GetObjectData"/> method.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // info is checked here because nothing else is written by this class. All state goes
        // through the base, matching the serialization constructor, which also only forwards to
        // the base.
        Always.RequiresNotNull(info, nameof(info));

        // The base class writes the whole serialized state.
        base.GetObjectData(info, context);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Returns a new independent instance rather than one sharing state with this client.
    /// </summary>
    [NotNull]
    private EasyUAAlarmsAndConditionsClientCore DeepClone()
    {
        // Passing this, whose static type is this class, makes overload resolution pick the copy
        // constructor over the IEasyUAClient one. The IEasyUAClient constructor would make a
        // state-sharing instance instead.
        return new EasyUAAlarmsAndConditionsClientCore(this);
    }

    #endregion
}
