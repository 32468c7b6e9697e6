using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Holds OPC server and item descriptor, and OPC group parameters, and possibly a callback method,
/// as arguments to subscription operation.
/// </summary>
[ComVisible(true)]
[Guid("161ECAC9-5FE5-411B-92B6-C5A3F2AA2FC4")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._EasyDAItemSubscriptionArguments))]
[CLSCompliant(true)]
[Serializable]
[Designable]
[Description("Holds an OPC server and item descriptor, and OPC group parameters," +
             " and possibly a callback method, as arguments to subscription operation.")]
[DisplayName("Easy OPC-DA Item Subscription Arguments")]
[Instances(typeof(EasyDAItemSubscriptionArguments))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, " +
        "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, " +
           "BriviNex.EasyOpcFactory, " +
           "Version=5.84.374.1, " +
           "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[MembersFrom(typeof(ComTypes._DAItemGroupArguments))]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyDAItemSubscriptionArguments : DAItemGroupArguments, ComTypes._EasyDAItemSubscriptionArguments
{
    /// <summary>
    /// Initializes a new instance of <see cref="EasyDAItemSubscriptionArguments" />.
    /// </summary>
    /// <remarks>
    /// Sets the <see cref="ClassServerArgumentsBase.ServerDescriptor" />
    /// property to <see cref="BriviNex.EasyOpc.ServerDescriptor.Null" />.
    /// Sets the <see cref="DataAccessEasyArgumentsBase.ItemDescriptor" />
    /// property to <see cref="BriviNex.EasyOpc.DataAccess.DAItemDescriptor.Null" />.
    /// Sets the <see cref="DataAccessArguments.GroupParameters" /> property
    /// to <see cref="BriviNex.EasyOpc.DataAccess.DAGroupParameters.Default" />.
    /// Sets the <see cref="Callback" /> property
    /// to <c>null</c>.
    /// Sets the <see cref="DataAccessArguments.State" /> property
    /// to <c>null</c>.
    /// </remarks>
    [ThrowsNothing]
    public EasyDAItemSubscriptionArguments()
        : this(ServerDescriptor.Null, DAItemDescriptor.Null, DAGroupParameters.Default, null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="EasyDAItemSubscriptionArguments" />.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A value for the <see cref="ClassServerArgumentsBase.ServerDescriptor" /> property.
    /// </param>
    /// <param name="itemDescriptor">
    /// A value for the <see cref="DataAccessEasyArgumentsBase.ItemDescriptor" /> property.
    /// </param>
    /// <param name="groupParameters">
    /// A value for the <see cref="DataAccessArguments.GroupParameters" /> property.
    /// </param>
    /// <param name="callback">
    /// A value for the <see cref="Callback" /> property.
    /// </param>
    /// <param name="state">
    /// A value for the <see cref="DataAccessArguments.State" /> property.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="serverDescriptor" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="itemDescriptor" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="groupParameters" /> is <c>null</c>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAGroupParameters groupParameters,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
        : base(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
            Always.PassThroughNonNull(groupParameters, nameof(groupParameters)), state) =>
        this.Callback = callback;

    /// <summary>
    /// Overload without a change callback: it chains to the five-argument constructor with a null
    /// callback. The null checks are repeated here so a missing argument is reported under this
    /// constructor's own parameter name.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAGroupParameters groupParameters,
        [CanBeNull] object state)
        : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
            Always.PassThroughNonNull(groupParameters, nameof(groupParameters)), null, state)
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="EasyDAItemSubscriptionArguments" />.
    /// </summary>
    /// <param name="machineName">
    /// String to be assigned to the
    /// <see cref="ClassServerArgumentsBase.MachineName" /> property.
    /// </param>
    /// <param name="serverClass">
    /// Value to be assigned to the
    /// <see cref="ClassServerArgumentsBase.ServerClass" /> property.
    /// </param>
    /// <param name="itemId">
    /// Value to be assigned to the
    /// <see cref="DataAccessEasyArgumentsBase.ItemId" /> property.
    /// </param>
    /// <param name="dataType">
    /// Value to be assigned to the
    /// <see cref="DAItemDescriptor.DataType" /> property of the
    /// <see cref="DataAccessEasyArgumentsBase.ItemDescriptor" /> property.
    /// </param>
    /// <param name="requestedUpdateRate">
    /// The requested update rate, in milliseconds.
    /// </param>
    /// <param name="percentDeadband">
    /// Value to be assigned to the
    /// <see cref="DAGroupParameters.PercentDeadband" /> property of the
    /// <see cref="DataAccessArguments.GroupParameters" /> property.
    /// </param>
    /// <param name="callback">
    /// A value for the <see cref="Callback" /> property.
    /// </param>
    /// <param name="state">
    /// Value to be assigned to the <see cref="DataAccessArguments.State" />
    /// property.
    /// </param>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="dataType" /> value is not accepted by
    /// <see cref="BriviNex.EasyOpc.DataAccess.DAUtilities.ValidateDataType" />.<br />
    /// -or-<br />
    /// <paramref name="requestedUpdateRate" /> value is not accepted by
    /// <see cref="BriviNex.EasyOpc.DataAccess.DAUtilities.ValidateUpdateRate(int, string)" />.<br />
    /// -or-<br />
    /// <paramref name="percentDeadband" /> value is not accepted by
    /// <see cref="BriviNex.EasyOpc.DataAccess.DAUtilities.ValidatePercentDeadband(float, string)" />.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="machineName" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="serverClass" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="itemId" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="dataType" /> is <c>null</c>.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// <paramref name="requestedUpdateRate" /> is outside the range of valid values.<br />
    /// -or-<br />
    /// <paramref name="percentDeadband" /> is outside the range of valid values.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemSubscriptionArguments(
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
        [ValueLimits(0f, 100f)] float percentDeadband,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
        : this(
            new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass))),
            new DAItemDescriptor(Always.PassThroughNonNull(itemId, nameof(itemId)),
                Always.PassThroughNonNull(dataType, nameof(dataType))),
            new DAGroupParameters(requestedUpdateRate, percentDeadband), callback, state)
    {
        // validate
        DAUtilities.ValidateDataType(dataType, nameof(dataType));
        // These checks run only after the whole constructor chain has finished, so the descriptors
        // and group parameters already exist when a bad value is rejected. An invalid argument
        // still leaves no usable object, because the exception escapes the constructor.
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        // The accepted deadband range is 0 to 100 percent, as the ValueLimits attribute on the
        // parameter states.
        DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
    }

    /// <summary>
    /// Same as the callback overload, but with a null callback. It chains to that overload, so
    /// every check there runs first and then runs again here.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemSubscriptionArguments(
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
        [ValueLimits(0f, 100f)] float percentDeadband,
        [CanBeNull] object state)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            Always.PassThroughNonNull(dataType, nameof(dataType)),
            requestedUpdateRate, percentDeadband, null, state)
    {
        // validate
        DAUtilities.ValidateDataType(dataType, nameof(dataType));
        // This repeats the check already made in the chained constructor. Keep the two in step if
        // the accepted range changes.
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        // This repeats the deadband check already made in the chained constructor.
        DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
    }

    /// <summary>
    /// Overload without a deadband: the chain passes a deadband of 0, the lower limit of the valid
    /// range. That is why only the data type and update rate are checked here.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemSubscriptionArguments(
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            Always.PassThroughNonNull(dataType, nameof(dataType)),
            requestedUpdateRate, 0, callback, state)
    {
        // validate
        DAUtilities.ValidateDataType(dataType, nameof(dataType));
        // The update rate may be -1 up to int.MaxValue, as the ValueLimits attribute on the
        // parameter declares.
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
    }

    /// <summary>
    /// Overload with neither deadband nor callback. It passes a deadband of 0 and, through the
    /// chained overload, a null callback.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemSubscriptionArguments(
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
        [CanBeNull] object state)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            Always.PassThroughNonNull(dataType, nameof(dataType)),
            requestedUpdateRate, 0, state)
    {
        // validate
        DAUtilities.ValidateDataType(dataType, nameof(dataType));
        // This repeats the update rate check made by the chained constructors.
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="EasyDAItemSubscriptionArguments" />.
    /// </summary>
    /// <param name="machineName">
    /// Value to be assigned to the
    /// <see cref="ClassServerArgumentsBase.MachineName" /> property.
    /// </param>
    /// <param name="serverClass">
    /// Value to be assigned to the
    /// <see cref="ClassServerArgumentsBase.ServerClass" /> property.
    /// </param>
    /// <param name="itemId">
    /// Value to be assigned to the
    /// <see cref="DataAccessEasyArgumentsBase.ItemId" /> property.
    /// </param>
    /// <param name="requestedUpdateRate">
    /// The requested update rate, in milliseconds.
    /// </param>
    /// <param name="callback">
    /// A value for the <see cref="Callback" /> property.
    /// </param>
    /// <param name="state">
    /// Value to be assigned to the <see cref="DataAccessArguments.State" />
    /// property.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="machineName" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="serverClass" /> is <c>null</c>.<br />
    /// -or-<br />
    /// <paramref name="itemId" /> is <c>null</c>.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// <paramref name="requestedUpdateRate" /> is outside the range of valid values.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemSubscriptionArguments(
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            VarTypes.None, requestedUpdateRate, callback, state)
    {
        // The data type is fixed to VarTypes.None here and is checked by the chained constructor.
        // Only the update rate is checked again.
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
    }

    /// <summary>
    /// Same as the callback overload above, but with a null callback and VarTypes.None as the data
    /// type.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemSubscriptionArguments(
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
        [CanBeNull] object state)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            VarTypes.None, requestedUpdateRate, state) =>
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));

    /// <summary>
    /// Initializes a new instance of <see cref="EasyDAItemSubscriptionArguments" />.
    /// </summary>
    /// <para>
    /// Copies the values for properties <see cref="ClassServerArgumentsBase.ServerDescriptor" />,
    /// <see cref="DataAccessEasyArgumentsBase.ItemDescriptor" />,
    /// <see cref="DataAccessArguments.GroupParameters" />, and <see cref="DataAccessArguments.State" />
    /// from parameter <paramref name="args" /> to the respective properties of this instance.
    /// Sets the <see cref="Callback" /> property to <c>null</c>.
    /// </para>
    /// <param name="args">
    /// Arguments to copy the values from.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="args" /> is <c>null</c>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args)
        : this(new ServerDescriptor(Always.PassThroughNonNull(args, nameof(args)).ServerDescriptor),
            new DAItemDescriptor(args.ItemDescriptor), new DAGroupParameters(args.GroupParameters),
            Always.PassThroughNonNull(args, nameof(args)).State)
    {
    }

    /// <summary>
    /// The chained copy constructor sets Callback to null. The assignment here then replaces it
    /// with the given callback, which may itself be null.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args,
        [CanBeNull] EasyDAItemChangedEventHandler callback)
        : this(Always.PassThroughNonNull(args, nameof(args))) =>
        this.Callback = callback;

    /// <summary>
    /// Initializes a new instance of <see cref="EasyDAItemSubscriptionArguments" />.
    /// </summary>
    /// <para>
    /// Copies the values for all properties
    /// from parameter <paramref name="args" /> to the respective properties of this instance.
    /// </para>
    /// <param name="args">
    /// Arguments to copy the values from.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="args" /> is <c>null</c>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments args)
        : base(Always.PassThroughNonNull(args, nameof(args))) =>
        this.Callback = args.Callback;

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" />
    /// class with serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> that contains contextual information
    /// about the source or destination.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="info" /> is <c>null</c>.
    /// </exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">
    /// Error while deserializing.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected EasyDAItemSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    /// <summary>
    /// Gets the default settings for this class of arguments.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyDAItemSubscriptionArguments Default
    {
        // A new instance is built on every access. A caller that changes the returned object
        // therefore never affects later readers of Default.
        [ThrowsNothing]
        get => new();
    }

    /// <summary>
    /// Indicates whether arguments 1 and 2 are equal.
    /// </summary>
    /// <param name="itemSubscriptionArguments1">
    /// An item subscription arguments object.
    /// </param>
    /// <param name="itemSubscriptionArguments2">
    /// An item subscription arguments object.
    /// </param>
    /// <returns>
    /// <c>true</c> if arguments 1 and 2 are equal; otherwise, <c>false</c>.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1,
        [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
    {
        // Reference identity covers both operands being null and an object compared with itself.
        if (ReferenceEquals(itemSubscriptionArguments1, itemSubscriptionArguments2))
            return true;
        // Exactly one operand is null at this point, so the operands cannot be equal. This check
        // also keeps the Equals call below from running on a null receiver.
        if (ReferenceEquals(itemSubscriptionArguments1, null) || ReferenceEquals(itemSubscriptionArguments2, null))
            return false;
        // Both operands are non-null here. The virtual Equals(object) adds the exact-type check
        // before any field comparison.
        return itemSubscriptionArguments1.Equals(itemSubscriptionArguments2);
    }

    /// <summary>
    /// Indicates whether arguments 1 and 2 are not equal.
    /// </summary>
    /// <param name="itemSubscriptionArguments1">
    /// An item subscription arguments object.
    /// </param>
    /// <param name="itemSubscriptionArguments2">
    /// An item subscription arguments object.
    /// </param>
    /// <returns>
    /// <c>true</c> if arguments 1 and 2 are not equal; otherwise, <c>false</c>.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1,
        [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
    {
        // Inequality is defined as the negation of ==, so the two operators never disagree.
        return !(itemSubscriptionArguments1 == itemSubscriptionArguments2);
    }

    /// <summary>
    /// A callback method to be invoked for each significant monitored item change.
    /// </summary>
    [DefaultValue(null)]
    [Description("A callback method to be invoked for each significant monitored item change.")]
    [DisplayName("Callback")]
    [ThrowsNothing]
    [XmlIgnore]
    [PropertyBehaviorAttribute(true)]
    [CanBeNull]
    public EasyDAItemChangedEventHandler Callback { get; set; }


    /// <summary>
    /// Gets a value indicating whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="obj">
    /// An object to compare with this object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the current object is equal to the <paramref name="obj" /> parameter;
    /// otherwise, <c>false</c>.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // A null argument is never equal to an instance.
        if (obj is null)
            return false;
        // The runtime types must match exactly, so a derived instance is never equal to a base
        // instance with the same values. This keeps Equals symmetric between base and derived
        // types.
        if (this.GetType() != obj.GetType())
            return false;

        // The cast cannot fail, because the runtime types were just shown to be identical.
        var source = (EasyDAItemSubscriptionArguments) obj;
        // The argument's static type is this class, so overload resolution picks the protected
        // typed Equals, not this method. No recursion occurs.
        return Equals(source);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object" />.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Base fields and the callback are combined with XOR, matching the fields compared in
        // Equals. Two objects that differ only in callback will usually hash differently.
        return base.GetHashCode() ^ ObjectUtilities.GetHashCode(this.Callback);
    }

    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    /// <returns>
    /// A cloned object.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Cloning goes through the copy constructor. The callback delegate reference is shared
        // with the clone, not duplicated.
        return DeepClone();
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo" /> with information about this object.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> that receives the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> that contains contextual information
    /// about the source or destination.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="info" /> is <c>null</c>.
    /// </exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">
    /// Error while serializing.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // argument validation
        Always.RequiresNotNull(info, nameof(info));

        // Only the base data is written. Callback is never serialized, matching its XmlIgnore
        // marking, so a deserialized instance always has a null callback.
        base.GetObjectData(info, context);
    }

    /// <summary>
    /// Explicit COM member: COM clients read the display text here, and it is always the same as
    /// ToString().
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._EasyDAItemSubscriptionArguments.DisplayString
    {
        get => ToString();
    }

    /// <summary>
    /// Exposes the base SetState to COM clients through the COM interface, because they cannot call
    /// it directly.
    /// </summary>
    [ThrowsNothing]
    void ComTypes._EasyDAItemSubscriptionArguments.SetState(object state)
    {
        base.SetState(state);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">
    /// An object to compare with this object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the current object is equal to the <paramref name="other" /> parameter;
    /// otherwise, <c>false</c>.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] EasyDAItemSubscriptionArguments other)
    {
        // A null argument throws here, so callers must rule out null first, as the == operator and
        // Equals(object) do.
        Always.RequiresNotNull(other, nameof(other));
        // Delegate == compares by target and method, not by reference. Two separately created
        // delegates for the same method on the same target therefore count as equal.
        return base.Equals(other) && other.Callback == this.Callback;
    }

    [NotNull]
    [ThrowsNothing]
    private EasyDAItemSubscriptionArguments DeepClone()
    {
        // The copy constructor copies the base values and the callback, so the clone compares
        // equal to this instance.
        return new EasyDAItemSubscriptionArguments(this);
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Explicit COM member: it returns the runtime type of this instance, and the base call returns
    /// the same as object.GetType().
    /// </summary>
    Type ComTypes._EasyDAItemSubscriptionArguments.GetType()
    {
        return base.GetType();
    }
}
