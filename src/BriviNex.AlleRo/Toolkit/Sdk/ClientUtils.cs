/*
 * Browses OPC UA nodes through a virtual session and selects a server endpoint from discovery
 * results. Browse can strip node-class masks and then calls BrowseAll. BrowseAll repeats Browse
 * and then BrowseNextLoop until no continuation points remain, filters each batch of references
 * through the CheckReferenceDescription family, releases continuation points it will not follow,
 * and keys the results by browse description instance. SelectEndpoint turns the discovery URL into
 * one or two URIs, probes them in parallel with SelectEndpointOnSingleDiscoveryUri, fetches
 * endpoint descriptions with a discovery client, and ranks them in SelectEndpointInternal2. Each
 * endpoint goes through structural checks and then policy checks, and is scored by security level
 * plus a preference bias; the winner is cloned and its URL aligned with the discovery host and
 * port. The check methods raise one event per failure on an optional event source but return only
 * the first reason.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Internal;
using static BriviNex.EasyOpc.UA.Implementation.Instrumentation.Toolkit;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Opc.Ua;
using SdkApplicationDescription = Opc.Ua.ApplicationDescription;
using SdkApplicationType = Opc.Ua.ApplicationType;
using SdkEndpointConfiguration = Opc.Ua.EndpointConfiguration;
using SdkEndpointDescription = Opc.Ua.EndpointDescription;
using SdkEndpointDescriptionCollection = Opc.Ua.EndpointDescriptionCollection;
using SdkMessageSecurityMode = Opc.Ua.MessageSecurityMode;
using SdkReferenceDescription = Opc.Ua.ReferenceDescription;
using SdkBrowseDescriptionCollection = Opc.Ua.BrowseDescriptionCollection;
using SdkBrowseDescription = Opc.Ua.BrowseDescription;
using SdkBrowseResult = Opc.Ua.BrowseResult;
using SdkBrowseResultCollection = Opc.Ua.BrowseResultCollection;
using SdkByteStringCollection = Opc.Ua.ByteStringCollection;
using SdkNodeId = Opc.Ua.NodeId;
using SdkReferenceDescriptionCollection = Opc.Ua.ReferenceDescriptionCollection;
using SdkResponseHeader = Opc.Ua.ResponseHeader;
using SdkDiagnosticInfoCollection = Opc.Ua.DiagnosticInfoCollection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
    /// <summary>
    /// Utilities related to SDK-based clients.
    /// </summary>
    internal static class ClientUtils
    {
        /// <summary>
        /// Name used both in the ActivitySource attribute and in the lookup through
        /// ActivitySourceManager, so the attribute and the created source share one source name.
        /// </summary>
        private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.UA.ClientUtils.Profiling";
        /// <summary>
        /// Value 1000, added to an endpoint's preference score when its security mode suits the
        /// requested preference, and also used as the display-name length limit in
        /// CheckReferenceDescriptionDisplayName. SecurityLevel is a byte (at most 255) and the URL
        /// bonus is 0.5, so an unbiased score never reaches 1000. SdkEndpointDescriptionPreference
        /// relies on this to split a score into bias and remainder.
        /// </summary>
        private const int SecurityPreferenceBias = 1000;

        /// <summary>
        /// Checks the reference description against the browse option criteria
        /// </summary>
        /// <param name="referenceDescription"></param>
        /// <param name="browseDescription"></param>
        /// <returns></returns>
        private static bool CheckReferenceDescription(
            [NotNull] SdkReferenceDescription referenceDescription,
            [NotNull] SdkBrowseDescription browseDescription)
        {
            // Check reference type
            if ((browseDescription.ResultMask & (uint)BrowseResultMask.ReferenceTypeId) != 0)
            {
                // Each check runs only when its bit in ResultMask was requested, since the server
                // leaves unrequested fields unset. The node ID check is the one exception and
                // always runs. The first failing check rejects the reference. Example: with
                // ResultMask 0 only the node ID check decides; with every bit set a reference must
                // pass all seven checks.
                if (!CheckReferenceDescriptionReferenceTypeId(referenceDescription, browseDescription))
                    return false;
            }

            // Check IsForward
            if ((browseDescription.ResultMask & (uint)BrowseResultMask.IsForward) != 0)
            {
                // Direction is compared only when IsForward was returned; an unrequested flag
                // carries no meaning from the server and would wrongly decide Forward or Inverse
                // browses.
                if (!CheckReferenceDescriptionIsForward(referenceDescription, browseDescription))
                    return false;
            }

            // Check node ID
            if (!CheckReferenceDescriptionNodeId(referenceDescription))
                return false;

            // Check browse name
            if ((browseDescription.ResultMask & (uint)BrowseResultMask.BrowseName) != 0)
            {
                if (!CheckReferenceDescriptionBrowseName(referenceDescription))
                    return false;
            }

            // Check display name
            if ((browseDescription.ResultMask & (uint)BrowseResultMask.DisplayName) != 0)
            {
                // Runs after the node ID and browse name checks, so only references that passed
                // those have their display names truncated. If a later check fails, the truncated
                // text still stays in the reference object, which is the same object held in the
                // server's result collection.
                if (!CheckReferenceDescriptionDisplayName(referenceDescription))
                    return false;
            }

            // Check node class
            if ((browseDescription.ResultMask & (uint)BrowseResultMask.NodeClass) != 0)
            {
                if (!CheckReferenceDescriptionNodeClass(referenceDescription, browseDescription))
                    return false;
            }

            // Check reference type definition
            if ((browseDescription.ResultMask & (uint)BrowseResultMask.TypeDefinition) != 0)
            {
                // Runs last, and its outcome can depend on whether NodeClass was also requested;
                // see CheckReferenceDescriptionTypeDefinition.
                if (!CheckReferenceDescriptionTypeDefinition(referenceDescription, browseDescription))
                    return false;
            }

            // Reached only when every requested check passed.
            return true;
        }

        /// <summary>
        /// Accepts the reference when any of three conditions holds: the effective node-class mask
        /// admits only Object and Variable, NodeClass was returned and the node is an Object or
        /// Variable, or the type definition is null. Example: a mask of 0 widens to uint.MaxValue,
        /// so the first condition fails. A Method reference (class 4) with NodeClass returned fails
        /// the second, because 4 &amp; 3 = 0, and it is rejected if it carries any type definition.
        /// </summary>
        private static bool CheckReferenceDescriptionTypeDefinition(
            [NotNull] SdkReferenceDescription referenceDescription,
            [NotNull] SdkBrowseDescription browseDescription)
        {
            // A type definition is expected only for objects and variables. A non-null type definition is rejected
            // when the node is known not to be an object or variable.
            ExpandedNodeId typeDefinition = referenceDescription.TypeDefinition;
            // ANDing with the complement of Object|Variable (1|2) leaves zero only when the mask
            // has no other class bit. A zero mask is widened to all bits first, so it never
            // satisfies this clause.
            if (! (  (GetEffectiveNodeClassMask(browseDescription.NodeClassMask) & ~(uint)(NodeClass.Object | NodeClass.Variable)) == 0 // Only objects or variables requested, OR
                  || ((browseDescription.ResultMask & (uint)BrowseResultMask.NodeClass) != 0 && // Node class is known AND
                        (referenceDescription.NodeClass & (NodeClass.Object | NodeClass.Variable)) != 0) // it is an object or variable, OR
                  || typeDefinition == null || typeDefinition.IsNull // type definition is null.
                  ))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a missing reference type. When IncludeSubtypes is false and the request named a
        /// reference type, the returned type must equal it exactly. With IncludeSubtypes set, or
        /// with no reference type in the request, any non-null type passes, because subtype
        /// relations are not resolved here.
        /// </summary>
        private static bool CheckReferenceDescriptionReferenceTypeId(
            [NotNull] SdkReferenceDescription referenceDescription,
            [NotNull] SdkBrowseDescription browseDescription)
        {
            SdkNodeId referenceTypeId = referenceDescription.ReferenceTypeId;
            if ((referenceTypeId == null) || (referenceTypeId.IsNullNodeId))
                return false;

            if (!browseDescription.IncludeSubtypes && !SdkNodeId.IsNull(browseDescription.ReferenceTypeId))
            {
                if (referenceTypeId != browseDescription.ReferenceTypeId)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the returned direction with the requested one. Forward needs IsForward true,
        /// Inverse needs it false, and Both accepts either. Any other enum value triggers
        /// Debug.Fail in debug builds and is otherwise accepted.
        /// </summary>
        private static bool CheckReferenceDescriptionIsForward(
            [NotNull] SdkReferenceDescription referenceDescription,
            [NotNull] SdkBrowseDescription browseDescription)
        {
            switch (browseDescription.BrowseDirection)
            {
                case BrowseDirection.Forward:
                    if (!referenceDescription.IsForward)
                        return false;
                    break;
                case BrowseDirection.Inverse:
                    if (referenceDescription.IsForward)
                        return false;
                    break;
                case BrowseDirection.Both:
                    break;
                default:
                    Debug.Fail("Unexpected branch");
                    break;
            }

            return true;
        }

        /// <summary>
        /// Every reference needs a usable target node ID, whatever ResultMask says.
        /// </summary>
        private static bool CheckReferenceDescriptionNodeId(
            [NotNull] SdkReferenceDescription referenceDescription)
        {
            ExpandedNodeId nodeId = referenceDescription.NodeId;
            if (nodeId == null || nodeId.IsNull)
                return false;

            // A non-zero ServerIndex marks a node held by another server in the server table. Such
            // references are dropped, so results contain only nodes of the browsed server.
            if (nodeId.ServerIndex != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Rejects a null browse name, or one whose Name is null or empty; the namespace index is
        /// not examined.
        /// </summary>
        private static bool CheckReferenceDescriptionBrowseName(
            [NotNull] SdkReferenceDescription referenceDescription)
        {
            QualifiedName browseName = referenceDescription.BrowseName;
            if (browseName == null || string.IsNullOrEmpty(browseName.Name))
                return false;

            return true;
        }

        /// <summary>
        /// Accepts a display name only when its text is non-empty, and may shorten it in place on
        /// the reference.
        /// </summary>
        private static bool CheckReferenceDescriptionDisplayName(
            [NotNull] SdkReferenceDescription referenceDescription)
        {
            LocalizedText displayName = referenceDescription.DisplayName;
            if (displayName == null)
                return false;

            string text = displayName.Text;
            // Null or empty text is rejected before any truncation. Text longer than
            // SecurityPreferenceBias (1000) characters is then cut with Left to that length and
            // written back into the reference.
            if (string.IsNullOrEmpty(text))
                return false;

            // Overly long display names are shortened.
            if (text.Length > SecurityPreferenceBias)
                referenceDescription.DisplayName = text.Left(SecurityPreferenceBias);

            return true;
        }

        /// <summary>
        /// Rejects Unspecified (0) and any value that NodeClassUtilities.IsValid refuses, then
        /// requires the class bit to lie inside the effective mask. Example: with mask 3
        /// (Object|Variable), a Method reference (4) gives 4 &amp; ~3 = 4, which is non-zero, so it
        /// is dropped. With mask 0 the effective mask is all bits and every valid class passes.
        /// </summary>
        private static bool CheckReferenceDescriptionNodeClass(
            [NotNull] SdkReferenceDescription referenceDescription,
            [NotNull] SdkBrowseDescription browseDescription)
        {
            if (referenceDescription.NodeClass == NodeClass.Unspecified)
                return false;

            if (!NodeClassUtilities.IsValid(referenceDescription.NodeClass))
                return false;

            // Node class in BrowseDescription can be zero, while in ReferenceDescription it must not be zero
            // (otherwise we would not know how to process the results of the browse).
            uint effectiveNodeClassMask = GetEffectiveNodeClassMask(browseDescription.NodeClassMask);
            if (((uint)referenceDescription.NodeClass & ~effectiveNodeClassMask) != 0)
                return false;

            return true;
        }

        /// <summary>
        /// A zero NodeClassMask in a browse request means all classes, so it is widened to all
        /// bits. Every mask test in this class goes through here, so a zero mask never filters
        /// everything out.
        /// </summary>
        private static uint GetEffectiveNodeClassMask(uint nodeClassMask)
        {
            return nodeClassMask == 0 ? uint.MaxValue : nodeClassMask;
        }

        /// <summary>
        /// Performs a browse operation.
        /// </summary>
        /// <param name="virtualSession"></param>
        /// <param name="nodesToBrowse"></param>
        /// <param name="requestedMaxReferencesPerNode"></param>
        /// <param name="checkBrowseResults"></param>
        /// <param name="sanitizeReferenceDescriptions"></param>
        /// <param name="workAroundNodeClassMaskServerBug"></param>
        /// <param name="referenceDescriptionDictionary"></param>
        /// <returns></returns>
        [CanBeNull]
        public static Exception Browse(
            [NotNull] UAVirtualSession virtualSession,
            [NotNull] [ItemCanBeNull] SdkBrowseDescriptionCollection nodesToBrowse,
            uint requestedMaxReferencesPerNode,
            bool checkBrowseResults,
            bool sanitizeReferenceDescriptions,
            bool workAroundNodeClassMaskServerBug,
            [CanBeNull] [ElementsNotNull] out Dictionary<SdkBrowseDescription, SdkReferenceDescriptionCollection> referenceDescriptionDictionary)
        {
            // Delegates with a null view, so the browse is not restricted to a view.
            return Browse(
                virtualSession,
                null,
                nodesToBrowse,
                requestedMaxReferencesPerNode,
                checkBrowseResults,
                sanitizeReferenceDescriptions,
                workAroundNodeClassMaskServerBug,
                out referenceDescriptionDictionary);
        }

        /// <summary>
        /// Performs a browse operation.
        /// </summary>
        /// <param name="virtualSession"></param>
        /// <param name="view"></param>
        /// <param name="nodesToBrowse"></param>
        /// <param name="requestedMaxReferencesPerNode"></param>
        /// <param name="checkBrowseResults"></param>
        /// <param name="sanitizeReferenceDescriptions"></param>
        /// <param name="workAroundNodeClassMaskServerBug"></param>
        /// <param name="referenceDescriptionDictionary"></param>
        /// <returns></returns>
        [CanBeNull]
        public static Exception Browse(
            [NotNull] UAVirtualSession virtualSession,
            [CanBeNull] ViewDescription view,
            [NotNull] [ItemCanBeNull] SdkBrowseDescriptionCollection nodesToBrowse,
            uint requestedMaxReferencesPerNode,
            bool checkBrowseResults,
            bool sanitizeReferenceDescriptions,
            bool workAroundNodeClassMaskServerBug,
            [CanBeNull] [ElementsNotNull] out Dictionary<SdkBrowseDescription, SdkReferenceDescriptionCollection> referenceDescriptionDictionary)
        {
            // Remove nodeclass masks
            var nodeClassMaskDictionary = new Dictionary<int, uint>();
            // With the workaround on, each non-zero NodeClassMask is saved under its index and
            // then cleared. The server therefore returns references of all classes, and the loop
            // below applies the saved mask on the client. The masks are cleared on the caller's
            // own description objects and are not put back afterwards.
            if (workAroundNodeClassMaskServerBug)
            {
                for (int i = 0; i < nodesToBrowse.Count; i++)
                {
                    SdkBrowseDescription browseDescription = nodesToBrowse[i];
                    // Zero masks are not recorded, because they already request every class and
                    // need no filtering on the client.
                    if (browseDescription.NodeClassMask != 0)
                    {
                        nodeClassMaskDictionary[i] = browseDescription.NodeClassMask;
                        browseDescription.NodeClassMask = 0;
                    }
                }
            }

            // Browse all
            Exception exception = BrowseAll(
                virtualSession,
                view,
                nodesToBrowse,
                requestedMaxReferencesPerNode,
                checkBrowseResults,
                sanitizeReferenceDescriptions,
                out referenceDescriptionDictionary);
            // On failure the out dictionary is the null that BrowseAll left, and no filtering
            // takes place.
            if (exception != null)
                return exception;

            // Filter unwanted node classes
            foreach (KeyValuePair<int, uint> keyvaluePair in nodeClassMaskDictionary)
            {
                int index = keyvaluePair.Key;
                uint nodeClassMask = keyvaluePair.Value;

                // The saved index still points at the same description object, and that object is
                // also the dictionary key, because BrowseAll compares keys by reference.
                SdkBrowseDescription browseDescription = nodesToBrowse[index];
                // A description missing from the dictionary produced no usable references, or
                // failed while checkBrowseResults was off, so it is skipped.
                if (referenceDescriptionDictionary.TryGetValue(browseDescription, out var referenceDescriptionCollection))
                {
                    SdkReferenceDescriptionCollection filteredReferenceDescriptionCollection =
                        new SdkReferenceDescriptionCollection();
                    foreach (SdkReferenceDescription referenceDescription in referenceDescriptionCollection)
                    {
                        // A reference is kept only if its class shares a bit with the saved mask.
                        // Example: saved mask 3 and NodeClass Method (4) give 4 & 3 = 0, so the
                        // reference is removed. NodeClass Unspecified (0) is always removed here.
                        if ((referenceDescription.NodeClass & (NodeClass)nodeClassMask) != 0)
                            filteredReferenceDescriptionCollection.Add(referenceDescription);
                    }

                    // The filtered collection replaces the old one even when it is empty;
                    // BrowseAll itself never stores empty collections, so an empty entry can only
                    // come from this filtering.
                    referenceDescriptionDictionary[browseDescription] =
                        filteredReferenceDescriptionCollection;
                }
            }

            // Success: the out dictionary holds one entry for each description that yielded
            // references.
            return null;
        }

        /// <summary>
        /// Performs a browse operation, continuing until all continuation points are retrieved, i.e. fully browsed.
        /// </summary>
        /// <param name="virtualSession"></param>
        /// <param name="view"></param>
        /// <param name="nodesToBrowse"></param>
        /// <param name="requestedMaxReferencesPerNode"></param>
        /// <param name="checkBrowseResults"></param>
        /// <param name="sanitizeReferenceDescriptions"></param>
        /// <param name="referenceDescriptionDictionary"></param>
        /// <returns></returns>
        [CanBeNull]
        private static Exception BrowseAll(
            [NotNull] UAVirtualSession virtualSession,
            [CanBeNull] ViewDescription view,
            [NotNull] [ItemCanBeNull] SdkBrowseDescriptionCollection nodesToBrowse,
            uint requestedMaxReferencesPerNode,
            bool checkBrowseResults,
            bool sanitizeReferenceDescriptions,
            [CanBeNull] [ElementsNotNull] out Dictionary<SdkBrowseDescription, SdkReferenceDescriptionCollection> referenceDescriptionDictionary)
        {
            // The out value stays null unless all rounds finish without an exception.
            referenceDescriptionDictionary = null;
            // Keys are compared by reference, so two descriptions with equal contents stay
            // separate. Lookups in Browse and BrowseNextLoop must therefore use the same instances
            // that were passed in nodesToBrowse.
            var returnDictionary =
                new Dictionary<SdkBrowseDescription, SdkReferenceDescriptionCollection>(
                    ReferenceEqualityComparer<SdkBrowseDescription>.Default);

            // Each round browses the nodes still pending; after the first round, only nodes that
            // got BadNoContinuationPoints remain. The loop ends when a round leaves nothing
            // pending, or when every pending node is refused that way again. Nodes the server
            // keeps refusing are then left out of the result instead of being retried forever.
            while (nodesToBrowse.Count > 0)
            {
                // Nodes to be retried in the next round
                SdkBrowseDescriptionCollection additionalBrowseOperation = new SdkBrowseDescriptionCollection();

                // Call browse
                Exception exception = virtualSession.Browse(
                    null,
                    view,
                    requestedMaxReferencesPerNode,
                    nodesToBrowse,
                    out SdkResponseHeader responseHeader,
                    out SdkBrowseResultCollection browseResultCollection,
                    out SdkDiagnosticInfoCollection diagnosticInfoCollection);
                // A service-level failure ends the whole browse, and the references gathered in
                // earlier rounds are discarded with it.
                if (exception != null)
                    return exception;

                // Consolidate the continuation points for the next round
                var continuedBrowseOperation = new SdkBrowseDescriptionCollection();
                // This list and continuedBrowseOperation are parallel: the continuation point at
                // position i belongs to the description at position i. BrowseNextLoop relies on
                // this pairing to map its results back to nodes.
                var continuedByteStringCollection = new SdkByteStringCollection();
                var invalidByteStringCollection = new SdkByteStringCollection(); // continuation points to be released

                // Process results
                for (int index = 0; index < nodesToBrowse.Count; index++)
                {
                    // Results are read by position, so the server's result collection is taken to
                    // have one entry per requested node, in request order.
                    var browseResult = browseResultCollection[index];
                    var nodeToBrowse = nodesToBrowse[index];

                    // When checkBrowseResults is off, a bad status other than
                    // BadNoContinuationPoints simply skips the node, which then has no entry in
                    // the result.
                    if (StatusCode.IsBad(browseResult.StatusCode))
                    {
                        // Evaluate the failure
                        if (browseResult.StatusCode == StatusCodes.BadNoContinuationPoints)
                        {
                            // The server had no continuation points available; retry the node in the next round.
                            additionalBrowseOperation.Add(nodeToBrowse);
                        }
                        else if (checkBrowseResults)
                        {
                            // Release all continuation points, so that they do not remain held in the server.
                            List<byte[]> throwContinuationPointList = browseResultCollection.
                                Where(result => result.ContinuationPoint != null).
                                Select(result => result.ContinuationPoint).
                                ToList();
                            // Before failing, every continuation point in this response is
                            // released, including points that were already queued for continuation
                            // or release earlier in this loop.
                            ReleaseContinuationPoints(virtualSession, throwContinuationPointList);

                            // The bad status code becomes a ServiceResultException, and all
                            // references gathered so far are discarded.
                            return new ServiceResultException((uint)browseResult.StatusCode)
                                .SetErrorId("BriviNex.{709EF796}");
                        }
                    }
                    else
                    {
                        // Add references
                        var referenceDescriptionCollection = browseResult.References;

                        // An empty batch is not stored. Any continuation point it carries is
                        // released below rather than followed.
                        if (referenceDescriptionCollection.Count == 0)
                        {
                            if (browseResult.ContinuationPoint != null)
                                invalidByteStringCollection.Add(browseResult.ContinuationPoint);
                            continue; // no references, so nothing to do
                        }

                        var newReferenceDescriptionCollection = referenceDescriptionCollection;
                        // Sanitizing returns a new collection that holds only the references
                        // passing CheckReferenceDescription for this node's request.
                        if (sanitizeReferenceDescriptions)
                        {
                            newReferenceDescriptionCollection =
                                SanitizeReferenceDescriptions(newReferenceDescriptionCollection, nodeToBrowse);
                        }
                        // If sanitizing removed every reference, the node is treated like one with
                        // no references. Its continuation point is released, so later pages that
                        // might hold valid references are not fetched.
                        if (newReferenceDescriptionCollection.Count == 0)
                        {
                            if (browseResult.ContinuationPoint != null)
                                invalidByteStringCollection.Add(browseResult.ContinuationPoint);
                            continue; // no valid references remained
                        }

                        // Add throws if the same description instance already has an entry, so
                        // each instance should appear at most once in nodesToBrowse. A node
                        // retried after BadNoContinuationPoints has no entry yet, so its retry can
                        // add one.
                        returnDictionary.Add(nodeToBrowse, newReferenceDescriptionCollection);

                        // If there is a continuation point, add the browse operation to the consolidated list
                        if (browseResult.ContinuationPoint != null)
                        {
                            // Only nodes that now have an entry are continued; BrowseNextLoop's
                            // indexer lookup depends on this.
                            continuedBrowseOperation.Add(nodeToBrowse);
                            continuedByteStringCollection.Add(browseResult.ContinuationPoint);
                        }
                    }
                }

                // Release failed continuation points
                ReleaseContinuationPoints(virtualSession, invalidByteStringCollection);

                // Continue browsing
                exception = BrowseNextLoop(
                    virtualSession,
                    continuedBrowseOperation,
                    continuedByteStringCollection,
                    returnDictionary,
                    checkBrowseResults,
                    sanitizeReferenceDescriptions);
                // BrowseNextLoop appends to the entries in returnDictionary. If it fails, those
                // entries are discarded together with the rest.
                if (exception != null)
                    return exception;

                // Stop when no node could be browsed in this round
                if (additionalBrowseOperation.Count == nodesToBrowse.Count)
                    break;

                // Only nodes refused for lack of continuation points are browsed again. Example:
                // if 2 of 5 nodes are refused, the next round browses those 2; if both are refused
                // again, 2 equals 2 and the loop stops.
                nodesToBrowse = additionalBrowseOperation;
            }

            // The dictionary is published only after every round has finished.
            referenceDescriptionDictionary = returnDictionary;
            return null;
        }

        /// <summary>
        /// Performs all the browse-next calls following the initial browse, until continuation points are retrieved.
        /// </summary>
        /// <param name="virtualSession"></param>
        /// <param name="continuationOperations"></param>
        /// <param name="continuationPoints"></param>
        /// <param name="referenceDescriptionDictionary"></param>
        /// <param name="checkBrowseResults"></param>
        /// <param name="sanitizeReferenceDescriptions"></param>
        /// <returns></returns>
        [CanBeNull]
        private static Exception BrowseNextLoop(
            [NotNull] UAVirtualSession virtualSession,
            [NotNull] [ItemCanBeNull] SdkBrowseDescriptionCollection continuationOperations,
            [NotNull] [ItemCanBeNull] SdkByteStringCollection continuationPoints,
            [ElementsNotNull] [NotNull] IDictionary<SdkBrowseDescription, SdkReferenceDescriptionCollection> referenceDescriptionDictionary,
            bool checkBrowseResults,
            bool sanitizeReferenceDescriptions
            )
        {
            // Holds the points sent in the current call, because continuationPoints is replaced
            // with the next pass's list before the results are processed.
            SdkByteStringCollection actualContinuationPoints;
            // Each pass fetches the next page for every pending continuation point. The loop ends
            // when no node returns a further point.
            while (continuationPoints.Count > 0)
            {
                actualContinuationPoints = continuationPoints;
                // The false flag asks for the next pages instead of releasing the points.
                Exception exception = virtualSession.BrowseNext(
                    null,
                    false,
                    actualContinuationPoints,
                    out SdkResponseHeader responseHeader,
                    out SdkBrowseResultCollection browseResultCollection,
                    out SdkDiagnosticInfoCollection diagnosticInfoCollection);
                // A service-level failure returns at once. Entries already appended stay in the
                // dictionary, but BrowseAll discards the whole dictionary on any exception.
                if (exception != null)
                    return exception;

                // Setup next round - remember the continued continuation points
                var continuedBrowseOperation = new SdkBrowseDescriptionCollection();
                // Starts a fresh list for the next pass. continuationOperations is replaced at the
                // end of the pass, which keeps the two lists aligned by position.
                continuationPoints = new SdkByteStringCollection();
                var invalidByteStringCollection = new SdkByteStringCollection(); // continuation points to be released

                // Process results
                for (int index = 0; index < actualContinuationPoints.Count; index++)
                {
                    // ReSharper disable VariableHidesOuterVariable
                    var browseResult = browseResultCollection[index];

                    // When checkBrowseResults is off, a bad page is skipped: its node keeps the
                    // references gathered so far and is not continued.
                    if (StatusCode.IsBad(browseResult.StatusCode))
                    {
                        // Evaluate the failure
                        if (checkBrowseResults)
                        {
                            // Release all continuation points, so that they do not remain held in the server.
                            List<byte[]> throwContinuationPointList = browseResultCollection.
                                Where(result => result.ContinuationPoint != null).
                                Select(result => result.ContinuationPoint).
                                ToList();
                            ReleaseContinuationPoints(virtualSession, throwContinuationPointList);

                            // Same handling as in BrowseAll, but with its own error id.
                            return new ServiceResultException((uint)browseResult.StatusCode)
                                .SetErrorId("BriviNex.{7E2C87F5}");
                        }
                    }
                    else
                    {
                        // Add references
                        var referenceDescriptionCollection = browseResult.References;

                        if (referenceDescriptionCollection.Count == 0)
                        {
                            if (browseResult.ContinuationPoint != null)
                                invalidByteStringCollection.Add(browseResult.ContinuationPoint);
                            continue; // no references, so nothing to do
                        }

                        // The description is looked up at the same index as its continuation
                        // point; this holds because both lists were built together in the previous
                        // pass.
                        var nodeToBrowse = continuationOperations[index];

                        var newReferenceDescriptionCollection = referenceDescriptionCollection;
                        if (sanitizeReferenceDescriptions)
                        {
                            newReferenceDescriptionCollection =
                                SanitizeReferenceDescriptions(newReferenceDescriptionCollection, nodeToBrowse);
                        }

                        // As in BrowseAll, a page emptied by sanitizing ends browsing for this
                        // node, and its continuation point is released.
                        if (newReferenceDescriptionCollection.Count == 0)
                        {
                            if (browseResult.ContinuationPoint != null)
                                invalidByteStringCollection.Add(browseResult.ContinuationPoint);
                            continue; // no valid references remained
                        }

                        // The indexer requires an existing entry. BrowseAll queues only
                        // descriptions it has just added, and later passes continue only
                        // descriptions appended here, so the key is always present.
                        referenceDescriptionDictionary[nodeToBrowse].AddRange(newReferenceDescriptionCollection);

                        // If there is a continuation point, add the browse operation to the consolidated list
                        if (browseResult.ContinuationPoint != null)
                        {
                            // The node stays paired with its new continuation point for the next
                            // pass.
                            continuedBrowseOperation.Add(nodeToBrowse);
                            continuationPoints.Add(browseResult.ContinuationPoint);
                        }
                    }
                }

                // Release failed continuation points
                ReleaseContinuationPoints(virtualSession,invalidByteStringCollection);

                // Continue the loop - we will handle the new set of continuation points.
                continuationOperations = continuedBrowseOperation;
            }

            // Every continuation point has been consumed or released.
            return null;
        }

        /// <summary>
        /// Releases continuation points with one BrowseNext call that has the release flag set; an
        /// empty collection makes no service call at all.
        /// </summary>
        private static void ReleaseContinuationPoints(
            [NotNull] UAVirtualSession virtualSession,
            [NotNull] [ItemNotNull] ICollection<byte[]> continuationPoints)
        {
            if (continuationPoints.Count == 0)
                return;

            // Copies the points into the SDK collection type that BrowseNext takes.
            var continuationPointCollection = new SdkByteStringCollection(continuationPoints);

            // Both a returned error and a thrown exception are ignored, so a failed release never
            // replaces the error the caller is about to return.
            try
            {
                // Continuation points are released by a browse-next call with the release flag set.
                virtualSession.BrowseNext(
                    null,
                    true,
                    continuationPointCollection,
                    out var responseHeader,
                    out var browseResultCollection,
                    out var diagnosticInfoCollection);

                // Nothing to be done with errors - we are going to stop browsing, anyway
            }
            catch (Exception)
            {
                // Nothing to be done with problems - we are going to stop browsing, anyway
            }
        }


        /// <summary>
        /// Builds a new collection holding the references that pass CheckReferenceDescription. The
        /// reference objects themselves are shared, and their display names may have been
        /// shortened. An empty result tells callers that nothing usable remained.
        /// </summary>
        [ItemCanBeNull]
        [NotNull]
        private static SdkReferenceDescriptionCollection SanitizeReferenceDescriptions(
            [ItemCanBeNull] [NotNull] SdkReferenceDescriptionCollection references,
            [NotNull] SdkBrowseDescription browseDescription)
        {
            var resultList = new SdkReferenceDescriptionCollection();
            foreach (var item in references)
            {
                if (CheckReferenceDescription(item, browseDescription))
                    resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// Checks endpoint URL against security certificate.
        /// </summary>
        /// <param name="endpointUrl"></param>
        /// <param name="x509Certificate2"></param>
        /// <param name="discoveryEndpoint"></param>
        /// <param name="index"></param>
        /// <param name="checkHostWithCertificate"></param>
        /// <param name="urlMatchStrict"></param>
        /// <param name="engineEventSource"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private static bool CheckEndpointUrl(
            [CanBeNull] string endpointUrl,
            [CanBeNull] X509Certificate2 x509Certificate2,
            [NotNull] string discoveryEndpoint,
            int index,
            bool checkHostWithCertificate,
            bool urlMatchStrict,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            // At most one branch below can fail, so at most one event is raised, and reason comes
            // from that branch. Null and empty URLs are rejected before any certificate test runs.
            reason = null;
            bool isEligible = true;

            if (endpointUrl == null)
            {
                engineEventSource?.EndpointDescriptionEndpointUrlNull(discoveryEndpoint, index);
                if (reason == null)
                    reason = "EndpointUrlNull";
                isEligible = false;
            }
            else if (endpointUrl.IsEmpty())
            {
                engineEventSource?.EndpointDescriptionEndpointUrlEmpty(discoveryEndpoint, index);
                if (reason == null)
                    reason = "EndpointUrlEmpty";
                isEligible = false;
            }
            else if (checkHostWithCertificate && x509Certificate2 != null)
            {
                // The host test runs only when it was requested and a certificate was parsed;
                // without a certificate it is skipped. A URL that is not a valid absolute URI is
                // rejected first, because the host is needed for the match.
                if (!Uri.TryCreate(endpointUrl, UriKind.Absolute, out var endpointUri))
                {
                    engineEventSource?.EndpointDescriptionEndpointUrlInvalid(discoveryEndpoint, index, endpointUrl);
                    if (reason == null)
                        reason = "EndpointUrlInvalid";
                    isEligible = false;
                }
                else if (!CertificateUtilities.UriMatchCertificate(endpointUri, x509Certificate2, urlMatchStrict))
                {
                    // In case of a match errors, let's get the certificate names and also what names are expected in the certificate.
                    string certDomainNamesStr = "";
                    // Certificate names are collected only for the event message; if they cannot
                    // be read, the message gets an empty list.
                    if (CertificateUtilities.GetDomainListFromCertificate(x509Certificate2, out var certDomainNames))
                        certDomainNamesStr = string.Join(", ", certDomainNames);

                    // Let's get also our own computer name.
                    string computerName = HostNameUtilities.LocalDnsHostName;

                    // The event receives the URL's DnsSafeHost, the names found in the certificate
                    // and the local DNS host name, so a mismatch can be diagnosed from the event
                    // alone.
                    engineEventSource?.EndpointDescriptionEndpointUrlHostNotInCertificate(discoveryEndpoint, index, endpointUrl, endpointUri.DnsSafeHost, certDomainNamesStr, computerName);
                    if (reason == null)
                        reason = "EndpointUrlHostNotInCertificate";
                    isEligible = false;
                }
            }

            // True when the URL is present and, if the host test ran, matched the certificate.
            return isEligible;
        }

        /// <summary>
        /// Checks the Server part of the endpoint description.
        /// </summary>
        /// <param name="sdkApplicationDescription"></param>
        /// <param name="discoveryEndpoint"></param>
        /// <param name="index"></param>
        /// <param name="checkDiscoveryUrls"></param>
        /// <param name="engineEventSource"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private static bool CheckSdkApplicationDescription(
            [CanBeNull] SdkApplicationDescription sdkApplicationDescription,
            [NotNull] string discoveryEndpoint,
            int index,
            bool checkDiscoveryUrls,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            // Unlike CheckEndpointUrl, several checks below can fail together. Each failure raises
            // its own event, while reason keeps the first one found, in the order ApplicationUri,
            // DiscoveryUrls, ApplicationType.
            reason = null;
            bool isEligible = true;

            // A null or empty description stops all further checks, since there are no fields to
            // inspect.
            if (sdkApplicationDescription == null || sdkApplicationDescription.IsEmpty())
            {
                engineEventSource?.EndpointDescriptionServerNullOrEmpty(discoveryEndpoint, index);
                if (reason == null)
                    reason = "ServerNullOrEmpty";
                isEligible = false;
            }
            else
            {
                if (string.IsNullOrEmpty(sdkApplicationDescription.ApplicationUri))
                {
                    engineEventSource?.EndpointDescriptionApplicationUriNullOrEmpty(discoveryEndpoint, index);
                    if (reason == null)
                        reason = "ApplicationUriNullOrEmpty";
                    isEligible = false;
                }

                // Discovery URLs are examined only when the caller asks for it through the
                // ValidDiscoveryUrls flag. The individual URL strings are not validated; only a
                // non-null, non-empty list is required.
                if (checkDiscoveryUrls)
                {
                    StringCollection sdkDiscoveryUrls = sdkApplicationDescription.DiscoveryUrls;
                    if (sdkDiscoveryUrls == null)
                    {
                        engineEventSource?.EndpointDescriptionDiscoveryUrlsNull(discoveryEndpoint, index);
                        if (reason == null)
                            reason = "DiscoveryUrlsNull";
                        isEligible = false;
                    }
                    else
                    {
                        if (sdkDiscoveryUrls.Count == 0)
                        {
                            engineEventSource?.EndpointDescriptionDiscoveryUrlsEmpty(discoveryEndpoint, index);
                            if (reason == null)
                                reason = "DiscoveryUrlsEmpty";
                            isEligible = false;
                        }
                    }
                }

                // Exclude all client applications
                if (sdkApplicationDescription.ApplicationType == SdkApplicationType.Client)
                {
                    // A description of type Client is rejected; ClientAndServer is not excluded by
                    // this test.
                    engineEventSource?.EndpointDescriptionApplicationTypeClient(discoveryEndpoint, index);
                    if (reason == null)
                        reason = "ApplicationTypeClient";
                    isEligible = false;
                }
            }

            return isEligible;
        }

        /// <summary>
        /// Determines if the endpoint description is eligible.
        /// </summary>
        /// <param name="endpointDescription"></param>
        /// <param name="discoveryEndpoint"></param>
        /// <param name="index"></param>
        /// <param name="checks"></param>
        /// <param name="engineEventSource"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private static bool CheckSdkEndpointDescription(
            [NotNull] SdkEndpointDescription endpointDescription,
            [NotNull] string discoveryEndpoint,
            int index,
            EndpointDescriptionChecks checks,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            // Tracing happens before the None shortcut, so every examined endpoint is traced
            // whenever the switch is on.
            if (TraceSelectEndpointSwitch.Enabled)
            {
                NetSdkEasyUAClient.TraceSource.SafeTraceInformation(
                    "#{0} - EndpointUrl: {1}, SecurityLevel: {2}, SecurityMode: {3}, SecurityPolicyUri: {4}, TransportProfileUri: {5}",
                    index,
                    endpointDescription.EndpointUrl,
                    endpointDescription.SecurityLevel,
                    endpointDescription.SecurityMode,
                    endpointDescription.SecurityPolicyUri,
                    endpointDescription.TransportProfileUri
                    );
            }

            // Setup default reason
            reason = null;

            bool isEligible = true;

            // With no checks requested, the endpoint is accepted at once and reason stays null.
            if (checks == EndpointDescriptionChecks.None)
                return true;

            // Stays null unless certificate bytes were present and parsed successfully.
            X509Certificate2 x509Certificate2 = null;
            // The certificate is parsed either for its own check or because the URL host test
            // needs it. If EndpointUrl and HostMatchCertificate are requested without
            // ServerCertificate, certificate bytes that cannot be parsed still make the endpoint
            // fail here.
            if ((checks & EndpointDescriptionChecks.ServerCertificate) != 0
                || ((checks & EndpointDescriptionChecks.EndpointUrl) != 0
                    && (checks & EndpointDescriptionChecks.HostMatchCertificate) != 0))
            {
                if (!CheckServerCertificate(
                    endpointDescription.ServerCertificate, discoveryEndpoint, index, engineEventSource,
                    out x509Certificate2, out string certReason))
                {

                    if (reason == null)
                        reason = certReason;
                    isEligible = false;
                }
            }

            // HostMatchCertificate and StrictUrlMatch only adjust the URL check; on their own they
            // check nothing.
            if ((checks & EndpointDescriptionChecks.EndpointUrl) != 0
                && !CheckEndpointUrl(
                    endpointDescription.EndpointUrl,
                    x509Certificate2,
                    discoveryEndpoint,
                    index,
                    (checks & EndpointDescriptionChecks.HostMatchCertificate) != 0,
                    (checks & EndpointDescriptionChecks.StrictUrlMatch) != 0,
                    engineEventSource,
                    out var endpointUrlReason
                    ))
            {
                if (reason == null)
                    reason = endpointUrlReason;
                isEligible = false;
            }

            // ValidDiscoveryUrls likewise has effect only together with ServerApplication.
            if ((checks & EndpointDescriptionChecks.ServerApplication) != 0
                && !CheckSdkApplicationDescription(
                    endpointDescription.Server,
                    discoveryEndpoint,
                    index,
                    (checks & EndpointDescriptionChecks.ValidDiscoveryUrls) != 0,
                    engineEventSource,
                    out var sdkApplicationReason))
            {
                if (reason == null)
                    reason = sdkApplicationReason;
                isEligible = false;
            }

            // Exclude endpoint descriptions with invalid security mode
            if ((checks & EndpointDescriptionChecks.SecurityMode) != 0
                && endpointDescription.SecurityMode == SdkMessageSecurityMode.Invalid)
            {
                // Only the Invalid mode is rejected here; whether a mode is allowed is decided
                // later, in IsSdkEndpointDescriptionEligible.
                engineEventSource?.EndpointDescriptionSecurityModeInvalid(discoveryEndpoint, index);
                if (reason == null)
                    reason = "SecurityModeInvalid";
                isEligible = false;
            }

            if ((checks & EndpointDescriptionChecks.SecurityPolicyUri) != 0
                && !CheckSecurityPolicyUri(
                    endpointDescription.SecurityPolicyUri,
                    discoveryEndpoint,
                    index,
                    engineEventSource,
                    out var securityReason))
            {
                if (reason == null)
                    reason = securityReason;
                isEligible = false;
            }

            if ((checks & EndpointDescriptionChecks.UserIdentityTokens) != 0
                && !CheckSdkUserIdentityTokens(
                    endpointDescription.UserIdentityTokens,
                    discoveryEndpoint,
                    index,
                    engineEventSource,
                    out var userReason))
            {
                if (reason == null)
                    reason = userReason;
                isEligible = false;
            }

            if ((checks & EndpointDescriptionChecks.TransportProfileUri) != 0
                && !CheckTransportProfileUri(
                    endpointDescription.TransportProfileUri,
                    discoveryEndpoint,
                    index,
                    engineEventSource,
                    out var transportReason))
            {
                if (reason == null)
                    reason = transportReason;
                isEligible = false;
            }

            // Every requested check runs even after a failure, so every problem gets reported.
            // reason holds the first one in the order certificate, URL, server, security mode,
            // security policy, user tokens, transport.
            return isEligible;

        }

        /// <summary>
        /// Accepts a null list and skips null entries. Only policies of type IssuedToken are
        /// examined: each one with an empty IssuedTokenType raises an event carrying its position,
        /// and reason names the first such failure. Other token types always pass.
        /// </summary>
        private static bool CheckSdkUserIdentityTokens(
            [CanBeNull] [ItemCanBeNull] IList<UserTokenPolicy> userIdentityTokens,
            [NotNull] string discoveryEndpoint,
            int index,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            reason = null;
            bool isEligible = true;

            // Check for issued token profiles
            if (userIdentityTokens != null)
            {
                for (int tokenIndex = 0; tokenIndex < userIdentityTokens.Count; tokenIndex++)
                {
                    UserTokenPolicy policy = userIdentityTokens[tokenIndex];

                    // An issued token policy must specify the issued token type
                    if (policy != null)
                    {
                        if (policy.TokenType == UserTokenType.IssuedToken)
                        {
                            if (string.IsNullOrEmpty(policy.IssuedTokenType))
                            {
                                engineEventSource?.EndpointDescriptionIssuedTokenTypeEmpty(discoveryEndpoint, index, tokenIndex);
                                if (reason == null)
                                    reason = "IssuedTokenTypeEmpty";
                                isEligible = false;
                            }
                        }
                    }
                }
            }

            return isEligible;
        }

        /// <summary>
        /// Rejects a null or empty URI, then one that UriUtilities cannot create as an absolute
        /// URI. Whether the policy is known or allowed is decided elsewhere.
        /// </summary>
        private static bool CheckSecurityPolicyUri(
            [CanBeNull] string securityPolicyUri,
            [NotNull] string discoveryEndpoint,
            int index,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            reason = null;
            bool isEligible = true;

            if (string.IsNullOrEmpty(securityPolicyUri))
            {
                engineEventSource?.EndpointDescriptionSecurityPolicyUriEmpty(discoveryEndpoint, index);
                if (reason == null)
                    reason = "SecurityPolicyUriEmpty";
                isEligible = false;
            }
            else if (!UriUtilities.CanCreate(securityPolicyUri, UriKind.Absolute))
            {
                engineEventSource?.EndpointDescriptionSecurityPolicyUriInvalid(discoveryEndpoint, index, securityPolicyUri);
                if (reason == null)
                    reason = "SecurityPolicyUriInvalid";
                isEligible = false;
            }

            return isEligible;
        }

        /// <summary>
        /// A null certificate is accepted and leaves x509Certificate2 null, so the checks that
        /// depend on a certificate are skipped. Only bytes that fail to parse are rejected, and the
        /// event receives their length rather than their content.
        /// </summary>
        private static bool CheckServerCertificate(
            [CanBeNull] byte[] serverCertificate,
            [NotNull] string discoveryEndpoint,
            int index,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out X509Certificate2 x509Certificate2,
            [CanBeNull] out string reason)
        {
            x509Certificate2 = null;
            reason = null;
            bool isEligible = true;

            if (serverCertificate != null)
            {
                // Get the X509Certificate2 object, which is used later, anyway.
                var exception = X509Certificate2Utilities.TryNew(serverCertificate, out x509Certificate2);
                if (exception != null)
                {
                    engineEventSource?.EndpointDescriptionServerCertificateInvalid(discoveryEndpoint, index, serverCertificate.Length);
                    if (reason == null)
                        reason = "ServerCertificateInvalid";
                    isEligible = false;
                }
            }

            return isEligible;
        }

        /// <summary>
        /// Applies the same two-step test as CheckSecurityPolicyUri to the transport profile URI;
        /// what the profile means is judged later, in IsTransportProfileUriAllowed.
        /// </summary>
        private static bool CheckTransportProfileUri(
            [CanBeNull] string transportProfileUri,
            [NotNull] string discoveryEndpoint,
            int index,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            reason = null;
            bool isEligible = true;

            if (string.IsNullOrEmpty(transportProfileUri))
            {
                engineEventSource?.EndpointDescriptionTransportProfileUriEmpty(discoveryEndpoint, index);
                if (reason == null)
                    reason = "TransportProfileUriEmpty";
                isEligible = false;
            }
            else if (!UriUtilities.CanCreate(transportProfileUri, UriKind.Absolute))
            {
                engineEventSource?.EndpointDescriptionTransportProfileUriInvalid(discoveryEndpoint, index, transportProfileUri);
                if (reason == null)
                    reason = "TransportProfileUriInvalid";
                isEligible = false;
            }

            return isEligible;
        }

        #region Performance

        /// <summary>
        /// Activity source for creating activities, profiling.
        /// </summary>
        [ActivitySource(ProfilingActivitySourceName,
            ServiceName = "UAEngine",
            ServiceNamespace = "BriviNex.EasyOpc.UA",
            TelemetryArea = "Profiling")]
        [NotNull]
        // ReSharper disable once PossibleNullReferenceException
        private static ActivitySource ProfilingActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

        #endregion
        #region Endpoint Descriptions

        /// <summary>
        /// Returns a new set on every read, so callers may change their copy. It holds None, Sign
        /// and SignAndEncrypt, but not Invalid.
        /// </summary>
        [NotNull]
        public static HashSet<SdkMessageSecurityMode> AllMessageSecurityModes
        {
            get
            {
                return new HashSet<SdkMessageSecurityMode>{
                    SdkMessageSecurityMode.None,
                    SdkMessageSecurityMode.Sign,
                    SdkMessageSecurityMode.SignAndEncrypt
                };
            }
        }

        /// <summary>
        /// Public entry point: wraps InnerSelectEndpoint in a profiling activity and passes every
        /// argument through unchanged.
        /// </summary>
        [NotNull]
        public static SelectEndpointResult SelectEndpoint(
            [NotNull] UAClientEngineBase clientEngine,
            [NotNull] string discoveryUrl,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupSdkTransportChannel,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [NotNull] HashSet<SdkMessageSecurityMode> allowedMessageSecurityModes,
            byte minimumSecurityLevel,
            [NotNull] string requiredSecurityPolicyUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireAuthentication,
            bool requireConfidentiality,
            bool requireIntegrity,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            Sign securityPreference,
            bool enforceSameSite,
            bool enforceSamePort,
            int millisecondsTimeout,
            [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            // StartActivity may return null when nothing listens to the source, and a using
            // statement accepts a null resource.
            using (ProfilingActivitySource.StartActivity("SelectEndpoint", ActivityKind.Internal))
            {
                return InnerSelectEndpoint(
                    clientEngine,
                    discoveryUrl,
                    sdkApplicationConfiguration,
                    setupSdkTransportChannel,
                    endpointDescriptionChecks,
                    allowedMessageSecurityModes,
                    minimumSecurityLevel,
                    requiredSecurityPolicyUri,
                    requiredTransportProfileUri,
                    dataEncodingName,
                    protocolName,
                    requireAuthentication,
                    requireConfidentiality,
                    requireIntegrity,
                    allowObsoleteSecurityPolicies,
                    allowNoneSecurityPolicy,
                    allowEccSecurityPolicies,
                    allowRsaSecurityPolicies,
                    securityPreference,
                    enforceSameSite,
                    enforceSamePort,
                    millisecondsTimeout,
                    engineEventSource);
            }
        }

        /// <summary>
        /// Contains internal result of the <see cref="SelectEndpoint"/> function.
        /// </summary>
        internal class SelectEndpointResult
        {
            /// <summary>
            /// Set on its own when selection could not run; the other fields then stay null.
            /// </summary>
            private Exception _exception;
            /// <summary>
            /// Kept even when no endpoint wins, so callers can inspect what the server offered.
            /// </summary>
            private SdkEndpointDescriptionCollection _sdkEndpointDescriptionCollection;
            /// <summary>
            /// Null without an exception means the server answered but no endpoint was eligible.
            /// After SelectEndpointOnSingleDiscoveryUri, this is a normalized clone rather than an
            /// element of the collection.
            /// </summary>
            private SdkEndpointDescription _sdkEndpointDescription;
            /// <summary>
            /// Text from OptimumSelector.MakeSelectionCandidateReport, covering each candidate's
            /// status and score detail.
            /// </summary>
            private string _report;

            /// <summary>
            /// Exception encountered during the selection, or null if no exception encountered.
            /// </summary>
            [CanBeNull]
            public Exception Exception
            {
                [Pure]
                get { return _exception; }
                set { _exception = value; }
            }

            /// <summary>
            /// Collection of endpoint descriptions returned from the server.
            /// Can be null, or can contain nulls.
            /// </summary>
            [CanBeNull]
            [ItemCanBeNull]
            public SdkEndpointDescriptionCollection SdkEndpointDescriptionCollection
            {
                [Pure]
                get { return _sdkEndpointDescriptionCollection; }
                set { _sdkEndpointDescriptionCollection = value; }
            }

            /// <summary>
            /// Best endpoint description, otherwise null.
            /// </summary>
            [CanBeNull]
            public SdkEndpointDescription SdkEndpointDescription
            {
                [Pure]
                get { return _sdkEndpointDescription; }
                set { _sdkEndpointDescription = value; }
            }

            /// <summary>
            /// Report on what was examined and selected.
            /// Can be null.
            /// </summary>
            [CanBeNull]
            public string Report
            {
                [Pure]
                get { return _report; }
                set { _report = value; }
            }
        }

        /// <summary>
        /// Parses the discovery URL and expands it into the URIs to probe. On a parse failure the
        /// list stays null, and the parse exception is wrapped in a UAEngineException together with
        /// the URL text. A URL whose last path segment is already discovery yields one URI; any
        /// other URL yields two.
        /// </summary>
        [CanBeNull]
        internal static Exception BuildDiscoveryUriList(
            [NotNull] ref string discoveryUrl,
            [CanBeNull] [ItemNotNull] out IReadOnlyList<Uri> discoveryUriList)
        {
            discoveryUriList = null;

            // Create the discovery URI
            Exception exception = UriUtilities.TryNew(discoveryUrl, out Uri discoveryUri);
            if (exception != null)
                return UAEngineException.Create(4401, exception, discoveryUrl);

            // Make list of all URIs to be probed
            var discoveryUriListWorking = GetDiscoveryUris(discoveryUri).ToList();

            // Turn It Into A Read-Only List
            discoveryUriList = discoveryUriListWorking.AsReadOnly();

            return null;
        }

        /// <summary>
        /// Maps a transport profile URI to the message encodings it carries, by exact,
        /// case-sensitive match over both the older and the newer profile URI spellings. An unknown
        /// URI yields an empty sequence, so IsTransportProfileUriAllowed rejects it whenever a data
        /// encoding name is required. Example: the uatcp profile yields only Binary, so requiring
        /// XML fails for it.
        /// </summary>
        [NotNull]
        internal static IEnumerable<string> GetTransportDataEncodingNames([NotNull] string transportProfileUriString)
        {
            switch (transportProfileUriString)
            {
                case "http://opcfoundation.org/UA/profiles/transport/uatcp":
                case "http://opcfoundation.org/UA/profiles/transport/wsbinary":
                case "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uabinary":
                    yield return "Binary";
                    yield break;

                case "http://opcfoundation.org/UA/profiles/transport/wsxml":
                case "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml":
                    yield return "XML";
                    yield break;

                // Mixed profiles yield both names, so either requested encoding matches them.
                case "http://opcfoundation.org/UA/profiles/transport/wsxmlorbinary":
                case "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary":
                    yield return "Binary";
                    yield return "XML";
                    yield break;
            }
        }

        /// <summary>
        /// Determines if the endpoint description is eligible.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="allowedScheme"></param>
        /// <param name="allowedMessageSecurityModes"></param>
        /// <param name="minimumSecurityLevel"></param>
        /// <param name="requiredSecurityPolicyUri"></param>
        /// <param name="requiredTransportProfileUri"></param>
        /// <param name="dataEncodingName"></param>
        /// <param name="protocolName"></param>
        /// <param name="requireAuthentication"></param>
        /// <param name="requireConfidentiality"></param>
        /// <param name="requireIntegrity"></param>
        /// <param name="allowObsoleteSecurityPolicies"></param>
        /// <param name="allowNoneSecurityPolicy"></param>
        /// <param name="allowEccSecurityPolicies"></param>
        /// <param name="allowRsaSecurityPolicies"></param>
        /// <param name="requireSupported"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        internal static bool IsSdkEndpointDescriptionEligible(
            [NotNull] SdkEndpointDescription endpoint,
            [NotNull] string allowedScheme,
            [NotNull] ICollection<SdkMessageSecurityMode> allowedMessageSecurityModes,
            byte minimumSecurityLevel,
            [NotNull] string requiredSecurityPolicyUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireAuthentication,
            bool requireConfidentiality,
            bool requireIntegrity,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            bool requireSupported,
            [CanBeNull] out string reason)
        {
            // Checks run in a fixed order, and the first failure returns a reason formatted as
            // Field(value, detail). Null string fields are treated as empty. Example: with allowed
            // modes Sign and SignAndEncrypt, an endpoint in mode None can pass the URL, transport
            // and policy checks and then fail with SecurityMode(None, NotAllowed).
            reason = null;

            // EndpointDescription.EndpointUrl
            if (!IsEndpointUrlEligible(endpoint.EndpointUrl ?? "", allowedScheme,
                    /* optional out */ out var endpointUrlReason))
            {
                // The detail here is NotAllowed(Scheme) or NotSupported(Scheme), as produced by
                // IsEndpointUrlEligible.
                reason = string.Format(CultureInfo.InvariantCulture, "EndpointUrl(\"{0}\", {1})", endpoint.EndpointUrl,
                    endpointUrlReason);
                return false;
            }

            // EndpointDescription.TransportProfileUri
            if (!IsTransportProfileUriEligible(
                    endpoint.TransportProfileUri ?? "", requiredTransportProfileUri, dataEncodingName, protocolName,
                    requireSupported, /* optional out */ out var transportProfileUriReason))
            {
                reason = string.Format(CultureInfo.InvariantCulture, "TransportProfileUri(\"{0}\", {1})",
                    endpoint.TransportProfileUri, transportProfileUriReason);
                return false;
            }

            // EndpointDescription.SecurityPolicyUri
            if (!IsSecurityPolicyUriEligible(endpoint.SecurityPolicyUri ?? "", requiredSecurityPolicyUri,
                    allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies,
                    allowRsaSecurityPolicies, requireSupported, /* optional out */ out var securityPolicyUriReason))
            {
                // The policy appears by name when UASecurityPolicyUtilities2 recognizes it, and
                // otherwise as the literal URI.
                reason = string.Format(CultureInfo.InvariantCulture, "SecurityPolicyUri({0}, {1})",
                    UASecurityPolicyUtilities2.UriStringToNameOrLiteral(endpoint.SecurityPolicyUri ?? ""),
                    securityPolicyUriReason);
                return false;
            }

            // EndpointDescription.SecurityMode
            if (!IsSdkSecurityModeEligible(endpoint.SecurityMode, allowedMessageSecurityModes,
                    /* optional out */ out var securityModeReason))
            {
                reason = string.Format(CultureInfo.InvariantCulture, "SecurityMode({0}, {1})", endpoint.SecurityMode,
                    securityModeReason);
                return false;
            }

            // EndpointDescription.SecurityLevel
            if (!IsSecurityLevelEligible(endpoint.SecurityLevel, minimumSecurityLevel,
                    /* optional out */ out var securityLevelReason))
            {
                reason = string.Format(CultureInfo.InvariantCulture, "SecurityLevel({0}, {1})", endpoint.SecurityLevel,
                    securityLevelReason);
                return false;
            }

            // Channel or transport security requirements

            if (requireAuthentication)
            {
                // Each requirement is met by the secure channel or, failing that, by a transport
                // that provides it itself. Example: requireAuthentication with mode None passes
                // over the https-uabinary profile through the transport, but fails over the uatcp
                // profile with NoAuthentication(None, ...).
                if (!IsChannelAuthenticated(endpoint.SecurityMode, endpoint.SecurityPolicyUri ?? ""))
                {
                    if (!IsTransportAuthenticated(endpoint.TransportProfileUri ?? ""))
                    {
                        reason = string.Format(CultureInfo.InvariantCulture, "NoAuthentication({0}, \"{1}\")",
                            endpoint.SecurityMode, endpoint.TransportProfileUri);
                        return false;
                    }
                }
            }

            if (requireConfidentiality)
            {
                // Confidentiality from the channel needs SignAndEncrypt; Sign alone is not enough,
                // so a Sign endpoint passes only over one of the three https transport profiles.
                if (!IsChannelEncrypted(endpoint.SecurityMode, endpoint.SecurityPolicyUri ?? ""))
                {
                    if (!IsTransportEncrypted(endpoint.TransportProfileUri ?? ""))
                    {
                        reason = string.Format(CultureInfo.InvariantCulture, "NoConfidentiality({0}, \"{1}\")",
                            endpoint.SecurityMode, endpoint.TransportProfileUri);
                        return false;
                    }
                }
            }

            if (requireIntegrity)
            {
                // Integrity accepts Sign as well as SignAndEncrypt, so it uses the same channel
                // test as authentication.
                if (!IsChannelSigned(endpoint.SecurityMode, endpoint.SecurityPolicyUri ?? ""))
                {
                    if (!IsTransportSigned(endpoint.TransportProfileUri ?? ""))
                    {
                        reason = string.Format(CultureInfo.InvariantCulture, "NoIntegrity({0}, \"{1}\")",
                            endpoint.SecurityMode, endpoint.TransportProfileUri);
                        return false;
                    }
                }
            }

            // Every policy check passed, and reason remains null.
            return true;
        }

        /// <summary>
        /// Determines if the endpoint description is eligible.
        /// </summary>
        /// <param name="endpoint">Endpoint description.</param>
        /// <param name="discoveryUrlString">Discovery URL as string.</param>
        /// <param name="index">Index of the endpoint in the endpoint collection from the server.</param>
        /// <param name="endpointDescriptionChecks"></param>
        /// <param name="allowedScheme">Allowed scheme.</param>
        /// <param name="allowedMessageSecurityModes"></param>
        /// <param name="minimumSecurityLevel"></param>
        /// <param name="requiredSecurityPolicyUri"></param>
        /// <param name="requiredTransportProfileUri"></param>
        /// <param name="dataEncodingName"></param>
        /// <param name="protocolName"></param>
        /// <param name="requireAuthentication"></param>
        /// <param name="requireConfidentiality"></param>
        /// <param name="requireIntegrity"></param>
        /// <param name="allowObsoleteSecurityPolicies"></param>
        /// <param name="allowNoneSecurityPolicy"></param>
        /// <param name="allowEccSecurityPolicies"></param>
        /// <param name="allowRsaSecurityPolicies"></param>
        /// <param name="requireSupported"></param>
        /// <param name="engineEventSource"></param>
        /// <param name="reason">Reason why the endpoint is not valid; null if valid.</param>
        /// <returns>True if endpoint description is valid, false if not. When false, <paramref name="reason"/> is non-null.</returns>
        internal static bool IsSdkEndpointDescriptionEligible(
            [NotNull] SdkEndpointDescription endpoint,
            [NotNull] string discoveryUrlString,
            int index,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [NotNull] string allowedScheme,
            [NotNull] ICollection<SdkMessageSecurityMode> allowedMessageSecurityModes,
            byte minimumSecurityLevel,
            [NotNull] string requiredSecurityPolicyUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireAuthentication,
            bool requireConfidentiality,
            bool requireIntegrity,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            bool requireSupported,
            [CanBeNull] UAClientEngineEventSource engineEventSource,
            [CanBeNull] out string reason)
        {
            // Structural checks come first. A malformed endpoint is reported as Invalid(...) with
            // the first structural reason and never reaches the policy checks.
            if (!CheckSdkEndpointDescription(endpoint, discoveryUrlString, index, endpointDescriptionChecks, engineEventSource, out var checkReason))
            {
                reason = string.Format(CultureInfo.InvariantCulture, "Invalid(\"{0}\")", checkReason);
                return false;
            }

            // The policy checks give the final verdict and reason.
            return IsSdkEndpointDescriptionEligible(endpoint,
                allowedScheme, allowedMessageSecurityModes, minimumSecurityLevel,
                requiredSecurityPolicyUri, requiredTransportProfileUri, dataEncodingName, protocolName,
                requireAuthentication, requireConfidentiality, requireIntegrity,
                allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies, allowRsaSecurityPolicies,
                requireSupported,
                out reason);
        }

        /// <summary>
        /// Turns a server's endpoint list into a single choice. Each endpoint is filtered by the
        /// full eligibility test with requireSupported set to true and scored by
        /// SdkEndpointDescriptionPreference. OptimumSelector picks the winner index and records
        /// each candidate's status and detail for the report. The result always carries the
        /// collection and the report; its endpoint is null when there is no winner.
        /// </summary>
        [NotNull]
        internal static SelectEndpointResult SelectEndpointInternal2(
            [ItemCanBeNull] [NotNull] SdkEndpointDescriptionCollection endpointDescriptionCollection,
            [NotNull] string discoveryUrlString,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [NotNull] string allowedScheme,
            [NotNull] ICollection<SdkMessageSecurityMode> allowedMessageSecurityModes,
            byte minimumSecurityLevel,
            [NotNull] string requiredSecurityPolicyUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireAuthentication,
            bool requireConfidentiality,
            bool requireIntegrity,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            Sign securityPreference,
            [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            //
            // Save parameters for lambda expressions
            //

            // CheckSdkEndpointDescription
            // ReSharper disable RedundantNameQualifier
            string discoveryUrlString_ = discoveryUrlString;
            // The parameters are copied into locals, and the local functions below capture those
            // copies.
            var endpointDescriptionChecks_ = endpointDescriptionChecks;
            string allowedScheme_ = allowedScheme;
            ICollection<SdkMessageSecurityMode> allowedMessageSecurityModes_ = allowedMessageSecurityModes;
            byte minimumSecurityLevel_ = minimumSecurityLevel;
            string requiredSecurityPolicyUri_ = requiredSecurityPolicyUri;
            string requiredTransportProfileUri_ = requiredTransportProfileUri;
            string dataEncodingName_ = dataEncodingName;
            string protocolName_ = protocolName;
            bool requireAuthentication_ = requireAuthentication;
            bool requireConfidentiality_ = requireConfidentiality;
            bool requireIntegrity_ = requireIntegrity;
            bool allowObsoleteSecurityPolicies_ = allowObsoleteSecurityPolicies;
            bool allowNoneSecurityPolicy_ = allowNoneSecurityPolicy;
            bool allowEccSecurityPolicies_ = allowEccSecurityPolicies;
            bool allowRsaSecurityPolicies_ = allowRsaSecurityPolicies;
            var engineEventSource_ = engineEventSource;
            // ReSharper restore RedundantNameQualifier

            //
            // Candidate check for FindWinner
            //

            // Use the discovery URL combined with EndointDescription data to eliminate unsuitable endpoints
            bool CheckSdkEndpointDescription2(SdkEndpointDescription endpointDescription, int index,
                out string reason)
            {
                // Each candidate's position in the array is passed as index, so events and reasons
                // refer to the server's original ordering. requireSupported is fixed to true, so
                // unsupported policies and transports are excluded.
                return IsSdkEndpointDescriptionEligible(
                    endpointDescription,
                    discoveryUrlString_, index, endpointDescriptionChecks_,
                    allowedScheme_, allowedMessageSecurityModes_,
                    minimumSecurityLevel_, requiredSecurityPolicyUri_, requiredTransportProfileUri_,
                    dataEncodingName_, protocolName_,
                    requireAuthentication_, requireConfidentiality_, requireIntegrity_,
                    allowObsoleteSecurityPolicies_, allowNoneSecurityPolicy_, allowEccSecurityPolicies_,
                    allowRsaSecurityPolicies_,
                    true,
                    engineEventSource_,
                    out reason);
            }

            //
            // Candidate preference for FindWinner
            //

            // Give some points to security level, and give additional points to preferrable endpoints
            float OptimumSelectCallback(SdkEndpointDescription endpointDescription, int index,
                out string detail)
            {
                // The original discovery URL string serves as the preferred endpoint URL, so an
                // endpoint whose URL equals it exactly gets the 0.5 bonus. This function uses
                // securityPreference and discoveryUrlString directly rather than the copies.
                return SdkEndpointDescriptionPreference(endpointDescription, securityPreference,
                    discoveryUrlString, out detail);
            }

            // Select the best endpoint
            SdkEndpointDescription[] endpointDescriptionArray = endpointDescriptionCollection.ToArray();
            // This count, which includes null entries, goes into the report event.
            int endpointCount = endpointDescriptionArray.Length;
            int winnerIndex = OptimumSelector.FindWinner<SdkEndpointDescription, float>(
                endpointDescriptionArray, CheckSdkEndpointDescription2, OptimumSelectCallback,
                out var candidateSelectionStatuses, out var selectionDetails);

            // Report the callbacks results
            string report =
                // ReSharper disable once ExplicitCallerInfoArgument
                OptimumSelector.MakeSelectionCandidateReport(candidateSelectionStatuses, selectionDetails);
            // The report is sent to the event source whether or not a winner was found.
            engineEventSource?.EndpointSelectionCandidateReport(discoveryUrlString, endpointCount, report);

            SdkEndpointDescription selectedEndpoint = null;
            // A winner index of -1 means no candidate won, so the selected endpoint stays null.
            if (winnerIndex != -1)
                selectedEndpoint = endpointDescriptionArray[winnerIndex];

            // Report the results.
            return new SelectEndpointResult()
            {
                SdkEndpointDescriptionCollection = endpointDescriptionCollection,
                SdkEndpointDescription = selectedEndpoint,
                Report = report,
            };
        }

        /// <summary>
        /// Only raises diagnostic events about the chosen endpoint and never changes the selection.
        /// Null URIs are replaced by empty strings, so the events always receive text.
        /// </summary>
        private static void CheckSelectedEndpoint([NotNull] SdkEndpointDescription selectedEndpoint,
            [NotNull] string discoveryUrl, Sign securityPreference, [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            // Report problems with the found endpoint
            string selectedEndpointUrl = selectedEndpoint.EndpointUrl ?? "";
            string selectedEndpointSecurityPolicyUri = selectedEndpoint.SecurityPolicyUri ?? "";
            string selectedEndpointTransportProfileUri = selectedEndpoint.TransportProfileUri ?? "";
            SdkMessageSecurityMode selectedEndpointSecurityMode = selectedEndpoint.SecurityMode;

            if (TraceSelectEndpointSwitch.Enabled)
            {
                NetSdkEasyUAClient.TraceSource.SafeTraceInformation(
                    "selectedEndpoint.EndpointUrl: {0}, SecurityMode: {1}",
                    selectedEndpointUrl,
                    selectedEndpointSecurityMode
                    );
            }

            // A security level of zero is reported separately, whatever the security preference
            // is.
            if (selectedEndpoint.SecurityLevel == 0)
                engineEventSource?.SelectedEndpointWithZeroSecurityLevel(discoveryUrl, selectedEndpointUrl,
                    selectedEndpointSecurityPolicyUri, selectedEndpointTransportProfileUri);

            // Mismatches with the preference are reported: a Negative preference warns when
            // security is used, and a Positive one warns when it is not. Any other preference
            // raises nothing. Mismatches can happen because the preference only biases the score
            // and does not exclude endpoints.
            bool selectedEndpointUsesSecurity = selectedEndpointSecurityMode.UsesSecurity();
            if (securityPreference == Sign.Negative)
            {
                if (selectedEndpointUsesSecurity)
                {
                    engineEventSource?.SelectedEndpointUsesSecurity(discoveryUrl, selectedEndpointUrl, selectedEndpointSecurityMode.ToString() ?? "");
                }
            }
            else
            {
                if (securityPreference == Sign.Positive)
                {
                    if (!selectedEndpointUsesSecurity)
                    {
                        engineEventSource?.SelectedEndpointDoesNotUseSecurity(discoveryUrl, selectedEndpointUrl, selectedEndpointSecurityMode.ToString() ?? "");
                    }
                }
            }
        }

        /// <summary>
        /// The score is SecurityLevel, plus 0.5 when the endpoint URL exactly equals the preferred
        /// URL, plus SecurityPreferenceBias when the mode suits the preference. Example: level 3, a
        /// matching URL, mode Sign and a Positive preference give 3 + 0.5 + 1000 = 1003.5; the same
        /// endpoint with a Negative preference scores 3.5. Levels go up to 255, so the bias
        /// outweighs any difference in level.
        /// </summary>
        private static float ComputeSdkEndpointDescriptionPreference(
            [NotNull] SdkEndpointDescription endpoint,
            Sign securityPreference,
            [NotNull] string preferredEndpointUriString)
        {
            // Give some points to security level.
            float securityLevel = endpoint.SecurityLevel;

            // Give additional points to preferrable endpoints
            if (!string.IsNullOrEmpty(preferredEndpointUriString)
                && endpoint.EndpointUrl == preferredEndpointUriString)
                securityLevel += 0.5f;

            // Give a large bias to endpoints with or without security, as preferred.
            if (securityPreference == Sign.Positive)
            {
                // With a Positive preference, every mode other than None gets the bias, Invalid
                // included.
                if (endpoint.SecurityMode != SdkMessageSecurityMode.None)
                    securityLevel += SecurityPreferenceBias;
            }
            else
            {
                if (securityPreference == Sign.Negative)
                {
                    // With a Negative preference only None gets the bias. With any other
                    // preference no bias is added, and the level and URL bonus decide on their
                    // own.
                    if (endpoint.SecurityMode == SdkMessageSecurityMode.None)
                        securityLevel += SecurityPreferenceBias;
                }
            }

            return securityLevel;
        }

        /// <summary>
        /// Returns discovery URIs generated from an URI. Unless the last segment of <paramref name="uri"/> is "discovery",
        /// a URI with "discovery" appended is returned as well; for the "http" scheme, that one comes first.
        /// </summary>
        /// <param name="uri"> URI to process.</param>
        /// <returns> Discovery URIs generated from <paramref name="uri"/>as an enumerable. </returns>
        [NotNull]
        private static IEnumerable<Uri> GetDiscoveryUris([NotNull] Uri uri)
        {
            // Holds the URI with a discovery segment appended, or null when the input already ends
            // in one.
            Uri discoveryWithdRoot = null;
            // The last segment is compared ignoring case and must equal discovery exactly, with no
            // trailing slash. Example: an opc.tcp URI with path / has the single segment /, so
            // discovery is appended to it.
            if(uri.Segments.Length == 0 || !String.Equals( "discovery", uri.Segments[uri.Segments.Length-1], StringComparison.OrdinalIgnoreCase))
            {
                UriBuilder uriBuilder = new UriBuilder(uri);
                // A slash is inserted first unless the path already ends with one, so /UA/Server
                // becomes /UA/Server/discovery and / becomes /discovery.
                if (!string.IsNullOrEmpty(uriBuilder.Path) && !uriBuilder.Path.EndsWith("/",StringComparison.Ordinal))
                {
                     uriBuilder.Path += "/";
                }
                uriBuilder.Path += "discovery";
                discoveryWithdRoot = uriBuilder.Uri;
            }

            // Check if at least one was added
            if (discoveryWithdRoot == null)
                return  new[] { uri };

            // Set the items in the correct 'discovery-last' or 'discovery-first' order
            if (UriUtilities.SchemesEqual(uri.Scheme, "http"))
                return new[] { discoveryWithdRoot, uri };
            // For the http scheme the discovery URI is probed first; for every other scheme the
            // URI as given comes first. Example: an opc.tcp URI with path / yields the original
            // first and the /discovery URI second.
            return new[] { uri, discoveryWithdRoot };
        }

        [NotNull]
        private static SelectEndpointResult InnerSelectEndpoint(
            [NotNull] UAClientEngineBase clientEngine,
            [NotNull] string discoveryUrl,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupSdkTransportChannel,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [NotNull] HashSet<SdkMessageSecurityMode> allowedMessageSecurityModes,
            byte minimumSecurityLevel,
            [NotNull] string requiredSecurityPolicyUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireAuthentication,
            bool requireConfidentiality,
            bool requireIntegrity,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            Sign securityPreference,
            bool enforceSameSite,
            bool enforceSamePort,
            int millisecondsTimeout,
            [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            if (TraceSelectEndpointSwitch.Enabled)
            {
                NetSdkEasyUAClient.TraceSource.SafeTraceInformation(
                    "SelectEndpoint securityPreference: {0}",
                    securityPreference);
            }

            // Create list of discovery URIs
            Exception exception = BuildDiscoveryUriList(ref discoveryUrl, out var discoveryUriList);

            // A URL that cannot be parsed ends selection before any network call. Otherwise every
            // discovery URI is handled by SelectEndpointOnSingleDiscoveryUri, and all of them
            // receive the original URL text. That text is what the server is asked about and what
            // the preference bonus compares against.
            if (exception != null)
                return new SelectEndpointResult() { Exception = exception };

            // Select the endpoint using the discovery URIs in parallel; a result without exception is the one wanted.
            return Parallelism.Maximum.That<Uri, SelectEndpointResult>(
                discoveryUriList,
                discoveryUri => SelectEndpointOnSingleDiscoveryUri(
                    clientEngine, discoveryUri, discoveryUrl, sdkApplicationConfiguration, setupSdkTransportChannel,
                    endpointDescriptionChecks, allowedMessageSecurityModes, minimumSecurityLevel,
                    requiredSecurityPolicyUri, requiredTransportProfileUri, dataEncodingName, protocolName,
                    requireAuthentication, requireConfidentiality, requireIntegrity,
                    allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies, allowRsaSecurityPolicies,
                    securityPreference, enforceSameSite, enforceSamePort, millisecondsTimeout,
                    engineEventSource),
                result => result.Exception == null,
                500);
        }

        /// <summary>
        /// Handles one discovery URI. The scheme of that URI becomes the allowed endpoint scheme,
        /// together with its web-service counterpart. An endpoint configuration is built,
        /// SelectEndpointInternal fetches and ranks the endpoints, and a chosen endpoint is then
        /// checked against the preference and replaced by a normalized clone.
        /// </summary>
        [NotNull]
        private static SelectEndpointResult SelectEndpointOnSingleDiscoveryUri(
                [NotNull] UAClientEngineBase clientEngine,
                [NotNull] Uri discoveryUri,
                [NotNull] string discoveryUrlString,
                [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
                [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupSdkTransportChannel,
                EndpointDescriptionChecks endpointDescriptionChecks,
                [NotNull] HashSet<SdkMessageSecurityMode> allowedMessageSecurityModes,
                byte minimumSecurityLevel,
                [NotNull] string requiredSecurityPolicyUri,
                [NotNull] string requiredTransportProfileUri,
                [NotNull] string dataEncodingName,
                [NotNull] string protocolName,
                bool requireAuthentication,
                bool requireConfidentiality,
                bool requireIntegrity,
                bool allowObsoleteSecurityPolicies,
                bool allowNoneSecurityPolicy,
                bool allowEccSecurityPolicies,
                bool allowRsaSecurityPolicies,
                Sign securityPreference,
                bool enforceSameSite,
                bool enforceSamePort,
                int millisecondsTimeout,
                [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            // Prepare allowed scheme
            string allowedScheme = discoveryUri.Scheme;

            // Prepare SDK endpoint configuration
            SdkEndpointConfiguration sdkEndpointConfiguration = null;
            // The SDK configuration is built from the application configuration and then given the
            // requested operation timeout in milliseconds.
            clientEngine.PerformSdkAction(UASdkCallType.Object, "static EndpointConfiguration.Create",
                () => sdkEndpointConfiguration = SdkEndpointConfiguration.Create(sdkApplicationConfiguration));
            sdkEndpointConfiguration.OperationTimeout = millisecondsTimeout;

            // Perform the per-URL work
            var result = SelectEndpointInternal(
                clientEngine, discoveryUri, sdkEndpointConfiguration, discoveryUrlString,
                sdkApplicationConfiguration, setupSdkTransportChannel, endpointDescriptionChecks,
                allowedScheme, allowedMessageSecurityModes, minimumSecurityLevel,
                requiredSecurityPolicyUri, requiredTransportProfileUri, dataEncodingName,
                protocolName, requireAuthentication, requireConfidentiality, requireIntegrity,
                allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies, allowRsaSecurityPolicies,
                securityPreference, engineEventSource);
            // Failures and the no-winner case are returned as they are, without checking or
            // normalizing.
            if (result.Exception != null || result.SdkEndpointDescription == null)
                return result;

            CheckSelectedEndpoint(result.SdkEndpointDescription, discoveryUrlString, securityPreference, engineEventSource);

            // Normalization works on a clone, so the element in SdkEndpointDescriptionCollection
            // keeps the URL the server sent.
            SdkEndpointDescription sdkEndpointDescription = NormalizeEndpoint(result.SdkEndpointDescription, discoveryUri, enforceSameSite, enforceSamePort, engineEventSource);
            
            // Report information about the normalized endpoint
            engineEventSource?.SelectedNormalizedEndpointInformation(sdkEndpointDescription.EndpointUrl ?? "",
                sdkEndpointDescription.SecurityMode.ToString() ?? "",
                sdkEndpointDescription.SecurityPolicyUri ?? "",
                sdkEndpointDescription.TransportProfileUri ?? ""
            );

            // The result now carries the clone, while the collection still holds the original.
            result.SdkEndpointDescription = sdkEndpointDescription;

            return result;
        }

        /// <summary>
        /// Creates an SDK discovery client for the URI, asks it for endpoints, disposes it, and
        /// then ranks the endpoints with SelectEndpointInternal2. If creating the client or calling
        /// GetEndpoints fails, the result holds only the exception.
        /// </summary>
        [NotNull]
        private static SelectEndpointResult SelectEndpointInternal(
            [NotNull] UAClientEngineBase clientEngine,
            [NotNull] Uri discoveryUri,
            [NotNull] SdkEndpointConfiguration sdkEndpointConfiguration,
            [NotNull] string discoveryUrlString,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupSdkTransportChannel,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [NotNull] string allowedScheme,
            [NotNull] ICollection<SdkMessageSecurityMode> allowedMessageSecurityModes,
            byte minimumSecurityLevel,
            [NotNull] string requiredSecurityPolicyUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireAuthentication,
            bool requireConfidentiality,
            bool requireIntegrity,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            Sign securityPreference,
            [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            //
            // Create the discovery client
            //

            Exception exception = UADiscoverySessionBase.CreateSdkDiscoveryClient(clientEngine, discoveryUri,
                sdkEndpointConfiguration, sdkApplicationConfiguration, setupSdkTransportChannel, out var client);
            if (exception != null)
                return new SelectEndpointResult() { Exception = exception };

            // We will preserve the endpoints we have retrieved, as the client may be disposed of in the background.
            SdkEndpointDescriptionCollection sdkEndpointDescriptionCollection = null;

            //
            // The actual work: Get list of endpoints
            //
            try
            {
                // A null profile list is passed, so the server is asked for endpoints of every
                // transport profile. GetEndpoints receives the original discovery URL text rather
                // than the URI being probed.
                StringCollection profileUris = null;
                exception = clientEngine.PerformSdkAction(UASdkCallType.Target, "DiscoveryClient.GetEndpoints",
                    diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "profileUris = {0}", profileUris),
                    _ => { },
                    () => sdkEndpointDescriptionCollection =
                        client.GetEndpoints(discoveryUrlString, profileUris));

                // The finally block still disposes the client on this path.
                if (exception != null)
                    return new SelectEndpointResult() { Exception = exception };
            }
            finally
            {
                // Release resources; on the local host, this is done in the background
                if (HostNameUtilities.IsLocalHostOrAddress(discoveryUri.Host))
                {
                    // For a local host, disposal runs on another task and this method continues
                    // without waiting. Errors from disposal are ignored in both branches.
                    Parallelism.Default.Start(() => BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.Ignore(
                        clientEngine.PerformSdkAction(UASdkCallType.Target, "DiscoveryClient.Dispose", () => client.Dispose()))
                    );
                }
                else
                {
                    BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.Ignore(
                        clientEngine.PerformSdkAction(UASdkCallType.Target, "DiscoveryClient.Dispose", () => client.Dispose()));
                }
            }

            // The collection was taken out before disposal, so ranking does not depend on the
            // client.
            return SelectEndpointInternal2(sdkEndpointDescriptionCollection, discoveryUrlString,
                endpointDescriptionChecks, allowedScheme, allowedMessageSecurityModes, minimumSecurityLevel,
                requiredSecurityPolicyUri, requiredTransportProfileUri, dataEncodingName, protocolName,
                requireAuthentication, requireConfidentiality, requireIntegrity,
                allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies, allowRsaSecurityPolicies,
                securityPreference, engineEventSource);
        }

        /// <summary>
        /// Channel authentication needs Sign or SignAndEncrypt together with a policy other than
        /// the None policy URI; IsChannelSigned applies the identical test.
        /// </summary>
        private static bool IsChannelAuthenticated(
            SdkMessageSecurityMode messageSecurityMode,
            [NotNull] string securityPolicyUriString)
        {
            if (messageSecurityMode != SdkMessageSecurityMode.Sign
                && messageSecurityMode != SdkMessageSecurityMode.SignAndEncrypt)
                return false;

            return securityPolicyUriString != SecurityPolicies.None;
        }

        /// <summary>
        /// Encryption needs SignAndEncrypt with a policy other than None; Sign alone fails.
        /// </summary>
        private static bool IsChannelEncrypted(
            SdkMessageSecurityMode messageSecurityMode,
            [NotNull] string securityPolicyUriString)
        {
            if (messageSecurityMode != SdkMessageSecurityMode.SignAndEncrypt)
                return false;

            return securityPolicyUriString != SecurityPolicies.None;
        }

        /// <summary>
        /// Same rule as IsChannelAuthenticated: a signing mode combined with a non-None policy.
        /// </summary>
        private static bool IsChannelSigned(
            SdkMessageSecurityMode messageSecurityMode,
            [NotNull] string securityPolicyUriString)
        {
            if (messageSecurityMode != SdkMessageSecurityMode.Sign
                && messageSecurityMode != SdkMessageSecurityMode.SignAndEncrypt)
                return false;

            return securityPolicyUriString != SecurityPolicies.None;
        }

        /// <summary>
        /// Accepts an endpoint URL whose scheme is the discovery scheme or, for the four
        /// web-service schemes, its counterpart. Example: discovery over https accepts both https
        /// and opc.https endpoints, while discovery over opc.tcp accepts only opc.tcp, which has no
        /// counterpart. An empty allowed scheme skips the scheme test.
        /// </summary>
        private static bool IsEndpointUrlEligible(
            [NotNull] string endpointUrlString,
            [NotNull] string allowedScheme,
            [CanBeNull] out string reason)
        {
            reason = null;

            string allowedWebServiceScheme = allowedScheme switch
            {
                "http" => "opc.http",
                "https" => "opc.https",
                "opc.http" => "http",
                "opc.https" => "https",
                _ => null,
            };

            if (!string.IsNullOrEmpty(allowedScheme))
            {
                if (!UriUtilities.HasScheme(endpointUrlString, allowedScheme))
                {
                    if (allowedWebServiceScheme == null
                        || !UriUtilities.HasScheme(endpointUrlString, allowedWebServiceScheme))
                    {
                        reason = "NotAllowed(Scheme)";
                        return false;
                    }
                }
            }

            // IsEndpointUrlSchemeSupported accepts every URL, so in practice only the scheme
            // filter above can reject one.
            if (!IsEndpointUrlSchemeSupported(endpointUrlString))
            {
                reason = "NotSupported(Scheme)";
                return false;
            }

            return true;
        }

        private static bool IsEndpointUrlSchemeSupported([NotNull] string endpointUrlString)
        {
            // Any scheme is accepted here.
            return true;
        }

        /// <summary>
        /// A plain byte comparison: a minimum of 0 admits every level, and a minimum of 255 admits
        /// only 255.
        /// </summary>
        private static bool IsSecurityLevelEligible(
            byte securityLevel,
            byte minimumSecurityLevel,
            [CanBeNull] out string reason)
        {
            reason = null;
            if (securityLevel < minimumSecurityLevel)
            {
                reason = "NotAllowed";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A membership test on the caller's collection; an empty collection rejects every
        /// endpoint.
        /// </summary>
        private static bool IsSdkSecurityModeEligible(
            SdkMessageSecurityMode securityMode,
            [NotNull] ICollection<SdkMessageSecurityMode> allowedMessageSecurityModes,
            [CanBeNull] out string reason)
        {
            reason = null;
            if (!allowedMessageSecurityModes.Contains(securityMode))
            {
                reason = "NotAllowed";
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty required URI admits any policy; otherwise the two URIs must match ignoring
        /// case. The rules for policy families and obsolete policies are then left to
        /// UASecurityPolicyUtilities2.IsAllowed, which also supplies the reason.
        /// </summary>
        private static bool IsSecurityPolicyUriAllowed(
            [NotNull] string securityPolicyUri,
            [NotNull] string requiredSecurityPolicyUri,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            [CanBeNull] out string reason)
        {
            reason = null;

            if (!requiredSecurityPolicyUri.IsEmpty())
            {
                if (string.Compare(securityPolicyUri, requiredSecurityPolicyUri, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    reason = "NoMatch(Uri)";
                    return false;
                }
            }

            return UASecurityPolicyUtilities2.IsAllowed(securityPolicyUri,
                allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies,
                allowRsaSecurityPolicies,
                out reason);
        }

        /// <summary>
        /// Wraps the detail, for example as NotAllowed(NoMatch(Uri)). When requireSupported is set,
        /// it also asks UAClientServerEngineBase whether the policy can be used. The first failure
        /// wins.
        /// </summary>
        private static bool IsSecurityPolicyUriEligible(
            [NotNull] string securityPolicyUri,
            [NotNull] string requiredSecurityPolicyUri,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies,
            bool requireSupported,
            [CanBeNull] out string reason)
        {
            reason = null;

            // Check policy
            if (!IsSecurityPolicyUriAllowed(securityPolicyUri, requiredSecurityPolicyUri, allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies, allowRsaSecurityPolicies, out var securityPolicyUriReason))
                {
                reason = string.Format(CultureInfo.InvariantCulture, "NotAllowed({0})", securityPolicyUriReason);
                    return false;
                }

            // Check if this policy is supported
            if (requireSupported)
            {
                if (!IsSecurityPolicyUriSupported(securityPolicyUri))
                {
                    reason = "NotSupported";
                    return false;
                }
            }
            return true;
        }

        private static bool IsSecurityPolicyUriSupported([NotNull] string securityPolicyUri)
        {
            return UAClientServerEngineBase.IsSecurityPolicySupported(securityPolicyUri);
        }

        /// <summary>
        /// Applies three filters, each skipped when its requirement is empty: a case-insensitive
        /// match of the URI, the data encoding among GetTransportDataEncodingNames, and the
        /// protocol among UATransportProfileUriStrings.GetProtocolNames. Example: dataEncodingName
        /// XML with the uatcp profile finds only Binary and fails with NoMatch(DataEncoding).
        /// </summary>
        private static bool IsTransportProfileUriAllowed(
            [NotNull] string transportProfileUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            [CanBeNull] out string reason)
        {
            reason = null;

            if (!requiredTransportProfileUri.IsEmpty())
            {
                if (string.Compare(transportProfileUri, requiredTransportProfileUri, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    reason = "NoMatch(Uri)";
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(dataEncodingName))
            {
                var dataEncodingNames = GetTransportDataEncodingNames(transportProfileUri);
                if (!dataEncodingNames.Any(name => string.Compare(name, dataEncodingName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    reason = "NoMatch(DataEncoding)";
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(protocolName))
            {
                var protocolNames = UATransportProfileUriStrings.GetProtocolNames(transportProfileUri);
                if (!protocolNames.Any(s => string.Compare(protocolName, s, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    reason = "NoMatch(Protocol)";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Wraps the detail as NotAllowed(...). When requireSupported is set, it then applies
        /// IsTransportProfileUriSupported, which accepts every URI.
        /// </summary>
        private static bool IsTransportProfileUriEligible(
                    [NotNull] string transportProfileUri,
            [NotNull] string requiredTransportProfileUri,
            [NotNull] string dataEncodingName,
            [NotNull] string protocolName,
            bool requireSupported,
            [CanBeNull] out string reason)
        {
            reason = null;

            // Check transport URI
            if (!IsTransportProfileUriAllowed(transportProfileUri, requiredTransportProfileUri, dataEncodingName, protocolName, out var transportProfileUriReason))
            {
                reason = string.Format(CultureInfo.InvariantCulture, "NotAllowed({0})", transportProfileUriReason);
                return false;
            }

            // Check if this transport can be used
            if (requireSupported)
            {
                if (!IsTransportProfileUriSupported(transportProfileUri))
                {
                    reason = "NotSupported";
                    return false;
                }
            }

            return true;
        }

        private static bool IsTransportProfileUriSupported([NotNull] string transportProfileUri)
        {
            // Any transport profile URI is accepted here.
            return true;
        }

        /// <summary>
        /// Only the three https profile URIs count, by exact, case-sensitive match.
        /// IsTransportEncrypted and IsTransportSigned use the same list, so an https transport
        /// satisfies all three requirements and every other transport satisfies none.
        /// </summary>
        private static bool IsTransportAuthenticated([NotNull] string transportProfileUriString)
        {
            switch (transportProfileUriString)
            {
                case "http://opcfoundation.org/UA-Profile/Transport/https-uabinary":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary":
                    return true;

                default:
                    return false;
            }
        }

        private static bool IsTransportEncrypted([NotNull] string transportProfileUriString)
        {
            switch (transportProfileUriString)
            {
                case "http://opcfoundation.org/UA-Profile/Transport/https-uabinary":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary":
                    return true;

                default:
                    return false;
            }
        }

        private static bool IsTransportSigned([NotNull] string transportProfileUriString)
        {
            switch (transportProfileUriString)
            {
                case "http://opcfoundation.org/UA-Profile/Transport/https-uabinary":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml":
                case "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Clones the endpoint description. If its URL has the same scheme as <paramref name="discoveryUri"/> but a
        /// different host or port, the host and/or port are replaced with those of the discovery URI, as requested.
        /// </summary>
        /// <param name="endpoint">Original endpoint description.</param>
        /// <param name="discoveryUri">Parsed URI used for the discovery.</param>
        /// <param name="enforceSameSite">If true, the host of the discovery URI is used.</param>
        /// <param name="enforceSamePort">If true, the port of the discovery URI is used.</param>
        /// <param name="engineEventSource"></param>
        /// <returns>New endpoint description, with the endpoint URL possibly overridden.</returns>
        [NotNull]
        private static SdkEndpointDescription NormalizeEndpoint(
            [NotNull] SdkEndpointDescription endpoint,
            [NotNull] Uri discoveryUri, bool enforceSameSite, bool enforceSamePort,
            [CanBeNull] UAClientEngineEventSource engineEventSource)
        {
            // Clone the endpoint so that we do not necessarily destroy the original result
            SdkEndpointDescription endpointClone = EndpointDescriptionUtilities.Clone(endpoint);

            // Check scheme
            string allowedScheme = discoveryUri.Scheme;
            // When the server's URL cannot be parsed, the clone is returned unchanged.
            Uri endpointUri = Utils.ParseUri(endpoint.EndpointUrl);
            if (endpointUri != null)
            {
                // Only URLs with the discovery scheme are touched. An endpoint on another scheme,
                // such as the opc.https counterpart of https, keeps its own host and port.
                if (UriUtilities.SchemesEqual(endpointUri.Scheme, allowedScheme))
                {
                    // URL scheme is the same as with usage for discovery, however, we may still want to force it
                    // to have the same site (hostname) - or the same port.
                    if (endpointUri.Host != discoveryUri.Host || endpointUri.Port != discoveryUri.Port)
                    {
                        // An override applies only when host or port differ and at least one flag
                        // is set, and each flag replaces only its own part. Example: discovery at
                        // host A port 4840 and an endpoint at host B port 4841, with only
                        // enforceSameSite set, give host A with port 4841, and the endpoint's path
                        // is kept.
                        if (enforceSameSite | enforceSamePort)
                        {
                            var endpointUriBuilder = new UriBuilder(endpointUri);
                            if (enforceSameSite)
                            {
                                endpointUriBuilder.Host = discoveryUri.DnsSafeHost;
                            }

                            if (enforceSamePort)
                            {
                                endpointUriBuilder.Port = discoveryUri.Port;
                            }

                            string newUrlString = endpointUriBuilder.ToString() ?? "";
                            endpointClone.EndpointUrl = newUrlString;
                            // Both the original URL and the new one are reported, so the
                            // substitution can be traced.
                            engineEventSource?.SelectedEndpointSiteOrPortOverriden(discoveryUri.ToString() ?? "", endpoint.EndpointUrl ?? "??", newUrlString);
                        }
                        else
                        {
                            // Differences with neither enforcement flag set are only reported, and
                            // the URL is left as the server sent it.
                            engineEventSource?.SelectedEndpointSiteAndPortNotOverriden(discoveryUri.ToString() ?? "", endpoint.EndpointUrl ?? "??");
                        }
                    }
                }
            }

            return endpointClone;
        }

        /// <summary>
        /// Formats the detail so that the bias stays visible. An unbiased score is always below
        /// 1000, so a score of 1000 or more is shown as 1000+rest: 1003.5 becomes 1000+3.5, while 3
        /// stays 3.
        /// </summary>
        private static float SdkEndpointDescriptionPreference(
            [NotNull] SdkEndpointDescription endpoint,
            Sign securityPreference,
            [NotNull] string preferredEndpointUriString,
            [CanBeNull] out string detail)
        {
            float securityLevel =
                ComputeSdkEndpointDescriptionPreference(endpoint, securityPreference, preferredEndpointUriString);
            detail = securityLevel >= SecurityPreferenceBias
                ? string.Format(CultureInfo.InvariantCulture, "{0}+{1}", SecurityPreferenceBias,
                    securityLevel - SecurityPreferenceBias)
                : string.Format(CultureInfo.InvariantCulture, "{0}", securityLevel);
            return securityLevel;
        }

        #endregion
    }
}
