/*
 * Resolves the PubSub configuration nodes of an OPC UA server (connections, groups, dataset
 * writers and published dataset folders) to node descriptors, and calls methods on the
 * PublishSubscribe node. Lookups chain from the top down: a dataset writer lookup resolves its
 * group, and a group lookup resolves its connection first. When a lookup fails with a
 * nonexistent-node error, or with the one library error id the code tests for, the result is a
 * browse-path descriptor built from the names instead of an exception. The
 * ReferenceTypeInheritanceWorkaround flag decides whether single-object lookups use the model
 * provider directly or a two-stage browse.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// The core part of the <see cref="EasyUAPublishSubscribeClient"/> object.
    /// </summary>
    public partial class EasyUAPublishSubscribeClientCore : BriviNex.EasyOpc.UA.EasyUASpecializedClient,
        IEasyUAPublishSubscribeClient
    {
        /// <summary>
        /// Reads the node's actual ObjectType definition first, so that a mismatch can be reported
        /// with its name, then checks that it is the expected type or a subtype of it. A failed
        /// browse in either step is thrown as a UAException by GetValueNotNullOrThrow, so the
        /// method either returns or throws.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private void CheckObjectType([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeId expectedTypeDefinition)
        {
            // First we read the actual TypeDefinition, so we can report its name in the error
            UANodeElement actualTypeDefinition =
                ReadOnlyModelProvider.BrowseTypeDefinition(
                    new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor), UANodeClass.ObjectType).
                    GetValueNotNullOrThrow(UAException.Create);

            // Now we can check whether the actual type is a subtype of the expected type
            if (!ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
                new UAModelNodeDescriptor(endpointDescriptor, actualTypeDefinition), expectedTypeDefinition).
                GetValueNotNullOrThrow(UAException.Create))
            {
                // Reached only when both reads succeeded and the type is neither the expected one
                // nor derived from it.
                throw UAException.Create(ObjectTypeException(endpointDescriptor, nodeDescriptor, actualTypeDefinition,
                    expectedTypeDefinition));
            }

        }

        /// <summary>
        /// Resolves the group first, which in turn resolves the connection, then looks for a single
        /// object named dataSetWriterName under that group through HasDataSetWriter references.
        /// When the workaround flag is set, it falls back to HasComponent references to
        /// DataSetWriterType objects.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private UANodeDescriptor GetDataSetWriterNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName, [NotNull] string pubSubGroupName, [NotNull] string dataSetWriterName)
        {
            try
            {
                return (UANodeDescriptor)GetSingleObjectNodeByNameWithWorkaround(endpointDescriptor,
                    GetPubSubGroupNodeDescriptor(endpointDescriptor, pubSubConnectionName, pubSubGroupName),
                    UABrowseDirections.Forward, UAReferenceTypeIds.HasDataSetWriter, UAReferenceTypeIds.HasComponent,
                    UAObjectTypeIds.DataSetWriterType, dataSetWriterName);
            }
            catch (UAException x)
            {
                // The test is done on the inner exception, because UAException wraps the
                // underlying failure that carries the not-found information and error id.
                Exception innerException = x.InnerException;
                // Check if it is some form of a UA "not found" exception - then we can return a descriptor
                if (innerException.IndicatesNonexistentNode() || innerException.GetErrorId() == "BriviNex.{F41BAD31}")
                {
                    // Fallback path, for example the group descriptor + HasDataSetWriter
                    // "Writer1". The group lookup runs again here, so it can itself fall back to a
                    // browse path when the group or connection does not exist.
                    return
                        GetPubSubGroupNodeDescriptor(endpointDescriptor, pubSubConnectionName, pubSubGroupName) +
                            UABrowsePathElement.CreateStandard(UAReferenceTypeIds.HasDataSetWriter, dataSetWriterName);
                }
                else
                {
                    // Other failures are rethrown with "throw;", which keeps the stack trace and
                    // any detail that GetSingleObjectNodeByNameWithWorkaround added.
                    throw;
                }
            }
        }

        /// <summary>
        /// Walks the folder path one name at a time along Organizes references to Object nodes,
        /// with each found folder becoming the parent of the next lookup. An empty path returns the
        /// PublishedDataSets node itself.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private UANodeDescriptor GetDataSetFolderNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [ItemNotNull][NotNull] IReadOnlyList<string> dataSetFolderPath)
        {
            // Every walk starts at the standard PublishedDataSets object, given by its well-known
            // node id.
            UANodeDescriptor currentNodeDescriptor = UAObjectIds.PublishSubscribe_PublishedDataSets;
            foreach (string folderName in dataSetFolderPath)
            {
                ValueResult<UANodeElement> folderResult = ReadOnlyModelProvider.GetSingleNodeByName(
                    new UAModelNodeDescriptor(endpointDescriptor, currentNodeDescriptor),
                    new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.Organizes), folderName);
                if (!folderResult.Succeeded)
                {
                    Exception exception = folderResult.Exception;
                    // Check if it is some form of a UA "not found" exception - then we can return a descriptor
                    if (exception.IndicatesNonexistentNode() || exception.GetErrorId() == "BriviNex.{F41BAD31}")
                    {
                        // On a not-found failure at any depth, the folders already resolved are
                        // discarded and a full browse path is built from the PublishSubscribe
                        // node. For path ["A","B"] that is PublishSubscribe, then HasComponent
                        // PublishedDataSets, then Organizes "A", then Organizes "B".
                        return
                            dataSetFolderPath.Aggregate(
                                GetPublishSubscribeNodeDescriptor() +
                                    UABrowsePathElement.HasComponent(UABrowseNames.PublishedDataSets),
                                (UANodeDescriptor accumulated, string folderName) =>
                                    accumulated + UABrowsePathElement.CreateStandard(UAReferenceTypeIds.Organizes,
                                        folderName)
                            );
                    }
                    else
                    {
                        // Any other lookup failure is wrapped and thrown instead of returned.
                        throw UAException.Create(exception);
                    }
                }
                // The resolved element is used as the parent node for the next folder name.
                currentNodeDescriptor = (UANodeDescriptor)folderResult.Value;
            }
            return currentNodeDescriptor;
        }

        /// <summary>
        /// Looks for the connection object directly under the PublishSubscribe node through
        /// HasPubSubConnection references. With the workaround enabled, it falls back to
        /// HasComponent references to PubSubConnectionType objects.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private UANodeDescriptor GetPubSubConnectionNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName)
        {
            try
            {
                return (UANodeDescriptor)GetSingleObjectNodeByNameWithWorkaround(endpointDescriptor,
                    GetPublishSubscribeNodeDescriptor(), UABrowseDirections.Forward,
                    UAReferenceTypeIds.HasPubSubConnection, UAReferenceTypeIds.HasComponent,
                    UAObjectTypeIds.PubSubConnectionType, pubSubConnectionName);
            }
            catch (UAException x)
            {
                Exception innerException = x.InnerException;
                // Check if it is some form of a UA "not found" exception - then we can return a descriptor
                if (innerException.IndicatesNonexistentNode() || innerException.GetErrorId() == "BriviNex.{F41BAD31}")
                {
                    // Fallback path: the PublishSubscribe node plus HasPubSubConnection with the
                    // connection name.
                    return
                        GetPublishSubscribeNodeDescriptor() +
                            UABrowsePathElement.CreateStandard(UAReferenceTypeIds.HasPubSubConnection,
                                pubSubConnectionName);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The group is searched among the HasComponent Object children of the connection, matched
        /// by name. When the connection itself came back as a fallback browse path, the group
        /// lookup is done relative to that path.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private UANodeDescriptor GetPubSubGroupNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName, [NotNull] string pubSubGroupName)
        {
            UANodeDescriptor pubSubConnectionNodeDescriptor = GetPubSubConnectionNodeDescriptor(endpointDescriptor,
                pubSubConnectionName);
            ValueResult<UANodeElement> groupResult = ReadOnlyModelProvider.GetSingleNodeByName(
                new UAModelNodeDescriptor(endpointDescriptor, pubSubConnectionNodeDescriptor),
                new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.HasComponent), pubSubGroupName);
            if (!groupResult.Succeeded)
            {
                Exception exception = groupResult.Exception;
                // Check if it is some form of a UA "not found" exception - then we can return a descriptor
                if (exception.IndicatesNonexistentNode() || exception.GetErrorId() == "BriviNex.{F41BAD31}")
                {
                    // Fallback path: the connection descriptor plus HasComponent with the group
                    // name.
                    return
                        pubSubConnectionNodeDescriptor +
                            UABrowsePathElement.CreateStandard(UAReferenceTypeIds.HasComponent, pubSubGroupName);
                }
                else
                {
                    throw UAException.Create(exception);
                }
            }
            return (UANodeDescriptor)groupResult.Value;
        }

        /// <summary>
        /// Calls the GetSecurityGroup method on the PublishSubscribe node with the group id as its
        /// only input, and returns the first output argument as a node id. Failures are returned
        /// inside the ValueResult rather than thrown.
        /// </summary>
        [NotNull]
        private ValueResult<UANodeId> GetSecurityGroup([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string securityGroupId)
        {
            UANodeId methodNodeId = UAMethodIds.PubSubKeyServiceType_GetSecurityGroup;
            ValueArrayResult callResult =
                LicensedClient.CallSingleMethod(endpointDescriptor, GetPublishSubscribeNodeDescriptor(),
                    methodNodeId, new object[] { securityGroupId });
            if (!callResult.Succeeded)
            {
                // Report operation failure
                return ValueResult.FromFailed<UANodeId>(callResult);
            }
            // Output argument 0 is read as a UANodeId that must not be null. A non-null exception
            // from that retrieval turns into a failed result.
            object[] outputArguments = callResult.ValueArray;
            // From here on, the call succeeded and returned data
            // Extract output argument values
            Exception exception = UAUtilities.TryRetrieveMethodOutputNonNull(methodNodeId, outputArguments, 0,
                out UANodeId securityGroupNodeId);
            if (exception != null) return ValueResult.Failure<UANodeId>(exception);

            return ValueResult.Success(securityGroupNodeId);
        }

        /// <summary>
        /// With the flag off, this is a single model-provider lookup by name over referenceTypeId.
        /// With the flag on, it first browses referenceTypeId directly and filters by browse name:
        /// one match is returned and more than one throws. With no match, it browses objects over
        /// referenceSuperTypeId that have expectedTypeDefinition, filters by name again, and
        /// requires exactly one result through SingleResult.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private UANodeElement GetSingleObjectNodeByNameWithWorkaround([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UABrowseDirections browseDirections,
            [NotNull] UANodeId referenceTypeId, [NotNull] UANodeId referenceSuperTypeId,
            [NotNull] UANodeDescriptor expectedTypeDefinition, [NotNull] string name)
        {
            UABrowseParameters browseParameters = new UABrowseParameters(UANodeClass.Object, browseDirections,
                referenceTypeId);
            if (!ReferenceTypeInheritanceWorkaround)
            {
                return ReadOnlyModelProvider.GetSingleNodeByName(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                    browseParameters, name).GetValueNotNullOrThrow(UAException.Create);
            }
            try
            {
                List<UANodeElement> matching = LicensedClient.Browse(endpointDescriptor, nodeDescriptor, browseParameters).
                    Where(
                        (UANodeElement element) =>
                        {
                            // Only the name part of the browse name is compared, so equal names in
                            // different namespaces all match.
                            return element.BrowseName.Name == name;
                        }
                    ).
                    ToList();
                if (matching.Count == 1)
                {
                    return matching[0];
                }
                if (matching.Count > 1)
                {
                    // Ambiguous names are an error rather than a choice of the first match.
                    throw UAException.Create(new UAResultException($"Received more than one object node by name ({matching.Count}).") .
                        SetErrorId("BriviNex.{01FF4EF3}")
                    );
                }

                // Second stage: a node reachable only through a subtype of referenceSuperTypeId,
                // with the expected type definition, is still found here.
                return new UANodeElementCollection(
                    ReadOnlyModelProvider.BrowseObjects(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                        browseDirections, referenceSuperTypeId, expectedTypeDefinition).GetValueNotNullOrThrow(UAException.Create).
                        Where(
                            (UANodeElement element) =>
                            {
                                return element.BrowseName.Name == name;
                            }
                        )
                    ).
                    SingleResult().GetValueNotNullOrThrow(UAException.Create);
            }
            catch (UAException x)
            {
                // Add some context
                x.InnerException.AddDetail("OPC-UA Publish/Subscribe client browsing for a single object node by name.");
                // The context is added only on the workaround path; failures from the flag-off
                // lookup above leave the method without these details.
                x.InnerException.AddDetail($"Node: {nodeDescriptor}, browse directions: {browseDirections}, reference type Id: {referenceTypeId}, name: '{name}'.");
                throw;
            }
        }

        /// <summary>
        /// Same two-stage scheme as the name-based lookup, but every Object reached by the
        /// reference type counts, so the node must have exactly one such target.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        private UANodeElement GetSingleObjectNodeWithWorkaround([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UABrowseDirections browseDirections,
            [NotNull] UANodeId referenceTypeId, [NotNull] UANodeId referenceSuperTypeId,
            [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
            UABrowseParameters browseParameters = new UABrowseParameters(UANodeClass.Object, browseDirections,
                referenceTypeId);
            if (!ReferenceTypeInheritanceWorkaround)
            {
                return ReadOnlyModelProvider.BrowseSingle(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                    browseParameters).GetValueNotNullOrThrow(UAException.Create);
            }
            try
            {
                // There is no name filter here, so any number of targets above one throws.
                List<UANodeElement> matching = LicensedClient.Browse(endpointDescriptor,
                    nodeDescriptor, browseParameters).ToList();
                if (matching.Count == 1)
                {
                    return matching[0];
                }
                if (matching.Count > 1)
                {
                    throw UAException.Create(new UAResultException($"Received more than one object node ({matching.Count}).") .
                        SetErrorId("BriviNex.{DE2A102D}")
                    );
                }
                // Used only when the direct browse found nothing: objects over the supertype
                // reference with the expected type definition, of which exactly one must exist.
                return ReadOnlyModelProvider.BrowseObjects(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                    browseDirections, referenceSuperTypeId, expectedTypeDefinition).GetValueNotNullOrThrow(UAException.Create).
                    SingleResult().GetValueNotNullOrThrow(UAException.Create);
            }
            catch (UAException x)
            {
                // Add some context
                x.InnerException.AddDetail("OPC-UA Publish/Subscribe client browsing for a single object node.");
                x.InnerException.AddDetail($"Node: {nodeDescriptor}, browse directions: {browseDirections}, reference type Id: {referenceTypeId}.");
                throw;
            }
        }

        /// <summary>
        /// Calls methodNodeId on the PublishSubscribe node with the security group id, starting
        /// token id and requested key count, and returns the raw output arguments, whose items may
        /// be null. Selected call-service failures are reworded or given more context before being
        /// rethrown.
        /// </summary>
        [ItemCanBeNull]
        [NotNull]
        private object[] InnerCallGetSecurityKeys([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.UAGetSecurityKeysArguments getSecurityKeysArguments,
            [NotNull] BriviNex.EasyOpc.UA.AddressSpace.UANodeId methodNodeId)
        {
            UANodeDescriptor publishSubscribeNodeDescriptor = GetPublishSubscribeNodeDescriptor();
            string securityGroupId = getSecurityKeysArguments.SecurityGroupId;
            long startingTokenId = getSecurityKeysArguments.StartingTokenId;
            long requestedKeyCount = getSecurityKeysArguments.RequestedKeyCount;
            object[] inputArguments = { securityGroupId, startingTokenId, requestedKeyCount };
            // The type codes match inputArguments by position, so both long values are sent as
            // UInt32 rather than as 64-bit integers.
            TypeCode[] typeCodes = { TypeCode.String, TypeCode.UInt32, TypeCode.UInt32 };
            try
            {
                return LicensedClient.CallMethod(endpointDescriptor, publishSubscribeNodeDescriptor,
                    methodNodeId, inputArguments, typeCodes);
            }
            catch (UAException x)
            {
                Exception inner = x.InnerException;
                // Only call-service failures are inspected; any other inner exception falls
                // through to the rethrow unchanged.
                if (inner is UACallServiceException callServiceXxx)
                {
                    UAServiceResult result = callServiceXxx.ServiceResult;
                    // Check for "Bad_NotFound".
                    if ((UACodeBits)result == UACodeBits.BadNotFound)
                    {
                        // Bad_NotFound is replaced by a new exception that names the group and the
                        // server. The service exception is kept as its inner exception, and an
                        // error id is set on it.
                        BriviNex.BaseLib.Portable.CustomException custom = new BriviNex.BaseLib.Portable.CustomException(
                            $"Security group \"{securityGroupId}\" not found in SKS of server \"{endpointDescriptor}\".",
                            inner).SetErrorId("BriviNex.{821334EC}");
                        // A null or empty group id is called out, since that alone can explain the
                        // not-found result.
                        if (string.IsNullOrEmpty(securityGroupId))
                        {
                            custom.AddDetail("Security group Id must not be empty.");
                        }
                        throw UAException.Create(custom);
                    }
                    // Add context to "Bad_InternalError" or "Bad_InvalidArgument".
                    if ((UACodeBits)result == UACodeBits.BadInternalError || (UACodeBits)result == UACodeBits.BadInvalidArgument)
                    {
                        // The existing exception only gains the argument values as detail; the
                        // original UAException is still the one rethrown below.
                        callServiceXxx.AddDetail($"SecurityGroupId: \"{securityGroupId}\", StartingTokenId: {startingTokenId}, RequestedKeyCount: {requestedKeyCount}.");
                    }
                }
                // "throw;" keeps the original stack trace for all remaining failures.
                throw;
            }
        }

    }
}
