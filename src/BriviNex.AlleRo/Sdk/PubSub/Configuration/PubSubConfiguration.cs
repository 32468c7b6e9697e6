using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// PubSub configuration.
/// </summary>
[PublicAPI]
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class PubSubConfiguration : PubSubObject<PubSubConfigurationDataType>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubConfiguration"/> class.
    /// </summary>
    /// <param name="parent">The parent PubSub component.</param>
    public PubSubConfiguration([CanBeNull] PubSubComponent parent)
        : this(parent, new PubSubConfigurationDataType())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubConfiguration"/> class with the
    /// specified PubSub configuration data.
    /// </summary>
    /// <param name="parent">The parent PubSub component.</param>
    /// <param name="pubSubConfigurationData">The PubSub configuration data.</param>
    public PubSubConfiguration(
        [CanBeNull] PubSubComponent parent, [NotNull] PubSubConfigurationDataType pubSubConfigurationData)
        : this(
            parent, Always.PassThroughNonNull(pubSubConfigurationData, nameof(pubSubConfigurationData)), new())
    {
    }

    /// <summary>
    /// Connections are keyed by Data.Name, so a name must not change while its connection is in
    /// this collection or lookup and removal by name fail.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private readonly KeyedCollection<string, PubSubConnection> _connections = new SelectorDefinedKeyedCollection<string, PubSubConnection>(
        connection => connection.Data.Name);

    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubConfiguration"/> class with the
    /// specified PubSub configuration data and header data.
    /// </summary>
    /// <param name="parent">The parent PubSub component.</param>
    /// <param name="pubSubConfigurationData">The PubSub configuration data.</param>
    /// <param name="dataTypeSchemaHeader">The PubSub configuration schema header.</param>
    public PubSubConfiguration(
        [CanBeNull] PubSubComponent parent, [NotNull] PubSubConfigurationDataType pubSubConfigurationData,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader)
        : base(
            parent, Always.PassThroughNonNull(pubSubConfigurationData, nameof(pubSubConfigurationData)),
            Always.PassThroughNonNull(pubSubConfigurationData, nameof(pubSubConfigurationData)).Enabled)
    {
        // The header is checked after the base constructor has run, so a null header fails only
        // once the base and its status exist.
        Always.RequiresNotNull(
            dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));

        this.DataTypeSchemaHeader = dataTypeSchemaHeader;

        // Connections already present in the data are wrapped here; a duplicate name in that data
        // makes the keyed collection reject the second one.
        this.Data.Connections.ForEach(
            pubSubConnectionData => AfterConnectionDataAdded(pubSubConnectionData));
    }

    #region " Static methods "

    /// <summary>
    /// Gets the network interface and URI from the network address.
    /// </summary>
    /// <param name="networkAddress">The network address.</param>
    /// <param name="name">The value result's property name.</param>
    /// <returns>Value result of the network interface and URI.</returns>
    [NotNull]
    internal static ValueResult<(string NetworkInterface, string Uri)> GetNetworkInterfaceAndUriStringFromNetworkAddress(
        [CanBeNull] ExtensionObject networkAddress, [NotNull] string name)
    {
        // A null or wrong-typed network address yields a failed result carrying the given name,
        // not an exception.
        var networkAddressUrlDataTypeResult =
            ExtensionObjectUtilities.GetBodyNotNull<NetworkAddressUrlDataType>(networkAddress, name);
        if (!networkAddressUrlDataTypeResult.Succeeded)
        {
            return ValueResult.FromFailed<(string NetworkInterface, string Uri)>(networkAddressUrlDataTypeResult);
        }
        var networkAddressUrlDataType = networkAddressUrlDataTypeResult.Value;

        // Missing interface or URL become empty strings, so a successful result never holds nulls.
        var networkInterface = networkAddressUrlDataType.NetworkInterface ?? string.Empty;
        var uri = networkAddressUrlDataType.Url ?? string.Empty;

        return ValueResult.Success((networkInterface, uri));
    }

    #endregion // Static methods

    #region " Properties "

    /// <summary>
    /// Gets the PubSub connections.
    /// </summary>
    [ItemNotNull, NotNull]
    public IReadOnlyList<PubSubConnection> Connections => this._connections;

    /// <summary>
    /// Gets the PubSub configuration schema header.
    /// </summary>
    [NotNull]
    public DataTypeSchemaHeader DataTypeSchemaHeader { get; }

    #endregion // Properties

    #region " Operations "

    /// <summary>
    /// Adds PubSub connection data.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub connection data.</param>
    /// <returns>
    /// True if successful; false if already exists.
    /// </returns>
    public bool AddConnectionData([NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
        Always.RequiresNotNull(
            pubSubConnectionData.Name, $"{nameof(pubSubConnectionData)}.{nameof(pubSubConnectionData.Name)}");

        // Uniqueness is checked against the wrapped connections, not the raw data list; a rejected
        // duplicate leaves the data untouched.
        if (this._connections.Contains(pubSubConnectionData.Name))
        {
            return false; // Already exists
        }

        // The data is added before the wrapper is built, keeping Data.Connections and Connections
        // in step.
        this.Data.Connections.Add(pubSubConnectionData);
        AfterConnectionDataAdded(pubSubConnectionData);
        return true;
    }

    /// <summary>
    /// Adds a copy of a connection data collection.
    /// </summary>
    /// <param name="pubSubConnectionDataCollection">The PubSub connection data collection.</param>
    public void AddConnectionDataCollection([ItemCanBeNull, NotNull] PubSubConnectionDataTypeCollection pubSubConnectionDataCollection)
    {
        Always.RequiresNotNull(pubSubConnectionDataCollection, nameof(pubSubConnectionDataCollection));

        pubSubConnectionDataCollection.ForEach(
            data =>
            {
                // Null entries are skipped and duplicates are dropped silently, because each
                // entry's false result is ignored.
                if (data is not null)
                {
                    AddConnectionData(data);
                }
            });
    }

    /// <summary>
    /// Finds the specified connection by PubSub connection data.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub connection data.</param>
    /// <returns>The PubSub connection.</returns>
    [CanBeNull]
    public PubSubConnection FindConnection(
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        return FindConnection(Always.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)).Name);
    }

    /// <summary>
    /// Finds the specified connection by PubSub connection name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The PubSub connection.</returns>
    [CanBeNull]
    public PubSubConnection FindConnection([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        return this._connections.Find(name);
    }

    /// <summary>
    /// Gets the specified connection by PubSub connection data.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub connection data.</param>
    /// <returns>The PubSub connection.</returns>
    [NotNull]
    public PubSubConnection GetConnection(
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        return GetConnection(Always.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)).Name);
    }

    /// <summary>
    /// Gets the specified connection by PubSub connection name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The PubSub connection.</returns>
    [NotNull]
    public PubSubConnection GetConnection([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        // A missing name makes the keyed indexer throw KeyNotFoundException.
        return this._connections[name];
    }

    /// <summary>
    /// Removes the specified PubSub connection data.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub connection data.</param>
    /// <returns>
    /// True if successful; false if did not exist.
    /// </returns>
    public bool RemoveConnectionData(
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
        Always.RequiresNotNull(
            pubSubConnectionData.Name, $"{nameof(pubSubConnectionData)}.{nameof(pubSubConnectionData.Name)}");

        if (!this._connections.Contains(pubSubConnectionData.Name))
        {
            return false;
        }

        var storedConnectionData = GetConnection(pubSubConnectionData).Data;
        // The wrapper is detached, with Stopping raised, before the data entry goes away.
        BeforeConnectionDataRemoved(pubSubConnectionData);
        // Removal from the data list is by the stored object found by name, so the passed object
        // need not be the stored one.
        this.Data.Connections.Remove(storedConnectionData);
        return true;
    }

    #endregion // Instance operations

    #region " Events "

    /// <summary>
    /// Event handler that is called when a PubSub connection is adding.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<PubSubConnection> ConnectionAdding;

    /// <summary>
    /// Event handler that is called when a PubSub connection is removed.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<PubSubConnection> ConnectionRemoved;

    #endregion // Events

    #region " Virtual methods "

    /// <summary>
    /// Creates a PubSub connection from a PubSub connection data.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub connection data.</param>
    /// <returns>PubSub connection.</returns>
    [NotNull]
    protected virtual PubSubConnection CreateConnection([NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));

        return new(this, pubSubConnectionData);
    }

    /// <summary>
    /// Returns a value indicating whether the PubSub configuration is enabled.
    /// </summary>
    /// <returns>A value indicating whether the PubSub configuration is enabled.</returns>
    protected internal override bool GetEnabled()
    {
        return this.Data.Enabled;
    } // GetEnabled

    /// <summary>
    /// Sets a value indicating whether the PubSub configuration is enabled.
    /// </summary>
    /// <param name="enabled">A value indicating whether the PubSub configuration is enabled.</param>
    protected internal override void SetEnabled(bool enabled)
    {
        this.Data.Enabled = enabled;
    } // SetEnabled

    #endregion // Virtual methods

    // ---------------
    // helpers
    // ---------------

    private void AfterConnectionDataAdded(
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        // Subclasses can override CreateConnection to supply a derived connection type.
        var connection = CreateConnection(pubSubConnectionData);
        // Adding fires before the connection is in the collection or started, so handlers can
        // subscribe to Starting in time.
        ConnectionAdding?.Invoke(this, new(connection));
        this._connections.Add(connection);
        AddChild(connection);
    }

    private void BeforeConnectionDataRemoved(
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        // The connection is found by name, so the caller's data object need not be the stored one.
        var connection = GetConnection(pubSubConnectionData);
        RemoveChild(connection);
        this._connections.Remove(connection);
        // Removed fires only after the connection is stopped and gone from the collection.
        ConnectionRemoved?.Invoke(this, new(connection));
    }
}
