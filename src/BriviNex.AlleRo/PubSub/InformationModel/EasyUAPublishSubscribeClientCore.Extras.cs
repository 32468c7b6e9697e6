/*
 * Reads the OPC UA PubSub configuration and the security key service of a server through
 * ReadOnlyModelProvider and LicensedClient. Most methods first resolve a starting node, such as a
 * PubSub connection or a security group folder reached by a path of names. They then list or pick
 * object nodes under it by reference type and object type. Browse failures that report a
 * nonexistent node are rewrapped into a UAException whose message names the connection or folder
 * path. GetSecurityKeys calls the key service method, switches to an alternate method node when
 * the first one is not implemented, and validates the returned key data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;
using BriviNex.EasyOpc.UA.Utilities;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    public partial class EasyUAPublishSubscribeClientCore
    {
        /// <summary>
        /// Lists connection names under the PublishSubscribe node, passing HasPubSubConnection,
        /// HasComponent and PubSubConnectionType to BrowseObjectNodesWithWorkaround. Only the Name
        /// part of each browse name is kept, so the namespace index is dropped.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowsePubSubConnections([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            return new StringCollection(BrowseObjectNodesWithWorkaround(endpointDescriptor,
                GetPublishSubscribeNodeDescriptor(), UAReferenceTypeIds.HasPubSubConnection, UAReferenceTypeIds.HasComponent,
                UAObjectTypeIds.PubSubConnectionType).Select(element => element.BrowseName.Name));
        }

        /// <summary>
        /// Lists the names of ReaderGroupType objects that are HasComponent children of the named
        /// connection. Browse failures come back in the ValueResult rather than as exceptions, but
        /// resolving the connection node itself may still throw.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowseReaderGroups([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName)
        {
            var valueResult = ReadOnlyModelProvider.BrowseObjectNames(
                new UAModelNodeDescriptor(endpointDescriptor, this.GetPubSubConnectionNodeDescriptor(endpointDescriptor, pubSubConnectionName)),
                UABrowseDirections.Forward, UAReferenceTypeIds.HasComponent, UAObjectTypeIds.ReaderGroupType);
            if (!valueResult.Succeeded)
            {
                // SourceClientException s would pop up.
                Exception exception = valueResult.Exception;
                // A nonexistent node here is reported with the connection name and server in the
                // message. The original exception is kept as the inner exception.
                if (exception.IndicatesNonexistentNode())
                {
                    var customException = new CustomException(
                        $"PubSub connection \"{pubSubConnectionName}\" not found in OPC UA PubSub configuration of server \"{endpointDescriptor}\".", exception)
                        .SetErrorId("BriviNex.{4160C637}");
                    // An empty connection name gets an extra detail line on top of the not-found
                    // message.
                    if (string.IsNullOrEmpty(pubSubConnectionName))
                    {
                        customException.AddDetail("PubSub connection name must not be empty.");
                    }
                    throw UAException.Create(customException);
                }
                // Any other browse failure is wrapped as it is, without the custom message.
                throw UAException.Create(exception);
            }
            return valueResult.Value;
        }

        /// <summary>
        /// Lists the names of SecurityGroupFolderType subfolders that are Organizes children of the
        /// folder reached by the path. An empty path lists the folders directly under the
        /// SecurityGroups root.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowseSecurityGroupFolders([NotNull] UAEndpointDescriptor endpointDescriptor,
            [ItemNotNull] [NotNull] IReadOnlyList<string> securityGroupFolderPath)
        {
            var valueResult = ReadOnlyModelProvider.BrowseObjectNames(
                new UAModelNodeDescriptor(endpointDescriptor, this.GetSecurityGroupFolderNodeDescriptor(endpointDescriptor, securityGroupFolderPath)),
                UABrowseDirections.Forward, UAReferenceTypeIds.Organizes, UAObjectTypeIds.SecurityGroupFolderType);
            if (!valueResult.Succeeded)
            {
                // SourceClientException s would pop up.
                Exception exception = valueResult.Exception;
                if (exception.IndicatesNonexistentNode())
                {
                    var customException = new CustomException(
                        $"Security group folder \"{BrowsePath.FromEnumerable(securityGroupFolderPath)}\" not found in SKS of server \"{endpointDescriptor}\".", exception)
                        .SetErrorId("BriviNex.{EF8FBBF4}");
                    // The detail is added when any single path element is null or empty. For
                    // example, ["A", ""] gets it, while ["A", "B"] does not.
                    if (securityGroupFolderPath.Any(string.IsNullOrEmpty))
                    {
                        customException.AddDetail("No element in security group folder path can be empty.");
                    }
                    throw UAException.Create(customException);
                }
                throw UAException.Create(exception);
            }
            return valueResult.Value;
        }

        /// <summary>
        /// Resolves the folder the same way as BrowseSecurityGroupFolders. It differs only in
        /// browsing HasComponent children of SecurityGroupType and in its error id.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowseSecurityGroups([NotNull] UAEndpointDescriptor endpointDescriptor,
            [ItemNotNull] [NotNull] IReadOnlyList<string> securityGroupFolderPath)
        {
            var valueResult = ReadOnlyModelProvider.BrowseObjectNames(
                new UAModelNodeDescriptor(endpointDescriptor, this.GetSecurityGroupFolderNodeDescriptor(endpointDescriptor, securityGroupFolderPath)),
                UABrowseDirections.Forward, UAReferenceTypeIds.HasComponent, UAObjectTypeIds.SecurityGroupType);
            if (!valueResult.Succeeded)
            {
                // SourceClientException s would pop up.
                Exception exception = valueResult.Exception;
                if (exception.IndicatesNonexistentNode())
                {
                    var customException = new CustomException(
                        $"Security group folder \"{BrowsePath.FromEnumerable(securityGroupFolderPath)}\" not found in SKS of server \"{endpointDescriptor}\".", exception)
                        .SetErrorId("BriviNex.{2D8144A6}");
                    if (securityGroupFolderPath.Any(string.IsNullOrEmpty))
                    {
                        customException.AddDetail("No element in security group folder path can be empty.");
                    }
                    throw UAException.Create(customException);
                }
                throw UAException.Create(exception);
            }
            return valueResult.Value;
        }

        /// <summary>
        /// Checks whether the PublishSubscribe node has a GetSecurityGroup method component.
        /// FindSecurityGroup depends on that method, so this lets a caller test for server support
        /// first.
        /// </summary>
        [Throws(typeof(UAException))]
        internal bool CanGetSecurityGroup([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            UABrowsePathElement relativePath = UABrowsePathElement.HasComponent(UABrowseNames.GetSecurityGroup);
            return LicensedClient.NodeExists(endpointDescriptor, GetPublishSubscribeNodeDescriptor() + relativePath);
        }

        /// <summary>
        /// Resolves the data set folder path, then picks the single HasComponent object whose
        /// browse name equals publishedDataSetName. Any failure, or a missing value, is thrown as a
        /// UAException.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal UANodeDescriptor GetPublishedDataSetNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {
            var valueResult = ReadOnlyModelProvider.GetSingleNodeByName(new UAModelNodeDescriptor(endpointDescriptor,
                this.GetDataSetFolderNodeDescriptor(endpointDescriptor, dataSetFolderPath)),
                new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.HasComponent), publishedDataSetName);
            // The cast narrows the browse result to a node descriptor; GetValueNotNullOrThrow has
            // already rejected a failure or a null value.
            return (UANodeDescriptor)valueResult.GetValueNotNullOrThrow(UAException.Create);
        }

        /// <summary>
        /// Walks the folder path one name at a time, starting at the SecurityGroups root and
        /// following Organizes to a single object at each step. For example, ["A", "B"] goes from
        /// the root to A, then to B under A. The first step that fails throws, so the names after
        /// it are never browsed.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeDescriptor GetSecurityGroupFolderNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] IEnumerable<string> securityGroupFolderPath)
        {
            // This root is what gets returned when the path is empty.
            UANodeDescriptor currentNodeDescriptor = UAObjectIds.PublishSubscribe_SecurityGroups;
            foreach (var securityGroupFolderName in securityGroupFolderPath)
            {
                var valueResult = ReadOnlyModelProvider.GetSingleNodeByName(new UAModelNodeDescriptor(endpointDescriptor,
                        currentNodeDescriptor), new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.Organizes), securityGroupFolderName);
                currentNodeDescriptor = (UANodeDescriptor)valueResult.GetValueNotNullOrThrow(UAException.Create);
            }
            return currentNodeDescriptor;
        }

        /// <summary>
        /// The security group id is used as the browse name of the HasComponent object under the
        /// resolved folder.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal UANodeDescriptor GetSecurityGroupNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [ItemNotNull] [NotNull] IReadOnlyList<string> securityGroupFolderPath, [NotNull] string securityGroupId)
        {
            var valueResult = ReadOnlyModelProvider.GetSingleNodeByName(
                new UAModelNodeDescriptor(endpointDescriptor, this.GetSecurityGroupFolderNodeDescriptor(endpointDescriptor, securityGroupFolderPath)),
                new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.HasComponent), securityGroupId);
            return (UANodeDescriptor)valueResult.GetValueNotNullOrThrow(UAException.Create);
        }

        /// <summary>
        /// Calls GetSecurityKeys and converts its five output arguments into a SecurityKeysInfo,
        /// rejecting negative durations.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal SecurityKeysInfo GetSecurityKeys([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UAGetSecurityKeysArguments getSecurityKeysArguments)
        {
            object?[] outputArguments;
            UANodeId methodNodeId;
            try
            {
                // The method on PubSubKeyServiceType is tried first. methodNodeId ends up holding
                // whichever method's call returned, and output extraction below uses that id.
                methodNodeId = UAMethodIds.PubSubKeyServiceType_GetSecurityKeys;
                outputArguments = this.InnerCallGetSecurityKeys(endpointDescriptor, getSecurityKeysArguments, methodNodeId);
            }
            catch (UAException uaException)
                when (uaException.InnerException is UACallServiceException callServiceException &&
                      (UACodeBits)callServiceException.ServiceResult == UACodeBits.BadNotImplemented)
            {
                // An attempt to call the method on the newer object type's instance did not succeed
                // because the method is not implemented. Try to call the method on the node used in previous versions of the specification.
                methodNodeId = UAMethodIds.PublishSubscribe_GetSecurityKeys;
                // This fallback runs only when the inner exception is a call service exception
                // with BadNotImplemented. All other failures propagate unchanged, and a failure of
                // the fallback call is not retried.
                outputArguments = this.InnerCallGetSecurityKeys(endpointDescriptor, getSecurityKeysArguments, methodNodeId);
            }

            // Extract output parameters
            var securityPolicyUri = UAUtilities.RetrieveMethodOutput<string>(methodNodeId, outputArguments, 0) ?? "";
            // The output arguments are read by position: 0 policy URI, 1 first token id, 2 keys, 3
            // time to next key, 4 key lifetime. The policy URI may be null and then becomes empty,
            // while indices 1, 3 and 4 must be non-null.
            var firstTokenId = UAUtilities.RetrieveMethodOutputNonNull<long>(methodNodeId, outputArguments, 1);

            // A null keys array becomes an empty array, so the loop below and SecurityKeysInfo
            // never see null.
            var keys = UAUtilities.RetrieveMethodOutput<byte[][]>(methodNodeId, outputArguments, 2) ?? Array.Empty<byte[]>();
            // ReSharper disable once ForCanBeConvertedToForeach
            for (var  i=0; i<keys.Length; i++)
            {
                // The ref local lets the null check replace the array element in place, so every
                // null key becomes an empty byte array.
                ref var key = ref keys[i];
                key ??= Array.Empty<byte>();
            }

            var timeToNextKey = UAUtilities.RetrieveMethodOutputNonNull<double>(methodNodeId, outputArguments, 3);
            var keyLifetime = UAUtilities.RetrieveMethodOutputNonNull<double>(methodNodeId, outputArguments, 4);
            // Zero is accepted for both durations; only negative values are rejected. The message
            // names the endpoint, security group id and starting token id.
            if (timeToNextKey < 0)
            {
                throw UAException.Create(new CustomException(
                    $"The GetSecurityKeys method of OPC UA PubSub security key service on \"{endpointDescriptor}\" returned negative TimeToNextKey {timeToNextKey} for security group Id {getSecurityKeysArguments.SecurityGroupId} and starting token Id {getSecurityKeysArguments.StartingTokenId} in SKS security key source.").SetErrorId("BriviNex.{340654E8}"));
            }
            if (keyLifetime < 0)
            {
                throw UAException.Create(new CustomException(
                    $"The GetSecurityKeys method of OPC UA PubSub security key service on \"{endpointDescriptor}\" returned negative KeyLifetime {keyLifetime} for security group Id {getSecurityKeysArguments.SecurityGroupId} and starting token Id {getSecurityKeysArguments.StartingTokenId} in SKS security key source.").SetErrorId("BriviNex.{8F9D7769}"));
            }
            // The keys keep the order in which the server returned them.
            return new SecurityKeysInfo(securityPolicyUri, firstTokenId, keys, timeToNextKey, keyLifetime);            
        }

        /// <summary>
        /// Builds one HasProperty path per qualified name under the data set's ExtensionFields
        /// node. All of them are sent in a single ReadMultipleValues call, in list order.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        internal ValueResult[] ReadMultipleExtensionFieldValues([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor,
            [ItemNotNull] [NotNull] IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
        {
            UANodeDescriptor extensionFieldsNodeDescriptor = GetExtensionFieldsNodeDescriptor(publishedDataSetNodeDescriptor);
            return LicensedClient.ReadMultipleValues(endpointDescriptor,
                extensionFieldQualifiedNameList.Select(name => extensionFieldsNodeDescriptor + UABrowsePathElement.HasProperty(name)).ToArray());
        }

        /// <summary>
        /// Follows HasComponent in the inverse direction from the writer group to the single object
        /// that owns it. An empty or failed result is thrown.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal UANodeElement BrowseWriterGroupParent([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor writerGroupNodeDescriptor)
        {
            var valueResult = ReadOnlyModelProvider.BrowseSingle(
                new UAModelNodeDescriptor(endpointDescriptor, writerGroupNodeDescriptor),
                new UABrowseParameters(UANodeClass.Object,
                    UABrowseDirections.Inverse, UAReferenceTypeIds.HasComponent));
            return valueResult.GetValueNotNullOrThrow(UAException.Create);
        }

        /// <summary>
        /// Same as BrowseReaderGroups, except that it lists WriterGroupType children; the
        /// target-typed new builds the same UAModelNodeDescriptor.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowseWriterGroups([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName)
        {
            var valueResult = ReadOnlyModelProvider.BrowseObjectNames(
                new(endpointDescriptor, this.GetPubSubConnectionNodeDescriptor(endpointDescriptor, pubSubConnectionName)),
                UABrowseDirections.Forward, UAReferenceTypeIds.HasComponent, UAObjectTypeIds.WriterGroupType);
            if (!valueResult.Succeeded)
            {
                // SourceClientException s would pop up.
                Exception exception = valueResult.Exception;
                if (exception.IndicatesNonexistentNode())
                {
                    var customException = new CustomException(
                        $"PubSub connection \"{pubSubConnectionName}\" not found in OPC UA PubSub configuration of server \"{endpointDescriptor}\".", exception)
                        .SetErrorId("BriviNex.{EBD3A078}");
                    if (string.IsNullOrEmpty(pubSubConnectionName))
                    {
                        customException.AddDetail("PubSub connection name must not be empty.");
                    }
                    throw UAException.Create(customException);
                }
                throw UAException.Create(exception);
            }
            return valueResult.Value;
        }

        /// <summary>
        /// Returns the node id from the server's GetSecurityGroup, or null when the call reports
        /// BadNotFound. Unlike GetSecurityKeys, this checks the result's exception directly rather
        /// than an inner exception.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(UAException))]
        internal UANodeId FindSecurityGroup([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] string securityGroupId)
        {
            var getSecurityGroupResult = this.GetSecurityGroup(endpointDescriptor, securityGroupId);
            if (getSecurityGroupResult.Exception is {} exception)
            {
                if (exception is UACallServiceException callServiceException &&
                    (UACodeBits)callServiceException.ServiceResult == UACodeBits.BadNotFound)
                {
                    return null;
                }
                // Every error other than BadNotFound is thrown, so a null return always means not
                // found.
                throw UAException.Create(exception);
            }
            return getSecurityGroupResult.Value;
        }

        /// <summary>
        /// Reads the PublishedData property of the data set as an array of published variable data
        /// and copies it into a new PublishedVariables collection. A null value is rejected by
        /// ReadValueNonNull.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal UAPublishedDataItemsElement ReadPublishedDataItemsElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor)
        {
            var publishedVariables = LicensedClient.ReadValueNonNull<UAPublishedVariableData[]>(endpointDescriptor,
                publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.PublishedData));
            var publishedDataItemsElement = new UAPublishedDataItemsElement();
            publishedDataItemsElement.PublishedVariables.AddRange(publishedVariables);
            return publishedDataItemsElement;
        }
    }
}
