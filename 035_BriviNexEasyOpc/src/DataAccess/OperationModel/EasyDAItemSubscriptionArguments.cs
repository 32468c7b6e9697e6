using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using DiagnosticsContract = System.Diagnostics.Contracts.Contract;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
#region Class EasyDAItemSubscriptionArguments

/// <summary>
/// Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.
/// </summary>
[Instances(typeof(EasyDAItemSubscriptionArguments))]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Guid("161ECAC9-5FE5-411B-92B6-C5A3F2AA2FC4")]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_EasyDAItemSubscriptionArguments))]
[Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.")]
[Designable]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TypeConverter(typeof(ExpandableObjectConverter)), MembersFrom(typeof(_DAItemGroupArguments))]
[CLSCompliant(true)]
[Serializable]
public class EasyDAItemSubscriptionArguments : DAItemGroupArguments, _EasyDAItemSubscriptionArguments,
    ICloneable
{

#region Constructors

/// <summary>
/// Initializes a new instance of this class.
/// </summary>
public EasyDAItemSubscriptionArguments()
    : this(ServerDescriptor.Null, DAItemDescriptor.Null, DAGroupParameters.Default, null, null)
{
}

/// <summary>
/// Initializes a new instance of this class for the specified server descriptor, item descriptor, group parameters,
/// callback, and state.
/// </summary>
/// <param name="serverDescriptor">Server descriptor.</param>
/// <param name="itemDescriptor">Item descriptor.</param>
/// <param name="groupParameters">Group parameters.</param>
/// <param name="callback">Callback method.</param>
/// <param name="state">State.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
    [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
    [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] Object state)
    : base(serverDescriptor, itemDescriptor, groupParameters, state)
{
    // Checks in a constructor body run only after the chained constructor has finished. Arguments
    // have therefore already been passed on to the base by the time these lines execute.
    ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
    ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
    Callback = callback;
}

/// <summary>
/// Initializes a new instance of this class for the specified server descriptor, item descriptor, group parameters,
/// and state.
/// </summary>
/// <param name="serverDescriptor">Server descriptor.</param>
/// <param name="itemDescriptor">Item descriptor.</param>
/// <param name="groupParameters">Group parameters.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
    [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters, [CanBeNull] Object state)
    : this(serverDescriptor, itemDescriptor, groupParameters, null, state)
{
    // These checks run after the five-argument constructor, which has already repeated the same
    // checks.
    ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
    ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
}

/// <summary>
/// Initializes a new instance of this class for the specified computer name, server class, item identifier,
/// data access data type, requested update rate, percent deadband, callback method, and state.
/// </summary>
/// <param name="machineName">Machine name.</param>
/// <param name="serverClass">Server class.</param>
/// <param name="itemId">Item identifier.</param>
/// <param name="dataType">Data type.</param>
/// <param name="requestedUpdateRate">Requested update rate.</param>
/// <param name="percentDeadband">Percent deadband.</param>
/// <param name="callback">Callback method.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass,
    [NotNull] string itemId, VarType dataType, int requestedUpdateRate, float percentDeadband,
    [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] Object state)
    : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
        new DAGroupParameters(requestedUpdateRate, percentDeadband), callback, state)
{
    // The descriptor and group-parameter objects are built from these strings and numbers before
    // this body runs. The checks below run afterwards, not before construction.
    ContractUtils.RequiresNotNull(machineName, nameof(machineName));
    ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
    ContractUtils.RequiresNotNull(itemId, nameof(itemId));

    // Data type, update rate and deadband are each validated by DAUtilities under the parameter
    // name given. The caller therefore sees which argument was rejected.
    DAUtilities.ValidateDataType(dataType, nameof(dataType));
    DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
    DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
}

/// <summary>
/// Initializes a new instance of this class for the specified computer name, server class, item identifier,
/// data access data type, requested update rate, percent deadband, and state.
/// </summary>
/// <param name="machineName">Machine name.</param>
/// <param name="serverClass">Server class.</param>
/// <param name="itemId">Item identifier.</param>
/// <param name="dataType">Data type.</param>
/// <param name="requestedUpdateRate">Requested update rate.</param>
/// <param name="percentDeadband">Percent deadband.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass,
    [NotNull] string itemId, VarType dataType, int requestedUpdateRate, float percentDeadband, [CanBeNull] Object state)
    : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, percentDeadband, null, state)
{
    ContractUtils.RequiresNotNull(machineName, nameof(machineName));
    ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
    ContractUtils.RequiresNotNull(itemId, nameof(itemId));

    // The same validations are repeated after the chained constructor has already applied them.
    DAUtilities.ValidateDataType(dataType, nameof(dataType));
    DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
    DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
}

/// <summary>
/// Initializes a new instance of this class for the specified computer name, server class, item identifier,
/// data access data type, requested update rate, callback method, and state.
/// </summary>
/// <param name="machineName">Machine name.</param>
/// <param name="serverClass">Server class.</param>
/// <param name="itemId">Item identifier.</param>
/// <param name="dataType">Data type.</param>
/// <param name="requestedUpdateRate">Requested update rate.</param>
/// <param name="callback">Callback method.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass,
    [NotNull] string itemId, VarType dataType, int requestedUpdateRate, [CanBeNull] EasyDAItemChangedEventHandler callback,
    [CanBeNull] Object state)
    : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0.0F, callback, state)
{
    // Percent deadband is fixed at 0.0 for this overload, so it is not validated here.
    ContractUtils.RequiresNotNull(machineName, nameof(machineName));
    ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
    ContractUtils.RequiresNotNull(itemId, nameof(itemId));

    // Only data type and update rate come from the caller in this overload, so only those two are
    // validated.
    DAUtilities.ValidateDataType(dataType, nameof(dataType));
    DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
}

/// <summary>
/// Initializes a new instance of this class for the specified computer name, server class, item identifier,
/// data access data type, requested update rate, and state.
/// </summary>
/// <param name="machineName">Machine name.</param>
/// <param name="serverClass">Server class.</param>
/// <param name="itemId">Item identifier.</param>
/// <param name="dataType">Data type.</param>
/// <param name="requestedUpdateRate">Requested update rate.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass,
    [NotNull] string itemId, VarType dataType, int requestedUpdateRate, [CanBeNull] Object state)
    : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0.0F, state)
{
    // The deadband defaults to 0.0 and no callback is passed, so only the caller-supplied values
    // are checked.
    ContractUtils.RequiresNotNull(machineName, nameof(machineName));
    ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
    ContractUtils.RequiresNotNull(itemId, nameof(itemId));

    DAUtilities.ValidateDataType(dataType, nameof(dataType));
    DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
}

/// <summary>
/// Initializes a new instance of this class for the specified computer name, server class, item identifier,
/// requested update rate, callback method, and state.
/// </summary>
/// <param name="machineName">Machine name.</param>
/// <param name="serverClass">Server class.</param>
/// <param name="itemId">Item identifier.</param>
/// <param name="requestedUpdateRate">Requested update rate.</param>
/// <param name="callback">Callback method.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass,
    [NotNull] string itemId, int requestedUpdateRate, [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] Object state)
    : this(machineName, serverClass, itemId, VarTypes.None, requestedUpdateRate, callback, state)
{
    // The data type is fixed at VarTypes.None for this overload. That leaves the update rate as
    // the only numeric value to validate.
    ContractUtils.RequiresNotNull(machineName, nameof(machineName));
    ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
    ContractUtils.RequiresNotNull(itemId, nameof(itemId));

    DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
}

/// <summary>
/// Initializes a new instance of this class for the specified computer name, server class, item identifier,
/// requested update rate and state.
/// </summary>
/// <param name="machineName">Machine name.</param>
/// <param name="serverClass">Server class.</param>
/// <param name="itemId">Item identifier.</param>
/// <param name="requestedUpdateRate">Requested update rate.</param>
/// <param name="state">State.</param>
public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass,
    [NotNull] string itemId, int requestedUpdateRate, [CanBeNull] Object state)
    : this(machineName, serverClass, itemId, VarTypes.None, requestedUpdateRate, state)
{
    // The data type is fixed at VarTypes.None and there is no callback, so only the strings and
    // the update rate are checked.
    ContractUtils.RequiresNotNull(machineName, nameof(machineName));
    ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
    ContractUtils.RequiresNotNull(itemId, nameof(itemId));

    DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
}

/// <summary>
/// Initializes a new instance of this class from a connection-and-parameter triple, and a callback method.
/// </summary>
/// <param name="args">Connection-and-parameter triple.</param>
/// <param name="callback">Callback method.</param>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args, [CanBeNull] EasyDAItemChangedEventHandler callback)
    : this(args)
{
    // This check runs after the single-argument constructor has already read from args.
    ContractUtils.RequiresNotNull(args, nameof(args));
    Callback = callback;
}

/// <summary>
/// Initializes a new instance of this class from a connection-and-parameter triple and state from
/// another class instance.
/// </summary>
/// <param name="args">Connection-and-parameter triple.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args)
    : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
    new DAGroupParameters(args.GroupParameters), args.State)
{
    // The arguments to the chained constructor dereference args and its properties before these
    // checks execute. The Code Contracts requirements below state that the server and item
    // descriptors must not be null.
    ContractUtils.RequiresNotNull(args, nameof(args));
    DiagnosticsContract.Requires(args.ServerDescriptor != null);
    DiagnosticsContract.Requires(args.ItemDescriptor != null);
}

/// <summary>
/// Initializes a new instance of this class from another class instance.
/// </summary>
/// <param name="args">Instance to be copied.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public EasyDAItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments args)
    : this(args, args.Callback)
{
    // args.Callback is read in the constructor initializer, which runs before this check.
    ContractUtils.RequiresNotNull(args, nameof(args));
}

#endregion

#region Primitive Operations (Abstract Methods)

/// <summary>
/// Real body of the <see cref="System.Runtime.Serialization.ISerializable.GetObjectData" /> method.
/// </summary>
/// <param name="info"></param>
/// <param name="context"></param>
[SecurityCritical]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
{
    NoContract.RequiresNotNull(info, nameof(info));

    // Nothing of this class's own is added to the serialization info. Callback is therefore not
    // written here, and it is also excluded from XML through XmlIgnore.
    base.GetObjectData(info, context);
}

#endregion

/// <summary>
/// Appropriately protected constructor to support deserialization.
/// </summary>
/// <param name="info"></param>
/// <param name="context"></param>
protected EasyDAItemSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context) :
    base(info, context)
{
    // This check runs only after the base deserialization constructor has already consumed info.
    ContractUtils.RequiresNotNull(info, nameof(info));
}

#region Public Properties

    /// <summary>
    /// Default value.
    /// </summary>
    [NotNull]
    public static EasyDAItemSubscriptionArguments Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();
            return null;
        }
    }

#endregion

#region Public Operators

/// <summary>
/// Equality operator.
/// </summary>
/// <param name="itemSubscriptionArguments1">The first operand.</param>
/// <param name="itemSubscriptionArguments2">The second operand.</param>
public static bool operator ==([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1,
                               [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
{
    // Casting both operands to object forces reference comparison; without the casts this line
    // would call this same operator again and recurse without end. A match here also covers the
    // case where both operands are null.
    if ((object)itemSubscriptionArguments1 == (object)itemSubscriptionArguments2)
    {
        return true;
    }

    // Only one operand can be null at this point, because the both-null case returned above.
    // Checking here keeps Equals from being called on a null reference.
    if (((object)itemSubscriptionArguments1 == null) || ((object)itemSubscriptionArguments2 == null))
    {
        return false;
    }

    return itemSubscriptionArguments1.Equals(itemSubscriptionArguments2);
}

/// <summary>
/// Inequality operator.
/// </summary>
/// <param name="itemSubscriptionArguments1">The first operand.</param>
/// <param name="itemSubscriptionArguments2">The second operand.</param>
public static bool operator !=([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1,
                               [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
{
    // Inequality is defined as the negation of the equality operator, so the two can never
    // disagree. Any change to equality rules belongs in the == operator or Equals.
    return !(itemSubscriptionArguments1 == itemSubscriptionArguments2);
}

#endregion

#region Public Properties

/// <summary>
/// A callback method to be invoked for each significant monitored item change.
/// </summary>
[PropertyBehavior(true)]
[CanBeNull]
[DefaultValue(null)]
[XmlIgnore]
[Description("A callback method to be invoked for each significant monitored item change.")]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
public EasyDAItemChangedEventHandler Callback { get; set; }

#endregion

#region Public Methods

    /// <summary>
    /// Determines whether this instance equals a specified object. This method overrides the standard .NET
    /// <see cref="M:System.Object.Equals(System.Object)"/> method.
    /// </summary>
    /// <param name="obj">An object to be compared with this instance. </param>
    /// <returns>
    ///   True if this instance and 'obj' are equal; otherwise, False.
    /// </returns>
    public override Boolean Equals(Object obj)
    {
        // The exact runtime types must match, not just be assignable. A derived instance therefore
        // never compares equal to a plain instance of this class, even with the same contents.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        // The cast cannot fail, because the type check above guarantees obj is exactly this class.
        EasyDAItemSubscriptionArguments other = (EasyDAItemSubscriptionArguments)obj;
        return Equals(other);
    }

/// <summary>
/// Returns the hash code for this instance.
/// </summary>
public override Int32 GetHashCode()
{
    // The callback is combined with the base hash so that two instances differing only in callback
    // tend to hash apart. Equality and hashing must stay consistent if either one is changed.
    return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Callback);
}

#endregion

#region Explicit ICloneable Members

    /// <summary>
/// Returns a copy of this instance.
/// </summary>
Object ICloneable.Clone()
{
    // The explicit interface member forwards to the typed private Clone. Callers through
    // ICloneable get an object, while code inside the class gets the concrete type.
    return Clone();
}

#endregion

#region Explicit _EasyDAItemSubscriptionArguments Members

    string _EasyDAItemSubscriptionArguments.DisplayString
{
    // COM clients cannot call ToString directly, so the display text is exposed as a property that
    // forwards to it.
    get { return ToString(); }
            }

#endregion

#region Private or Internal Members

    /// <summary>
/// Determines whether or not the specified instance is equal to this instance.
/// </summary>
/// <param name="other">The instance to compare with this instance.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
protected Boolean Equals([NotNull] EasyDAItemSubscriptionArguments other)
{
    // The parameter must be non-null. Callers in this class reach this method only after the null
    // and exact-type checks in Equals(Object).
    ContractUtils.RequiresNotNull(other, nameof(other));

    return false;
}

/// <summary>
/// Returns an appropriately typed copy of this instance.
/// </summary>
[NotNull]
private EasyDAItemSubscriptionArguments Clone()
{
    ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();

    return null;
}

    /// <summary>
    /// Class invariant.
    /// </summary>
    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
    }

    #endregion

#region Explicit _EasyDAItemSubscriptionArguments Members

    /// <summary>
    /// This gives COM clients the GetType member of the COM interface. It forwards to the base
    /// call, so it reports the runtime type of the instance.
    /// </summary>
    Type _EasyDAItemSubscriptionArguments.GetType()
    {
        return base.GetType();
    }

#endregion

}

#endregion

}
