#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Reactive
{
#region Class UAWriteValueObserver

/// <summary>
/// Factory methods that infer the observer's value type from the type argument.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UAWriteValueObserver
{
    [NotNull]
    public static UAWriteValueObserver<TValue> Create<TValue>([NotNull] UAAttributeArguments attributeArguments)
    {
        // Validate arguments
        ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
        // Both overloads require non-null arguments and return a non-null observer.
        ContractUtils.EnsuresNotNullResult<UAWriteValueObserver<TValue>>();
        return new UAWriteValueObserver<TValue>(UAClientReactive.DefaultClientSelector, attributeArguments);
    }

    [NotNull]
    public static UAWriteValueObserver<TValue> Create<TValue>([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // Validate arguments
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        // The endpoint and node are both required; a null for either throws.
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.EnsuresNotNullResult<UAWriteValueObserver<TValue>>();
        return Create<TValue>(new UAAttributeArguments(endpointDescriptor, nodeDescriptor));
    }
}

#endregion

#region Class UAWriteValueObserver<TValue>

[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public sealed class UAWriteValueObserver<TValue> : UAClientReactive, IObserver<TValue>
{
    #region Construction

    /// <summary>
    /// Uses the given selector for clients and the given arguments for every write.
    /// </summary>
    public UAWriteValueObserver([NotNull] EasyUAClientSelector clientSelector, [NotNull] UAAttributeArguments attributeArguments)
        : base(clientSelector, DefaultAliasProvider)
    {
        // Validate arguments
        ContractUtils.RequiresNotNull(clientSelector, "clientSelector");
        ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
        AttributeArguments = attributeArguments;
    }

    /// <summary>
    /// Copy constructor. The base copies the selector into a new selector object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public UAWriteValueObserver([NotNull] UAWriteValueObserver<TValue> writeValueObserver)
        : base(writeValueObserver)
    {
        // Validate arguments
        ContractUtils.RequiresNotNull(writeValueObserver, "writeValueObserver");
        AttributeArguments = new UAAttributeArguments(writeValueObserver.AttributeArguments);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private UAWriteValueObserver([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Validate arguments
        ContractUtils.RequiresNotNull(info, "info");
        AttributeArguments = (UAAttributeArguments)info.GetValue("AttributeArguments", typeof(UAAttributeArguments));
    }

    #endregion

#if false // The older base's pooled client return; the current base, UAClientReactive, has no ReturnClient (its clients come from EasyUAClientCoreProvider).
    #region Destruction

    // Destructor
    ~UAWriteValueObserver()
    {
        // Returns a client that is still held when the observer is collected without OnCompleted.
        if (_client != null)
            ReturnClient(_client);
    }

    #endregion
#endif

    #region Operators

    public static bool operator ==([CanBeNull] UAWriteValueObserver<TValue> left, [CanBeNull] UAWriteValueObserver<TValue> right)
    {
        // Uses Equals(object, object), so nulls are handled without a dereference.
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] UAWriteValueObserver<TValue> left, [CanBeNull] UAWriteValueObserver<TValue> right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Invariant

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The lock object and the attribute arguments are non-null for the instance's whole
        // lifetime.
        Contract.Invariant(_serialize != null);
        Contract.Invariant(AttributeArguments != null);
    }

    #endregion

    #region Private data

    /// <summary>
    /// Guards lazy creation and release of _client between OnNext and OnCompleted.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();

    /// <summary>
    /// Null until the first OnNext, and set back to null after OnCompleted.
    /// </summary>
    [CanBeNull]
    private IEasyUAClient _client;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the attribute arguments.
    /// </summary>
    /// <value>
    /// The attribute arguments.
    /// </value>
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.")]
    public UAAttributeArguments AttributeArguments { get; private set; }

    #endregion

    #region Methods

    #region Public

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;

        // The cast cannot fail, because the exact runtime type was checked above.
        var other = (UAWriteValueObserver<TValue>)obj;

        return Equals(other);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] UAWriteValueObserver<TValue> other)
    {
        if (other == null)
            return false;

        // Equal only when both the selector and the attribute arguments match.
        return
            base.Equals(other) &&
            AttributeArguments.Equals(other.AttributeArguments);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // XOR of the two component hashes. Unchecked keeps any arithmetic from throwing.
            return
                base.GetHashCode() ^
                AttributeArguments.GetHashCode();
        }
    }

    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Each call writes one value synchronously. A null value is passed through as is, typed as
    /// TValue.
    /// </summary>
    public void OnNext([CanBeNull] TValue value)
    {
        var valueType = typeof(TValue);
        var endpointDescriptor = AttributeArguments.EndpointDescriptor;
        var nodeDescriptor = AttributeArguments.NodeDescriptor;
        // The attribute ID comes from the stored arguments, not from the constructor defaults of
        // the write arguments.
        var valueArguments = new UAWriteValueArguments(endpointDescriptor, nodeDescriptor, value, valueType)
            {AttributeId = AttributeArguments.AttributeId};

        // Only one thread obtains a client, so concurrent first calls do not each take one.
        lock (_serialize)
        {
            if (_client == null)
                _client = ObtainClient();
        }

        // The write runs outside the lock, so writes from different threads are not serialized by
        // it.
        _client.WriteValue(valueArguments);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public void OnError(Exception error)
    {
        // Requires a non-null error. Nothing is written and the client is kept.
        NoContract.RequiresNotNull(error, "error");
    }

    public void OnCompleted()
    {
        // Releases the client at most once. A later OnNext obtains a new one.
        lock (_serialize)
        {
            _client = null;
        }
    }

    [SecurityCritical]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");
        // The key "AttributeArguments" must match the name the deserialization side reads.
        base.GetObjectData(info, context);
        info.AddValue("AttributeArguments", AttributeArguments);
    }

    #endregion

    #region Private

    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private UAWriteValueObserver<TValue> DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<UAWriteValueObserver<TValue>>();
        return new UAWriteValueObserver<TValue>(this);
    }

    #endregion Private

    #endregion
}

#endregion
}
