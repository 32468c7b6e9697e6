using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
/// <summary>
/// A set of arguments, all required to perform an item subscription.
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName("Easy OPC-DA Item Subscription Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + AboutBox.AssemblyVersionString + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyDAItemSubscriptionArguments<T> : EasyDAItemSubscriptionArguments
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyDAItemSubscriptionArguments()
    {
        // Intentional
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the OPC DA server.</param>
    /// <param name="itemDescriptor">Descriptor of the OPC item.</param>
    /// <param name="groupParameters">Parameters of the OPC group.</param>
    /// <param name="callback">Event handler to be invoked for each significant monitored item change.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
        [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
        : base(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
            Always.PassThroughNonNull(itemDescriptor, "itemDescriptor"),
            Always.PassThroughNonNull(groupParameters, "groupParameters"),
            null, state)
    {
        // Null is passed to the base as the callback, and the wrapper is set next. The typed
        // handler must be stored first because BaseCallback reads it on every event.
        TypedCallback = callback;
        // The base only sees BaseCallback, which turns untyped events into
        // EasyDAItemChangedEventArgs<T> before they reach TypedCallback.
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the OPC DA server.</param>
    /// <param name="itemDescriptor">Descriptor of the OPC item.</param>
    /// <param name="groupParameters">Parameters of the OPC group.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
        [CanBeNull] object state)
        : base(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
        Always.PassThroughNonNull(itemDescriptor, "itemDescriptor"),
        Always.PassThroughNonNull(groupParameters, "groupParameters"),
        state)
    {
        // With no typed handler, BaseCallback returns at once, so events are dropped until
        // TypedCallback is set.
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">The name of the machine where the OPC server runs.</param>
    /// <param name="serverClass">The ProgID of the OPC server.</param>
    /// <param name="itemId">The ItemId of the OPC item.</param>
    /// <param name="dataType">Enumeration type that determines the data format in which the item should return its values to the client.</param>
    /// <param name="requestedUpdateRate">The requested minimum time, in milliseconds, between two items' checks.</param>
    /// <param name="percentDeadband">Optional. Specifies the value deadband to be used.</param>
    /// <param name="callback">Event handler to be invoked for each significant monitored item change.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate,
        float percentDeadband, [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
        : base( Always.PassThroughNonNull(machineName, "machineName"),
            Always.PassThroughNonNull(serverClass, "serverClass"),
            Always.PassThroughNonNull(itemId, "itemId"),
            Always.PassThroughNonNull(dataType, "dataType"),
            requestedUpdateRate, percentDeadband,
            null, state)
    {
        // These checks run after the base constructor has already taken the values, so bad input
        // throws ArgumentException only after the base has been built.
        Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
        Always.Requires<ArgumentException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate));
        Always.Requires<ArgumentException>(DAUtilities.IsValidPercentDeadband(percentDeadband));

        TypedCallback = callback;
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">The name of the machine where the OPC server runs.</param>
    /// <param name="serverClass">The ProgID of the OPC server.</param>
    /// <param name="itemId">The ItemId of the OPC item. Must be a valid ItemID and <i>must</i> contain an item <i>and</i> access path.</param>
    /// <param name="dataType">Enumeration type that determines the data format in which the item should return its values to the client.</param>
    /// <param name="requestedUpdateRate">The requested minimum time, in milliseconds, between two items' checks.</param>
    /// <param name="percentDeadband">Optional. Specifies the value deadband to be used.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
        int requestedUpdateRate, float percentDeadband, [CanBeNull] object state)
        : base(Always.PassThroughNonNull(machineName, "machineName"),
            Always.PassThroughNonNull(serverClass, "serverClass"),
            Always.PassThroughNonNull(itemId, "itemId"),
            Always.PassThroughNonNull(dataType, "dataType"),
            requestedUpdateRate, percentDeadband, state)
    {
        // Same checks as the callback overload; a deadband the check rejects gives
        // ArgumentException.
        Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
        Always.Requires<ArgumentException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate));
        Always.Requires<ArgumentException>(DAUtilities.IsValidPercentDeadband(percentDeadband));

        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">The name of the machine where the OPC server runs.</param>
    /// <param name="serverClass">The ProgID of the OPC server.</param>
    /// <param name="itemId">The ItemId of the OPC item.</param>
    /// <param name="dataType">Enumeration type that determines the data format in which the item should return its values to the client.</param>
    /// <param name="requestedUpdateRate">The requested minimum time, in milliseconds, between two items' checks.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
        int requestedUpdateRate, [CanBeNull] object state)
        : base(Always.PassThroughNonNull(machineName, "machineName"),
        Always.PassThroughNonNull(serverClass, "serverClass"),
        Always.PassThroughNonNull(itemId, "itemId"),
        Always.PassThroughNonNull(dataType, "dataType"),
        requestedUpdateRate, state)
    {
        // There is no deadband check here, since no deadband is passed in.
        Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
        Always.Requires<ArgumentException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate));

        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">The name of the machine where the OPC server runs.</param>
    /// <param name="serverClass">The ProgID of the OPC server.</param>
    /// <param name="itemId">The ItemId of the OPC item. Must be a valid ItemID and <i>must</i> contain an item <i>and</i> access path.</param>
    /// <param name="requestedUpdateRate">The requested minimum time, in milliseconds, between two items' checks.</param>
    /// <param name="callback">Event handler to be invoked for each significant monitored item change.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, int requestedUpdateRate,
        [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
        : base(Always.PassThroughNonNull(machineName, "machineName"),
            Always.PassThroughNonNull(serverClass, "serverClass"),
            Always.PassThroughNonNull(itemId, "itemId"),
            requestedUpdateRate, null, state)
    {
        // Only the update rate is checked; this overload takes no data type or deadband.
        Always.Requires<ArgumentException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate));

        TypedCallback = callback;
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">The name of the machine where the OPC server runs.</param>
    /// <param name="serverClass">The ProgID of the OPC server.</param>
    /// <param name="itemId">The ItemId of the OPC item. Must be a valid ItemID and <i>must</i> contain an item <i>and</i> access path.</param>
    /// <param name="requestedUpdateRate">The requested minimum time, in milliseconds, between two items' checks.</param>
    /// <param name="state">Arbitrary object that will be passed to the callback.</param>
    public EasyDAItemSubscriptionArguments([NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, int requestedUpdateRate, [CanBeNull] object state)
        : base(Always.PassThroughNonNull(machineName, "machineName"),
            Always.PassThroughNonNull(serverClass, "serverClass"),
            Always.PassThroughNonNull(itemId, "itemId"),
            requestedUpdateRate, state)
    {
        // Same update-rate check as the overload that takes a callback.
        Always.Requires<ArgumentException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate));

        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="args">Basic arguments for group adding.</param>
    public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args)
        : base(Always.PassThroughNonNull(args, "args"))
    {
        // Any untyped callback from args is replaced, since Callback is set to the wrapper; typed
        // events then only reach TypedCallback, which is null here.
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="args">Basic arguments for group adding.</param>
    /// <param name="callback">Event handler to be invoked for each significant monitored item change.</param>
    public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args,
        [CanBeNull] EasyDAItemChangedEventHandler<T> callback)
        : base(Always.PassThroughNonNull(args, "args"), null)
    {
        // Typed handler first, then the wrapper; same order as the other callback constructors.
        TypedCallback = callback;
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="args"></param>
    public EasyDAItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments<T> args)
        : base(Always.PassThroughNonNull(args, "args"))
    {
        // The typed handler is copied from the source; Callback is set again so the wrapper points
        // to this instance and not to the source.
        TypedCallback = args.TypedCallback;
        Callback = BaseCallback;
    }

    /// <summary>
    /// Constructor for serialization.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected EasyDAItemSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
        // TypedCallback is XmlIgnore and is not saved by GetObjectData, so it is null after
        // deserialization until it is set again.
        Callback = BaseCallback;
    }

    /// <summary>
    /// Default arguments.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static EasyDAItemSubscriptionArguments<T> Default
    {
        // Each read gives a new instance, so changing the result never alters later defaults.
        get { return new EasyDAItemSubscriptionArguments<T>(); }
    }

    /// <summary>
    /// object.Equals handles null on either side and then calls the virtual Equals below.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyDAItemSubscriptionArguments<T> left, [CanBeNull] EasyDAItemSubscriptionArguments<T> right)
    {
        return object.Equals(left, right);
    }

    /// <summary>
    /// Defined as the negation of ==, so the two always agree.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyDAItemSubscriptionArguments<T> left, [CanBeNull] EasyDAItemSubscriptionArguments<T> right)
    {
        return !(object.Equals(left, right));
    }

    /// <summary>
    /// Gets or sets an event handler to be invoked for each significant monitored item change.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("A typed callback method to be invoked for each significant monitored item change.")]
    [DisplayName("Typed Callback")]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public EasyDAItemChangedEventHandler<T> TypedCallback { get; set; }

    /// <summary>
    /// Delegate equality compares the target and method, so two copies built from the same handler
    /// are equal.
    /// </summary>
    public bool Equals([CanBeNull] EasyDAItemSubscriptionArguments<T> other)
    {
        if (object.ReferenceEquals(other, null))
            return false;
        return base.Equals(other)
               && object.Equals(TypedCallback, other.TypedCallback);
    }

    /// <summary>
    /// Checks the exact runtime type, so a derived subclass never equals this base type, which
    /// keeps Equals symmetric.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        // Both sides are object here, so this compares references and does not call the typed
        // operator ==.
        if (this == obj)
            return true;
        if (obj.GetType() != this.GetType())
            return false;
        // The cast cannot fail: the type test just above made sure of that.
        return Equals((EasyDAItemSubscriptionArguments<T>)obj);
    }

    public override int GetHashCode()
    {
        // A null TypedCallback adds 0. Multiplying by 397 mixes the two hashes so swapped parts do
        // not collide as easily.
        return base.GetHashCode()*397 ^ (TypedCallback?.GetHashCode() ?? 0);
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>Deep clone of this object.</returns>
    public override object Clone()
    {
        // Copies through the copying constructor. The typed delegate reference is shared, not
        // cloned.
        return DeepClone();
    }

    /// <summary>
    /// Serialization method.
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="context">StreamingContext</param>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // The typed callback is not written; only the base state is serialized.
        Always.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
    }

        /// <summary>
        /// Base callback.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Item change data.</param>
        private void BaseCallback([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs e)
        {
            // Bail out
            if (TypedCallback == null)
                return;

            // If incoming data is invalid, try to convert.
            if (!(e is EasyDAItemChangedEventArgs<T> newEventArgs))
                newEventArgs = EasyDAItemChangedEventArgs<T>.FromUntyped(e);

            // Call user callback.
            TypedCallback(sender, newEventArgs);
        }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>Deep clone of this object.</returns>
    [NotNull]
    private EasyDAItemSubscriptionArguments<T> DeepClone()
    {
        // The copy gets its own BaseCallback wrapper bound to the new instance.
        return new EasyDAItemSubscriptionArguments<T>(this);
    }
}

}
