using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// OPC UA client session.
    /// </summary>
    /// <threadsafety instance="true" />
    internal class UAClientSession : UAClientSessionBase
    {
        static private bool PreferBrowsePath([NotNull] UABrowsePath firstBrowsePath, [NotNull] UABrowsePath secondBrowsePath)
        {
            return PreferBrowsePathElements(firstBrowsePath.Elements, secondBrowsePath.Elements);
        }

        static private bool PreferBrowsePathElements([ItemNotNull, NotNull] IReadOnlyCollection<UABrowsePathElement> firstElements, [ItemNotNull, NotNull] IReadOnlyCollection<UABrowsePathElement> secondElements)
        {
            // A shorter path always wins, whatever its reference types. Implied reference types
            // decide only between paths of equal length.
            int count = firstElements.Count;
            if (count < secondElements.Count)
                return true;
            if (secondElements.Count < count)
                return false;
            // Here, the number of elements is the same.
            for (int index = 0; index < count; index++)
            {
                UABrowsePathElement firstElement = firstElements.ElementAt(index);
                UABrowsePathElement secondElement = secondElements.ElementAt(index);
                bool firstIsImplied = firstElement.ReferenceTypeImplied;
                bool secondIsImplied = secondElement.ReferenceTypeImplied;
                // The first element position where exactly one of the two paths uses an implied
                // reference type decides the preference. Positions that agree are skipped.
                if (firstIsImplied == secondIsImplied)
                    continue;
                // First is implied, but not the second; prefer first.
                if (firstIsImplied)
                    return true;
                // Second is implied, but not the first; prefer second.
                return false;
            }
            // None of the elements have any difference at which we would base our preference; we won't favor either.
            return false;
        }

        static private bool PreferNodeElement([NotNull] IUANodeElement firstNodeElement, [NotNull] IUANodeElement secondNodeElement)
        {
            return PreferBrowsePath(firstNodeElement.BrowsePath, secondNodeElement.BrowsePath);
        }

        /// <summary>
        /// Returns the browsing results for the specified browse nodes.
        /// </summary>
        /// <param name="browseEntryArray">The array of browse nodes.</param>
        /// <param name="exceptionArray">An array of objects that describe the errors that occurred doing the action for each of the array elements, or null references if no errors occurred.</param>
        /// <param name="nodeElementCollectionArray">The array of browsing results.</param>
        /// <param name="warningsArray">The list of warnings for each element of the array of browsing results.</param>
        /// <remarks><para>This is a lower-level method, allowing browsing with full flexibility.</para>
        /// <para>See <see cref="UANode.Browse">IUANode.Browse</see> method for an overview.</para>
        /// </remarks>
        /// <threadsafety statics="true" />
        public virtual void BrowseNodes([ItemNotNull, NotNull] UABrowseEntry[] browseEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out UANodeElementCollection[] nodeElementCollectionArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1", "BrowseNodes");

            // This is just an ordinary client-engine-wide connect, using a possibly fresh session now.
            Exception connectException;
            // The lock is held for the whole operation, so the session cannot change between
            // resolution and the service call.
            using (ExternalConnectAndLock(out connectException))
            {
                // When the connection fails, every entry gets the same connect exception and an
                // empty warnings list. Result collections stay null.
                if (connectException != null)
                {
                    int count = browseEntryArray.Length;

                    exceptionArray = new Exception[count];
                    nodeElementCollectionArray = new UANodeElementCollection[count];
                    warningsArray = new List<Exception>[count];

                    for (int i = 0; i < count; i++)
                    {
                        exceptionArray[i] = connectException;
                        warningsArray[i] = new List<Exception>();
                    }
                    return;
                }

                // Here starts the body of the equivalent _InternalXxx method; we just
                // have to take care of reacting to special exceptions, such as SessionChangingException.
                // (Currently, no special handling is needed.)

                try
                {
                    InternalBrowseNodes(browseEntryArray, out exceptionArray, out nodeElementCollectionArray, out warningsArray);
                }
                catch (Exception error)
                {
                    // The error is traced and rethrown unchanged; the per-entry arrays are not
                    // filled in this case.
                    BrowsingTraceSource.SafeTraceEvent(TraceEventType.Error, 0, "{0},2,exception,{1}", "BrowseNodes", error);
                    throw;
                }
            }
        }

        //
        // Protected virtual (customization) methods
        //

        /// <summary>
        /// Returns the maximum total browse continuation points, or <see cref="Int32.MaxValue"/> if no limit.
        /// </summary>
        /// <remarks>If the number of "node to browse" is greater than the number allowed, two calls to Browse will be performed automatically.</remarks>
        protected virtual int GetMaximumBrowseContinuationPoints()
        {
            return int.MaxValue;    // No obvious limitation to attempt avoiding.
        }

        /// <summary>
        /// Returns the maximum number of node-to-browse elements per single Browse call, or <see cref="Int32.MaxValue"/> if no limit.
        /// </summary>
        /// <remarks>If the number of elements is greater than the maximum per call, multiple calls to Browse will be performed.</remarks>
        protected virtual int GetMaximumElementsPerBrowse()
        {
            return int.MaxValue;    // No obvious limitation to attempt avoiding.
        }

        /// <summary>
        /// Returns the maximum number of references per a single Browse node.
        /// </summary>
        /// <remarks>If the number of references is greater than the maximum, continuation point will be used to retrieve all references.</remarks>
        protected virtual int GetRequestedMaximumReferencesPerBrowseNode()
        {
            return ClientSessionParameters.MaximumReferencesPerBrowseNode;
        }

        /// <summary>
        /// Performs browse postprocessing for a single entry.
        /// </summary>
        /// <param name="sdkReferences">Result of the browsing (references).</param>
        /// <param name="sdkBrowseDescriptionList">The list of browse descriptions in the session.</param>
        /// <param name="nodeDescriptor">The entry to browse.</param>
        /// <param name="nodeElementCollection">The result, tree and warnings.</param>
        /// <returns>An exception associated with the element.</returns>
        [CanBeNull]
        private Exception BrowseNodesPostprocess([ElementsNotNull, NotNull] Dictionary<BrowseDescription, ReferenceDescriptionCollection> sdkReferences, [ItemNotNull, NotNull] IReadOnlyList<BrowseDescription> sdkBrowseDescriptionList, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull, ItemNotNull] out UANodeElementCollection nodeElementCollection)
        {
            BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1", "BrowseNodesPostprocess");

            UABrowsePath nodeBrowsePath;
            if (nodeDescriptor.HasBrowsePath)
                nodeBrowsePath = new UABrowsePath(nodeDescriptor.BrowsePath);
            else
                nodeBrowsePath = new UABrowsePath(nodeDescriptor.NodeId);
            nodeElementCollection = CreateNodeElementCollection(nodeBrowsePath, sdkReferences, sdkBrowseDescriptionList);

            return null;
        }

        /// <summary>
        /// Performs browse preprocessing for a set of entries.
        /// </summary>
        /// <param name="browseEntryArray">The array of entries to process.</param>
        /// <param name="exceptionArray">Array of exceptions that we will update (first phase).</param>
        /// <param name="sdkNodesToBrowseArray">The result (list of BrowseDescriptions per each index).</param>
        /// <param name="warningsArray">Array of warnings that we will update.</param>
        /// <remarks>The arrays <paramref name="exceptionArray"/> and <paramref name="warningsArray"/> may be updated, but the exceptions that are set are only temporary, first-phase ones, to be modified by next phases.</remarks>
        private void BrowseNodesPreprocess([ItemNotNull, NotNull] UABrowseEntry[] browseEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out List<BrowseDescription>[] sdkNodesToBrowseArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = browseEntryArray.Length;

            BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "BrowseNodesPreprocess", count);

            // Source node resolution
            ResolveNodeDescriptorArray(
                browseEntryArray.Select((UABrowseEntry entry) => entry.NodeDescriptor).ToArray(),
                out exceptionArray,
                out NodeId[] sdkNodeIdArray,
                out warningsArray);

            // Reference type resolution and conversion
            sdkNodesToBrowseArray = new List<BrowseDescription>[count];

            for (int index = 0; index < count; index++)
            {
                UABrowseEntry browseEntry = browseEntryArray[index];
                Exception exception = exceptionArray[index];
                BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                    0, "{0},2,exceptionType,{1}",
                    "BrowseNodesPreprocess", exception?.GetType());
                NodeId sdkNodeId = sdkNodeIdArray[index];

                if (exception == null)
                {
                    BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},3,sdkNodeId,{1}",
                        "BrowseNodesPreprocess", sdkNodeId);
                    UABrowseParameters browseParameters = browseEntry.BrowseParameters;

                    // Convert browse parameters to the SDK
                    BrowseDirection sdkBrowseDirection;
                    switch (browseParameters.BrowseDirections)
                    {
                        case UABrowseDirections.Forward:
                            sdkBrowseDirection = BrowseDirection.Forward;
                            break;
                        case UABrowseDirections.Inverse:
                            sdkBrowseDirection = BrowseDirection.Inverse;
                            break;
                        case UABrowseDirections.Both:
                            sdkBrowseDirection = BrowseDirection.Both;
                            break;
                        default:
                            // An empty or unrecognised direction throws, instead of recording a
                            // per-entry error. This aborts the whole batch.
                            throw new ArgumentException("Some browse direction is required.", "browseEntryArray[_].BrowseParameters").SetErrorId("BriviNex.{0C4A06D3}");
                    }
                    var sdkNodesToBrowse = new List<BrowseDescription>();
                    Exception conversionException = null;
                    // The reference type IDs pass through a set, so duplicates produce a single
                    // browse description. The first one that fails to resolve fails the whole
                    // entry.
                    foreach (UANodeId referenceTypeId in new UANodeIdSet(browseParameters.ReferenceTypeIds))
                    {
                        BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                            0, "{0},4,referenceTypeId,{1}",
                            "BrowseNodesPreprocess", referenceTypeId);
                        Exception referenceTypeIdException = Converter.ResolveNodeId(referenceTypeId,
                            out NodeId sdkReferenceTypeId);
                        if (referenceTypeIdException != null)
                        {
                            conversionException = referenceTypeIdException;
                            break;
                        }
                        BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                            0, "{0},5,sdkReferenceTypeId,{1}",
                            "BrowseNodesPreprocess", sdkReferenceTypeId);
                        BrowseDescription sdkNodeToBrowse = null;
                        InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "BrowseDescription..ctor",
                            () => sdkNodeToBrowse = new BrowseDescription());
                        NodeId sdkRegisteredNodeId = SdkNodeIdToRegistered(sdkNodeId);
                        NodeId sdkRegisteredReferenceTypeId = SdkNodeIdToRegistered(sdkReferenceTypeId);
                        BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                            0, "{0},6,sdkRegisteredNodeId,{1}",
                            "BrowseNodesPreprocess", sdkRegisteredNodeId);
                        BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                            0, "{0},6,sdRegisteredReferenceNodeId,{1}",
                            "BrowseNodesPreprocess", sdkRegisteredReferenceTypeId);
                        // Both the node and the reference type are replaced by their
                        // server-registered aliases where such aliases exist.
                        sdkNodeToBrowse.NodeId = sdkRegisteredNodeId;
                        sdkNodeToBrowse.BrowseDirection = sdkBrowseDirection;
                        sdkNodeToBrowse.ReferenceTypeId = sdkRegisteredReferenceTypeId;
                        sdkNodeToBrowse.IncludeSubtypes = browseParameters.IncludeSubtypes;
                        sdkNodeToBrowse.NodeClassMask = (uint)browseParameters.NodeClasses;
                        // All result fields are always requested, because CreateNodeElement needs
                        // BrowseName, NodeId, reference type, type definition and display name.
                        sdkNodeToBrowse.ResultMask = (uint)BrowseResultMask.All;
                        sdkNodesToBrowse.Add(sdkNodeToBrowse);
                    }

                    if (conversionException != null)
                    {
                        // Some exception:
                        exceptionArray[index] = conversionException;
                    }
                    else
                    {
                        // Success
                        sdkNodesToBrowseArray[index] = sdkNodesToBrowse;
                    }
                }
            }
        }

        /// <summary>
        /// Creates an instance of the <see cref="UABrowsePathElement"/> class.
        /// </summary>
        [NotNull]
        private UABrowsePathElement CreateBrowsePathElement([NotNull] UANodeId referenceTypeId, bool isInverse, bool includeSubtypes, [NotNull] UAQualifiedName targetName)
        {
            // Inverse references are kept as requested. Only forward references are widened, so
            // that equivalent paths compare and cache consistently.
            if (!isInverse)
            {
                if (referenceTypeId.Match(UAReferenceTypeIds.HasOrderedComponent)
                 || referenceTypeId.Match(UAReferenceTypeIds.HasComponent)
                 || referenceTypeId.Match(UAReferenceTypeIds.HasProperty)
                 || referenceTypeId.Match(UAReferenceTypeIds.Aggregates)
                )
                {
                    // Any aggregating reference type is widened to Aggregates with subtypes
                    // included. This lets paths found through HasComponent or HasProperty match
                    // the same browse path element.
                    referenceTypeId = UAReferenceTypeIds.Aggregates;
                    includeSubtypes = true;
                }
                else if (referenceTypeId.Match(UAReferenceTypeIds.HasNotifier)
                      || referenceTypeId.Match(UAReferenceTypeIds.HasEventSource)
                      || referenceTypeId.Match(UAReferenceTypeIds.HasSubtype)
                      || referenceTypeId.Match(UAReferenceTypeIds.HasChild)
                      || referenceTypeId.Match(UAReferenceTypeIds.Organizes)
                      || referenceTypeId.Match(UAReferenceTypeIds.HierarchicalReferences)
                )
                {
                    // Other hierarchical types are widened to HierarchicalReferences with subtypes
                    // included. Reference types not listed here pass through unchanged.
                    referenceTypeId = UAReferenceTypeIds.HierarchicalReferences;
                    includeSubtypes = true;
                }
            }
            return UABrowsePathElement.Create(referenceTypeId, isInverse, includeSubtypes, targetName);
        }

        //
        // Browse support
        //

        /// <summary>
        /// Creates node element from the given parameters.
        /// </summary>
        /// <param name="nodeBrowsePath">The browse path that was used to get to the parent node.</param>
        /// <param name="sdkTarget">The SDK target object.</param>
        /// <param name="sdkNamespaceUris">The namespace URIs.</param>
        /// <param name="requestedReferenceTypeId">The requested reference type ID.</param>
        /// <param name="sdkBrowseDescription">The browse description.</param>
        /// <param name="nodeElement">The created node element, or a null reference if it cannot be created.</param>
        /// <returns>True if <paramref name="nodeElement"/> was created, false otherwise.</returns>
        private bool CreateNodeElement([NotNull] UABrowsePath nodeBrowsePath, [NotNull] ReferenceDescription sdkTarget, [NotNull] StringTable sdkNamespaceUris, [NotNull] UANodeId requestedReferenceTypeId, [NotNull] BrowseDescription sdkBrowseDescription, [CanBeNull] out UANodeElement nodeElement)
        {
            nodeElement = null;

            // BrowseName part of the BrowsePath
            QualifiedName sdkBrowseName = sdkTarget.BrowseName;
            // A target whose BrowseName, NodeId or reference/type conversion fails is silently
            // dropped from the result rather than failing the whole entry.
            if (sdkBrowseName == null)
                return false;
            Exception browseNameException = Converter.MakeQualifiedName(sdkBrowseName, sdkNamespaceUris, out UAQualifiedName targetName);
            if (browseNameException != null)
                return false;

            // NodeId part of the BrowsePath
            ExpandedNodeId sdkExpandedNodeId = sdkTarget.NodeId;
            if (sdkExpandedNodeId == null)
                return false;
            Exception nodeConversionException = Converter.MakeNodeId(sdkExpandedNodeId, sdkNamespaceUris, out UANodeId nodeId);
            if (nodeConversionException != null)
                return false;

            // ReferenceTypeId converted from the SDK format
            // Example: referenceTypeId = "nsu=http://opcfoundation.org/UA/;i=46" ... "Organizes, This ReferenceType is used to organize the AddressSpace."
            ExpandedNodeId sdkReferenceTypeId = sdkTarget.ReferenceTypeId;
            UANodeId referenceTypeId = UANodeId.Null;
            if (sdkReferenceTypeId != null)
            {
                Exception referenceTypeIdException = Converter.MakeNodeId(sdkReferenceTypeId, sdkNamespaceUris, out referenceTypeId);
                if (referenceTypeIdException != null)
                    return false;
            }

            // TypeDefinition converted from the SDK format
            // Example: nodeId = "nsu=http://opcfoundation.org/UA/;i=61" ... "FolderType"
            ExpandedNodeId sdkTypeDefinition = sdkTarget.TypeDefinition;
            UANodeId typeDefinition = UANodeId.Null;
            if (sdkTypeDefinition != null)
            {
                Exception typeDefinitionException = Converter.MakeNodeId(sdkTypeDefinition, sdkNamespaceUris, out typeDefinition);
                if (typeDefinitionException != null)
                    return false;
            }

            // DisplayName part of the node element
            LocalizedText sdkDisplayName = sdkTarget.DisplayName;
            // A missing display name becomes an empty string, so DisplayName is never null.
            string target_DisplayName = sdkDisplayName?.Text ?? string.Empty;

            UABrowsePath targetBrowsePath = new UABrowsePath(nodeBrowsePath);
            // The reference type stored in the path is the one the server reported, where it did, so that
            // browses with different requested reference types give the same path to the same node.
            targetBrowsePath.AppendElement(CreateBrowsePathElement(referenceTypeId.IsNull ? requestedReferenceTypeId : referenceTypeId, !sdkTarget.IsForward, sdkBrowseDescription.IncludeSubtypes, targetName));

            nodeElement = new UANodeElement(nodeId)
            {
                BrowseName = targetName,
                DisplayName = target_DisplayName,
                IsForward = sdkTarget.IsForward,
                NodeClass = (UANodeClass)sdkTarget.NodeClass,
                ReferenceTypeId = referenceTypeId,
                TypeDefinition = typeDefinition,
                BrowsePath = targetBrowsePath
            };
            return true;
        }

        /// <summary>
        /// Creates node element collection from the given parameters.
        /// </summary>
        /// <param name="nodeBrowsePath">The browse path that was used to get to the parent node.</param>
        /// <param name="sdkReferences">The SDK references.</param>
        /// <param name="sdkBrowseDescriptionList">The SDK browse description list.</param>
        [ItemNotNull, NotNull]
        private UANodeElementCollection CreateNodeElementCollection([NotNull] UABrowsePath nodeBrowsePath, [ElementsNotNull, NotNull] Dictionary<BrowseDescription, ReferenceDescriptionCollection> sdkReferences, [ItemNotNull, NotNull] IReadOnlyList<BrowseDescription> sdkBrowseDescriptionList)
        {
            StringTable sdkNamespaceUris = GetVirtualSession().SdkNamespaceUris;
            UAClientSessionConverter converter = Converter;

            var dictionary = new Dictionary<UANodeId, UANodeElement>();
            foreach (BrowseDescription sdkBrowseDescription in sdkBrowseDescriptionList)
            {
                // A description with no references in the result is skipped. This can happen when
                // its browse slice failed for another entry that shared it.
                if (!sdkReferences.TryGetValue(sdkBrowseDescription, out ReferenceDescriptionCollection sdkReferenceCollection))
                    continue;

                Exception sdkReferenceTypeIdException = converter.MakeNodeId(sdkBrowseDescription.ReferenceTypeId, sdkNamespaceUris,
                    out UANodeId requestedReferenceTypeId);
                if (sdkReferenceTypeIdException != null)
                    continue;

                foreach (ReferenceDescription sdkTarget in sdkReferenceCollection)
                {
                    if (CreateNodeElement(nodeBrowsePath, sdkTarget, sdkNamespaceUris, requestedReferenceTypeId, sdkBrowseDescription, out UANodeElement nodeElement))
                    {
                        UANodeId nodeId = nodeElement.NodeId;
                        if (dictionary.TryGetValue(nodeId, out UANodeElement existingNodeElement))
                        {
                            // Several browse descriptions, one per reference type, can reach the
                            // same target node. Only one element per NodeId is kept, and it is
                            // replaced only when the new browse path is strictly preferred.
                            if (PreferNodeElement(nodeElement, existingNodeElement))
                                dictionary[nodeId] = nodeElement;
                        }
                        else
                        {
                            dictionary.AddNew(nodeId, nodeElement);
                        }
                    }
                }
            }

            // Dictionary order is not guaranteed, so the order of elements in the returned
            // collection carries no meaning.
            return new UANodeElementCollection(dictionary.Values.ToList());
        }

        /// <summary>
        /// Performs the actual physical browsing.
        /// </summary>
        private void InternalBrowseNodes([ItemNotNull, NotNull] UABrowseEntry[] browseEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out UANodeElementCollection[] nodeElementCollectionArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            UAClientEngine engine = InternalClientEngine;
            int count = browseEntryArray.Length;

            BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "InternalBrowseNodes", count);

            nodeElementCollectionArray = new UANodeElementCollection[count];

            // PHASE 1: Pre-processing
            // Name resolution and conversions that do not require session

            BrowseNodesPreprocess(browseEntryArray, out exceptionArray, out List<BrowseDescription>[] sdkNodeToBrowseListArray, out warningsArray);

            // PHASE 2: Main processing
            // Physical Browse call itself

            // Prepare the set of SDK BrowseDescriptions to browse, and the map to the indexes from the base array.
            var sdkNodeToBrowseSet = new HashSet<BrowseDescription>(BriviNex.EasyOpc.UA.Sdk.BrowseDescriptionEqualityComparer.Default);
            // Identical browse descriptions from different entries are sent only once. This map
            // records every entry index that shares each description, so a failure can be fanned
            // back out to all of them.
            Dictionary<BrowseDescription, IList<int>> indexListDictionary = new Dictionary<BrowseDescription, IList<int>>(BriviNex.EasyOpc.UA.Sdk.BrowseDescriptionEqualityComparer.Default);
            for (int index = 0; index < count; index++)
            {
                if (exceptionArray[index] == null)
                {
                    List<BrowseDescription> sdkNodeToBrowseList = sdkNodeToBrowseListArray[index];
                    sdkNodeToBrowseSet.AddRange(sdkNodeToBrowseList);
                    foreach (BrowseDescription sdkNodeToBrowse in sdkNodeToBrowseList)
                    {
                        if (!indexListDictionary.TryGetValue(sdkNodeToBrowse, out IList<int> indexList))
                        {
                            indexList = new List<int>();
                            indexListDictionary.Add(sdkNodeToBrowse, indexList);
                        }
                        indexList.Add(index);
                    }
                }
            }

            // Perform the Browse on the reduced (distinct, compacted) set of browse descriptions
            var uniqueSdkNodesToBrowseCount = sdkNodeToBrowseSet.Count;
            // When every entry failed in preprocessing there is nothing to browse. Results then
            // stay null and the per-entry exceptions already set are returned.
            if (uniqueSdkNodesToBrowseCount == 0)
                return;

            BrowseDescriptionCollection sdkNodesToBrowse = null;
            engine.PerformSdkAction(UASdkCallType.Object, "BrowseDescriptionCollection..ctor",
                () => sdkNodesToBrowse = new BrowseDescriptionCollection());
            engine.PerformSdkAction(UASdkCallType.Object, "BrowseDescriptionCollection.Add",
                () => sdkNodesToBrowse.AddRange(sdkNodeToBrowseSet));

            // Get the maximum in an attempt to avoid the server's bad implementation
            int maximumElementsPerBrowse = (uniqueSdkNodesToBrowseCount == 1) ? 1 : GetMaximumElementsPerBrowse();

            // Split the call in parts if needed.
            BrowseNodesSplit(sdkNodesToBrowse, maximumElementsPerBrowse, indexListDictionary, exceptionArray, out Dictionary<BrowseDescription, ReferenceDescriptionCollection> sdkReferences);

            // PHASE 3: Post-processing
            // Conversions that are done after all browse operations have been performed

            for (int index = 0; index < count; index++)
            {
                if (exceptionArray[index] == null)
                {
                    // Post-processing runs only for entries still free of errors. Any slice
                    // failure that touched one of an entry's descriptions has already marked that
                    // entry.
                    Exception postprocessException = BrowseNodesPostprocess(sdkReferences, sdkNodeToBrowseListArray[index], browseEntryArray[index].NodeDescriptor, out UANodeElementCollection nodeElementCollection);
                    if (postprocessException != null)
                    {
                        exceptionArray[index] = postprocessException;
                    }
                    else
                    {
                        // Assign the target collection
                        nodeElementCollectionArray[index] = nodeElementCollection;
                    }
                }
            }
        }

        ////////// Browse service support:

        /// <summary>
        /// Calls the Browse service on the specified list of "browse descriptions".
        /// Splits it in multiple calls to Browse if necessary.
        /// </summary>
        /// <param name="sdkNodesToBrowse">The list of "browse descriptions" to browse.</param>
        /// <param name="maximumElementsPerBrowse">The maximum number of elements per Browse service call.</param>
        /// <param name="indexListDictionary">The dictionary of indices.</param>
        /// <param name="exceptionArray">Array of exceptions that we will update.</param>
        /// <param name="sdkReferences">Dictionary of references per a browse description.</param>
        private void BrowseNodesSplit([ItemNotNull, NotNull] BrowseDescriptionCollection sdkNodesToBrowse, int maximumElementsPerBrowse, [ElementsNotNull, NotNull] Dictionary<BrowseDescription, IList<int>> indexListDictionary, [ItemCanBeNull, NotNull] Exception[] exceptionArray, [ElementsNotNull, NotNull] out Dictionary<BrowseDescription, ReferenceDescriptionCollection> sdkReferences)
        {
            var count = sdkNodesToBrowse.Count;

            BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,count,{1}", "BrowseNodesSplit", count);

            // Cannot get the InternalClientEngine here; we cannot allow session changes that would be caused by successful connection and subsequent SessionChanging events, do it in _Internal...

            UAVirtualSession virtualSession = GetVirtualSession();

            sdkReferences = new Dictionary<BrowseDescription, ReferenceDescriptionCollection>();

            // The descriptions are sent in slices of at most maximumElementsPerBrowse. For
            // example, 250 descriptions with a maximum of 100 give calls of 100, 100 and 50.
            for (int startIndex = 0; startIndex < count; startIndex += maximumElementsPerBrowse)
            {
                int thisCount = Math.Min(count - startIndex, maximumElementsPerBrowse);

                // When everything fits in one call, the original collection is passed without
                // copying.
                BrowseDescriptionCollection sdkNodesToBrowseSingle = (thisCount == count) ? sdkNodesToBrowse : new BrowseDescriptionCollection(sdkNodesToBrowse.Skip(startIndex).Take(thisCount));
                var requestedMaximumReferencesPerBrowseNode = (uint)GetRequestedMaximumReferencesPerBrowseNode();
                Exception exception = BriviNex.EasyOpc.UA.Toolkit.Sdk.ClientUtils.Browse(virtualSession, sdkNodesToBrowseSingle, requestedMaximumReferencesPerBrowseNode, ClientSessionParameters.CheckBrowseResults, ClientSessionParameters.SanitizeReferenceDescriptions, ClientSessionParameters.WorkAroundNodeClassMaskServerBug,
                    out Dictionary<BrowseDescription, ReferenceDescriptionCollection> partSdkReferences);
                if (exception == null)
                {
                    sdkReferences.AddRange(partSdkReferences);
                }
                else
                {
                    AddSessionDataToException(exception);
                    foreach (BrowseDescription sdkNodeToBrowse in sdkNodesToBrowseSingle)
                    {
                        foreach (int index in indexListDictionary[sdkNodeToBrowse])
                        {
                            // An entry keeps the first exception assigned to it. A later failing
                            // slice does not overwrite an earlier error for an entry that spans
                            // several descriptions.
                            if (exceptionArray[index] == null)
                                exceptionArray[index] = exception;
                        }
                    }
                }
            }
        }

        //
        // Call service
        //

        /// <summary>
        /// Makes a "call" on the specified entries.
        /// </summary>
        /// <param name="callEntryArray">The array of call entries.</param>
        /// <param name="exceptionArray">An array of objects that describe the errors that occurred doing the action for each of the array elements, or null references if no errors occurred.</param>
        /// <param name="valueArrayArray">The list of arrays of output argument values.</param>
        /// <param name="warningsArray">The list of warnings per element.</param>
        public virtual void CallMethods([ItemNotNull, NotNull] UACallEntry[] callEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out object[][] valueArrayArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            // This is just an ordinary client-engine-wide connect, using a possibly fresh session now.
            Exception connectException;
            using (ExternalConnectAndLock(out connectException))
            {
                if (connectException != null)
                {
                    int count = callEntryArray.Length;

                    exceptionArray = new Exception[count];
                    for (int i = 0; i < count; i++)
                        exceptionArray[i] = connectException;

                    valueArrayArray = new object[count][];

                    warningsArray = new List<Exception>[count];
                    for (int i = 0; i < count; i++)
                        warningsArray[i] = new List<Exception>();   // There will never be any warnings.

                    return;
                }

                // Here starts the body of the equivalent _InternalXxx method; we just
                // have to take care of reacting to special exceptions, such as SessionChangingException.

                InternalCallMethods(callEntryArray, out exceptionArray, out valueArrayArray, out warningsArray);
            }
        }

        internal void InternalCallMethods([ItemNotNull, NotNull] UACallEntry[] callEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemNotNull, NotNull] out object[][] valueArrayArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = callEntryArray.Length;

            valueArrayArray = new object[count][];

            warningsArray = new List<Exception>[count];   // Contents are never used.
            for (int i = 0; i < count; i++)
                warningsArray[i] = new List<Exception>();

            // PHASE 1: Pre-processing

            CallMethodsPreprocess(callEntryArray, out exceptionArray, out CallMethodRequestCollection sdkCallMethodRequestCollection, out int[] indicesToCallArray, out warningsArray);

            if (sdkCallMethodRequestCollection.Count == 0)
                return;

            // PHASE 2: Main processing
            // Physical Call itself

            // Check the session first
            UAVirtualSession virtualSession = GetVirtualSession();

            // Invoke the SDK
            RequestHeader sdkRequestHeader = MakeSdkRequestHeader();

            // A service-level failure is given to every entry that was sent. Entries that failed
            // in preprocessing keep their own error.
            Exception callException = virtualSession.Call(sdkRequestHeader, sdkCallMethodRequestCollection, out ResponseHeader sdkResponseHeader, out CallMethodResultCollection sdkResultCollection, out DiagnosticInfoCollection sdkDiagnosticInfos);
            if (callException != null)
            {
                AddSessionDataToException(callException);
                foreach (int index in indicesToCallArray)
                {
                    exceptionArray[index] = callException;
                }
                return;
            }

            // PHASE 3: Post-processing
            // Conversions that are done after call has been performed

            CallMethodResult[] sdkResultArray = sdkResultCollection.ToArray();
            int sdkResultCount = sdkResultArray.Length;
            ServiceResult[] sdkErrorArray = new ServiceResult[sdkResultCount];
            ServiceResult[] sdkSuccessArray = new ServiceResult[sdkResultCount];
            GetSdkResultArrays(sdkResponseHeader, sdkResultArray, sdkDiagnosticInfos,
                (CallMethodResult callMethodResult) => callMethodResult.StatusCode, 0, sdkErrorArray, sdkSuccessArray, warningsArray);

            CallMethodsPostprocess(sdkResultArray, sdkErrorArray, indicesToCallArray, exceptionArray, valueArrayArray);
        }

        /// <summary>
        /// Processes results of the call (second phase).
        /// </summary>
        /// <param name="sdkResultArray">The array of SDK call method results (individual for each call method).</param>
        /// <param name="sdkErrorArray">The array of service results (individual for each call method).</param>
        /// <param name="indicesToCallArray">The array of indices to call.</param>
        /// <param name="exceptionArray">Array of exceptions that we will update (second phase).</param>
        /// <param name="valueArrayArray">Array of converted value arrays.</param>
        private void CallMethodsPostprocess([ItemNotNull, NotNull] CallMethodResult[] sdkResultArray, [ItemCanBeNull, NotNull] ServiceResult[] sdkErrorArray, [NotNull] int[] indicesToCallArray, [ItemCanBeNull, NotNull] Exception[] exceptionArray, [ItemCanBeNull, NotNull] object[][] valueArrayArray)
        {
            for (int iSdkResult = 0; iSdkResult < indicesToCallArray.Length; iSdkResult++)
            {
                CallMethodResult sdkCallMethodResult = sdkResultArray[iSdkResult];
                ServiceResult sdkServiceResult = sdkErrorArray[iSdkResult];
                // A bad status becomes a call exception carrying one exception per input argument,
                // built from the per-argument status codes.
                UACallServiceException sdkCallException = (sdkServiceResult == null) ? null : ClientEngine.CreateCallServiceException(sdkServiceResult);

                if (sdkCallException != null)
                {
                    // Provide the results for the individual input arguments.
                    StatusCodeCollection sdkInputArgumentResults = sdkCallMethodResult.InputArgumentResults;
                    int inputArgumentCount = sdkInputArgumentResults.Count;
                    var inputArgumentExceptionArray = new Exception[inputArgumentCount];
                    for (int iInputArgument = 0; iInputArgument < inputArgumentCount; iInputArgument++)
                    {
                        var sdkInputArgumentServiceResult = new ServiceResult(sdkInputArgumentResults[iInputArgument]);
                        inputArgumentExceptionArray[iInputArgument] = ClientEngine.CreateServiceException(sdkInputArgumentServiceResult);
                    }
                    sdkCallException.InputArgumentExceptionArray = inputArgumentExceptionArray;
                }

                Exception conversionException = sdkCallException;
                object[] outputArguments = null;
                VariantCollection sdkOutputArguments = sdkCallMethodResult.OutputArguments;

                // Output arguments are converted only on success. The first conversion failure
                // discards all outputs for that call.
                if ((conversionException == null) && (sdkOutputArguments != null))
                {
                    outputArguments = new object[sdkOutputArguments.Count];
                    for (int iOutputArgument = 0; iOutputArgument < sdkOutputArguments.Count; iOutputArgument++)
                    {
                        Variant sdkVariant = sdkOutputArguments[iOutputArgument];
                        conversionException = Converter.MakeValueFromSdkVariant(sdkVariant, UAAttributeId.Undefined, out object value, out List<Exception> warnings);
                        if (conversionException != null)
                        {
                            outputArguments = null;
                            break;
                        }
                        outputArguments[iOutputArgument] = value;
                    }
                }

                var index = indicesToCallArray[iSdkResult];
                exceptionArray[index] = conversionException;
                valueArrayArray[index] = outputArguments;
            }
            SetExceptionsStackTrace(exceptionArray);
        }

        /// <summary>
        /// Processes parameters of the call (first phase).
        /// </summary>
        /// <param name="callEntryArray">The array of call method entries.</param>
        /// <param name="exceptionArray">Array of exceptions that we will update (first phase).</param>
        /// <param name="sdkCallMethodRequestCollection">The collection of SDK call method requests.</param>
        /// <param name="indicesToCallArray">The array of indices to call.</param>
        /// <param name="warningsArray">Array of warnings that we will update.</param>
        private void CallMethodsPreprocess([ItemNotNull, NotNull] UACallEntry[] callEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemNotNull, NotNull] out CallMethodRequestCollection sdkCallMethodRequestCollection, [NotNull] out int[] indicesToCallArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            // Collect the nodes and methods to be called, check if they have been resolved already.
            int count = callEntryArray.Length;

            // This is a temporary workaround pattern, until the method gets delegated to the virtual session.
            CallMethodRequestCollection sdkTempMethodRequestCollection = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "CallMethodRequestCollection..ctor",
                () => sdkTempMethodRequestCollection = new CallMethodRequestCollection());

            // Resolving splits into two parts: object resolving and method resolving.
            ResolveNodeDescriptorArray(callEntryArray.Select((UACallEntry entry) => entry.ObjectNodeDescriptor).ToArray(), out Exception[] exceptionArray1, out NodeId[] sdkObjectNodeIdArray, out warningsArray);

            ResolveNodeDescriptorArray(callEntryArray.Select((UACallEntry entry) => entry.MethodNodeDescriptor).ToArray(), out Exception[] exceptionArray2, out NodeId[] sdkMethodNodeIdArray, out List<Exception>[] methodWarningsArray);

            // Construct the combined exception array (object and method resolution merged).
            Exception[] tempExceptionArray = new Exception[count];
            for (int i = 0; i < count; i++)
            {
                Exception objectException = exceptionArray1[i];
                // An object resolution error takes precedence over a method resolution error for
                // the same entry.
                if (objectException != null)
                {
                    tempExceptionArray[i] = objectException;
                }
                else
                {
                    tempExceptionArray[i] = exceptionArray2[i];
                }
            }
            List<int> indicesToCallList = new List<int>();
            object listLock = new object();

            // Guarantee serialization level for input parameter manipulation.
            GuaranteedSerializationLevel++;
            try
            {
                Parallel.For(0, count, (int i) =>
                {
                    // If there is an exception already for this entry, do not try to convert it.
                    if (tempExceptionArray[i] != null)
                        return;

                    UACallEntry callEntry = callEntryArray[i];

                    NodeId sdkObjectNodeId = sdkObjectNodeIdArray[i];
                    NodeId sdkMethodNodeId = sdkMethodNodeIdArray[i];
                    Exception exception = MakeSdkCallMethodRequest(callEntry, sdkObjectNodeId, sdkMethodNodeId, out CallMethodRequest sdkCallMethodRequest);
                    if (exception != null)
                    {
                        tempExceptionArray[i] = exception;
                    }
                    else
                    {
                        // The request and its entry index are added under one lock, so the two
                        // lists stay aligned. The order follows completion, not entry order.
                        lock (listLock)
                        {
                            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "CallMethodRequestCollection.Add",
                                () => sdkTempMethodRequestCollection.Add(sdkCallMethodRequest));
                            indicesToCallList.Add(i);
                        }
                    }
                });
            }
            finally
            {
                GuaranteedSerializationLevel--;
            }

            indicesToCallArray = indicesToCallList.ToArray();
            exceptionArray = tempExceptionArray;
            sdkCallMethodRequestCollection = sdkTempMethodRequestCollection;

            // Compose and add warnings.
            for (int i = 0; i < count; i++)
            {
                List<Exception> warnings = warningsArray[i];
                List<Exception> methodWarnings = methodWarningsArray[i];
                // The method-resolution warnings are appended to the object-resolution warnings
                // for the same entry.
                warnings.AddRange(methodWarnings);
            }
        }

        /// <summary>
        /// Creates a <see cref="CallMethodRequest"/> object from parameters.
        /// </summary>
        /// <param name="callEntry">The call entry.</param>
        /// <param name="sdkObjectNodeId">The resolved SDK object ID.</param>
        /// <param name="sdkMethodNodeId">The resolved SDK method ID.</param>
        /// <param name="sdkCallMethodRequest">The request created.</param>
        /// <returns>An instance of <see cref="Exception"/> in case of failure; or null reference (<c>Nothing</c> in Visual Basic) otherwise.</returns>
        [CanBeNull]
        private Exception MakeSdkCallMethodRequest([NotNull] UACallEntry callEntry, [NotNull] NodeId sdkObjectNodeId, [NotNull] NodeId sdkMethodNodeId, [CanBeNull] out CallMethodRequest sdkCallMethodRequest)
        {
            // Here always create a collection, even if its empty.
            sdkCallMethodRequest = null;
            VariantCollection sdkInputArgumentsCollection = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "VariantCollection..ctor",
                () => sdkInputArgumentsCollection = new VariantCollection());
            foreach (object inputArgument in callEntry.InputArguments)
            {
                Exception conversionException = Converter.MakeSdkVariant(inputArgument, null, out Variant sdkInputArgument);
                if (conversionException != null)
                    return conversionException;
                sdkInputArgumentsCollection.Add(sdkInputArgument);
            }

            CallMethodRequest sdkTempCallMethodRequest = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "CallMethodRequest..ctor",
                () => sdkTempCallMethodRequest = new CallMethodRequest());
            sdkTempCallMethodRequest.ObjectId = SdkNodeIdToRegistered(sdkObjectNodeId);
            sdkTempCallMethodRequest.MethodId = SdkNodeIdToRegistered(sdkMethodNodeId);
            sdkTempCallMethodRequest.InputArguments = sdkInputArgumentsCollection;
            sdkCallMethodRequest = sdkTempCallMethodRequest;
            return null;
        }

        /// <summary>
        /// Sets the stack traces of the server portion of exceptions in a collection.
        /// </summary>
        private static void SetExceptionsStackTrace([NotNull] IEnumerable<Exception> exceptionEnumerable)
        {
            if (!(exceptionEnumerable.Any(exception => exception != null)))
                return;
            // The call site's stack trace, minus the first three lines, is attached to the server
            // exceptions. This is skipped when every entry succeeded.
            SetServiceExceptionsStackTrace(exceptionEnumerable, Environment.StackTrace.SubstringFromOccurrence(Environment.NewLine, 3, StringComparison.Ordinal));
        }

        #region Implementation helpers

        [ItemNotNull, NotNull]
        private readonly HashSet<UANodeDescriptor> _registeredNodeDescriptorSet = new HashSet<UANodeDescriptor>();
        [ElementsNotNull, NotNull]
        private readonly Dictionary<UANodeDescriptor, NodeId> _resolvedRegisteredSdkNodeIdDictionary = new Dictionary<UANodeDescriptor, NodeId>();
        [NotNull]
        private readonly Dictionary<NodeId, int> _sdkNodeIdRegistrationCountDictionary = new Dictionary<NodeId, int>();
        [ElementsNotNull, NotNull]
        private readonly Dictionary<NodeId, NodeId> _sdkRegisteredNodeIdDictionary = new Dictionary<NodeId, NodeId>();

        [NotNull]
        private readonly UABrowsePathAssociations _browsePathAssociations = new UABrowsePathAssociations();

        #endregion Implementation helpers

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of this object.
        /// </summary>
        /// <param name="serviceProvider">Object to provide services to the client session.</param>
        /// <param name="endpointDescriptor">Descriptor of the endpoint to connect to.</param>
        /// <exception cref="ArgumentNullException">serviceProvider</exception>
        /// <exception cref="ArgumentNullException">endpointDescriptor</exception>
        public UAClientSession([NotNull] IServiceProvider serviceProvider, [NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
        {
        }

        #endregion Construction and destruction

        #region NON-TRANSITIONAL METHODS -- Do not call _Internal... methods directly!

        internal void AddSdkSubscription([NotNull] Subscription sdkSubscription, [NotNull] UAVirtualSession virtualSession)
        {
            virtualSession.AddSubscription(sdkSubscription);
        }

        internal virtual void CheckDataTypes([ItemNotNull, NotNull] Tuple<UANodeDescriptor, UAAttributeId>[] argumentArray, bool directionToServer, [ItemNotNull, NotNull] out Exception[] exceptionArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = argumentArray.Length;

            exceptionArray = new Exception[count];
            warningsArray = new List<Exception>[count];

            for (int index = 0; index < count; index++)
            {
                warningsArray[index] = new List<Exception>();   // No warnings currently here...
            }
        }

        /// <summary>
        /// Resolves a qualified name from the <see cref="UAQualifiedName">OPC-UA qualified name</see>.
        /// </summary>
        /// <remarks>If an empty qualified name is provided, a <c>null</c> (<c>Nothing</c> in Visual Basic) is returned (not an error).</remarks>
        [CanBeNull]
        internal Exception ResolveEncodingName([NotNull] UAQualifiedName encodingName, [CanBeNull] out QualifiedName sdkQualifiedName)
        {
            // A null encoding name means the default encoding, so it is not an error.
            if (encodingName.IsNull)
            {
                sdkQualifiedName = null;
                return null;
            }

            return Converter.ResolveQualifiedName(encodingName, out sdkQualifiedName);
        }

        internal void RemoveSdkSubscription([NotNull] Subscription sdkSubscription, [NotNull] UAVirtualSession virtualSession)
        {
            virtualSession.RemoveSubscription(sdkSubscription);
        }

        #endregion NON-TRANSITIONAL METHODS -- Do not call _Internal... methods directly!

        #region PROTECTED PROPERTIES

        /// <summary>
        /// Current implementation of the <i>converter</i> object required to convert between UA and SDK object space.
        /// </summary>
        [CanBeNull]
        protected internal UAClientSessionConverter Converter { [JetBrains.Annotations.Pure] get; private set; }

        #endregion PROTECTED PROPERTIES

        #region INTERNAL/PROTECTED METHODS

        /// <summary>
        /// Adds relevant client session data to an exception.
        /// </summary>
        protected internal virtual void AddSessionDataToException([NotNull] Exception exception)
        {
            ClientEngine?.AddEngineDataToException(exception);
            // The connection state is copied into the exception, so later state changes do not
            // alter what the exception reports.
            exception.Data["Session.ConnectedCondition"] = new ConnectedCondition(ConnectedCondition);
        }

        /// <summary>
        /// Returns the minimum sampling interval.
        /// </summary>
        protected internal virtual int GetMinimumSamplingInterval()
        {
            return 0;
        }

        /// <summary>
        /// Invalidates the information obtained from the server (browse model).
        /// </summary>
        protected virtual void InvalidateModel()
        {
            lock (_browsePathAssociations)
            {
                _browsePathAssociations.Clear();
            }
        }

        /// <summary>
        /// Called when the SDK client (internal client engine) has changed its state from open to closed, or vice versa.
        /// </summary>
        /// <param name="connectedConditionChangedEventArgs">Provides details for the event.</param>
        protected override void OnConnectedConditionChanged(ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
        {
            base.OnConnectedConditionChanged(connectedConditionChangedEventArgs);

            switch (connectedConditionChangedEventArgs.ConnectionState)
            {
                case CommunicationConnectionState.Opened:
                    // On reconnect, the cached browse path associations are discarded before nodes
                    // are registered again. This matters because registration resolves browse
                    // paths, which must not be answered from the cache of the old session.
                    InvalidateModel();
                    RegisterAllNodes();
                    break;
                case CommunicationConnectionState.Closed:
                    // Registered aliases are valid only on the session that created them, so all
                    // mappings are dropped when it closes. The set of descriptors to register is
                    // kept.
                    ClearNodeRegistrations();
                    break;
            }
        }

        /// <summary>
        /// Called when <see cref="UAClientSessionBase.InternalClientEngine">InternalClientEngine</see> property is changed.
        /// </summary>
        /// <param name="oldValue">The value <b>before</b> the property was set.</param>
        protected override void OnInternalClientEngineChange(UAClientEngine oldValue)
        {
            base.OnInternalClientEngineChange(oldValue);

            // The converter depends on the current engine and is rebuilt or cleared whenever the
            // engine changes.
            Converter = (InternalClientEngine == null) ? null : new UAClientSessionConverter(this);
        }

        /// <summary>
        /// Gets results of an operation from service results returned by the server.
        /// </summary>
        /// <remarks>In every call, either <paramref name="sdkErrorArray"/>, or <paramref name="sdkSuccessArray"/> must not be null.</remarks>
        /// <param name="sdkResponseHeader">The SDK response header.</param>
        /// <param name="sdkResultArray">The SDK result array.</param>
        /// <param name="sdkDiagnosticInfos">The SDK diagnostic information set.</param>
        /// <param name="sdkStatusCodeFunc">A function returning the <see cref="StatusCode"/> from the SDK result item.</param>
        /// <param name="targetIndex">The starting index for the target arrays.</param>
        /// <param name="sdkErrorArray">The target array of SDK <see cref="ServiceResult"/> for unsuccessful (bad, uncertain) SDK results, or null if not needed.</param>
        /// <param name="sdkSuccessArray">The target array of SDK <see cref="ServiceResult"/> for successful (good) SDK results, or null if not needed.</param>
        /// <param name="warningsArray">The target list of SDK exception warning collection to append to for each result.</param>
        /// <seealso cref="M:ClientUtils.GetServiceResultArrays"/>
        private void GetSdkResultArrays<TSdkResult>([NotNull] ResponseHeader sdkResponseHeader, [ItemNotNull, NotNull] TSdkResult[] sdkResultArray, [CanBeNull, ItemCanBeNull] DiagnosticInfoCollection sdkDiagnosticInfos, [NotNull] Func<TSdkResult, StatusCode> sdkStatusCodeFunc, int targetIndex, [CanBeNull, ItemCanBeNull] ServiceResult[] sdkErrorArray, [CanBeNull, ItemCanBeNull] ServiceResult[] sdkSuccessArray, [ItemNotNull, NotNull] List<Exception>[] warningsArray)
        {
            int length = sdkResultArray.Length;
            // Each iteration writes only its own target slot, so the output arrays need no lock.
            // The warning lists are per index as well.
            Parallel.For(0, length, (int i) =>
            {
                ServiceResult sdkError = null;
                ServiceResult sdkSuccess = null;
                var sdkWarnings = new List<Exception>();

                TSdkResult sdkResult = sdkResultArray[i];
                StatusCode sdkStatusCode = sdkStatusCodeFunc(sdkResult);
                ServiceResult sdkServiceResult = null;
                int index = i;
                InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "ServiceResult..ctor",
                    diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "code = \"{0}\", index = {1}", sdkStatusCode, index),
                    diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "@ = {0}", sdkServiceResult),
                    () => sdkServiceResult = new ServiceResult(sdkStatusCode, index, sdkDiagnosticInfos, sdkResponseHeader.StringTable));
                bool isGood = false;
                InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "static StatusCode.IsGood",
                    diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "code = \"{0}\"", sdkStatusCode),
                    diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "@ = {0}", isGood),
                    () => isGood = StatusCode.IsGood(sdkStatusCode));
                if (isGood)
                {
                    sdkSuccess = sdkServiceResult;
                }
                else
                {
                    sdkError = sdkServiceResult;
                    // A bad result without diagnostic information also records a warning, but the
                    // error itself is still returned.
                    if ((sdkDiagnosticInfos == null) || (sdkDiagnosticInfos.Count == 0))
                    {
                        // Diagnostic information is not available.
                        sdkWarnings.Add(UAEngineException.Create(UAEngineExceptionCode.ServerWithoutResultDiagnosticInformation));
                    }
                }

                // Either output array may be null; callers that need only warnings pass null for
                // both.
                if (sdkErrorArray != null)
                    sdkErrorArray[targetIndex + i] = sdkError;
                if (sdkSuccessArray != null)
                    sdkSuccessArray[targetIndex + i] = sdkSuccess;
                // targetIndex offsets the writes into arrays that cover the whole request. This is
                // how split reads and writes fill their slice.
                warningsArray[targetIndex + i].AddRange(sdkWarnings);
            });
        }

        [UsedImplicitly, ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // ReSharper disable NotResolvedInText
            Contract.Invariant(_registeredNodeDescriptorSet != null, "_registeredNodeDescriptorSet != null");
            Contract.Invariant(_resolvedRegisteredSdkNodeIdDictionary != null, "_resolvedRegisteredSdkNodeIdDictionary != null");
            Contract.Invariant(_sdkNodeIdRegistrationCountDictionary != null, "_sdkNodeIdRegistrationCountDictionary != null");
            Contract.Invariant(_sdkRegisteredNodeIdDictionary != null, "_sdkRegisteredNodeIdDictionary != null");
            Contract.Invariant(_browsePathAssociations != null, "_browsePathAssociations != null");
            // ReSharper restore NotResolvedInText
        }

        #endregion INTERNAL/PROTECTED METHODS

        #region Node navigation review and maintenance

        /// <summary>
        /// Adds registered nodes.
        /// </summary>
        public void AddRegisteredNodes([ItemNotNull, NotNull] IReadOnlyList<UANodeDescriptor> nodeDescriptorList)
        {
            lock (Serialize)
            {
                // The descriptor set survives disconnection and is re-registered on every
                // reconnect. Registration is sent to the server now only when the session is
                // already open.
                _registeredNodeDescriptorSet.AddRange(nodeDescriptorList);
                if (ConnectedCondition.ConnectionState == CommunicationConnectionState.Opened)
                {
                    RegisterNodes(nodeDescriptorList);
                }
            }
        }

        /// <summary>
        /// Removes registered nodes.
        /// </summary>
        public void RemoveRegisteredNodes([ItemNotNull, NotNull] IReadOnlyList<UANodeDescriptor> nodeDescriptorList)
        {
            lock (Serialize)
            {
                _registeredNodeDescriptorSet.RemoveRange(nodeDescriptorList);
                if (ConnectedCondition.ConnectionState == CommunicationConnectionState.Opened)
                {
                    UnregisterNodes(nodeDescriptorList);
                }
            }
        }

        /// <summary>
        /// Returns the maximum number of nodes per single RegisterNodes call, or <see cref="Int32.MaxValue"/> if no limit.
        /// </summary>
        /// <remarks>If the number of nodes is greater than the maximum per call, multiple calls to RegisterNodes will be performed.</remarks>
        protected virtual int GetMaximumElementsPerRegisterNodes() => int.MaxValue;

        /// <summary>
        /// Returns the maximum number of nodes per single UnregisterNodes call, or <see cref="Int32.MaxValue"/> if no limit.
        /// </summary>
        /// <remarks>If the number of nodes is greater than the maximum per call, multiple calls to UnregisterNodes will be performed.</remarks>
        protected virtual int GetMaximumElementsPerUnregisterNodes() => int.MaxValue;

        /// <summary>
        /// Returns the registered node ID corresponding to the specified resolved node ID if registered, othewise returns the specified one.
        /// </summary>
        [NotNull]
        protected internal NodeId SdkNodeIdToRegistered([NotNull] NodeId sdkNodeId)
        {
            // An ID that is not registered is returned unchanged, so this can be applied to every
            // outgoing ID.
            if (!_sdkRegisteredNodeIdDictionary.TryGetValue(sdkNodeId, out NodeId sdkRegisteredNodeId))
                sdkRegisteredNodeId = sdkNodeId;
            return sdkRegisteredNodeId;
        }

        private void ClearNodeRegistrations()
        {
            lock (Serialize)
            {
                _resolvedRegisteredSdkNodeIdDictionary.Clear();
                _sdkNodeIdRegistrationCountDictionary.Clear();
                _sdkRegisteredNodeIdDictionary.Clear();
            }
        }

        [CanBeNull]
        private Exception InternalRegisterNodes([ItemNotNull, NotNull] NodeId[] sdkNodeIdArray, [ItemNotNull, CanBeNull] out NodeId[] sdkRegisteredNodeIdArray)
        {
            // Check the session first
            UAVirtualSession virtualSession = GetVirtualSession();

            if (sdkNodeIdArray.Length == 0)
            {
                sdkRegisteredNodeIdArray = Array.Empty<NodeId>();
                return null;
            }

            NodeIdCollection sdkNodesToRegister = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "NodeIdCollection..ctor",
                () => sdkNodesToRegister = new NodeIdCollection(sdkNodeIdArray));
            RequestHeader sdkRequestHeader = MakeSdkRequestHeader();
            Exception exception = virtualSession.RegisterNodes(sdkRequestHeader, sdkNodesToRegister, out ResponseHeader sdkResponseHeader, out NodeIdCollection sdkRegisteredNodeIdCollection);
            if (exception != null)
            {
                AddSessionDataToException(exception);
                sdkRegisteredNodeIdArray = null;
                return exception;
            }
            sdkRegisteredNodeIdArray = sdkRegisteredNodeIdCollection.ToArray();
            return null;
        }

        private void InternalRegisterNodesSplit([ItemNotNull, NotNull] NodeId[] sdkNodeIdArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out NodeId[] sdkRegisteredNodeIdArray)
        {
            int count = sdkNodeIdArray.Length;
            if (count == 0)
            {
                exceptionArray = Array.Empty<Exception>();
                sdkRegisteredNodeIdArray = Array.Empty<NodeId>();
                return;
            }

            exceptionArray = new Exception[count];
            // A single node is always sent alone, whatever the configured maximum.
            var maximumElementsPerRegisterNodes = (count == 1) ? 1 : GetMaximumElementsPerRegisterNodes();
            if (count <= maximumElementsPerRegisterNodes)
            {
                // One call is ok (common case)
                Exception registerException = InternalRegisterNodes(sdkNodeIdArray, out sdkRegisteredNodeIdArray);
                if (registerException != null)
                    ArrayUtilities.Fill(exceptionArray, 0, registerException, count);
                return;
            }

            // Here we have to make multiple calls.
            sdkRegisteredNodeIdArray = new NodeId[count];
            for (int startIndex = 0; startIndex < count; startIndex += maximumElementsPerRegisterNodes)
            {
                // Prepare partial arrays.
                int thisCount = Math.Min(count - startIndex, maximumElementsPerRegisterNodes);

                var nodeIdArray = new NodeId[thisCount];
                Array.Copy(sdkNodeIdArray, startIndex, nodeIdArray, 0, thisCount);

                // Execute the call.
                Exception registerException = InternalRegisterNodes(nodeIdArray, out NodeId[] partialSdkRegisteredNodeIdArray);
                if (registerException == null)
                {
                    // A failed slice leaves its registered IDs null; the caller checks the
                    // exception array before reading them.
                    Array.Copy(partialSdkRegisteredNodeIdArray, 0, sdkRegisteredNodeIdArray, startIndex, thisCount);
                }
                else
                {
                    ArrayUtilities.Fill(exceptionArray, startIndex, registerException, thisCount);
                }
            }
        }

        [CanBeNull]
        private Exception InternalUnregisterNodes([ItemNotNull, NotNull] NodeId[] sdkNodeIdArray)
        {
            // Check the session first
            UAVirtualSession virtualSession = GetVirtualSession();

            if (sdkNodeIdArray.Length == 0)
                return null;

            NodeIdCollection nodesToUnregister = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "new NodeIdCollection",
                () => nodesToUnregister = new NodeIdCollection(sdkNodeIdArray));
            RequestHeader sdkRequestHeader = MakeSdkRequestHeader();
            Exception exception = virtualSession.UnregisterNodes(sdkRequestHeader, nodesToUnregister);
            if (exception != null)
            {
                AddSessionDataToException(exception);
                return exception;
            }
            return null;
        }

        private void InternalUnregisterNodesSplit([ItemNotNull, NotNull] NodeId[] sdkNodeIdArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray)
        {
            int count = sdkNodeIdArray.Length;
            if (count == 0)
            {
                exceptionArray = Array.Empty<Exception>();
                return;
            }

            exceptionArray = new Exception[count];
            var maximumElementsPerUnregisterNodes = (count == 1) ? 1 : GetMaximumElementsPerUnregisterNodes();
            for (int startIndex = 0; startIndex < count; startIndex += maximumElementsPerUnregisterNodes)
            {
                // Prepare partial arrays.
                int thisCount = Math.Min(count - startIndex, maximumElementsPerUnregisterNodes);

                NodeId[] nodeIdArray;
                // Without splitting, the original array is passed without copying.
                if (count <= maximumElementsPerUnregisterNodes)
                {
                    // One call is ok (common case)
                    nodeIdArray = sdkNodeIdArray;
                }
                else
                {
                    nodeIdArray = new NodeId[thisCount];
                    Array.Copy(sdkNodeIdArray, startIndex, nodeIdArray, 0, thisCount);
                }

                // Execute the call.
                Exception unregisterException = InternalUnregisterNodes(nodeIdArray);
                if (unregisterException != null)
                {
                    ArrayUtilities.Fill(exceptionArray, startIndex, unregisterException, thisCount);
                }
            }
        }

        private void RegisterAllNodes()
        {
            lock (Serialize)
            {
                RegisterNodes(_registeredNodeDescriptorSet);
            }
        }

        private void RegisterNodes([ItemNotNull, NotNull] IEnumerable<UANodeDescriptor> nodeDescriptors)
        {
            // "nodeDescriptors" in general can contain duplicates, although currently, we are not going to weed them out.
            // Original, possibly duplicated count:
            UANodeDescriptor[] nodeDescriptorArray = nodeDescriptors.ToArray();
            int originalCount = nodeDescriptorArray.Length;
            if (originalCount == 0)
                return;

            // Resolve the nodes
            ResolveNodeDescriptorArray(nodeDescriptorArray, out Exception[] exceptionArray, out NodeId[] sdkNodeIdArray, out List<Exception>[] warningsArray);

            // Create a duplicate-free collection of the entries that can be properly registered,
            // along with the corresponding converted nodes.
            int resolveFailures = 0;
            var distinctSuccessfullyResolvedSdkNodeIdList = new List<NodeId>();
            for (int i = 0; i < originalCount; i++)
            {
                Exception resolutionException = exceptionArray[i];
                if (resolutionException == null)
                {
                    NodeId sdkNodeId = sdkNodeIdArray[i];
                    UANodeDescriptor nodeDescriptor = nodeDescriptorArray[i];
                    // The descriptor-to-NodeId mapping is stored before the server call.
                    // Unregistering can therefore find it even when registration failed.
                    _resolvedRegisteredSdkNodeIdDictionary[nodeDescriptor] = sdkNodeId;
                    // Registration is reference counted per resolved NodeId. Only the first
                    // descriptor for a NodeId adds it to the list sent to the server, so
                    // duplicates register once.
                    if (!_sdkNodeIdRegistrationCountDictionary.TryGetValue(sdkNodeId, out int count))
                    {
                        count = 0;
                        distinctSuccessfullyResolvedSdkNodeIdList.Add(sdkNodeId);
                    }
                    count++;
                    _sdkNodeIdRegistrationCountDictionary[sdkNodeId] = count;
                }
                else
                {
                    resolveFailures++;
                }
            }
            int distinctSuccessfullyResolvedCount = distinctSuccessfullyResolvedSdkNodeIdList.Count;

            TraceSource.SafeTraceEvent(TraceEventType.Information, 0,
                "Registration request for {0} node(s), {1} node(s) failed resolution, {2} unique node(s) resolved.",
                originalCount, resolveFailures, distinctSuccessfullyResolvedCount);

            // Construct the array of NodeId's to call RegisterNodes on.
            NodeId[] distinctSuccessfullyResolvedSdkNodeIdArray = distinctSuccessfullyResolvedSdkNodeIdList.ToArray();

            // Call RegisterNodes via the reliable call, split it into parts if needed.
            InternalRegisterNodesSplit(distinctSuccessfullyResolvedSdkNodeIdArray, out Exception[] registerExceptionArray, out NodeId[] sdkReferenceNodeIdArray);

            // Examine the result
            int registerFailures = 0;
            int transcribed = 0;
            for (int i = 0; i < distinctSuccessfullyResolvedCount; i++)
            {
                // See if there was an exception
                Exception registerException = registerExceptionArray[i];
                if (registerException != null)
                {
                    registerFailures++;
                    continue;
                }
                // Some other node has been used in RegisterNodes?
                NodeId distinctSuccessfullyResolvedSdkNodeId = distinctSuccessfullyResolvedSdkNodeIdArray[i];
                NodeId sdkReferenceNodeId = sdkReferenceNodeIdArray[i];
                // Only IDs that the server replaced with a different alias are remembered. An
                // unchanged ID needs no translation when building requests.
                if (sdkReferenceNodeId != distinctSuccessfullyResolvedSdkNodeId)
                {
                    _sdkRegisteredNodeIdDictionary[distinctSuccessfullyResolvedSdkNodeId] = sdkReferenceNodeId;
                    transcribed++;
                }
            }

            TraceSource.SafeTraceEvent(TraceEventType.Information, 0,
                "Client registering {0} node(s), {1} node(s) failed registration, {2} node(s) transcribed.",
                distinctSuccessfullyResolvedCount, registerFailures, transcribed);
        }

        private void UnregisterNodes([ItemNotNull, NotNull] IEnumerable<UANodeDescriptor> nodeDescriptors)
        {
            // Convert to NodeId's
            var sdkNodeIdList = new List<NodeId>();
            foreach (UANodeDescriptor nodeDescriptor in nodeDescriptors)
            {
                if (_resolvedRegisteredSdkNodeIdDictionary.TryGetValue(nodeDescriptor, out NodeId sdkResolvedNodeId))
                {
                    // The count is decremented per descriptor. The server is asked to unregister a
                    // NodeId only when its last descriptor is removed.
                    int registrationCount = _sdkNodeIdRegistrationCountDictionary[sdkResolvedNodeId];
                    registrationCount--;
                    if (registrationCount == 0)
                    {
                        _sdkNodeIdRegistrationCountDictionary.RemoveExisting(sdkResolvedNodeId);
                        sdkNodeIdList.Add(sdkResolvedNodeId);
                    }
                    else
                    {
                        _sdkNodeIdRegistrationCountDictionary[sdkResolvedNodeId] = registrationCount;
                    }
                }
            }
            if (_sdkRegisteredNodeIdDictionary.Count == 0)
                return;

            // Only IDs that the server gave a different alias are sent to UnregisterNodes, and
            // they are sent as the alias the server knows.
            var sdkResolvedNodeIdArray = sdkNodeIdList.Where(id => _sdkRegisteredNodeIdDictionary.ContainsKey(id)).ToArray();
            var sdkRegisteredNodeIdArray = sdkResolvedNodeIdArray.Select(SdkNodeIdToRegistered).ToArray();

            int count = sdkResolvedNodeIdArray.Length;
            InternalUnregisterNodesSplit(sdkRegisteredNodeIdArray, out Exception[] exceptionArray);

            // Examine the result
            int unregisterFailures = 0;
            for (int i = 0; i < count; i++)
            {
                // See if there was an exception
                Exception unregisterException = exceptionArray[i];
                if (unregisterException != null)
                {
                    unregisterFailures++;
                    continue;
                }
                NodeId sdkResolvedNodeId = sdkResolvedNodeIdArray[i];
                // The alias is dropped only when unregistration succeeded; after a failure, later
                // requests keep using it.
                _sdkRegisteredNodeIdDictionary.RemoveExisting(sdkResolvedNodeId);
            }

            TraceSource.SafeTraceEvent(TraceEventType.Information, 0,
                "Client unregistering {0} node(s), {1} node(s) failed unregistration.",
                count, unregisterFailures);
        }

        #endregion Node navigation review and maintenance

        #region Node resolution support

        internal void ResolveNodeDescriptorArray([ItemNotNull, NotNull] UANodeDescriptor[] nodeDescriptorArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out Opc.Ua.ExpandedNodeId[] sdkExpandedNodeIdArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            var count = nodeDescriptorArray.Length;

            NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "ResolveNodeDescriptorArray/3", count);

            exceptionArray = new Exception[count];
            sdkExpandedNodeIdArray = new Opc.Ua.ExpandedNodeId[count];
            warningsArray = new List<Exception>[count];
            for (int i = 0; i < count; i++)
                warningsArray[i] = new List<Exception>();

            if (count == 0)
                return;
            // Entries are grouped by NodeId and by browse path, so duplicate descriptors are
            // converted or translated only once and the result is copied to every index in the
            // group.
            var nodeIdDictionary = new Dictionary<UANodeId, List<int>>();
            var browsePathDictionary = new Dictionary<UABrowsePath, List<int>>();

            // Collect and categorize the source nodes
            for (int i = 0; i < count; i++)
            {
                UANodeDescriptor nodeDescriptor = nodeDescriptorArray[i];

                NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                    0, "{0},2,nodeDescriptor,{1}",
                    "ResolveNodeDescriptorArray/3", nodeDescriptor);
                // A descriptor that has both a NodeId and a browse path is resolved by NodeId
                // only.
                if (nodeDescriptor.HasNodeId)
                {
                    UANodeId nodeId = nodeDescriptor.NodeId;
                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},3,nodeId,{1}",
                        "ResolveNodeDescriptorArray/3", nodeId);
                    if (!nodeIdDictionary.TryGetValue(nodeId, out List<int> indexList))
                    {
                        indexList = new List<int>();
                        nodeIdDictionary.Add(nodeId, indexList);
                    }
                    indexList.Add(i);
                }
                else if (nodeDescriptor.HasBrowsePath)
                {
                    UABrowsePath browsePath = nodeDescriptor.BrowsePath;
                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},4,browsePath,{1}",
                        "ResolveNodeDescriptorArray/3", browsePath);

                    if (!browsePathDictionary.TryGetValue(browsePath, out List<int> indexList))
                    {
                        indexList = new List<int>();
                        browsePathDictionary.Add(browsePath, indexList);
                    }
                    indexList.Add(i);
                }
                else
                {
                    // A descriptor with neither a NodeId nor a browse path fails with its own
                    // error and is not grouped.
                    exceptionArray[i] = UAEngineException.Create(UAEngineExceptionCode.UABrowseNodeDescriptorEmpty);
                }
            }

            {
                // Try to resolve from the set of browse paths that we already know.
                var newBrowsePathDictionary = new Dictionary<UABrowsePath, List<int>>();
                foreach (KeyValuePair<UABrowsePath, List<int>> pair in browsePathDictionary)
                {
                    UABrowsePath browsePath = pair.Key;
                    List<int> indexList = pair.Value;

                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},5,browsePath,{1}",
                        "ResolveNodeDescriptorArray/3", browsePath);

                    Exception lookupException;
                    UANodeId nodeId;
                    lock (_browsePathAssociations)
                    {
                        // The association cache can hold a remembered failure as well as a
                        // remembered NodeId. Only paths absent from the cache go to the server.
                        if (!_browsePathAssociations.FindNodeId(browsePath, out lookupException, out nodeId))
                        {
                            // Not found; we can only resolve from the browse server.
                            newBrowsePathDictionary.AddNew(browsePath, indexList);
                            continue;
                        }
                    }

                    if (lookupException != null)
                    {
                        // Known failure: just set the exception.
                        foreach (int index in indexList)
                            exceptionArray[index] = lookupException;
                        continue;
                    }

                    // Known success: move the entry to be resolved like NodeId.
                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},6,nodeId,{1}",
                        "ResolveNodeDescriptorArray/3", nodeId);
                    if (!nodeIdDictionary.TryGetValue(nodeId, out List<int> newIndexList))
                    {
                        newIndexList = new List<int>();
                        nodeIdDictionary.Add(nodeId, newIndexList);
                    }

                    // A cached browse path becomes a NodeId entry, merging with any entries that
                    // named that NodeId directly.
                    newIndexList.AddRange(indexList);
                }

                // Run remaining entries through the main implementation
                foreach (KeyValuePair<UANodeId, List<int>> pair in nodeIdDictionary)
                {
                    UANodeId nodeId = pair.Key;
                    List<int> indexList = pair.Value;

                    Exception exception = Converter.MakeSdkExpandedNodeId(nodeId, out Opc.Ua.ExpandedNodeId sdkExpandedNodeId);
                    if (exception != null)
                    {
                        foreach (int index in indexList)
                            exceptionArray[index] = exception;
                        continue;
                    }

                    foreach (int index in indexList)
                        sdkExpandedNodeIdArray[index] = sdkExpandedNodeId;
                }

                // Second phase; translate browse paths
                int browsePathCount = newBrowsePathDictionary.Count;
                // When every browse path was answered from the cache, no server round trip is
                // made.
                if (browsePathCount == 0)
                    return;

                var browsePathArray = new UABrowsePath[browsePathCount];
                var indexListArray = new List<int>[browsePathCount];
                {
                    int index = 0;
                    foreach (KeyValuePair<UABrowsePath, List<int>> pair in newBrowsePathDictionary)
                    {
                        browsePathArray[index] = pair.Key;
                        indexListArray[index] = pair.Value;
                        index++;
                    }
                }

                TranslateBrowsePaths(browsePathArray, out Exception[] localExceptionArray, out Opc.Ua.ExpandedNodeId[] localSdkExpandedNodeIdArray, out List<Exception>[] localWarningsArray);

                for (int i = 0; i < browsePathCount; i++)
                {
                    Exception exception = localExceptionArray[i];
                    Opc.Ua.ExpandedNodeId sdkExpandedNodeId = localSdkExpandedNodeIdArray[i];
                    List<Exception> warnings = localWarningsArray[i];

                    foreach (int index in indexListArray[i])
                    {
                        exceptionArray[index] = exception;
                        sdkExpandedNodeIdArray[index] = sdkExpandedNodeId;
                        warningsArray[index].AddRange(warnings);
                    }
                }
            }
        }

        internal void ResolveNodeDescriptorArray([ItemNotNull, NotNull] UANodeDescriptor[] nodeDescriptorArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out NodeId[] sdkNodeIdArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int length = nodeDescriptorArray.Length;

            NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "ResolveNodeDescriptorArray/4", length);

            // Get name server table for the session
            var virtualSession = GetVirtualSession();

            // Resolution steps prior to converting to SDK namespace
            ResolveNodeDescriptorArray(nodeDescriptorArray, out Exception[] tempExceptionArray, out Opc.Ua.ExpandedNodeId[] sdkExpandedNodeIdArray, out warningsArray);

            // Perform namespace conversion and composition.
            var sdkTempNodeIdArray = new Opc.Ua.NodeId[length];
            // Each iteration writes only its own index, so the arrays need no lock here.
            Parallel.For(0, length, (int i) =>
            {
                Exception exception = tempExceptionArray[i];
                Opc.Ua.ExpandedNodeId sdkExpandedNodeId = sdkExpandedNodeIdArray[i];
                Opc.Ua.NodeId sdkNodeId = null;

                if (exception == null)
                {
                    // Node IDs that point to another server cannot be used in requests on this
                    // session, so they are rejected per entry.
                    if (sdkExpandedNodeId.ServerIndex != 0)
                    {
                        exception = UAEngineException.Create(UAEngineExceptionCode.ClientCannotProcessServerIndex);
                        tempExceptionArray[i] = exception;
                    }
                    else
                    {
                        // Use the namespace table only when a namespace URI needs to be translated to an index.
                        NamespaceTable sdkNamespaceTable = null;
                        // The namespace table is passed only when a namespace URI must be mapped
                        // to an index. Otherwise the ID already carries its namespace index.
                        if (!string.IsNullOrEmpty(sdkExpandedNodeId.NamespaceUri) || (sdkExpandedNodeId.ServerIndex != 0))
                            sdkNamespaceTable = virtualSession.SdkNamespaceUris;

                        // Perform replacement of namespace URI
                        InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "static ExpandedNodeId.ToNodeId",
                            diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "nodeId = {0}", sdkExpandedNodeId),
                            diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "@ = {0}", sdkNodeId),
                            () => sdkNodeId = Opc.Ua.ExpandedNodeId.ToNodeId(sdkExpandedNodeId, sdkNamespaceTable));
                        // A null result means the URI is not present in the server's namespace
                        // table. The URI is put into the exception data so callers can report it.
                        if (sdkNodeId == null)
                        {
                            exception = UAEngineException.Create(UAEngineExceptionCode.ClientCannotTranslateNamespaceUriString, null, EndpointDescriptor.UrlString, sdkExpandedNodeId.NamespaceUri, sdkNamespaceTable?.Count ?? -1);
                            exception.Data["NamespaceUriString"] = sdkExpandedNodeId.NamespaceUri;
                            tempExceptionArray[i] = exception;
                        }
                    }
                }
                sdkTempNodeIdArray[i] = sdkNodeId;
            });
            for (int i = 0; i < length; i++)
            {
                // Failed entries get their expanded IDs cleared, so RecordBrowsePathAssociations
                // never caches a NodeId for an entry that ended in an error.
                if (tempExceptionArray[i] != null)
                    sdkExpandedNodeIdArray[i] = null;   // Cannot use the expanded array anymore, the SDK object is null...
            }

            // Special processing for browse paths
            RecordBrowsePathAssociations(nodeDescriptorArray, tempExceptionArray, sdkExpandedNodeIdArray);

            // Copy arrays
            exceptionArray = tempExceptionArray;
            sdkNodeIdArray = sdkTempNodeIdArray;
        }

        private void RecordBrowsePathAssociations([ItemNotNull, NotNull] UANodeDescriptor[] nodeDescriptorArray, [ItemCanBeNull, NotNull] Exception[] exceptionArray, [ItemCanBeNull, NotNull] Opc.Ua.ExpandedNodeId[] sdkExpandedNodeIdArray)
        {
            int length = nodeDescriptorArray.Length;

            NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "RecordBrowsePathAssociations", length);

            // If none of the descriptors was a browse path, then there is no point to continue this work.
            if (nodeDescriptorArray.All(descriptor => descriptor.BrowsePath.IsNull))
                return;

            // Resolve the set of namespace URIs for the session.
            StringTable sdkNamespaceUris = GetVirtualSession().SdkNamespaceUris;

            lock (_browsePathAssociations)
            {
                for (int i = 0; i < length; i++)
                {
                    // If this was not resolved through browse path, skip.
                    UABrowsePath browsePath = nodeDescriptorArray[i].BrowsePath;
                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},2,browsePath,{1}",
                        "RecordBrowsePathAssociations", browsePath);
                    if (browsePath.IsNull)
                        continue;

                    Exception exception = exceptionArray[i];
                    Opc.Ua.ExpandedNodeId sdkExpandedNodeId = sdkExpandedNodeIdArray[i];
                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},3,exceptionType,{1}",
                        "RecordBrowsePathAssociations", exception?.GetType());
                    NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                        0, "{0},3,sdkExpandedNodeId,{1}",
                        "RecordBrowsePathAssociations", sdkExpandedNodeId);

                    // Do we know for sure that this browse path points to no node, or to a different node than we think?
                    bool badBrowsePath = false;
                    // Only errors that show the path itself is bad are cached as failures. Other
                    // service errors, such as communication problems, are left uncached so they
                    // are retried next time.
                    UAServiceException serviceException = exception as UAServiceException;
                    if (serviceException != null)
                    {
                        UACodeBits serviceResult = (UACodeBits)serviceException.ServiceResult;
                        if ((serviceResult == UACodeBits.BadNodeIdInvalid)
                         || (serviceResult == UACodeBits.BadNodeIdUnknown)
                         || (serviceResult == UACodeBits.BadNothingToDo)
                         || (serviceResult == UACodeBits.BadBrowseNameInvalid)
                         || (serviceResult == UACodeBits.UncertainReferenceOutOfServer)
                         || (serviceResult == UACodeBits.BadTooManyMatches)
                         || (serviceResult == UACodeBits.BadQueryTooComplex)
                         || (serviceResult == UACodeBits.BadNoMatch)
                       )
                            badBrowsePath = true;
                    }

                    // Successes are cached too. An exception that is not a service exception is
                    // also stored, together with a null NodeId.
                    if ((serviceException == null) || badBrowsePath)
                    {
                        // Construct the node ID.
                        UANodeId nodeId = null;
                        if (exception == null)
                        {
                            exception = Converter.MakeNodeId(sdkExpandedNodeId, sdkNamespaceUris, out nodeId);
                        }
                        NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose,
                            0, "{0},4,nodeId,{1}",
                            "RecordBrowsePathAssociations", nodeId);

                        _browsePathAssociations.SetAssociation(exception, nodeId, browsePath);
                    }
                }
            }
        }

        private void TranslateBrowsePaths([ItemNotNull, NotNull] UABrowsePath[] browsePathArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out Opc.Ua.ExpandedNodeId[] sdkExpandedNodeIdArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = browsePathArray.Length;

            NodeResolutionTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "TranslateBrowsePaths", count);

            exceptionArray = new Exception[count];
            sdkExpandedNodeIdArray = new Opc.Ua.ExpandedNodeId[count];
            warningsArray = new List<Exception>[count];

            for (int i = 0; i < count; i++)
                warningsArray[i] = new List<Exception>();

            // See if the session is valid
            Exception availabilityException = TryCheckAvailability();
            // When the session is unavailable, every path gets the same exception and no
            // preprocessing is done.
            if (availabilityException != null)
            {
                for (int i = 0; i < count; i++)
                    exceptionArray[i] = availabilityException;
                return;
            }

            UAVirtualSession session = GetVirtualSession();

            // PHASE 1: Pre-processing
            // Name resolution and conversions that do not require session

            // Process "browse paths"; filter the ones that need no remoting, prepare the rest for the single browse call per all such elements
            TranslateBrowsePathsPreprocess(browsePathArray, out exceptionArray, out int[] indicesToTranslateArray, out BrowsePathCollection sdkBrowsePathCollection);


            // PHASE 2: Main processing
            // Physical Browse call itself

            // Execute the call
            if (sdkBrowsePathCollection.Count == 0)
                return;

            RequestHeader sdkRequestHeader = MakeSdkRequestHeader();
            Exception callException = session.TranslateBrowsePathsToNodeIds(sdkRequestHeader, sdkBrowsePathCollection, out ResponseHeader sdkResponseHeader, out BrowsePathResultCollection sdkResultCollection, out DiagnosticInfoCollection sdkDiagnosticInfos);
            if (callException != null)
            {
                AddSessionDataToException(callException);
                foreach (int index in indicesToTranslateArray)
                {
                    exceptionArray[index] = callException;
                }
                return;
            }

            // PHASE 3: Post-processing
            // Conversions that are done after browsing has been performed

            // Process OPC UA-specific errors
            BrowsePathResult[] sdkResultArray = sdkResultCollection.ToArray();
            int sdkResultCount = sdkResultArray.Length;
            ServiceResult[] sdkErrorArray = new ServiceResult[sdkResultCount];
            ServiceResult[] sdkSuccessArray = new ServiceResult[sdkResultCount];
            GetSdkResultArrays(sdkResponseHeader, sdkResultArray, sdkDiagnosticInfos,
                (BrowsePathResult browsePathResult) => browsePathResult.StatusCode, 0, sdkErrorArray, sdkSuccessArray, warningsArray);

            TranslateBrowsePathsPostprocess(exceptionArray, sdkExpandedNodeIdArray, indicesToTranslateArray, sdkResultArray, sdkErrorArray);
        }

        /// <summary>
        /// Processes results of the translate (third phase).
        /// </summary>
        /// <param name="exceptionArray">Array of exceptions that we will update (third phase).</param>
        /// <param name="sdkExpandedNodeIdArray">Array of node id's we will update.</param>
        /// <param name="indicesToTranslateArray">Array of indices to translate.</param>
        /// <param name="sdkResultArray">Array of individual call results for each call.</param>
        /// <param name="sdkErrorArray">Array of OPC errors, one for each call.</param>
        private void TranslateBrowsePathsPostprocess([ItemCanBeNull, NotNull] Exception[] exceptionArray, [ItemCanBeNull, NotNull] Opc.Ua.ExpandedNodeId[] sdkExpandedNodeIdArray, [NotNull] int[] indicesToTranslateArray, [ItemNotNull, NotNull] BrowsePathResult[] sdkResultArray, [ItemCanBeNull, NotNull] ServiceResult[] sdkErrorArray)
        {
            // Results are matched to entries by position. The i-th result belongs to the i-th
            // index in indicesToTranslateArray, because only the entries that were sent are in the
            // request.
            for (int iSdkResult = 0; iSdkResult < indicesToTranslateArray.Length; iSdkResult++)
            {
                BrowsePathResult sdkBrowsePathResult = sdkResultArray[iSdkResult];
                ServiceResult sdkServiceResult = sdkErrorArray[iSdkResult];
                Exception exception =
                    (sdkServiceResult == null)
                    ? null
                    : ClientEngine.CreateServiceException(sdkServiceResult);

                Opc.Ua.ExpandedNodeId sdkExpandedNodeId = null;
                BrowsePathTargetCollection sdkTargets = null;
                if (exception == null)
                {
                    sdkTargets = sdkBrowsePathResult.Targets;
                    // A good status with no targets is still treated as a failure for that path.
                    if (sdkTargets.Count == 0)
                    {
                        exception = UAEngineException.Create(UAEngineExceptionCode.ServerWithoutTargets);
                    }
                }

                // Get data from the first target (notice that the method does not allow multiple targets)
                BrowsePathTarget sdkPathTarget = null;
                if (exception == null)
                {
                    // Only the first target is used; any additional matches the server returns are
                    // ignored.
                    sdkPathTarget = sdkTargets[0];
                    // uint.MaxValue in RemainingPathIndex means the whole path was followed. Any
                    // other value means the server stopped part-way.
                    if (sdkPathTarget.RemainingPathIndex != uint.MaxValue)
                    {
                        if (sdkBrowsePathResult.StatusCode == StatusCodes.UncertainReferenceOutOfServer)
                        {
                            exception = UAEngineException.Create(UAEngineExceptionCode.ServerWithoutMatchingElement);
                        }
                        else
                        {
                            // We do not know why a non-success can be otherwise returned.
                            exception = UAEngineException.Create(UAEngineExceptionCode.ServerWithUnpectedRemainingPath);
                        }
                    }
                }
                if (exception == null)
                {
                    // If it arrived here, everything is OK.
                    sdkExpandedNodeId = sdkPathTarget.TargetId;
                }

                int index = indicesToTranslateArray[iSdkResult];

                exceptionArray[index] = exception;
                sdkExpandedNodeIdArray[index] = sdkExpandedNodeId;
            }
            SetExceptionsStackTrace(exceptionArray);
        }

        /// <summary>
        /// Processes parameters of the translate (first phase).
        /// </summary>
        /// <param name="browsePathArray">Array of browse paths.</param>
        /// <param name="exceptionArray">Array of exceptions that we will update (first phase).</param>
        /// <param name="indicesToTranslateArray">Array of indices to translate.</param>
        /// <param name="sdkBrowsePathCollection">A collection of SDK browse paths.</param>
        private void TranslateBrowsePathsPreprocess([ItemNotNull, NotNull] UABrowsePath[] browsePathArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [NotNull] out int[] indicesToTranslateArray, [ItemCanBeNull, NotNull] out BrowsePathCollection sdkBrowsePathCollection)
        {
            // This is a temporary workaround pattern, until the method gets delegated to the virtual session.
            var engine = InternalClientEngine;
            var converter = Converter;

            // General initializations...
            int count = browsePathArray.Length;

            exceptionArray = new Exception[count];
            var nodeIdArray = new Opc.Ua.NodeId[count];

            var browsePathTupleList = new List<ValueTuple<UABrowsePath, int>>();

            // Phase 1: node descriptors
            for (int iBrowsePath = 0; iBrowsePath < count; iBrowsePath++)
            {
                UANodeDescriptor nodeDescriptor = browsePathArray[iBrowsePath].StartingNodeDescriptor;

                // A starting node given by NodeId is converted locally. A starting node given by a
                // browse path is translated first, by a recursive call for all such nested paths
                // together.
                if (nodeDescriptor.HasNodeId)
                {
                    // These we can just convert to ID.
                    Exception exception = converter.ResolveNodeId(nodeDescriptor.NodeId, out Opc.Ua.NodeId nodeId);
                    if (exception != null)
                        exceptionArray[iBrowsePath] = exception;
                    else
                        nodeIdArray[iBrowsePath] = nodeId;
                }
                else
                {
                    var browsePath = nodeDescriptor.BrowsePath;
                    // These we need to add to the batch of mass translation
                    browsePathTupleList.Add((browsePath, iBrowsePath));
                }
            }

            // Phase 2: nested browse paths, needing translation.
            if (browsePathTupleList.Count != 0)
            {
                var browsePathArrayNested = browsePathTupleList.Select((ValueTuple<UABrowsePath, int> tuple) => tuple.Item1).ToArray();

                TranslateBrowsePaths(browsePathArrayNested, out Exception[] exceptionArrayNested, out Opc.Ua.ExpandedNodeId[] expandedNodeIdArrayNested, out List<Exception>[] warningsArrayNested);

                int countNested = browsePathArrayNested.Length;
                for (int index = 0; index < countNested; index++)
                {
                    int iBrowsePath = browsePathTupleList[index].Item2;
                    Exception exception = exceptionArrayNested[index];
                    if (exception == null)
                    {
                        Opc.Ua.ExpandedNodeId expandedNodeId = expandedNodeIdArrayNested[index];
                        // The nested result is converted without a namespace table, so an ID that
                        // still carries a namespace URI fails here with its own error.
                        var nodeId = Opc.Ua.ExpandedNodeId.ToNodeId(expandedNodeId, (NamespaceTable)null);
                        if (nodeId == null)
                        {
                            exceptionArray[iBrowsePath] = UAEngineException.Create(UAEngineExceptionCode.ClientCannotConvertExpandedNodeIdToNodeId, null, expandedNodeId);
                            continue;
                        }
                        nodeIdArray[iBrowsePath] = nodeId;
                    }
                    else
                    {
                        exceptionArray[iBrowsePath] = exception;
                    }
                }
            }

            // Phase 3: remaining browse paths, those not resolved through lookup.

            // Change all (remaining) ready elements to SDK objects.
            var sdkIndexList = new List<int>();
            // This is a temporary workaround pattern, until the method gets delegated to the virtual session.
            BrowsePathCollection sdkTempPathCollection = null;
            engine.PerformSdkAction(UASdkCallType.Object, "BrowsePathCollection..ctor", () => sdkTempPathCollection = new BrowsePathCollection());
            for (int iBrowsePath = 0; iBrowsePath < count; iBrowsePath++)
            {
                if (exceptionArray[iBrowsePath] == null)
                {
                    UABrowsePath browsePath = browsePathArray[iBrowsePath];
                    Opc.Ua.NodeId nodeId = nodeIdArray[iBrowsePath];
                    // Resolve relative path.
                    Exception exception = converter.ResolveRelativePath(browsePath.Elements, out Opc.Ua.RelativePath sdkRelativePath);
                    if (exception != null)
                    {
                        exceptionArray[iBrowsePath] = exception;
                    }
                    else
                    {
                        var sdkBrowsePath = new BrowsePath()
                        {
                            StartingNode = nodeId,
                            RelativePath = sdkRelativePath
                        };
                        engine.PerformSdkAction(UASdkCallType.Object, "BrowsePathCollection.Add", () => sdkTempPathCollection.Add(sdkBrowsePath));
                        sdkIndexList.Add(iBrowsePath);
                    }
                }
            }
            indicesToTranslateArray = sdkIndexList.ToArray();
            sdkBrowsePathCollection = sdkTempPathCollection;
        }

        #endregion Node resolution support

        #region ReadAttributes implementation

        /// <summary>
        /// Checks "physical staleness" of the timestamps for the given hypothetical maximum age.
        /// </summary>
        /// <param name="sdkDataValueArray">The data value array to analyze.</param>
        /// <param name="startIndex">The start index (in the data value array).</param>
        /// <param name="elementCount">The element count (in the data value array).</param>
        /// <param name="maxAge">"Maximum age" parameter used with the Read call.</param>
        /// <param name="sdkTimestampsToReturn">The kind of timestamps requested in the Read call.</param>
        /// <param name="callTime">Duration of the Read call.</param>
        /// <param name="warningsArray">Array of warnings to supplement in case of problems, per each element.</param>
        private static void CheckSdkReadTimestamps([ItemCanBeNull, NotNull] Opc.Ua.DataValue[] sdkDataValueArray, int startIndex, int elementCount, double maxAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn, TimeSpan callTime, [ItemCanBeNull, NotNull] List<Exception>[] warningsArray)
        {
            const int toleranceFactor = 1;
            const int toleranceAbsoluteMilliseconds = 2000;

            bool isCallPhysicallyStale = false;
            // When maxAge equals int.MaxValue, neither physical nor logical staleness is checked;
            // only the future-timestamp bounds below still apply.
            if (maxAge != int.MaxValue)
            {
                // A call counts as physically stale only when it took longer than both the
                // requested maximum age and 2000 ms. For example, maxAge 500 gives a limit of 2000
                // ms, and maxAge 10000 gives 10000 ms. The absolute floor keeps fast reads with a
                // tiny maxAge from being flagged on network latency alone.
                var maximumTolerableCallDuration = TimeSpan.FromMilliseconds(Math.Max(toleranceFactor * maxAge, toleranceAbsoluteMilliseconds));
                isCallPhysicallyStale = callTime > maximumTolerableCallDuration;
            }

            string physicalStalenessAdditionalInfo = null;
            if (isCallPhysicallyStale)
            {
                physicalStalenessAdditionalInfo = string.Format(CultureInfo.CurrentCulture,
                    "Physically stale timestamp (response) detected by the client. The Read service call took {0}, while the maximum age requested was {1} milliseconds. This diagnostics is a requirement of UA client certification.", callTime, maxAge);
            }

            DateTime utcNow = DateTime.UtcNow;
            // Timestamps later than now plus 23 hours (23 * 60 * 60 * 1000 = 82,800,000 ms) count
            // as too far ahead. This bound is checked whether or not a maximum age was requested.
            DateTime futureDateTimeBound = utcNow.AddMilliseconds(23 * 60 * 60 * 1000);

            for (int index = startIndex; index < startIndex + elementCount; index++)
            {
                var sdkWarnings = warningsArray[index];

                // Timestamp of the call
                if (isCallPhysicallyStale)
                {
                    // Remember the physical staleness of this call
                    UAServiceResult uaServiceResult = UAServiceResultUtilities.FromSdkServiceResult((ServiceResult)StatusCodes.BadInvalidTimestamp);
                    uaServiceResult.AdditionalInfo = physicalStalenessAdditionalInfo;
                    sdkWarnings.Add(new UAServiceException(uaServiceResult));
                }

                // Timestamps
                Opc.Ua.DataValue sdkDataValue = sdkDataValueArray[index];

                if (maxAge != int.MaxValue)
                {
                    // The value may possibly be stale (logically), as described by maximumAge.
                    // If maximumAge is too small and the value is good, we warn about a
                    // logically stale timestamp (using a reasonable tolerance)
                    // A value of maxAge == int.MaxValue, as defined by OPC UA Specification and its proposals for Read, is disregarded here.

                    var maximumTolerableDuration = TimeSpan.FromMilliseconds(Math.Max(toleranceFactor * maxAge, 5));

                    if (sdkTimestampsToReturn.Contains(Opc.Ua.TimestampsToReturn.Server)
                     && (sdkDataValue.ServerTimestamp != DateTime.MinValue) && (utcNow - sdkDataValue.ServerTimestamp) > maximumTolerableDuration
                    )
                    {
                        string warningText = string.Format(CultureInfo.CurrentCulture,
                            "Logically stale server timestamp returned from the Read service detected by the client. The timestamp is {0} and the current UTC date and time is {1}, while the maximum age requested was {2} milliseconds. This diagnostics is a requirement of UA client certification.", sdkDataValue.ServerTimestamp, utcNow, maxAge);
                        UAServiceResult uaServiceResult = UAServiceResultUtilities.FromSdkServiceResult((ServiceResult)StatusCodes.BadInvalidTimestamp);
                        uaServiceResult.AdditionalInfo = warningText;
                        sdkWarnings.Add(new UAServiceException(uaServiceResult));
                    }
                    if (sdkTimestampsToReturn.Contains(Opc.Ua.TimestampsToReturn.Source)
                     && (sdkDataValue.SourceTimestamp != DateTime.MinValue) && (utcNow - sdkDataValue.SourceTimestamp) > maximumTolerableDuration
                    )
                    {
                        string warningText = string.Format(CultureInfo.CurrentCulture,
                            "Logically stale source timestamp returned from the Read service detected by the client. The timestamp is {0} and the current UTC date and time is {1}, while the maximum age requested was {2} milliseconds. This diagnostics is a requirement of UA client certification.", sdkDataValue.SourceTimestamp, utcNow, maxAge);
                        UAServiceResult uaServiceResult = UAServiceResultUtilities.FromSdkServiceResult((ServiceResult)StatusCodes.BadInvalidTimestamp);
                        uaServiceResult.AdditionalInfo = warningText;
                        sdkWarnings.Add(new UAServiceException(uaServiceResult));
                    }
                }
                // Check whether timestamps are not too far into the future
                if (sdkTimestampsToReturn.Contains(Opc.Ua.TimestampsToReturn.Source) && (sdkDataValue.SourceTimestamp > futureDateTimeBound))
                {
                    string warningText = string.Format(CultureInfo.CurrentCulture,
                        "Source timestamp returned from the Read service too much ahead detected by the client. The timestamp is {0} and the current UTC date and time is {1}. This diagnostics is a requirement of UA client certification.", sdkDataValue.SourceTimestamp, utcNow);
                    UAServiceResult uaServiceResult = UAServiceResultUtilities.FromSdkServiceResult((ServiceResult)StatusCodes.BadInvalidTimestamp);
                    uaServiceResult.AdditionalInfo = warningText;
                    sdkWarnings.Add(new UAServiceException(uaServiceResult));
                }
                if (sdkTimestampsToReturn.Contains(Opc.Ua.TimestampsToReturn.Server) && (sdkDataValue.ServerTimestamp > futureDateTimeBound))
                {
                    string warningText = string.Format(CultureInfo.CurrentCulture,
                        "Server timestamp returned from the Read service too much ahead detected by the client. The timestamp is {0} and the current UTC date and time is {1}. This diagnostics is a requirement of UA client certification.", sdkDataValue.ServerTimestamp, utcNow);
                    UAServiceResult uaServiceResult = UAServiceResultUtilities.FromSdkServiceResult((ServiceResult)StatusCodes.BadInvalidTimestamp);
                    uaServiceResult.AdditionalInfo = warningText;
                    sdkWarnings.Add(new UAServiceException(uaServiceResult));
                }
            }
        }

        /// <summary>
        /// Reads attribute values of the nodes identified by specified entries.
        /// </summary>
        /// <param name="readEntryArray">The array of read entries. Each entry specifies (at least) the node and the attributes to be read.</param>
        /// <param name="maximumAge">Determines the maximum age of the attribute value that can be returned by the server without being read from the data source.</param>
        /// <param name="sdkTimestampsToReturn">Specifies which flavor of the timestamps to return.</param>
        /// <param name="exceptionArray">An array of objects that describe the errors that occurred performing corresponding attribute data read, or null references if no errors occurred.</param>
        /// <param name="attributeDataArray">The array of attribute data read corresponding to the provided parameters.</param>
        /// <param name="warningsArray">The list of WARNINGS generated.</param>
        /// <threadsafety instance="true" />
        public virtual void ReadAttributes([ItemNotNull, NotNull] UAReadEntry[] readEntryArray, double maximumAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn,
            [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out UAAttributeData[] attributeDataArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            // This is just an ordinary client-engine-wide connect, using a possibly fresh session now.
            Exception connectException;
            using (ExternalConnectAndLock(out connectException))
            {
                if (connectException != null)
                {
                    int count = readEntryArray.Length;
                    exceptionArray = new Exception[count];
                    attributeDataArray = new UAAttributeData[count];
                    warningsArray = new List<Exception>[count];

                    for (int i = 0; i < count; i++)
                    {
                        exceptionArray[i] = connectException;
                        warningsArray[i] = new List<Exception>();
                    }
                    return;
                }

                // Here starts the body of the equivalent _InternalXxx method; we just
                // have to take care of reacting to special exceptions, such as SessionChangingException.

                InternalReadAttributes(readEntryArray, maximumAge, sdkTimestampsToReturn, out exceptionArray, out attributeDataArray, out warningsArray);
            }
        }

        /// <summary>
        /// Returns the maximum number of node-to-read elements per single Read service call, or <see cref="Int32.MaxValue"/> if no limit.
        /// </summary>
        /// <remarks>If the number of elements is greater than the maximum per call, multiple calls to Read will be performed.</remarks>
        protected virtual int GetMaximumElementsPerRead()
        {
            return int.MaxValue;    // No obvious limitation to attempt avoiding.
        }

        /// <summary>
        /// Calls the Read service and retrieve attribute data.
        /// </summary>
        protected void InternalReadAttributes([ItemNotNull, NotNull] UAReadEntry[] readEntryArray, double maximumAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out UAAttributeData[] attributeDataArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = readEntryArray.Length;

            attributeDataArray = new UAAttributeData[count];
            warningsArray = new List<Exception>[count];

            for (int i = 0; i < count; i++)
                warningsArray[i] = new List<Exception>();

            ReadAttributesPreprocess(readEntryArray, out exceptionArray, out int[] indicesToReadArray, out var sdkReadValueIdArray, out warningsArray);
            int actionCount = sdkReadValueIdArray.Length;
            if (actionCount == 0)
                return;

            // Get the maximum in an attempt to avoid the server's bad implementation
            int maximumElementsPerRead = (actionCount == 1) ? 1 : GetMaximumElementsPerRead();

            // Split the call in parts if needed.
            ReadDataValuesSplit(sdkReadValueIdArray, maximumAge, sdkTimestampsToReturn, maximumElementsPerRead, out Opc.Ua.DataValue[] sdkDataValueArray, out List<Exception>[] warnings2Array, out Exception[] exception2Array);

            // Convert back the results
            for (int iAction = 0; iAction < indicesToReadArray.Length; iAction++)
            {
                int iEntry = indicesToReadArray[iAction];
                Exception exception = exception2Array[iAction];
                // The split-level exception is assigned first, then replaced by a conversion error
                // if one occurs. Warnings are attached only to entries that converted
                // successfully.
                exceptionArray[iEntry] = exception;
                if (exception == null)
                {
                    Opc.Ua.DataValue sdkDataValue = sdkDataValueArray[iAction];
                    UAAttributeId attributeId = readEntryArray[iEntry].AttributeId;
                    exception = Converter.MakeAttributeData(sdkDataValue, sdkTimestampsToReturn, attributeId, out UAAttributeData attributeData, out List<Exception> warnings);
                    if (exception != null)
                    {
                        exceptionArray[iEntry] = exception;
                        continue;
                    }
                    var sdkWarnings = warnings2Array[iAction];
                    sdkWarnings.AddRange(warnings);
                    attributeDataArray[iEntry] = attributeData;
                    warningsArray[iEntry].AddRange(sdkWarnings);
                }
            }
            SetExceptionsStackTrace(exceptionArray);
        }

        private void ReadAttributesPreprocess([ItemNotNull, NotNull] UAReadEntry[] readEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [NotNull] out int[] indicesToReadArray, [ItemNotNull, NotNull] out Opc.Ua.ReadValueId[] sdkReadValueIdArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = readEntryArray.Length;

            // Enumerate nodes and check that all the nodes have been resolved
            ResolveNodeDescriptorArray(readEntryArray.Select((UAReadEntry entry) => entry.NodeDescriptor).ToArray(), out Exception[] tempExceptionArray, out Opc.Ua.NodeId[] sdkNodeIdArray, out warningsArray);

            // Try to convert the data types
            var indicesToReadList = new List<int>();
            var sdkReadValueIdList = new List<Opc.Ua.ReadValueId>();
            object listLock = new object();
            // Guarantee serialization level for input parameter manipulation.
            GuaranteedSerializationLevel++;
            try
            {
                // Entries whose resolution failed are skipped. Their exception stays in place and
                // they are not sent.
                Parallel.For(0, count, (int i) =>
                {
                    UAReadEntry readEntry = readEntryArray[i];
                    Exception exception = tempExceptionArray[i];
                    Opc.Ua.NodeId sdkNodeId = sdkNodeIdArray[i];

                    if (exception != null)
                        return;
                    string sdkIndexRange = IndexRangeUtilities.FromUAIndexRangeList(readEntry.IndexRangeList);
                    var sdkAttributeId = (uint)readEntry.AttributeId;

                    // Encoding name conversion
                    exception = ResolveEncodingName(readEntry.EncodingName, out QualifiedName sdkEncodingName);
                    if (exception != null)
                    {
                        tempExceptionArray[i] = exception;
                        return;
                    }

                    Opc.Ua.ReadValueId sdkReadValueId = null;
                    InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "ReadValueId..ctor",
                        () => sdkReadValueId = new Opc.Ua.ReadValueId());
                    sdkReadValueId.NodeId = SdkNodeIdToRegistered(sdkNodeId);
                    sdkReadValueId.AttributeId = sdkAttributeId;
                    sdkReadValueId.IndexRange = sdkIndexRange;
                    sdkReadValueId.DataEncoding = sdkEncodingName;

                    // The read item and its entry index are added together under a lock, so
                    // position i in both lists refers to the same request. Their order is
                    // unspecified.
                    lock (listLock)
                    {
                        sdkReadValueIdList.Add(sdkReadValueId);
                        indicesToReadList.Add(i);
                    }
                });
            }
            finally
            {
                GuaranteedSerializationLevel--;
            }

            exceptionArray = tempExceptionArray;
            indicesToReadArray = indicesToReadList.ToArray();
            sdkReadValueIdArray = sdkReadValueIdList.ToArray();
        }

        [CanBeNull]
        private Exception ReadDataValues(double maxAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn, [ItemNotNull, NotNull] Opc.Ua.ReadValueId[] sdkReadValueIdArray, int startIndex, int elementCount,
            [ItemCanBeNull, NotNull] Opc.Ua.DataValue[] sdkDataValueArray, [ItemCanBeNull, NotNull] List<Exception>[] warningsArray)
        {
            // Check the session first
            UAVirtualSession virtualSession = GetVirtualSession();

            Opc.Ua.ReadValueIdCollection sdkValuesToRead = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "ReadValueIdCollection..ctor",
                () => sdkValuesToRead = new Opc.Ua.ReadValueIdCollection(sdkReadValueIdArray.Skip(startIndex).Take(elementCount)));

            RequestHeader sdkRequestHeader = MakeSdkRequestHeader();
            Exception exception = virtualSession.Read(sdkRequestHeader, maxAge, sdkTimestampsToReturn, sdkValuesToRead, out ResponseHeader sdkResponseHeader, out Opc.Ua.DataValueCollection sdkDataValueCollection, out DiagnosticInfoCollection sdkDiagnosticInfos, out TimeSpan callTime);
            if (exception != null)
            {
                AddSessionDataToException(exception);
                return exception;
            }

            // Fewer results than requests would misalign indices, so the whole slice fails
            // instead.
            if (sdkDataValueCollection.Count < sdkValuesToRead.Count)
                return UAEngineException.Create(UAEngineExceptionCode.ServerWithoutEnoughResultItems, null, sdkDataValueCollection.Count, sdkValuesToRead.Count);

            Opc.Ua.DataValue[] tempSdkDataValueArray = sdkDataValueCollection.ToArray();
            // The results are copied into the shared array at startIndex, so slice k fills
            // positions [startIndex, startIndex + elementCount).
            tempSdkDataValueArray.CopyTo(sdkDataValueArray, startIndex);

            GetSdkResultArrays(sdkResponseHeader, tempSdkDataValueArray, sdkDiagnosticInfos,
                (Opc.Ua.DataValue dataValue) => dataValue.StatusCode, startIndex, null, null, warningsArray);

            CheckSdkReadTimestamps(sdkDataValueArray, startIndex, elementCount, maxAge, sdkTimestampsToReturn, callTime, warningsArray);

            return null;
        }

        private void ReadDataValuesSplit([ItemNotNull, NotNull] Opc.Ua.ReadValueId[] sdkReadValueIdArray, double maximumAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn,
            int maximumElementsPerRead, [ItemCanBeNull, NotNull] out Opc.Ua.DataValue[] sdkDataValueArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray)
        {
            int count = sdkReadValueIdArray.Length;

            sdkDataValueArray = new Opc.Ua.DataValue[count];
            warningsArray = new List<Exception>[count];
            for (int i = 0; i < count; i++)
            {
                warningsArray[i] = new List<Exception>();
            }

            exceptionArray = new Exception[count];
            // Each slice failure marks only its own elements; the other slices keep their data.
            for (int startIndex = 0; startIndex < count; startIndex += maximumElementsPerRead)
            {
                int thisCount = Math.Min(count - startIndex, maximumElementsPerRead);
                Exception exception = ReadDataValues(maximumAge, sdkTimestampsToReturn, sdkReadValueIdArray, startIndex, thisCount, sdkDataValueArray, warningsArray);
                if (exception != null)
                {
                    for (int j = startIndex; j < startIndex + thisCount; j++)
                        exceptionArray[j] = exception;
                }
            }
        }

        #endregion ReadAttributes implementation

        #region WriteAttributes

        /// <summary>
        /// Writes attribute values of the nodes identified by specified entries.
        /// </summary>
        /// <param name="writeEntryArray">The array of write entries. Each entry specifies (at least) the node and the attributes to be written.</param>
        /// <param name="exceptionArray">An array of objects that describe the errors that occurred performing corresponding attribute data write, or null references if no errors occurred.</param>
        /// <param name="outcomeArray">The array of write outcomes corresponding to the provided parameters, or null references if an exception occurred for the corresponding entry.</param>
        /// <param name="warningsArray">The list of WARNINGS generated.</param>
        /// <threadsafety instance="true" />
        public virtual void WriteAttributes([ItemNotNull, NotNull] UAWriteEntry[] writeEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [ItemCanBeNull, NotNull] out UAWriteOutcome[] outcomeArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = writeEntryArray.Length;

            // Outcomes are created before connecting, so every entry has a non-null outcome even
            // when it then fails.
            exceptionArray = new Exception[count];
            outcomeArray = new UAWriteOutcome[count];
            warningsArray = new List<Exception>[count];

            // Default outcome values
            for (int i = 0; i < count; i++)
            {
                outcomeArray[i] = new UAWriteOutcome();
                warningsArray[i] = new List<Exception>();
            }

            // This is just an ordinary client-engine-wide connect, using a possibly fresh session now.
            Exception connectException;
            using (IDisposable autoUnlock = ExternalConnectAndLock(out connectException))
            {
                if (connectException != null)
                {
                    for (int i = 0; i < count; i++)
                        exceptionArray[i] = connectException;
                    return;
                }

                // Here starts the body of the equivalent _InternalMethod; we just
                // have to take care of reacting to special exceptions, such as SessionChangingException.

                // Check the session first
                GetVirtualSession();

                // PHASE 1: Pre-processing
                // Perform as much work as possible here, so that heavy processing is not necessary in transitional parts of the code.
                WriteAttributesPreprocess(writeEntryArray, out exceptionArray, out int[] indicesToWriteArray, out Opc.Ua.WriteValue[] sdkWriteValueArray, out warningsArray);
                int actionCount = sdkWriteValueArray.Length;
                if (actionCount == 0)
                    return;

                // Get the maximum in an attempt to avoid the server's bad implementation
                int maximumElementsPerWrite = (actionCount == 1) ? 1 : GetMaximumElementsPerWrite();

                // Split the call in parts if needed.
                WriteWriteValuesSplit(sdkWriteValueArray, maximumElementsPerWrite, out ServiceResult[] errorArray, out ServiceResult[] successArray, out List<Exception>[] warnings2Array, out Exception[] exception2Array);

                // Convert back the results
                for (int iAction = 0; iAction < indicesToWriteArray.Length; iAction++)
                {
                    int iEntry = indicesToWriteArray[iAction];
                    ServiceResult result = errorArray[iAction];
                    Exception exception = exception2Array[iAction];
                    // A bad per-item status becomes the entry's exception only when the whole
                    // slice did not already fail.
                    if ((exception == null) && (result != null))
                    {
                        exception = ClientEngine.CreateServiceException(result);
                        if (exception != null)
                        {
                            // Write additional useful diagnostics into the call error.
                            Opc.Ua.WriteValue sdkWriteValue = sdkWriteValueArray[iAction];
                            Opc.Ua.DataValue sdkDataValue = sdkWriteValue.Value;
                            // Extra details are added for these two statuses only, describing
                            // which parts of the value were sent.
                            switch (result.Code)
                            {
                                case StatusCodes.BadWriteNotSupported:
                                    if (sdkDataValue != null)
                                    {
                                        exception.AddDetail($"A list of parts provided (or not provided) to the Write service follows. Value: {(sdkDataValue.Value != null).ToYesOrNoString()}, index range: {(!string.IsNullOrEmpty(sdkWriteValue.IndexRange)).ToYesOrNoString()}, source timestamp: {(sdkDataValue.SourceTimestamp != DateTime.MinValue).ToYesOrNoString()}, server timestamp: {(sdkDataValue.ServerTimestamp != DateTime.MinValue).ToYesOrNoString()}.");
                                        if (sdkDataValue.ServerTimestamp != DateTime.MinValue)
                                        {
                                            exception.AddDetail($"When writing, be aware that writing the server timestamp (in this call, {sdkDataValue.ServerTimestamp}) is not supported by some servers, including the OPC Foundation sample server.");
                                        }
                                    }
                                    break;
                                case StatusCodes.BadTypeMismatch:
                                    if (sdkDataValue != null)
                                    {
                                        exception.AddDetail($"The type of the value provided to the Write service was \"{sdkDataValue.Value?.GetType()}\".");
                                    }
                                    UATypeInformation effectiveTypeInformationFromAttributeTypeAndValue = writeEntryArray[iEntry].TypeInformation;
                                    if (effectiveTypeInformationFromAttributeTypeAndValue != null)
                                    {
                                        exception.AddDetail($"We have determined the following type information: {effectiveTypeInformationFromAttributeTypeAndValue}.");
                                    }
                                    break;
                            }
                        }
                    }
                    exceptionArray[iEntry] = exception;
                    if (exception == null)
                    {
                        UAWriteOutcome outcome = outcomeArray[iEntry];
                        List<Exception> sdkWarnings = warnings2Array[iAction];
                        ServiceResult successS = successArray[iAction];
                        if (successS != null)
                        {
                            // GoodClamped and GoodCompletesAsynchronously are the only good codes
                            // reflected in the outcome. Other good codes leave both flags false.
                            outcome.Clamped = successS.Code == StatusCodes.GoodClamped;
                            outcome.CompletesAsynchronously = successS.Code == StatusCodes.GoodCompletesAsynchronously;
                        }
                        warningsArray[iEntry].AddRange(sdkWarnings);
                    }
                }
                SetExceptionsStackTrace(exceptionArray);
            }
        }

        protected virtual int GetMaximumElementsPerWrite()
        {
            return int.MaxValue;
        }

        #endregion WriteAttributes

        #region Conversions

        internal bool CollapseSingleValueRangeDimensions => false;

        /// <summary>
        /// Converts a single data value based on attribute type.
        /// </summary>
        /// <param name="attributeData"></param>
        /// <param name="attributeType"></param>
        /// <param name="dataTypeId"></param>
        /// <param name="indexRangeList"></param>
        /// <param name="convertedAttributeData"></param>
        [CanBeNull]
        internal Exception ConvertAttributeData([NotNull] UAAttributeData attributeData, [NotNull] Type attributeType, [CanBeNull] UANodeId dataTypeId, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList, [CanBeNull] out UAAttributeData convertedAttributeData)
        {
            convertedAttributeData = null;
            Exception typeException = DetermineTargetType(attributeData.Value, attributeType, dataTypeId, indexRangeList, out Type targetType);
            if (typeException != null)
                return typeException;

            Exception convertException = UAClientServerEngine.ConvertValue(attributeData.Value, targetType, out object convertedValue);
            if (convertException != null)
            {
                convertException.AddDetail($"Converting OPC UA attribute data value. Attribute type '{attributeType}', data type Id \"{dataTypeId}\", index range list {indexRangeList}.");
                return convertException;
            }
            convertedAttributeData = new UAAttributeData(attributeData) { Value = convertedValue };
            return null;
        }

        [CanBeNull]
        private Exception DetermineTargetType([CanBeNull] object value, [NotNull] Type attributeType, [CanBeNull] UANodeId dataTypeId, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList, [CanBeNull] out Type targetType)
        {
            targetType = null;
            Exception originalTypeException = InternalDetermineTargetType(value, attributeType, dataTypeId, out Type originalTargetType);
            if (originalTypeException != null)
                return originalTypeException;

            if (!CollapseSingleValueRangeDimensions)
            {
                targetType = originalTargetType;
                return null;
            }

            // Determine the newly computed "range shortcut" dimensions.
            int rangeShortcutCount = indexRangeList.Count(range => range.IsSingle);
            if (rangeShortcutCount == 0)
            {
                targetType = originalTargetType;
                return null;
            }

            // Determine the modified rank and element type.
            int originalRank = originalTargetType.GetArrayRankOrZero();
            int reducedRank = originalRank - rangeShortcutCount;
            // A range list with more single indices than the type has dimensions cannot be
            // reduced, so an error is returned.
            if (reducedRank < 0)
            {
                return new CustomException($"Cannot reduce type rank {originalRank} of attribute type \"{attributeType}\" by {rangeShortcutCount}.").SetErrorId("BriviNex.{A9B4F99C}");
            }
            Type elementType = originalTargetType.GetElementType();
            targetType = elementType.MakeScalarOrVectorOrMultidimensionalArrayType(reducedRank);
            return null;
        }

        [CanBeNull]
        private Exception InternalDetermineTargetType([CanBeNull] object value, [NotNull] Type attributeType, [CanBeNull] UANodeId dataTypeId, [CanBeNull] out Type targetType)
        {
            targetType = null;
            // A concrete attribute type is used as is. Only object-typed attributes are narrowed
            // by the abstract data type.
            if (attributeType != typeof(object))
            {
                targetType = attributeType;
                return null;
            }
            try
            {
                // For the abstract Integer, Number and UInteger types, the widest type is used
                // unless narrowing is enabled and a value exists. A null value always uses the
                // widest type.
                if (dataTypeId == UADataTypeIds.Integer) targetType = (ClientSessionParameters.WriteNarrowestIntegerType && value != null) ? UAType.FindNarrowestIntegerType(value) : typeof(long);
                else if (dataTypeId == UADataTypeIds.Number) targetType = (ClientSessionParameters.WriteNarrowestRealType && value != null) ? UAType.FindNarrowestNumberType(value) : typeof(double);
                else if (dataTypeId == UADataTypeIds.UInteger) targetType = (ClientSessionParameters.WriteNarrowestIntegerType && value != null) ? UAType.FindNarrowestUIntegerType(value) : typeof(ulong);
                else targetType = attributeType;
            }
            catch (FormatException error)
            {
                return error;
            }
            catch (InvalidCastException error)
            {
                return error;
            }
            catch (OverflowException error)
            {
                return error;
            }
            return null;
        }

        [CanBeNull]
        private Exception MakeSdkWriteValue([NotNull] UAWriteEntry writeEntry, [NotNull] Opc.Ua.NodeId sdkNodeId, [CanBeNull] out Opc.Ua.WriteValue sdkWriteValue)
        {
            sdkWriteValue = null;

            // Convert data value
            Exception exception = Converter.MakeSdkDataValue(writeEntry.AttributeData, writeEntry.AttributeId, out Opc.Ua.DataValue sdkDataValue);
            if (exception != null)
                return exception;

            // This is a temporary workaround pattern, until the method gets delegated to the virtual session.
            Opc.Ua.WriteValue sdkTempValue = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "WriteValue..ctor", () => sdkTempValue = new Opc.Ua.WriteValue());

            sdkTempValue.NodeId = SdkNodeIdToRegistered(sdkNodeId);
            sdkTempValue.AttributeId = (uint)writeEntry.AttributeId;
            sdkTempValue.IndexRange = IndexRangeUtilities.FromUAIndexRangeList(writeEntry.IndexRangeList);
            sdkTempValue.Value = sdkDataValue;
            sdkWriteValue = sdkTempValue;

            return null;
        }

        private void WriteAttributesPreprocess([ItemNotNull, NotNull] UAWriteEntry[] writeEntryArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray, [NotNull] out int[] indicesToWriteArray, [ItemCanBeNull, NotNull] out Opc.Ua.WriteValue[] sdkWriteValueArray, [ItemNotNull, NotNull] out List<Exception>[] warningsArray)
        {
            int count = writeEntryArray.Length;

            // Map descriptors to ID's
            ResolveNodeDescriptorArray(writeEntryArray.Select((UAWriteEntry entry) => entry.NodeDescriptor).ToArray(), out exceptionArray, out Opc.Ua.NodeId[] sdkNodeIdArray, out warningsArray);

            var sdkWriteValueList = new List<Opc.Ua.WriteValue>();
            var indicesToWriteList = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (exceptionArray[i] == null)
                {
                    UAWriteEntry writeEntry = writeEntryArray[i];
                    Opc.Ua.NodeId sdkNodeId = sdkNodeIdArray[i];
                    Exception exception = MakeSdkWriteValue(writeEntry, sdkNodeId, out Opc.Ua.WriteValue sdkWriteValue);
                    if (exception != null)
                    {
                        exceptionArray[i] = exception;
                        continue;
                    }
                    sdkWriteValueList.Add(sdkWriteValue);
                    indicesToWriteList.Add(i);
                }
            }
            indicesToWriteArray = indicesToWriteList.ToArray();
            sdkWriteValueArray = sdkWriteValueList.ToArray();
        }

        [CanBeNull]
        private Exception WriteWriteValues([ItemNotNull, NotNull] Opc.Ua.WriteValue[] sdkWriteValueArray, int startIndex, int elementCount, [ItemCanBeNull, NotNull] ServiceResult[] sdkErrorArray, [ItemCanBeNull, NotNull] ServiceResult[] sdkSuccessArray, [ItemCanBeNull, NotNull] List<Exception>[] warningsArray)
        {
            // Check the session first
            UAVirtualSession virtualSession = GetVirtualSession();

            Opc.Ua.WriteValueCollection sdkWriteValueCollection = null;
            InternalClientEngine.PerformSdkAction(UASdkCallType.Object, "WriteValueCollection..ctor", () => sdkWriteValueCollection = new Opc.Ua.WriteValueCollection(sdkWriteValueArray.Skip(startIndex).Take(elementCount)));
            RequestHeader sdkRequestHeader = MakeSdkRequestHeader();
            Exception exception = virtualSession.Write(sdkRequestHeader, sdkWriteValueCollection, out ResponseHeader sdkResponseHeader, out StatusCodeCollection sdkStatusCodeCollection, out DiagnosticInfoCollection sdkDiagnosticInfos);
            if (exception != null)
            {
                AddSessionDataToException(exception);
                return exception;
            }

            StatusCode[] sdkStatusCodeArray = sdkStatusCodeCollection.ToArray();
            GetSdkResultArrays(sdkResponseHeader, sdkStatusCodeArray, sdkDiagnosticInfos, (StatusCode statusCode) => statusCode, startIndex, sdkErrorArray, sdkSuccessArray, warningsArray);
            return null;
        }

        private void WriteWriteValuesSplit([ItemNotNull, NotNull] Opc.Ua.WriteValue[] sdkWriteValueArray, int maximumElementsPerWrite,
            [ItemCanBeNull, NotNull] out Opc.Ua.ServiceResult[] sdkErrorArray, [ItemCanBeNull, NotNull] out Opc.Ua.ServiceResult[] sdkSuccessArray,
            [ItemNotNull, NotNull] out List<Exception>[] warningsArray, [ItemCanBeNull, NotNull] out Exception[] exceptionArray)
        {
            int count = sdkWriteValueArray.Length;

            sdkErrorArray = new Opc.Ua.ServiceResult[count];
            sdkSuccessArray = new Opc.Ua.ServiceResult[count];

            warningsArray = new List<Exception>[count];
            for (int i = 0; i < count; i++)
            {
                warningsArray[i] = new List<Exception>();
            }

            exceptionArray = new Exception[count];
            // Write slices work like read slices: a failed slice marks only its own indices, and
            // the others still carry per-item results.
            for (int startIndex = 0; startIndex < count; startIndex += maximumElementsPerWrite)
            {
                int thisCount = Math.Min(count - startIndex, maximumElementsPerWrite);
                Exception exception = WriteWriteValues(sdkWriteValueArray, startIndex, thisCount, sdkErrorArray, sdkSuccessArray, warningsArray);
                if (exception != null)
                {
                    for (int j = startIndex; j < startIndex + thisCount; j++)
                        exceptionArray[j] = exception;
                }
            }
        }

        #endregion Conversions

        #region Trace sources

        /// <summary>Gets the trace source for browsing.</summary>
        [NotNull]
        [Switch(BrowsingTraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client session: Browsing.")]
        [SwitchDefault(BrowsingTraceSourceName, "Error")]
        [TraceSource(BrowsingTraceSourceName)]
        internal static TraceSource BrowsingTraceSource { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(BrowsingTraceSourceName);

        /// <summary>Gets the trace source for the class.</summary>
        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client session.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSource(TraceSourceName)]
        internal static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>Gets the trace source for node resolution.</summary>
        [NotNull]
        [Switch(NodeResolutionTraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client session: Node resolution.")]
        [SwitchDefault(NodeResolutionTraceSourceName, "Error")]
        [TraceSource(NodeResolutionTraceSourceName)]
        internal static TraceSource NodeResolutionTraceSource { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(NodeResolutionTraceSourceName);

        private const string TraceSourceName = "BriviNex.EasyOpc.UA.UAClientSession";
        private const string NodeResolutionTraceSourceName = "BriviNex.EasyOpc.UA.UAClientSession.NodeResolution";
        private const string BrowsingTraceSourceName = "BriviNex.EasyOpc.UA.UAClientSession.Browsing";

        #endregion Trace sources
    }
}
