/*
 * Walks each connection of a PubSub configuration and asks it to refresh its header layout URIs,
 * passing the force flag through unchanged.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="PubSubConfigurationDataType"/> type.
/// </summary>
[CLSCompliant(false), ComVisible(false)]
public static class PubSubConfigurationDataTypeExtension
{
    public static void RefreshHeaderLayoutUris(
        [NotNull] this PubSubConfigurationDataType pubSubConfigurationDataType, bool force)
    {
        // Fails before Connections is read if the configuration is null.
        Always.RequiresNotNull(pubSubConfigurationDataType, nameof(pubSubConfigurationDataType));

        pubSubConfigurationDataType.Connections.ForEach(connectionData =>
        {
            connectionData.RefreshHeaderLayoutUris(force);
        });
    }
}
