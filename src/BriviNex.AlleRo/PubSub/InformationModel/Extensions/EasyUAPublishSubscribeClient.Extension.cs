using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;

/// <summary>
/// Convenience extension methods to <b>IEasyUAPublishSubscribeClient</b>.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[ComVisible(false)]
public static class IEasyUAPublishSubscribeClientExtension
{
    /// <summary>
    /// Creates a new value of <b>UAReadOnlyPubSubConfiguration</b> from the
    /// data provided by this instance of OPC-UA publish/subscribe client.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// At least one argument is null (Nothing in Visual Basic).
    /// </exception>
    /// <exception cref="UAException">
    /// An error has occurred during loading of the configuration from its OPC-UA server node.
    /// </exception>
    /// <remarks>
    /// When the publish/subscribe client is polymorphic (e.g. <see cref="EasyUAPublishSubscribeClient"/>), the method
    /// uses the standard publish/subscribe configuration node when it does exist within
    /// associated OPC UA server address-space; otherwise, it attempts to access its
    /// read-only configuration using OPC UA read operations.
    /// In this case, you may want to call this method within a try-catch structure and catch
    /// the respective exceptions when the configuration cannot be loaded from a standard node.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static IUAReadOnlyPubSubConfiguration AccessOrLoadReadOnlyConfiguration(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        // LoadStandardOrAccess is the default here, so a server without a configuration file node
        // still yields a configuration through read operations.
        return AccessOrLoadReadOnlyConfiguration(publishSubscribeClient, endpointDescriptor,
            UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode);
    }

    /// <summary>
    /// Creates a new value of <b>UAReadOnlyPubSubConfiguration</b> from the
    /// data provided by this instance of OPC-UA publish/subscribe client using the specified method.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// At least one argument is null (Nothing in Visual Basic).
    /// </exception>
    /// <exception cref="InvalidEnumArgumentException">
    /// The value of argument <paramref name="pubSubConfigurationAccessMethod"/> is not one of the defined
    /// values of type <b>UAPubSubConfigurationAccessMethod</b>.
    /// </exception>
    /// <exception cref="UAException">
    /// An error has occurred during loading of the configuration from its OPC-UA server node.
    /// </exception>
    /// <remarks>
    /// When the publish/subscribe client is polymorphic (e.g. <see cref="EasyUAPublishSubscribeClient"/>), the method
    /// uses the standard publish/subscribe configuration node when it does exist within
    /// associated OPC UA server address-space; otherwise, it attempts to access its
    /// read-only configuration using OPC UA read operations.
    /// In this case, you may want to call this method within a try-catch structure and catch
    /// the respective exceptions when the configuration cannot be loaded from a standard node.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    public static IUAReadOnlyPubSubConfiguration? AccessOrLoadReadOnlyConfiguration(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor, UAPubSubConfigurationAccessMethod pubSubConfigurationAccessMethod)
    {
        Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(pubSubConfigurationAccessMethod),
            nameof(pubSubConfigurationAccessMethod));

        // Every defined value has a case, so the default branch is reached only if a value is
        // defined but has no case here.
        switch (pubSubConfigurationAccessMethod)
        {
            case UAPubSubConfigurationAccessMethod.ObjectAccessOnly:
                return publishSubscribeClient.AccessReadOnlyConfiguration(endpointDescriptor);
            case UAPubSubConfigurationAccessMethod.LoadFromFileNodeOnly:
                return
                    publishSubscribeClient.LoadReadOnlyConfigurationFromFileNode(endpointDescriptor);
            case UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode:
                // Looks the file node up once and reuses it, so the server is not searched again
                // inside the file-node overload; a null result means no file node, and the method
                // falls back to reading the configuration node by node.
                var fileNodeDescriptor = publishSubscribeClient.FindConfigurationFileNode(endpointDescriptor);
                return fileNodeDescriptor != null
                    ? publishSubscribeClient.LoadReadOnlyConfigurationFromFileNode(endpointDescriptor,
                        fileNodeDescriptor)
                    : publishSubscribeClient.AccessReadOnlyConfiguration(endpointDescriptor);
            default:
                return null;
        }
    }

    /// <summary>
    /// Checks whether the standard configuration file node exists.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// At least one argument is null (Nothing in Visual Basic).
    /// </exception>
    /// <exception cref="UAException">
    /// An error has occurred during checking for the existence.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static bool HasConfigurationFileNode(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        // The lookup can throw UAException, for example when the read-only model provider service
        // is missing, so a false result means the lookup ran and found no node.
        var fileNodeDescriptor = publishSubscribeClient.FindConfigurationFileNode(endpointDescriptor);
        return fileNodeDescriptor != null;
    }

    /// <summary>
    /// Creates a new value of <b>UAReadOnlyPubSubConfiguration</b> from the
    /// local configuration file, encoded as a JSON/UANSPubSubConfigurationDataType structure.
    /// </summary>
    /// <param name="publishSubscribeClient">The publish/subscribe client instance this method extends (Me in Visual Basic).</param>
    /// <param name="filePathAndName">File name (path and name) of the local file containing the configuration.</param>
    /// <exception cref="ArgumentNullException">
    /// At least one argument is null (Nothing in Visual Basic).
    /// </exception>
    /// <exception cref="UAException">
    /// An error has occurred during loading of the configuration.
    /// </exception>
    /// <remarks>
    /// This method can be used to load a configuration from a file manually uploaded to a server node.
    /// If the filename is not an absolute filename, it is by default relative to the curent directory.
    /// You may use a <see href="https://learn.microsoft.com/en-us/dotnet/api/system.environment.getfolderpath">Special Folder Path as a semantic prefix</see>
    /// if you need an absolute filename in a platform-independent manner.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static IUAReadOnlyPubSubConfiguration LoadReadOnlyConfiguration(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] string filePathAndName)
    {
        Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
        Always.RequiresNotNull(filePathAndName, nameof(filePathAndName));

        // The loader reports failure through its result, so the failure is rethrown as UAException
        // to keep the documented exception contract.
        var valueResult = publishSubscribeClient.UAEncodedReadOnlyConfigurationLoader.FromFile(filePathAndName);
        if (!valueResult.Succeeded)
            throw UAException.Create(valueResult.Exception!);
        return valueResult.Value;
    }

    /// <summary>
    /// Creates a new value of <b>UAReadOnlyPubSubConfiguration</b> from a standard OPC UA
    /// configuration file node.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// At least one argument is null (Nothing in Visual Basic).
    /// </exception>
    /// <exception cref="UAException">
    /// An error has occurred during loading of the configuration from its OPC-UA server node.
    /// </exception>
    /// <remarks>
    /// Contrary to the <see cref="AccessOrLoadReadOnlyConfiguration(BriviNex.EasyOpc.UA.PubSub.InformationModel.IEasyUAPublishSubscribeClient,BriviNex.EasyOpc.UA.UAEndpointDescriptor)"/>
    /// method, this method raises an exception when no configuration file node is found. When there is a possibility that the
    /// file node may be missing and you still wish to use the UA-level reading, you may wish to call this method within a
    /// try-catch structure and perform read-only access when this method fails.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static IUAReadOnlyPubSubConfiguration LoadReadOnlyConfigurationFromFileNode(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        var fileNodeDescriptor = publishSubscribeClient.FindConfigurationFileNode(endpointDescriptor);
        // This public overload treats a missing file node as an error, unlike
        // LoadStandardOrAccess, which falls back to read access.
        if (fileNodeDescriptor == null)
            throw UAException.Create(
                new CustomException("No OPC UA publish/subscribe configuration file node found.")
                    .SetErrorId(@"BriviNex.{6264EB37}"));
        return publishSubscribeClient.LoadReadOnlyConfigurationFromFileNode(endpointDescriptor,
            fileNodeDescriptor);
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    internal static UANodeDescriptor? FindConfigurationFileNode(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Without the model provider the method cannot search by name, so it throws instead of
        // returning null, which callers would take as "no file node".
        var readOnlyModelProvider = publishSubscribeClient.GetService<IUAReadOnlyModelProvider>();
        if (readOnlyModelProvider == null)
            throw UAException.Create(
                new CustomException(
                        "OPC-UA Read-Only Model Provider service is not available from the OPC-UA Publish-Subscribe Client.")
                    .SetErrorId(@"BriviNex.{8BE0F093"));
        // First attempt: a browse for a single node named "ConfigurationFile" under the standard
        // PublishSubscribe object; browse failures are thrown as UAException.
        var uaNodeElement = readOnlyModelProvider.FindSingleNodeByName(
                new UAModelNodeDescriptor(endpointDescriptor, UAObjectIds.PublishSubscribe), UABrowseParameters.Objects,
                "ConfigurationFile")
            .GetValueOrThrow(UAException.Create);
        if (uaNodeElement != null)
            return (UANodeDescriptor)uaNodeElement;

        // Fallback to explicit checking. It requires that a general-purpose OPC UA client is available from the
        // publish-subscribe client. It opens and closes the well-known file node and checks the error codes, i.e. it
        // should work when the information model is not available at all.
        IEasyUAClient? easyUAClient = null;
        // AsClient may throw NotSupportedException; that only means the explicit check cannot run,
        // so the method ends up returning null.
        try
        {
            easyUAClient = publishSubscribeClient.AsClient();
        }
        catch (NotSupportedException)
        {
        }

        if (easyUAClient != null)
        {
            // A fixed standard node id is probed directly, so this check does not depend on the
            // information model being browsable.
            UANodeDescriptor nodeDescriptor = UANodeId.CreateStandard(25451);
            if (easyUAClient.NodeExists(endpointDescriptor, nodeDescriptor))
            {
                var uaFileTransferClient = easyUAClient.AsFileTransferClient();
                // A successful open and close shows the node really works as a file, and the
                // handle is disposed even if CloseFile throws.
                try
                {
                    using var uaFileHandle = uaFileTransferClient.OpenFile(endpointDescriptor, nodeDescriptor, UAOpenFileModes.Read);
                    uaFileTransferClient.CloseFile(endpointDescriptor, nodeDescriptor, uaFileHandle);
                }
                catch (UAException exception)
                {
                    // Only these status codes, or an invalid-reference error for this exact
                    // endpoint and node, count as "no usable file node"; any other UAException is
                    // ignored and the node is still returned.
                    if (exception.InnerException is UACallServiceException serviceException &&
                        (UACodeBits)serviceException.ServiceResult is UACodeBits.BadInternalError or UACodeBits.BadNotExecutable
                            or UACodeBits.BadNotFound or UACodeBits.BadNotImplemented ||
                        exception.InnerException is UAInvalidReferenceException invalidReferenceException &&
                        invalidReferenceException.EndpointDescriptor == endpointDescriptor &&
                        invalidReferenceException.NodeDescriptor == nodeDescriptor)
                    {
                        return null;
                    }
                }

                // Also reached when the open or close failed with an error not listed above, so
                // callers may still hit that error when they load the file.
                return nodeDescriptor;
            }
        }

        return null;
    }

    [NotNull]
    [Throws(typeof(UAException))]
    internal static IUAReadOnlyPubSubConfiguration LoadReadOnlyConfigurationFromFileNode(
        [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor)
    {
        IEasyUAClient easyUAClient;
        try
        {
            // If no general-purpose client is available, the method returns a configuration object
            // that fails later with the wrapped cause instead of throwing here.
            easyUAClient = publishSubscribeClient.AsClient();
        }
        catch (NotSupportedException notSupportedException)
        {
            return new UAPubSubFailingConfiguration(() =>
                new CustomException(
                        "The OPC UA publish-subscribe client does not support providing a general-purpose OPC UA client.",
                        notSupportedException)
                    .SetErrorId(@"BriviNex.{E3A4C187}"));
        }

        // The cast assumes the descriptor can be converted to a named node descriptor; node
        // descriptors from FindConfigurationFileNode are passed here.
        return easyUAClient.AsFileTransferClient().LoadUAFile(
            publishSubscribeClient.UAEncodedReadOnlyConfigurationLoader,
            endpointDescriptor, (UANamedNodeDescriptor) fileNodeDescriptor);
    }
}
