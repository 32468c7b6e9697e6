/*
 * Reads a server's namespace table through an OPC UA client for a given endpoint. It also exposes
 * the same operation to COM through the _UAServerTables interface, whose members take and return
 * loosely typed values and forward to the typed ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.ComTypes;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData;

/// <summary>
/// Provides access to OPC UA server tables via a client.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAServerTables))]
[Description("Provides access to OPC UA server tables via a client.")]
[Guid("EEE6F64F-325C-4EB4-ADF3-B492370941D5")]
public sealed class UAClientServerTables : IUAServerTables, _UAServerTables
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IEasyUAClient _client;

    /// <summary>
    /// The client is required and is kept for the life of the object; every read goes through it.
    /// </summary>
    public UAClientServerTables([NotNull] IEasyUAClient client)
    {
        client.RequiresNotNull(nameof(client));

        _client = client;
    }

    #region IUAServerTables Members

    public ValueResult<string[]> GetNamespaceTable(UAEndpointDescriptor endpointDescriptor)
    {
        endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));

        // Reads the standard Server_NamespaceArray variable of that endpoint's server as a string
        // array.
        return _client.ReadOneValueNonNull<string[]>(endpointDescriptor, AddressSpace.Standard.UAVariableIds.Server_NamespaceArray);
    }

    #endregion

    #region Explicit IUAServerTables Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAServerTables.DisplayString => this.ToString();

    ValueResult _UAServerTables.GetNamespaceTable(Object endpointDescriptor)
    {
        endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));

        // COM callers pass an Object; a value that is not a UAEndpointDescriptor makes the cast
        // throw InvalidCastException.
        return GetNamespaceTable((UAEndpointDescriptor)endpointDescriptor);
    }

    Type _UAServerTables.GetType() => this.GetType();

    #endregion
}
