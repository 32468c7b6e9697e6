using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Annotations;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.LiveMapping;

/// <summary>
/// Context for executing OPC-UA mapping principals.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public sealed class UAClientOperationContext : AbstractOperationContext
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientOperationContext"/> class.
    /// </summary>
    /// <param name="clientMapper">Client mapper.</param>
    public UAClientOperationContext([NotNull] UAClientMapper clientMapper)
    {
        // Contract
        Always.RequiresNotNull(clientMapper, nameof(clientMapper));

        // The mapper is stored as given; registrations never replace it, so every operation
        // collected here targets this one mapper.
        ClientMapper = clientMapper;
        // Each operation kind gets its own dictionary, so a mapping registered for read and for
        // subscribe lands in both and the two are executed independently.
        ReadDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
        SubscribeDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
        UnsubscribeDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
        WriteDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
    }

    /// <summary>
    /// Gets the client mapper.
    /// </summary>
    [NotNull]
    public UAClientMapper ClientMapper { get; }

    /// <summary>
    /// Gets the dictionary of read data mappings.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> ReadDataDictionary { get; }

    /// <summary>
    /// Gets the dictionary of subscribe data mappings.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> SubscribeDataDictionary { get; }

    /// <summary>
    /// Gets the dictionary of unsubscribe data mappings.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> UnsubscribeDataDictionary { get; }

    /// <summary>
    /// Gets the dictionary of write data mappings.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> WriteDataDictionary { get; }

    /// <summary>
    /// Registers a read data mapping.
    /// </summary>
    /// <exception cref="ExecutionException">[BriviNex.{8DBF280A}]
    ///   <para><paramref name="clientDataMapping"/>.<see cref="UAClientDataMapping.MappingSource"/>
    ///     is missing the <see cref="UAReadParameters"/>.</para>
    /// </exception>
    public void RegisterReadData([NotNull] UAClientDataMapping clientDataMapping)
    {
        // Contract
        Always.RequiresNotNull(clientDataMapping, nameof(clientDataMapping));

        // Check
        if (clientDataMapping.MappingSource != null && clientDataMapping.MappingSource.ReadParameters == null)
            throw new ExecutionException(Resource1.UAMapper_DataMissingReadParameters).SetErrorId(@"BriviNex.{8DBF280A}");

        // Registration only records the mapping; nothing is read from the server here. A mapping
        // with a null MappingSource passes the check above and is still recorded.
        RegisterOperation(clientDataMapping, ReadDataDictionary);
    }

    /// <summary>
    /// Registers a subscribe data mapping.
    /// </summary>
    /// <exception cref="ExecutionException">[BriviNex.{B546693F}]
    ///   <para><paramref name="clientDataMapping"/>.<see cref="UAClientDataMapping.MappingSource"/>
    ///     is missing the <see cref="UAMonitoringParameters"/>.</para>
    /// </exception>
    /// <exception cref="ExecutionException">[BriviNex.{EA4F802D}]
    ///   <para><paramref name="clientDataMapping"/>.<see cref="UAClientDataMapping.MappingSource"/>
    ///     is missing the <see cref="UASubscriptionParameters"/>.</para>
    /// </exception>
    public void RegisterSubscribeData([NotNull] UAClientDataMapping clientDataMapping)
    {
        // Contract
        Always.RequiresNotNull(clientDataMapping, nameof(clientDataMapping));

        // Check
        if (clientDataMapping.MappingSource != null && clientDataMapping.MappingSource.MonitoringParameters == null)
            throw new ExecutionException(Resource1.UAMapper_DataMissingMonitoringParameters).SetErrorId(@"BriviNex.{B546693F}");
        // Monitoring is checked before subscription, so a source lacking both reports the
        // monitoring error.
        if (clientDataMapping.MappingSource != null && clientDataMapping.MappingSource.SubscriptionParameters == null)
            throw new ExecutionException(Resource1.UAMapper_DataMissingSubscriptionParameters).SetErrorId(@"BriviNex.{EA4F802D}");

        // Reached only when a non-null source carries both monitoring and subscription parameters,
        // or when the source is null.
        RegisterOperation(clientDataMapping, SubscribeDataDictionary);
    }

    /// <summary>
    /// Registers an unsubscribe data mapping.
    /// </summary>
    public void RegisterUnsubscribeData([NotNull] UAClientDataMapping clientDataMapping)
    {
        // Contract
        Always.RequiresNotNull(clientDataMapping, nameof(clientDataMapping));

        // Unsubscribe needs no parameters, so no check precedes the registration.
        RegisterOperation(clientDataMapping, UnsubscribeDataDictionary);
    }

    /// <summary>
    /// Registers a write data mapping.
    /// </summary>
    public void RegisterWriteData([NotNull] UAClientDataMapping clientDataMapping)
    {
        // Contract
        Always.RequiresNotNull(clientDataMapping, nameof(clientDataMapping));

        // Write is registered without a parameter check, unlike read and subscribe.
        RegisterOperation(clientDataMapping, WriteDataDictionary);
    }

    /// <summary>
    /// Objects the invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
