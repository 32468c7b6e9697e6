/*
 * Resolves "uafile" URIs into OPC UA file content or a file-existence answer. CanHandle accepts a
 * URI by its scheme alone, and GetResource and ResourceExists both require that check to pass.
 * Both then share TryParseUri to pull an endpoint URL and a node ID out of the query string, and
 * hand them to a newly created file transfer client. Parse errors and the specific exceptions each
 * operation catches come back as failed results, while a null URI or a foreign scheme throws.
 */
using System;
using System.IO;
using System.Web;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationResources;

/// <summary>
/// UAFile stream resource handler.
/// </summary>
/// <remarks>
/// <para>This class implements <see cref="IInformationResourceHandler{T}"/> interface and thus provides
/// standardized way of resource access.</para>
/// </remarks>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IInformationResourceHandler<Stream>))]
internal class UAFileStreamResourceHandler : IInformationResourceHandler<Stream>
{
    /// <summary>
    /// URI scheme name for the resource handler.
    /// </summary>
    public const string UriSchemeUAFile = "uafile";

    /// <summary>
    /// Returns the first broken rule as an exception object instead of throwing it, so callers can
    /// wrap it in a failure result; a null return means both out descriptors are set. The checks
    /// run in a fixed order (authority, user info, endpointUrl, nodeId, node ID syntax), so a URI
    /// with several problems reports only the first one.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    static private System.Exception TryParseUri([NotNull] Uri uri,
        [CanBeNull] out UAEndpointDescriptor endpointDescriptor, [CanBeNull] out UANodeDescriptor nodeDescriptor)
    {
        // Clearing the outs first makes the early returns leave them null; on a node ID parse
        // failure the endpoint descriptor is already set but the node descriptor stays null.
        endpointDescriptor = null;
        nodeDescriptor = null;

        if (!string.IsNullOrEmpty(uri.Authority))
        {
            return new CustomException(
                $"Authority must be empty in 'uafile' URI \"{uri.OriginalString}\".\n" +
                "Hint: The \"uafile\" URI usually looks like: uafile:?endpointUrl=...&nodeId=...").SetErrorId("BriviNex.{1213AA77}");
        }
        if (!string.IsNullOrEmpty(uri.SafeGetUserInfo()))
        {
            return new CustomException(
                $"User information must be empty in 'uafile' URI \"{uri.OriginalString}\".\n" +
                "Hint: The \"uafile\" URI usually looks like: uafile:?endpointUrl=...&nodeId=...").SetErrorId("BriviNex.{9FC77463}");
        }

        // ParseQueryString decodes percent-escapes; Get returns repeated keys comma-joined, so
        // "endpointUrl=a&endpointUrl=b" yields "a,b".
        var queryParams = HttpUtility.ParseQueryString(uri.Query);

        var endpointUrl = queryParams.Get("endpointUrl");
        // Only emptiness is checked here; the endpoint URL text is passed on as given.
        if (string.IsNullOrEmpty(endpointUrl))
        {
            return new CustomException(
                $"A non-empty 'endpointUrl' value must be given in 'uafile' URI \"{uri.OriginalString}\".\n" +
                "Hint: The \"uafile\" URI usually looks like: uafile:?endpointUrl=...&nodeId=...").SetErrorId("BriviNex.{08ED843B}");
        }

        var nodeId = queryParams.Get("nodeId");
        if (string.IsNullOrEmpty(nodeId))
        {
            return new CustomException(
                $"A non-empty 'nodeId' value must be given in 'uafile' URI \"{uri.OriginalString}\".\n" +
                "Hint: The \"uafile\" URI usually looks like: uafile:?endpointUrl=...&nodeId=...").SetErrorId("BriviNex.{178B3DE7}");
        }

        endpointDescriptor = new UAEndpointDescriptor() { UrlString = endpointUrl };
        var stringParsingError = UANodeId.TryParse(nodeId, (string) null, out var nodeIdValue);
        if (stringParsingError != null)
        {
            // The parser's message is appended after the URI so the error names both the URI and
            // the parse problem.
            return new CustomException(
                $"Node ID parsing error in 'uafile' URI \"{uri.OriginalString}\". " +
                stringParsingError.Message).SetErrorId("BriviNex.{59F0C880}");
        }

        nodeDescriptor = new UANodeDescriptor(nodeIdValue);
        return null;
    }

    /// <summary>
    /// Determines whether this instance can handle the specified URI.
    /// </summary>
    /// <param name="uri">The URI.</param>
    /// <returns>
    /// <c>true</c> if this instance can handle the specified URI; otherwise, <c>false</c>.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool CanHandle(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        return uri.HasScheme(UriSchemeUAFile);
    }

    /// <summary>
    /// Gets a resource.
    /// </summary>
    /// <param name="uri">The URI.</param>
    /// <returns>
    /// A result providing the resource content, if the operation succeeded; otherwise, a failure.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<Stream> GetResource(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        // The scheme check comes before parsing, so a URI with another scheme throws instead of
        // returning a failure.
        Always.RequiresState(CanHandle(uri));

        var exception = TryParseUri(uri, out var endpointDescriptor, out var nodeDescriptor);
        if (exception != null)
        {
            return ValueResult.Failure<Stream>(exception);
        }

        // OpenStream takes a named node descriptor wrapping the parsed node, whereas IsFile below
        // takes the plain descriptor.
        var namedNodeDescriptor = new UANamedNodeDescriptor(nodeDescriptor);
        var fileTransferClient = GetFileTransferClient();
        Stream stream;
        try
        {
            // Only IOException is turned into a failure; any other exception from OpenStream
            // propagates to the caller.
            stream = fileTransferClient.OpenStream(endpointDescriptor, namedNodeDescriptor);
        }
        catch (IOException exception1)
        {
            return ValueResult.Failure<Stream>(exception1);
        }
        return ValueResult.Success(stream);
    }

    /// <summary>
    /// Determines whether the resource exists.
    /// </summary>
    /// <param name="uri">The URI.</param>
    /// <returns>
    /// Success if the resource exists; otherwise, failure with reason.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<bool> ResourceExists(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresState(CanHandle(uri));

        var exception = TryParseUri(uri, out var endpointDescriptor, out var nodeDescriptor);
        if (exception != null)
        {
            return ValueResult.Failure<bool>(exception);
        }

        var fileTransferClient = GetFileTransferClient();
        bool result;
        try
        {
            // Success carries IsFile's answer, so a successful result holding false differs from a
            // failure; only UAException is converted, others propagate.
            result = fileTransferClient.IsFile(endpointDescriptor, nodeDescriptor);
        }
        catch (UAException exception1)
        {
            return ValueResult.Failure<bool>(exception1);
        }
        return ValueResult.Success(result);
    }

    [NotNull]
    [ThrowsNothing]
    static private IEasyUAFileTransferClient GetFileTransferClient()
    {
        // Each call builds a fresh client, so the handler itself keeps no client state between
        // operations.
        return new EasyUAFileTransferClientCore();
    }
}
