/*
 * Keeps a companion client per IEasyUAClient in static ConditionalWeakTable fields, and exposes
 * the publish/subscribe one. Each As...Client extension of this class looks up its own table
 * through SerializedGetValue, passing a factory that wraps the client. A ConditionalWeakTable
 * holds at most one value per key, so calls on the same client instance go to the same entry.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.CompilerServices;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;

namespace BriviNex.EasyOpc.UA;

public static partial class IEasyUAClientExtension
{
    #region Internal instances

    /// <summary>
    /// The table does not keep the client alive, and an entry becomes collectable once its client
    /// is.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ConditionalWeakTable<IEasyUAClient, IEasyUAAlarmsAndConditionsClient>
        AlarmsAndConditionsClientTable = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ConditionalWeakTable<IEasyUAClient, IEasyUACertificateManagementClient>
        CertificateManagementClientTable = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ConditionalWeakTable<IEasyUAClient, IEasyUAFileTransferClient> FileTransferClientTable = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ConditionalWeakTable<IEasyUAClient, IEasyUAGlobalDiscoveryClient>
        GlobalDiscoveryClientTable = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ConditionalWeakTable<IEasyUAClient, IEasyUAPublishSubscribeClient>
        PublishSubscribeClientTable = new();

    #endregion

    /// <summary>
    /// Converts this instance to a Publish/Subscribe client over an UA connection with the server.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEasyUAPublishSubscribeClient AsPublishSubscribeClient([NotNull] this IEasyUAClient client)
    {
        // Checked before the lookup, because ConditionalWeakTable rejects a null key.
        Always.RequiresNotNull(client);

        // The factory receives the key itself, so the wrapper is built around this same client
        // instance.
        return PublishSubscribeClientTable.SerializedGetValue(client,
            key => new EasyUAPublishSubscribeClientCore(key));
    }
}
