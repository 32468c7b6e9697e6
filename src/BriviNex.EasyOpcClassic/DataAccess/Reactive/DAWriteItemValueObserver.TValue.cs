using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Reactive
{

#region DAWriteItemValueObserver

/// <summary>
/// An observer that writes the values it receives to the specified item.
/// </summary>
/// <typeparam name="TValue">Type of the values to be written.</typeparam>
/// <remarks>
/// The observer is suitable for passing to the <see cref="IObservable{T}.Subscribe" />
/// methods in the Rx.NET. It basically writes every value it receives in its <see cref="IObserver{TValue}.OnNext" /> method,
/// and ignores the <see cref="IObserver{TValue}.OnError" /> methods.
/// </remarks>
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ComVisible(false)]
[Serializable]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public sealed class DAWriteItemValueObserver<TValue> : DAClientReactive, IObserver<TValue>
{
#region Construction

    /// <summary>
    /// Uses a fresh default DAItemArguments, so the target item is whatever that default describes
    /// until set otherwise.
    /// </summary>
    public DAWriteItemValueObserver()
        : this(DefaultClientSelector, DefaultAliasProvider, new DAItemArguments())
    {
    }

    public DAWriteItemValueObserver([NotNull] EasyDAClientSelector clientSelector, [NotNull] IAliasProvider aliasProvider,
        [NotNull] DAItemArguments itemArguments)
        : base(clientSelector, aliasProvider)
    {
        ContractUtils.RequiresNotNull(clientSelector, "clientSelector");
        ContractUtils.RequiresNotNull(aliasProvider, "aliasProvider");
        ContractUtils.RequiresNotNull(itemArguments, "itemArguments");

        // Stored without cloning, unlike the selector, so the caller's object is shared with this
        // observer.
        _itemArguments = itemArguments;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public DAWriteItemValueObserver([NotNull] DAWriteItemValueObserver<TValue> writeItemValueObserver) : base(writeItemValueObserver)
    {
        ContractUtils.RequiresNotNull(writeItemValueObserver, "writeItemValueObserver");
        // The item arguments object is shared with the source, not copied; the client is never
        // copied, so a clone obtains its own.
        _itemArguments = writeItemValueObserver.ItemArguments;
    }

    /// <exception cref="ArgumentNullException"><paramref name="info" /> is a null reference (Nothing in Visual Basic).</exception>
    /// <exception cref="SerializationException">The class name is a null reference (Nothing in Visual Basic) or HResult is zero (0).</exception>
    private DAWriteItemValueObserver([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
        // The key "ItemArguments" is the one this type's GetObjectData adds.
        _itemArguments = (DAItemArguments) info.GetValue("ItemArguments", typeof(DAItemArguments));
    }

#if false // The older base's pooled client return; the 5.84 base, DAClientReactive, has no ReturnClient (its clients come from EasyDAClientCoreProvider).
    /// <summary>
    /// The finalizer returns a client left unreturned when OnCompleted was never called; by then
    /// other finalizable objects may already be finalized.
    /// </summary>
    ~DAWriteItemValueObserver()
    {
        if (_client != null)
            ReturnClient(_client);
    }
#endif

    #region Class Invariant

    /// <summary>
    /// Defines invariant conditions for the class.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_itemArguments != null);
        // _serialize guards obtaining and returning the client between OnNext and OnCompleted.
        Contract.Invariant(_serialize != null);
    }

    #endregion

    #endregion

#region Public Operators

    /// <summary>
    /// Returns a <see cref="Boolean" /> that indicates whether the values of two <see cref="DAWriteItemValueObserver{TValue}" /> objects are equal.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>
    /// <b>true</b> if left and right are equal; otherwise, <b>false</b>.
    /// </returns>
    public static bool operator ==([CanBeNull] DAWriteItemValueObserver<TValue> left, [CanBeNull] DAWriteItemValueObserver<TValue> right)
    {
        // The casts to object in these checks avoid recursing into this operator.
        if (ReferenceEquals(left, right))
            return true;
        if (((object)left == null) || ((object)right == null))
            return false;
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether the values of two specified <see cref="DAWriteItemValueObserver{TValue}" /> objects are not equal.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>
    /// <b>true</b> if left and right are not equal; otherwise, <b>false</b>.
    /// </returns>
    public static bool operator !=([CanBeNull] DAWriteItemValueObserver<TValue> left, [CanBeNull] DAWriteItemValueObserver<TValue> right)
    {
        return (!(left == right));
    }

#endregion

#region Public Properties

    /// <summary>
    /// Contains OPC server and item descriptors which specify where the value is to be written.
    /// </summary>
    /// <value>
    /// An <see cref="DAItemArguments" />. The default value is <see cref="DAItemArguments" /> constructed with default constructor.
    /// </value>
    [Description("Contains an OPC server and item descriptors.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [NotNull]
    public DAItemArguments ItemArguments
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAItemArguments>();
            return _itemArguments;
        }
    }

    [CanBeNull]
    private IEasyDAClient _client;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly DAItemArguments _itemArguments;

    [NotNull]
    private readonly object _serialize = new object();

#endregion

#region Public Methods

    /// <exception cref="ArgumentNullException"><paramref name="other" /> is a null reference (Nothing in Visual Basic).</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    public bool Equals([CanBeNull] DAWriteItemValueObserver<TValue> other)
    {
        if ((object)other == null)
            return false;
        // The base comparison covers the selector; the client held at run time takes no part in
        // equality.
        return (base.Equals(other)) && (_itemArguments.Equals(other.ItemArguments));
    }

    public override bool Equals(object obj)
    {
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        DAWriteItemValueObserver<TValue> typedObj = (DAWriteItemValueObserver<TValue>) obj;
        return Equals(typedObj);
    }

    public override int GetHashCode()
    {
        // XOR of the two parts; it is consistent with Equals because both fields take part in
        // both.
        return (base.GetHashCode() ^ _itemArguments.GetHashCode());
    }

    public override object Clone()
    {
        return DeepClone();
    }

    #region IObserver<T> implementation

    /// <summary>
    /// Provides the observer with new data.
    /// </summary>
    /// <param name="value">The current notification information.</param>
    public void OnNext([CanBeNull] TValue value)
    {
        // Only obtaining the client is locked; the write runs outside the lock, so OnCompleted on
        // another thread can return the client during a write or set it to null before the write
        // reads it.
        lock (_serialize)
        {
            // ensure we have a client
            if (_client == null)
                _client = ObtainClient();
        }
        // OnNext basically writes the value
        _client.WriteItemValue(ItemArguments.ServerDescriptor, ItemArguments.ItemDescriptor, value);
    }

    /// <summary>
    /// Notifies the observer of a failure in the sense of Reactive.NET.
    /// This method is not related to exceptions that might be thrown due to invalid write etc.
    /// </summary>
    /// <param name="error">An object that provides additional information about the error.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public void OnError(Exception error)
    {
    }

    /// <summary>
    /// Notifies the observer that the provider has finished sending push-based notifications.
    /// </summary>
    public void OnCompleted()
    {
        lock (_serialize)
        {
            // Now, do not use the client anymore; a later OnNext obtains a new one.
            _client = null;
        }
    }

    #endregion

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info" /> is a null reference (Nothing in Visual Basic).</exception>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("ItemArguments", ItemArguments);
    }

    [NotNull]
    private DAWriteItemValueObserver<TValue> DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<DAWriteItemValueObserver<TValue>>();
        return new DAWriteItemValueObserver<TValue>(this);
    }

#endregion
}

#endregion

#if false // An older copy of the DAWriteItemValueObserver factory on the older base; 015's newer copy is built.
#region class DAWriteItemValueObserver

/// <summary>
/// Factory methods around <see cref="DAWriteItemValueObserver{TValue}" />, which is an observer that writes every received value
/// to the specified OPC item.
/// </summary>
[ComVisible(false)]
public static class DAWriteItemValueObserver
{
#region Public Static Methods

    /// <summary>
    /// Creates a <see cref="DAWriteItemValueObserver{TValue}" />.
    /// </summary>
    /// <param name="itemArguments">
    /// OPC item address (server descriptor and item descriptor).
    /// </param>
    [NotNull]
    public static DAWriteItemValueObserver<TValue> Create<TValue>([NotNull] DAItemArguments itemArguments)
    {
        ContractUtils.RequiresNotNull(itemArguments, "itemArguments");
        ContractUtils.EnsuresNotNullResult<DAWriteItemValueObserver<TValue>>();

        // Passes the current default selector, which the base constructor clones.
        return new DAWriteItemValueObserver<TValue>(DAReactive.DefaultClientSelector, itemArguments);
    }

    /// <summary>
    /// Creates a <see cref="DAWriteItemValueObserver{TValue}" />.
    /// </summary>
    /// <param name="serverDescriptor">
    /// The descriptor for OPC server to be used.
    /// </param>
    /// <param name="itemDescriptor">
    /// The descriptor of item which is to be monitored.
    /// </param>
    [NotNull]
    public static DAWriteItemValueObserver<TValue> Create<TValue>(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        ContractUtils.EnsuresNotNullResult<DAWriteItemValueObserver<TValue>>();

        return new DAWriteItemValueObserver<TValue>(DAReactive.DefaultClientSelector,
            new DAItemArguments(serverDescriptor, itemDescriptor));
    }

    /// <summary>
    /// Creates a <see cref="DAWriteItemValueObserver{TValue}" />.
    /// </summary>
    /// <param name="machineName">
    /// The node name of the computer where the OPC server whose values are to be monitored is running. Can be null (for local computer).
    /// </param>
    /// <param name="serverClass">
    /// The OPC server to monitor. Pass a null reference if a server is specified by an OPC URL.
    /// </param>
    /// <param name="itemId">
    /// The identification of the item in the OPC server. May be URL.
    /// </param>
    [NotNull]
    public static DAWriteItemValueObserver<TValue> Create<TValue>(
        [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.EnsuresNotNullResult<DAWriteItemValueObserver<TValue>>();

        // The three strings are all required here, even though a null machine name or server class
        // would otherwise indicate the local computer or a URL-specified server.
        return Create<TValue>(new DAItemArguments(machineName, serverClass, itemId));
    }

#endregion

}

#endregion

#endif

}
