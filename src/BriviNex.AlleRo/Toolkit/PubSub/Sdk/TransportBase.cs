using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using IServiceProvider = System.IServiceProvider;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Base class for implementing transports of OPC UA PubSub connections and publishers.
/// </summary>
/// <remarks>
/// <para>On its own, this class does not allow sending or receiving messages.</para>
/// </remarks>
[CLSCompliant(false)]
[ComVisible(false)]
[Designable]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public abstract class TransportBase
{
    /// <summary>
    /// Name of the transport mapping
    /// </summary>
    [DefaultValue("")]
    [Description("The name given to the transport mapping.")]
    [DisplayName("Mapping Name")]
    [ThrowsNothing]
    [NotNull]
    public abstract string MappingName { get; }

    /// <summary>
    /// Protected constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected TransportBase([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] [ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection, [NotNull] IServiceProvider serviceProvider)
    {
        // All four arguments are checked before any property is assigned, so a failing check
        // leaves no half-built instance, and the properties marked NotNull can rely on it.
        Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
        Always.RequiresNotNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        // These references are stored as given, not copied, so later changes the caller makes to
        // these objects show through this transport.
        this.DataTypeSchemaHeader = dataTypeSchemaHeader;
        this.PublishedDataSetDataCollection = publishedDataSetDataCollection;
        this.PubSubConnectionData = pubSubConnectionData;
        this.ServiceProvider = serviceProvider;
    }

    /// <summary>
    /// OPC UA data type definitions for an OPC UA Binary encoded byte blob used outside an OPC UA server address space.
    /// </summary>
    [Description("OPC UA data type definitions for an OPC UA Binary encoded byte blob used outside an OPC UA server address space.")]
    [DisplayName("Data Type Schema Header")]
    [NotNull]
    [ThrowsNothing]
    public DataTypeSchemaHeader DataTypeSchemaHeader { get; }

    /// <summary>
    /// Determines whether the transport is started.
    /// </summary>
    [DefaultValue(false)]
    [Description("Determines whether the transport is started.")]
    [DisplayName("Is Started")]
    [ThrowsNothing]
    public bool IsStarted { get; private set; }

    /// <summary>
    /// A collection of published dataset parameters.
    /// </summary>
    [Description("A collection of published dataset parameters.")]
    [DisplayName("Published DataSet Data Collection")]
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    public PublishedDataSetDataTypeCollection PublishedDataSetDataCollection { get; }

    /// <summary>
    /// Configuration parameters for the PubSub connection.
    /// </summary>
    [Description("Configuration parameters for the PubSub connection.")]
    [DisplayName("PubSub Connection Data")]
    [NotNull]
    [ThrowsNothing]
    public PubSubConnectionDataType PubSubConnectionData { get; }

    /// <summary>
    /// Starts the transport.
    /// </summary>
    [Throws(typeof(InvalidOperationException))]
    public virtual void Start()
    {
        // Calling Start twice throws InvalidOperationException rather than being ignored, so a
        // caller cannot start an already started transport by accident.
        Always.RequiresState(!this.IsStarted);

        // Overrides should call this base method so IsStarted stays accurate. If an override calls
        // it after its own startup work, a failed startup leaves IsStarted false.
        this.IsStarted = true;
    }

    /// <summary>
    /// Stops the transport.
    /// </summary>
    [Throws(typeof(InvalidOperationException))]
    public virtual void Stop()
    {
        // Stop without a prior Start throws, which mirrors the check in Start; the two calls must
        // alternate.
        Always.RequiresState(this.IsStarted);

        // After this the transport can be started again, since Start only requires IsStarted to be
        // false.
        this.IsStarted = false;
    }

    /// <summary>
    /// Returns the string representation of this instance.
    /// </summary>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // Gives "TypeName 'ConnectionName'", e.g. UdpTransport 'Conn1'; the connection name is
        // whatever the configuration holds and may be null or empty.
        return this.GetType().Name + " '" + this.PubSubConnectionData.Name + "'";
    }

    /// <summary>
    /// Raised for a change in the condition of the connection.
    /// </summary>
    [Description("Raised for a change in the condition of the connection.")]
    [DisplayName("Connected Condition Changed")]
    [field: NonSerialized]
    public event ConnectedConditionChangedEventHandler ConnectedConditionChanged;

    /// <summary>
    /// Raised when an internal error occurs.
    /// </summary>
    [Description("Raised when an internal error occurs.")]
    [DisplayName("Internal Error")]
    [field: NonSerialized]
    public event DataEventHandler<OperationResult> InternalError;

    /// <summary>
    /// Raises the event <see cref="ConnectedConditionChanged" />.
    /// </summary>
    /// <param name="connectedConditionChangedEventArgs"></param>
    [Throws(typeof(ArgumentNullException))]
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
    protected void OnChannelConnectedConditionChanged([NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
        // A null argument throws here even when no handler is attached, so callers get the same
        // check either way.
        Always.RequiresNotNull(connectedConditionChangedEventArgs, nameof(connectedConditionChangedEventArgs));

        // The null-conditional invoke reads the delegate once, so nothing is raised when there are
        // no subscribers, and a handler removed mid-call does not cause a null reference.
        ConnectedConditionChanged?.Invoke(this, connectedConditionChangedEventArgs);
    }

    /// <summary>
    /// Reports a failure that happens away from any caller's call stack by raising InternalError;
    /// it does not throw the failure itself.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
    protected void InternalFailure([NotNull] OperationResult operationResult)
    {
        Always.RequiresNotNull(operationResult, nameof(operationResult));

        // Each raise wraps the result in a new DataEventArgs instance; handlers run on the thread
        // that called this method.
        InternalError?.Invoke(this, new DataEventArgs<OperationResult>(operationResult)); 
    }

    /// <summary>
    /// Service provider.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected IServiceProvider ServiceProvider { get; }
}
