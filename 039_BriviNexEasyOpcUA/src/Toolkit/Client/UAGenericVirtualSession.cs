/*
 * Provides a session over a generic OPC UA client where Open and Close make no service call; they
 * only flip a flag and reset cached server facts. Every read goes through InnerRead, which sends a
 * ReadRequest through the client engine. While scanning the results, InnerRead caches the server's
 * MaxNodesPerRead limit and its namespace array. Read adds a namespace-array read to a caller's
 * request while the namespace table is unknown and the known node limit leaves room, then removes
 * the extra result. SdkNamespaceUris falls back to a dedicated read when nothing is cached yet.
 */
using System;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk;

#nullable enable

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

internal class UAGenericVirtualSession : UAVirtualSession
{
    public UAGenericVirtualSession([NotNull] UAClientSessionBase clientSession, [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] Sdk.IGenericClient sdkGenericClient)
        : base(Check.PassThroughNonNull(clientSession, nameof(clientSession)),
            Check.PassThroughNonNull(sdkApplicationConfiguration, nameof(sdkApplicationConfiguration)))
    {
        _sdkGenericClient = sdkGenericClient;
    }

    public override UACommunicationProfile CommunicationProfile { get; }

    public override Opc.Ua.Client.Subscription? DefaultSdkSubscription { get; }

    public override bool IsOpen => _isOpen;

    public override Opc.Ua.NamespaceTable SdkNamespaceUris
    {
        get
        {
            // A closed session reports an empty table without contacting the server.
            if (!IsOpen)
                return EmptySdkNamespaceTable;

            if (_sdkNamespaceUris != null)
                return _sdkNamespaceUris;

            // Reads only the namespace array with MaxAge 0; InnerRead fills the cache as a side
            // effect, so the returned exception and outputs are discarded. If the read fails or
            // its first entry isn't the standard UA URI, the empty table is returned and the next
            // access tries again.
            _ = Read(null!, 0d, Opc.Ua.TimestampsToReturn.Neither,
                new Opc.Ua.ReadValueIdCollection { NamespaceArrayReadValueId },
                out _, out _, out _, out _);
            return _sdkNamespaceUris ?? EmptySdkNamespaceTable;
        }
    }

    public override Opc.Ua.NodeId? SdkSessionId => null;

    public override Exception? Close(int millisecondsTimeout, out Opc.Ua.StatusCode sdkStatusCode)
    {
        // Only clears the open flag; no service call is made, and the status code stays at its
        // default.
        _isOpen = false;
        sdkStatusCode = default;
        return null;
    }

    public override UAClientSessionInfo CreateClientSessionInfo(UAClientSessionBase clientSession)
    {
        return new UAClientSessionInfo(clientSession);
    }

    public override Exception? Open()
    {
        // Clears both cached server facts so they are learned again. Adding the namespace read in
        // Read stays off until a read of MaxNodesPerRead sets _maxNodesPerRead.
        _maxNodesPerRead = null;
        _sdkNamespaceUris = null;
        _isOpen = true;
        return null;
    }

    public override Exception? Read(Opc.Ua.RequestHeader sdkRequestHeader, double maxAge,
        Opc.Ua.TimestampsToReturn sdkTimestampsToReturn, Opc.Ua.ReadValueIdCollection sdkReadValueIdCollection,
        out Opc.Ua.ResponseHeader? sdkResponseHeader, out Opc.Ua.DataValueCollection? sdkDataValueCollection,
        out Opc.Ua.DiagnosticInfoCollection? sdkDiagnosticInfoCollection, out TimeSpan callTime)
    {
        var originalCount = sdkReadValueIdCollection.Count;
        // Adds the extra read only when the namespace table is unknown, the request already reads
        // some Value attribute with no index range, and the node limit is known and either below 1
        // or has room for one more node. Example: with a limit of 4 and 3 nodes, 3 + 1 <= 4, so
        // the extra read is added; with 4 nodes it isn't.
        var modifiableCollection = _sdkNamespaceUris == null &&
            sdkReadValueIdCollection.Any(id => id is { AttributeId: Opc.Ua.Attributes.Value, IndexRange: null or "" })
            && _maxNodesPerRead is { } maxNodesPerRead && (maxNodesPerRead < 1L || originalCount + 1 <= maxNodesPerRead);

        if (!modifiableCollection)
            return InnerRead(sdkRequestHeader, maxAge, sdkTimestampsToReturn, sdkReadValueIdCollection,
                out sdkResponseHeader, out sdkDataValueCollection, out sdkDiagnosticInfoCollection, out callTime);

        Opc.Ua.ReadValueIdCollection modifiedCollection = new(sdkReadValueIdCollection.Append(NamespaceArrayReadValueId));
        var exception = InnerRead(sdkRequestHeader, maxAge, sdkTimestampsToReturn, modifiedCollection,
            out sdkResponseHeader, out var sdkDataValueCollection2, out var sdkDiagnosticInfoCollection2,
            out callTime);

        if (exception != null)
        {
            // On failure no trimmed collections exist, so both are reported as null alongside the
            // exception.
            sdkDataValueCollection = null;
            sdkDiagnosticInfoCollection = null;
            return exception;
        }

        // Drops the appended entry's result so the caller sees one result per requested node, e.g.
        // 4 returned values trimmed to the original 3. Shorter server lists are kept as they are.
        sdkDataValueCollection = new Opc.Ua.DataValueCollection(sdkDataValueCollection2!.Take(originalCount));
        sdkDiagnosticInfoCollection = new Opc.Ua.DiagnosticInfoCollection(sdkDiagnosticInfoCollection2!.Take(originalCount));

        return null;
    }

    [CanBeNull]
    private Exception? InnerRead([CanBeNull] Opc.Ua.RequestHeader sdkRequestHeader, double maxAge,
        Opc.Ua.TimestampsToReturn sdkTimestampsToReturn, [NotNull, ItemNotNull] Opc.Ua.ReadValueIdCollection sdkReadValueIdCollection,
        [CanBeNull] out Opc.Ua.ResponseHeader? sdkResponseHeader, [CanBeNull, ItemCanBeNull] out Opc.Ua.DataValueCollection? sdkDataValueCollection,
        [CanBeNull, ItemCanBeNull] out Opc.Ua.DiagnosticInfoCollection? sdkDiagnosticInfoCollection, out TimeSpan callTime)
    {
        // Outputs start empty so an early return on failure leaves null collections and zero call
        // time.
        sdkResponseHeader = null;
        sdkDataValueCollection = null;
        sdkDiagnosticInfoCollection = null;
        callTime = TimeSpan.Zero;

        var sdkParameter = new Opc.Ua.ReadRequest
        {
            MaxAge = maxAge,
            NodesToRead = sdkReadValueIdCollection,
            RequestHeader = sdkRequestHeader,
            TimestampsToReturn = sdkTimestampsToReturn,
        };

        Opc.Ua.ReadResponse? readResponse = null;
        TimeSpan temporaryCallTime = TimeSpan.Zero;

        // .Result blocks the calling thread until the asynchronous read completes.
        var sdkFunction = () => _sdkGenericClient.Read(sdkParameter).Result;

        // The first delegate records the node count and asks for the call to be timed; the second
        // copies the measured time out; the last performs the read. A non-null return signals
        // failure and is passed back as-is.
        var call = ClientEngine.PerformSdkAction(UASdkCallType.Target, "IGenericClient.Read",
            diagnostics =>
            {
                diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}",
                    sdkReadValueIdCollection.Count);
                diagnostics.MeasureCall = true;
            },
            diagnostics =>
            {
                temporaryCallTime = diagnostics.CallTime;
            },
            () => readResponse = sdkFunction());
        if (call != null)
        {
            return call;
        }

        // Missing collections in the response become empty ones, so a successful read never
        // returns null collections.
        sdkDiagnosticInfoCollection = readResponse!.DiagnosticInfos ?? [];

        sdkResponseHeader = readResponse.ResponseHeader ?? new Opc.Ua.ResponseHeader();
        sdkDataValueCollection = readResponse.Results ?? [];

        callTime = temporaryCallTime;

        // Results are matched to requests by position, stopping at the shorter list. Only Value
        // reads with no index range are inspected for the two server facts.
        for (var i = 0; i < Math.Min(sdkReadValueIdCollection.Count, sdkDataValueCollection.Count); i++)
        {
            var readValueId = sdkReadValueIdCollection[i]!;
            if (readValueId is not { AttributeId: Opc.Ua.Attributes.Value, IndexRange: null or "" })
                continue;

            if (Equals(readValueId.NodeId, Opc.Ua.VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRead))
            {
                var dataValue = sdkDataValueCollection[i]!;
                if (dataValue is { StatusCode: var sc } && Opc.Ua.StatusCode.IsGood(sc))
                {
                    // The limit is cached only when the status is good and the value is a long;
                    // any other type leaves it unknown.
                    if (dataValue.Value is long maxNodesPerRead)
                    {
                        _maxNodesPerRead = maxNodesPerRead;
                    }
                }
            }
            else if (Equals(readValueId.NodeId, Opc.Ua.VariableIds.Server_NamespaceArray))
            {
                var dataValue = sdkDataValueCollection[i]!;
                if (dataValue is { StatusCode: var sc } && Opc.Ua.StatusCode.IsGood(sc))
                {
                    if (dataValue.Value is Opc.Ua.Variant[] variants)
                    {
                        // The array is accepted only when its first entry is the standard OPC UA
                        // namespace URI. Entries that aren't strings enter the table as null.
                        if (variants.FirstOrDefault().Value is "http://opcfoundation.org/UA/")
                        {
                            _sdkNamespaceUris = new Opc.Ua.NamespaceTable(variants.Select(variant => variant.Value as string));
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Shared request item that Read appends to requests and that SdkNamespaceUris reads on its
    /// own.
    /// </summary>
    [NotNull]
    private static readonly Opc.Ua.ReadValueId NamespaceArrayReadValueId = new()
    {
        AttributeId = Opc.Ua.Attributes.Value,
        NodeId = Opc.Ua.VariableIds.Server_NamespaceArray,
    };

    private bool _isOpen;
    /// <summary>
    /// Server's MaxNodesPerRead; null until a read returns it.
    /// </summary>
    private long? _maxNodesPerRead;

    /// <summary>
    /// Starts as an empty table so Read doesn't add the namespace read before Open. Open sets it to
    /// null, meaning not yet learned.
    /// </summary>
    [CanBeNull]
    private Opc.Ua.NamespaceTable? _sdkNamespaceUris = new();

    [NotNull]
    private readonly Sdk.IGenericClient _sdkGenericClient;
}
