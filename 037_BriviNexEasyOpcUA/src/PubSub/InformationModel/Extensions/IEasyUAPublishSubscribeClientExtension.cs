using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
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

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions
{
    /// <summary>
    /// Extension methods on <see cref="IEasyUAPublishSubscribeClient"/>.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [ComVisible(false)]
    // ReSharper disable once RedundantNameQualifier
    [global::BriviNex.BaseLib.Annotations.ExceptionContractVerificationAttribute(true)]
    // ReSharper disable once RedundantNameQualifier
    [global::BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(true)]
    // ReSharper disable once RedundantNameQualifier
    public static class IEasyUAPublishSubscribeClientExtension
    {
        #region PubSub Configuration

        /// <summary>
        ///  Gets a read-only OPC-UA publish-subscribe configuration object using the best-fit method available.
        /// </summary>
        /// <param name="publishSubscribeClient">
        /// Extended object.
        /// </param>
        /// <param name="endpointDescriptor">
        /// OPC-UA endpoint descriptor.
        /// </param>
        /// <returns>
        /// Read-only OPC-UA publish-subscribe configuration object.
        /// </returns>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        // ReSharper disable once UnusedMember.Global
        [NotNull]
        public static IUAReadOnlyPubSubConfiguration AccessOrLoadReadOnlyConfiguration(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // The parameterless overload defaults to PreferLoadFromFileNode, so it reads the
            // configuration file when the server exposes one and falls back to object access
            // otherwise.
            return publishSubscribeClient.AccessOrLoadReadOnlyConfiguration(endpointDescriptor,
                UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode);
        }

        /// <summary>
        /// Gets a read-only OPC UA publish-subscribe configuration object using the selected method.
        /// </summary>
        /// <param name="publishSubscribeClient">
        /// Extended object.
        /// </param>
        /// <param name="endpointDescriptor">
        /// OPC UA endpoint descriptor.
        /// </param>
        /// <param name="pubSubConfigurationAccessMethod">
        /// OPC UA publish/subscribe configuration access method.
        /// </param>
        /// <returns>A read-only OPC UA publish/subscribe configuration object.
        /// A valid object is always returned, but when the configuration cannot be accessed or parsed
        /// successfully, the operation behavior of the returned object will be failing.
        /// </returns>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ComponentModel.InvalidEnumArgumentException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        // ReSharper disable once UnusedMember.Global
        [NotNull]
        public static IUAReadOnlyPubSubConfiguration AccessOrLoadReadOnlyConfiguration(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            UAPubSubConfigurationAccessMethod pubSubConfigurationAccessMethod)
        {
            Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            // Undefined enum values are rejected here, so the switch below only ever sees the
            // three named cases.
            Always.Requires<InvalidEnumArgumentException>(
                EnumUtilities.IsDefined(pubSubConfigurationAccessMethod), nameof(pubSubConfigurationAccessMethod));

            // ObjectAccessOnly and LoadFromFileNodeOnly each use a single source; only
            // PreferLoadFromFileNode searches for the file node first and then chooses.
            switch (pubSubConfigurationAccessMethod)
            {
                case UAPubSubConfigurationAccessMethod.ObjectAccessOnly:
                    return publishSubscribeClient.AccessReadOnlyConfiguration(endpointDescriptor);
                case UAPubSubConfigurationAccessMethod.LoadFromFileNodeOnly:
                    return publishSubscribeClient.LoadReadOnlyConfigurationFromFileNode(endpointDescriptor);
                case UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode:
                {
                    // A null result means no usable configuration file node was found, which is
                    // not an error in this mode.
                    var configurationFileNodeDescriptor =
                        publishSubscribeClient.FindConfigurationFileNode(endpointDescriptor);
                    if (configurationFileNodeDescriptor is not null)
                    {
                        // The node found here is passed on, so the lookup and its probing
                        // open/close are not repeated by the public overload.
                        return
                            publishSubscribeClient.LoadReadOnlyConfigurationFromFileNode(endpointDescriptor,
                                configurationFileNodeDescriptor);
                    }

                    // Fallback when the server exposes no usable configuration file node: read the
                    // configuration through the object model instead.
                    return publishSubscribeClient.AccessReadOnlyConfiguration(endpointDescriptor);
                }
                default:
                    // Not reached for defined values because of the check above; the null only
                    // satisfies the compiler.
                    return null; // Keep compiler happy
            }
        }

        /// <summary>
        /// Gets a value indicating whether the server publishes its configuration in a UA file referenced by the
        /// "ConfigurationFile" node.
        /// The implementation uses the only supposed location of the "ConfigurationFile" node, namely
        /// the "PublishSubscribe" node referenced by the "Server" node located in the "Objects" folder.
        /// </summary>
        /// <param name="publishSubscribeClient">Extended object.</param>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor.</param>
        /// <returns>
        /// The value.
        /// </returns>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        // ReSharper disable once UnusedMember.Global
        public static bool HasConfigurationFileNode(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // This runs the same lookup as loading, including the fallback probe that opens and
            // closes the file, so it can cost server round trips.
            return publishSubscribeClient.FindConfigurationFileNode(endpointDescriptor) is not null;
        }

        /// <summary>
        /// Loads the read-only publish-subscribe configuration from a file.
        /// </summary>
        /// <param name="publishSubscribeClient">Extended object.</param>
        /// <param name="filePathAndName">Path and name of the file from which to load the configuration.</param>
        /// <returns>The configuration object.</returns>
        /// <exception cref="global::System.ArgumentNullException">
        /// <paramref name="filePathAndName"/> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        [NotNull]
        public static IUAReadOnlyPubSubConfiguration LoadReadOnlyConfiguration(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] string filePathAndName)
        {
            Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
            Always.RequiresNotNull(filePathAndName, nameof(filePathAndName));
            // The loader returns a result object instead of throwing; a failed load is turned into
            // a UAException so callers see one exception type.
            var result = publishSubscribeClient.UAEncodedReadOnlyConfigurationLoader.FromFile(filePathAndName);
            if (!result.Succeeded)
                throw UAException.Create(result.Exception);
            return result.Value;
        }

        /// <summary>
        /// Loads the read-only publish-subscribe configuration from the file referenced by the "ConfigurationFile" node.
        /// The implementation uses the only supposed location of the "ConfigurationFile" node, namely
        /// the "PublishSubscribe" node referenced by the "Server" node located in the "Objects" folder.
        /// Throws an exception when the node is not found.
        /// </summary>
        /// <param name="publishSubscribeClient">Extended object.</param>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor.</param>
        /// <returns>The configuration object.</returns>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        [NotNull]
        public static IUAReadOnlyPubSubConfiguration LoadReadOnlyConfigurationFromFileNode(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            var configurationFileNodeDescriptor = publishSubscribeClient.FindConfigurationFileNode(endpointDescriptor);

            // Unlike PreferLoadFromFileNode, this overload treats a missing file node as an error
            // instead of falling back to object access.
            if (configurationFileNodeDescriptor is null)
            {
                throw UAException.Create(
                    new CustomException("No OPC UA publish/subscribe configuration file node found.")
                        .SetErrorId("BriviNex.{6264EB37}"));
            }

            return publishSubscribeClient.LoadReadOnlyConfigurationFromFileNode(endpointDescriptor,
                configurationFileNodeDescriptor);
        }

        /// <summary>
        /// Finds the file node that is supposed to contain the publish-subscribe configuration on an OPC UA server.
        /// The implementation uses the only supposed location of such node, namely
        /// the "PublishSubscribe" node referenced by the "Server" node located in the "Objects" folder.
        /// </summary>
        /// <param name="publishSubscribeClient">Extended object.</param>
        /// <param name="endpointDescriptor">OPC UA endpoint descriptor.</param>
        /// <returns>The file node descriptor, or <c>null</c> when not found</returns>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        [CanBeNull]
        internal static UANodeDescriptor FindConfigurationFileNode(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Find the node at the standard location.
            var modelProvider = publishSubscribeClient.GetService<IUAReadOnlyModelProvider>();
            // The model provider comes from the client's service container; without it no lookup
            // is possible, so this throws instead of returning null.
            if (modelProvider is null)
            {
                throw UAException.Create(
                    new CustomException(
                            "OPC-UA Read-Only Model Provider service is not available from the OPC-UA Publish-Subscribe Client.")
                        .SetErrorId("BriviNex.{8BE0F093"));
            }

            // First look for a node named "ConfigurationFile" under the PublishSubscribe object,
            // browsing object references.
            var valueResult = modelProvider.FindSingleNodeByName(
                new UAModelNodeDescriptor(endpointDescriptor, UAObjectIds.PublishSubscribe),
                UABrowseParameters.Objects, "ConfigurationFile");
            // A failed browse becomes a UAException; only a successful browse that finds nothing
            // continues to the fallback below.
            var nodeElement = valueResult.GetValueOrThrow(UAException.Create);

            // Did we find the node?
            if (nodeElement is not null)
                return nodeElement;

            // Node not found, continue in a more dynamic way.
            IEasyUAClient client = null;
            // A client that cannot act as a general-purpose client throws NotSupportedException;
            // that is treated as "no file transfer available" and the method ends with null.
            try
            {
                client = publishSubscribeClient.AsClient();
            }
            catch (NotSupportedException)
            {
                // Catch, nothing to do, and pretend that we didn't support FileTransfer at all.
            }

            if (client is not null)
            {
                // Check that the well-known node exists.
                UANodeDescriptor nodeDescriptor = UANodeId.CreateStandard(25451);
                // The node existing is not enough; the open/close below confirms the server
                // actually serves the file.
                if (client.NodeExists(endpointDescriptor, nodeDescriptor))
                {
                    var fileTransferClient = client.AsFileTransferClient();
                    try
                    {
                        // The file is opened for reading only to probe that it is accessible, and
                        // is closed again straight away; its contents are not read here.
                        using var openedFile = fileTransferClient.OpenFile(endpointDescriptor,
                            nodeDescriptor, UAOpenFileModes.Read);
                        fileTransferClient.CloseFile(endpointDescriptor, nodeDescriptor, openedFile);
                    }
                    catch (UAException uaException)
                    {
                        // Only these specific failures mean "no usable file here" and give null;
                        // any other UAException is swallowed too and the node is still returned.
                        if (uaException.InnerException is UACallServiceException callServiceException &&
                            (UACodeBits)callServiceException.ServiceResult is UACodeBits.BadInternalError or
                                UACodeBits.BadNotExecutable or UACodeBits.BadNotFound or UACodeBits.BadNotImplemented ||
                            uaException.InnerException is UAInvalidReferenceException invalidReferenceException &&
                            invalidReferenceException.EndpointDescriptor == endpointDescriptor &&
                            invalidReferenceException.NodeDescriptor == nodeDescriptor)
                        {
                            // The server does not provide a usable file at this node.
                            return null;
                        }
                    }

                    // Reached when the probe succeeded or failed with an unlisted error.
                    return nodeDescriptor;
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the read-only publish-subscribe configuration from a UA file on a server (accessed as file node).
        /// </summary>
        /// <param name="publishSubscribeClient">Extended object.</param>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor.</param>
        /// <param name="fileNodeDescriptor">File node containing the configuration.</param>
        /// <returns>
        /// A read-only OPC-UA publish-subscribe configuration object.
        /// Always returned when the method does not end with an exception.
        /// However, when the configuration object does not load successfully, the operation behavior
        /// of such object will be failing.
        /// </returns>
        // ReSharper disable once RedundantNameQualifier
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(UAException))]
        [NotNull]
        internal static IUAReadOnlyPubSubConfiguration LoadReadOnlyConfigurationFromFileNode(
            [NotNull] this IEasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor)
        {
            // No null checks here; this internal overload relies on the public callers having
            // validated the arguments.
            IEasyUAClient client;
            try
            {
                client = publishSubscribeClient.AsClient();
            }
            catch (NotSupportedException notSupportedException)
            {
                // When no general-purpose client is available, a failing configuration object is
                // returned instead of throwing, so the error surfaces when the configuration is
                // used.
                return new UAPubSubFailingConfiguration(() =>
                    new CustomException(
                            @"The OPC UA publish-subscribe client does not support providing a general-purpose OPC UA client.",
                            notSupportedException)
                        .SetErrorId("BriviNex.{E3A4C187}"));
            }

            var fileTransferClient = client.AsFileTransferClient();

            // The cast to UANamedNodeDescriptor is unchecked; a descriptor of another kind throws
            // InvalidCastException here.
            return fileTransferClient.LoadUAFile(publishSubscribeClient.UAEncodedReadOnlyConfigurationLoader,
                endpointDescriptor, (UANamedNodeDescriptor)fileNodeDescriptor);
        }

        #endregion PubSub Configuration

    }
}
