/*
 * Helpers for an OPC UA client that check browse results, follow browse continuation points and
 * choose a server endpoint. Browse checks compare each returned ReferenceDescription with the
 * BrowseDescription that produced it, using the request's ResultMask, NodeClassMask and
 * BrowseDirection. BrowseNextLoop calls BrowseNext repeatedly, merges returned references into a
 * caller-owned dictionary keyed by BrowseDescription, and releases outstanding continuation points
 * when a call or its validation fails. Endpoint selection expands a discovery URL into one or more
 * URIs and asks the discovery client of each opc.tcp URI for its endpoints. It filters them with
 * check and eligibility predicates, orders them by a security-level preference and wraps the
 * outcome in a SelectEndpointResult. The class keeps no mutable state, so its methods depend only
 * on their arguments and the session or configuration they are given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.OperationModel;
using JetBrains.Annotations;

#pragma warning disable 1591 // Disable warnings about missing XML code comments

#pragma warning disable 1572, 1573 // Disable warnings about missing param, return, or type param tag for particular parameter (incorrect).

#pragma warning disable CA1707 // Identifiers should not contain underscores


namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// This class contains utility methods for UA client.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Security.SecurityCritical]
    internal static partial class ClientUtils
    {
        private const int SecurityPreferenceBias = 1000;

        /// <summary>
        /// Returns true only when all five checks pass for this reference. The &amp;&amp; chain
        /// stops at the first failing check, so later checks are skipped for a rejected reference.
        /// The node id, browse name, display name and node class checks further down are separate
        /// and are not part of this chain.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescription([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription, [JetBrains.Annotations.NotNull] Opc.Ua.BrowseDescription browseDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");
            ContractUtils.RequiresNotNull(browseDescription, "browseDescription");

            return CheckReferenceDescriptionTypeDefinition(referenceDescription, browseDescription)
                && CheckReferenceDescriptionReferenceTypeId(referenceDescription, browseDescription)
                && CheckReferenceDescriptionIsForward(referenceDescription, browseDescription)
                && CheckReferenceDescriptionCloseLoopNodeId(referenceDescription, browseDescription)
                && CheckReferenceDescriptionCloseLoopReferenceTypeId(referenceDescription, browseDescription);
        }

        /// <summary>
        /// Passes when the request did not ask for TypeDefinition in its ResultMask. When it did
        /// ask, the reference must carry a non-null TypeDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionTypeDefinition([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription, [JetBrains.Annotations.NotNull] Opc.Ua.BrowseDescription browseDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");
            ContractUtils.RequiresNotNull(browseDescription, "browseDescription");

            // ResultMask is narrowed to a byte before the test; the BrowseResultMask flags used in
            // this class all fit in the low byte, so the bit test still sees them.
            bool shouldCheckTypeDefinition =
                ((byte) (browseDescription.ResultMask & (byte) Opc.Ua.BrowseResultMask.TypeDefinition) != 0);

            return !shouldCheckTypeDefinition || !Opc.Ua.NodeId.IsNull(referenceDescription.TypeDefinition);
        }

        /// <summary>
        /// Same pattern as the type-definition check: when ReferenceTypeId is requested in the
        /// ResultMask, the reference must carry a non-null ReferenceTypeId, and otherwise it
        /// passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionReferenceTypeId([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription, [JetBrains.Annotations.NotNull] Opc.Ua.BrowseDescription browseDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");
            ContractUtils.RequiresNotNull(browseDescription, "browseDescription");

            bool shouldCheckReferenceType =
                ((byte) (browseDescription.ResultMask & (byte) Opc.Ua.BrowseResultMask.ReferenceTypeId) != 0);

            return !shouldCheckReferenceType || !Opc.Ua.NodeId.IsNull(referenceDescription.ReferenceTypeId);
        }

        /// <summary>
        /// Direction check, applied only when the IsForward bit is set in the ResultMask. For
        /// example, a request with BrowseDirection.Inverse and a reference with IsForward true
        /// compares true with false, so the reference is rejected.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionIsForward([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription, [JetBrains.Annotations.NotNull] Opc.Ua.BrowseDescription browseDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");
            ContractUtils.RequiresNotNull(browseDescription, "browseDescription");

            bool shouldCheckReferenceType =
                ((byte) (browseDescription.ResultMask & (byte) Opc.Ua.BrowseResultMask.IsForward) != 0);

            // IsForward must agree with the requested direction. With BrowseDirection.Both,
            // either value passes.
            return !shouldCheckReferenceType || browseDescription.BrowseDirection == Opc.Ua.BrowseDirection.Both || (referenceDescription.IsForward == (browseDescription.BrowseDirection == Opc.Ua.BrowseDirection.Forward));
        }

        /// <summary>
        /// True when the reference names a target node. NodeId.IsNull treats a null reference and a
        /// null NodeId value as missing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionNodeId([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");

            return (!Opc.Ua.NodeId.IsNull(referenceDescription.NodeId));
        }

        /// <summary>
        /// True when the reference has a browse name; QualifiedName.IsNull treats both a null
        /// reference and a null qualified name as missing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionBrowseName([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");

            return !Opc.Ua.QualifiedName.IsNull(referenceDescription.BrowseName);
        }

        /// <summary>
        /// Only a null DisplayName is rejected. A LocalizedText object whose text is empty still
        /// passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionDisplayName([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");

            bool hasDisplayName = (referenceDescription.DisplayName != null);
            return hasDisplayName;
        }

        /// <summary>
        /// The reference's NodeClass bit must overlap the request's mask after
        /// GetEffectiveNodeClassMask. Example: mask 0 becomes uint.MaxValue, so every node class
        /// with a nonzero value matches, while a NodeClass of 0 never matches any mask.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckReferenceDescriptionNodeClass([JetBrains.Annotations.NotNull] Opc.Ua.ReferenceDescription referenceDescription, [JetBrains.Annotations.NotNull] Opc.Ua.BrowseDescription browseDescription)
        {
            ContractUtils.RequiresNotNull(referenceDescription, "referenceDescription");
            ContractUtils.RequiresNotNull(browseDescription, "browseDescription");

            uint effectiveNodeClassMask = GetEffectiveNodeClassMask(browseDescription.NodeClassMask);
            bool isNodeClassMatching = ((uint) referenceDescription.NodeClass & effectiveNodeClassMask) != 0;
            return isNodeClassMatching;
        }

        /// <summary>
        /// A zero NodeClassMask means no filter, so it is widened to all bits. Any nonzero mask is
        /// used as given.
        /// </summary>
        private static uint GetEffectiveNodeClassMask(uint nodeClassMask)
        {
            return (nodeClassMask != 0) ? nodeClassMask : uint.MaxValue;
        }

        /// <summary>
        /// Executes a Browse Next loop.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static Exception BrowseNextLoop([JetBrains.Annotations.NotNull] Opc.Ua.Client.Session session, [JetBrains.Annotations.NotNull] BrowseDescriptionCollection continuationOperations,
            [JetBrains.Annotations.NotNull] ByteStringCollection continuationPoints, [JetBrains.Annotations.NotNull] IDictionary<BrowseDescription, ReferenceDescriptionCollection> referenceDescriptionDictionary,
            bool checkBrowseResults, bool sanitizeReferenceDescriptions)
        {
            // The operations and points collections are parallel: the continuation point at
            // position i belongs to the browse operation at position i. Results are matched back
            // to operations by that position.
            ContractUtils.RequiresNotNull(session, "session");
            ContractUtils.RequiresNotNull(continuationOperations, "continuationOperations");
            ContractUtils.RequiresNotNull(continuationPoints, "continuationPoints");
            ContractUtils.RequiresNotNull(referenceDescriptionDictionary, "referenceDescriptionDictionary");

            BrowseResultCollection results = null;
            DiagnosticInfoCollection diagnosticsInfoCollection = null;
            // The first delegate only adds the point count to the call diagnostics. The second
            // performs the call. A non-null return value is treated as failure.
            var invocationResult = Invocation.Invoke(

                delegate(Call diagnostics) { diagnostics.Details = $"Count = {continuationPoints.Count}"; },

                delegate()
                {
                    // The null request header and releaseContinuationPoints = false ask the server
                    // for the next batch of references instead of discarding the points.
                    session.BrowseNext(null, false, continuationPoints, out results, out diagnosticsInfoCollection);
                }
            );
            // When the call fails, every point passed in is released before the error is returned,
            // so the server is not left holding them.
            if (invocationResult != null)
            {
                // Release points, ignore exceptions
                ReleaseContinuationPoints(session, continuationPoints);

                return invocationResult;
            }

            // Check result
            invocationResult = Invocation.Invoke(
            
                delegate(Call diagnostics) { diagnostics.Details = ((results == null) ? "" : $"results.Count = {results.Count}"); },
            
                delegate()
                {
                    if (checkBrowseResults)
                        ClientBase.ValidateResponse(results, continuationPoints);
                }
            );
            if (invocationResult != null)
            {
                // Release points, ignore exceptions
                ReleaseContinuationPoints(session, continuationPoints);

                return invocationResult;
            }

            // Check that count is the same 
            if (results != null && results.Count != continuationOperations.Count)
            {
                return new CountMismatchException($"results.Count ({results.Count}) != continuationOperations.Count ({continuationOperations.Count})");
            }

            // Prepare for another loop
            BrowseDescriptionCollection nextContinuationOperations = new BrowseDescriptionCollection();
            // Collections for the next round are built fresh. Only operations whose result still
            // carries a continuation point go into them.
            ByteStringCollection nextContinuationPoints = new ByteStringCollection();
            // Merge only non-failed
            if (results != null)
                for (int index = 0; index < results.Count; index++)
                {
                    // Results without references add nothing to the dictionary. Their continuation
                    // point, if any, is still followed below.
                    if (results[index].References != null)
                    {
                        BrowseDescription browseDescription = continuationOperations[index];
                        // GetBrowseCollection supplies the dictionary entry for this
                        // BrowseDescription. References from every round are appended to that
                        // entry, so repeated rounds for the same operation accumulate in order.
                        GetBrowseCollection(referenceDescriptionDictionary, browseDescription).AddRange(
                            sanitizeReferenceDescriptions ?
                                SanitizeReferenceDescriptions(results[index].References, browseDescription) :
                                results[index].References);
                    }
                    // Example: three operations where only the second result has a continuation
                    // point. The next round sends one point for the second operation alone.
                    if (results[index].ContinuationPoint != null)
                    {
                        nextContinuationOperations.Add(continuationOperations[index]);
                        nextContinuationPoints.Add(results[index].ContinuationPoint);
                    }
                }

            // Loop
            if (nextContinuationPoints.Count > 0)
                return BrowseNextLoop(session, nextContinuationOperations, nextContinuationPoints, referenceDescriptionDictionary, checkBrowseResults, sanitizeReferenceDescriptions);

            // Null means every round succeeded and all references were merged.
            return null;
        }

        /// <summary>
        /// Releases continuation points.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static void ReleaseContinuationPoints([JetBrains.Annotations.NotNull] Opc.Ua.Client.Session session, [JetBrains.Annotations.NotNull] ICollection<byte[]> continuationPoints)
        {
            // Used on failure paths in BrowseNextLoop. Any error from releasing is not passed back
            // to the caller.
            ContractUtils.RequiresNotNull(session, "session");
            ContractUtils.RequiresNotNull(continuationPoints, "continuationPoints");

            // The points are copied into the SDK collection type that BrowseNext accepts.
            ByteStringCollection continuationPointCollection = new ByteStringCollection(continuationPoints);

            BrowseResultCollection results;
            DiagnosticInfoCollection diagnosticsInfoCollection;
            // The return value of TryInvoke and the out results are discarded. A failed release
            // has no effect on the caller.
            Invocation.TryInvoke(

                delegate(Call diagnostics) { diagnostics.Details = $"Count = {continuationPointCollection.Count}"; },

                delegate()
                {
                    // releaseContinuationPoints = true asks the server to free the points instead
                    // of returning more references.
                    session.BrowseNext(null, true, continuationPointCollection,
                        out results, out diagnosticsInfoCollection);
                }
            );
        }

        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static ReferenceDescriptionCollection SanitizeReferenceDescriptions([JetBrains.Annotations.NotNull] ReferenceDescriptionCollection references, [JetBrains.Annotations.NotNull] BrowseDescription browseDescription)
        {
            // Returns a new collection holding the same references in the same order.
            // browseDescription is only checked for null here, and no reference is filtered out.
            ContractUtils.RequiresNotNull(references, "references");
            ContractUtils.RequiresNotNull(browseDescription, "browseDescription");
            ContractUtils.EnsuresNotNullResult<Opc.Ua.ReferenceDescriptionCollection>();

            ReferenceDescriptionCollection result = new ReferenceDescriptionCollection();
            foreach (ReferenceDescription reference in references)
            {
                result.Add(reference);
            }
            return result;
        }

        /// <summary>
        /// Returns all message security modes.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static HashSet<MessageSecurityMode> AllMessageSecurityModes
        {
            // Builds a new set from every value of the MessageSecurityMode enum on each read. A
            // caller can therefore change the returned set without affecting later reads.
            get
            {
                ContractUtils.EnsuresNotNullResult<HashSet<MessageSecurityMode>>();

                IEnumerable<MessageSecurityMode> sdkMessageSecurityModes =
                    Enum.GetValues(typeof(MessageSecurityMode)).Cast<MessageSecurityMode>();
                return new HashSet<MessageSecurityMode>(sdkMessageSecurityModes);
            }
        }

        /// <summary>
        /// Selects the best endpoint.
        /// </summary>
        /// <returns>Selected endpoint.</returns>
        [CanBeNull]
        [Obsolete, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static Exception SelectEndpoint(
            [JetBrains.Annotations.NotNull] string discoveryUrl,
            [JetBrains.Annotations.NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            Sign securityPreference,
            [CanBeNull] out EndpointDescription sdkEndpointDescription)
        {
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
            ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");

            sdkEndpointDescription = null;
            
            return null;
        }

        /// <summary>
        /// Queries every URI produced by GetDiscoveryUris and returns the first result whose
        /// Exception is null. If none succeeds, it returns the first result, so the error reported
        /// comes from the first URI. ToList runs all candidates before the choice is made, even
        /// when the first one succeeds. GetDiscoveryUris always yields at least one URI, so First
        /// has an element. new Uri throws for a string that is not a valid absolute URI.
        /// </summary>
        [JetBrains.Annotations.NotNull, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static SelectEndpointResult SelectEndpoint(
            [JetBrains.Annotations.NotNull] string discoveryUrl,
            [JetBrains.Annotations.NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [JetBrains.Annotations.NotNull] HashSet<MessageSecurityMode> allowedMessageSecurityModes,
            bool allowZeroLevel,
            Sign securityPreference,
            bool enforceSameSite,
            bool enforceSamePort,
            [JetBrains.Annotations.NotNull] string requiredSecurityPolicyUri,
            int millisecondsTimeout)
        {
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
            ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");
            ContractUtils.RequiresNotNull(allowedMessageSecurityModes, "allowedMessageSecurityModes");
            ContractUtils.RequiresNotNull(requiredSecurityPolicyUri, "requiredSecurityPolicyUri");
            ContractUtils.EnsuresNotNullResult<SelectEndpointResult>();

            IEnumerable<SelectEndpointResult> results = (from discoveryUri in ClientUtils.GetDiscoveryUris(new Uri(discoveryUrl))
                select ClientUtils.SelectEndpoint(discoveryUri, discoveryUrl, sdkApplicationConfiguration, endpointDescriptionChecks, allowedMessageSecurityModes, allowZeroLevel, securityPreference, enforceSameSite, enforceSamePort, requiredSecurityPolicyUri, millisecondsTimeout)).ToList();

            // Success is judged only by a null Exception. Example: for a URL ending in "#http",
            // both candidate URIs fail, and the http one is returned because it comes first.
            List<SelectEndpointResult> successfulResults = (from result in results where result.Exception == null select result).ToList();
            if (successfulResults.Count >= 1)
                return successfulResults.First();

            return results.First();
        }

        /// <summary>
        /// Only checks its arguments for null; securityPreference is not read here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static void CheckSelectedEndpoint(
            [JetBrains.Annotations.NotNull] EndpointDescription selectedEndpoint,
            [JetBrains.Annotations.NotNull] string discoveryUrl,
            Sign securityPreference)
        {
            ContractUtils.RequiresNotNull(selectedEndpoint, "selectedEndpoint");
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
        }

        /// <summary>
        /// Preference score for one endpoint, computed by CalculateSecurityLevel from its security
        /// mode, policy URI and the caller's securityPreference. The same score orders candidates
        /// in SelectEndpointInternal and appears as "sl" in the report.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static int ComputeSdkEndpointDescriptionPreference([JetBrains.Annotations.NotNull] EndpointDescription endpoint, Sign securityPreference)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");

            return CalculateSecurityLevel(endpoint.SecurityMode, endpoint.SecurityPolicyUri, securityPreference);
        }

        /// <summary>
        /// Iterator method, so the argument check and the fragment test run only when the sequence
        /// is enumerated, not when the method is called.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private static IEnumerable<Uri> GetDiscoveryUris([JetBrains.Annotations.NotNull] Uri uri)
        {
            ContractUtils.RequiresNotNull(uri, "uri");
            ContractUtils.EnsuresNotNullResult<IEnumerable<Uri>>();

            // The fragment is lower-cased with the invariant culture, so "#http" and "#HTTP" take
            // the same branch.
            switch (uri.Fragment.ToLower(CultureInfo.InvariantCulture))
            {
                case "#http":
                    yield return new Uri("http://" + uri.Authority + uri.AbsolutePath);
                    yield return new Uri("https://" + uri.Authority + uri.AbsolutePath);
                    break;
                // Any other fragment, or none at all, leaves the URI as the only candidate,
                // unchanged.
                default:
                    yield return uri;
                    break;
            }
        }

        /// <summary>
        /// Ordinal, case-sensitive prefix test against the opc.tcp scheme string, so an upper-case
        /// scheme does not match.
        /// </summary>
        private static bool IsEndpointUrlSchemeSupported([JetBrains.Annotations.NotNull] string endpointUrlString)
        {
            ContractUtils.RequiresNotNull(endpointUrlString, "endpointUrlString");
            return (endpointUrlString.StartsWith(Utils.UriSchemeOpcTcp, StringComparison.Ordinal));
        }

        /// <summary>
        /// An empty required URI allows every policy. Otherwise the endpoint's policy must equal it
        /// exactly under ordinal comparison.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "securityPolicyUri")]
        private static bool IsSecurityPolicyUriAllowed([JetBrains.Annotations.NotNull] string securityPolicyUri, [JetBrains.Annotations.NotNull] string requiredSecurityPolicyUri)
        {
            ContractUtils.RequiresNotNull(securityPolicyUri, "securityPolicyUri");
            ContractUtils.RequiresNotNull(requiredSecurityPolicyUri, "requiredSecurityPolicyUri");

            return string.IsNullOrEmpty(requiredSecurityPolicyUri) || requiredSecurityPolicyUri.Equals(securityPolicyUri, StringComparison.Ordinal);
        }

        /// <summary>
        /// Rejects any policy URI that contains "sha256" in any letter case. Example: a URI ending
        /// in "Basic256Sha256" returns false, while one ending in "Basic256" returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool IsSecurityPolicyUriSupported([JetBrains.Annotations.NotNull] string securityPolicyUri)
        {
            ContractUtils.RequiresNotNull(securityPolicyUri, "securityPolicyUri");

            return !securityPolicyUri.ToLower(CultureInfo.InvariantCulture).Contains("sha256");
        }

        /// <summary>
        /// Returns true for every non-null transport profile URI.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "transportProfileUri")]
        private static bool IsTransportProfileUriAllowed([JetBrains.Annotations.NotNull] string transportProfileUri)
        {
            ContractUtils.RequiresNotNull(transportProfileUri, "transportProfileUri");

            return true;
        }

        /// <summary>
        /// Returns true for every non-null transport profile URI; only the null check can fail.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "transportProfileUri")]
        private static bool IsTransportProfileUriSupported([JetBrains.Annotations.NotNull] string transportProfileUri)
        {
            ContractUtils.RequiresNotNull(transportProfileUri, "transportProfileUri");
            return true;
        }

        /// <summary>
        /// Builds a copy of the endpoint with its URL optionally moved to the discovery host and
        /// port. Only URL, security mode, policy, transport profile and server are set on the copy;
        /// every other property keeps the EndpointDescription default.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static EndpointDescription NormalizeEndpoint([JetBrains.Annotations.NotNull] EndpointDescription endpoint,
            [JetBrains.Annotations.NotNull] Uri discoveryUri, bool enforceSameSite, bool enforceSamePort)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(discoveryUri, "discoveryUri");
            ContractUtils.EnsuresNotNullResult<EndpointDescription>();

            // new Uri throws when EndpointUrl is not a valid absolute URI.
            var endpointUri = new Uri(endpoint.EndpointUrl);

            string correctedEndpointUri = endpointUri.AbsoluteUri;

            string endpointAbsoluteUriAsText = endpointUri.AbsoluteUri;
            if (enforceSameSite)
                correctedEndpointUri =
                    endpointAbsoluteUriAsText.Replace(endpointUri.Scheme + "://" + endpointUri.Host,
                        discoveryUri.Scheme + "://" + discoveryUri.Host);

            if (enforceSamePort)
                correctedEndpointUri = correctedEndpointUri.Replace(":" + endpointUri.Port + "/",
                    ":" + discoveryUri.Port + "/");

            return new EndpointDescription
            {
                EndpointUrl = correctedEndpointUri,
                SecurityMode = endpoint.SecurityMode,
                SecurityPolicyUri = endpoint.SecurityPolicyUri,
                TransportProfileUri = endpoint.TransportProfileUri,
                Server = endpoint.Server
            };
        }

        /// <summary>
        /// Returns the same score as ComputeSdkEndpointDescriptionPreference. It also reports the
        /// server's application name text through detail, but only when the server is a Server or
        /// DiscoveryServer; otherwise detail stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static int SdkEndpointDescriptionPreference([JetBrains.Annotations.NotNull] EndpointDescription endpoint, Sign securityPreference, [CanBeNull] out string detail)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");

            detail = null;
            if (endpoint.Server != null &&
                (endpoint.Server.ApplicationType == ApplicationType.Server ||
                 endpoint.Server.ApplicationType == ApplicationType.DiscoveryServer))
                detail = endpoint.Server.ApplicationName?.Text;

            return ComputeSdkEndpointDescriptionPreference(endpoint, securityPreference);
        }

        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static SelectEndpointResult SelectEndpoint(
            [JetBrains.Annotations.NotNull] Uri discoveryUri,
            [JetBrains.Annotations.NotNull] string discoveryUrlString,
            [JetBrains.Annotations.NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [JetBrains.Annotations.NotNull] HashSet<MessageSecurityMode> allowedMessageSecurityModes,
            bool allowZeroLevel,
            Sign securityPreference,
            bool enforceSameSite,
            bool enforceSamePort,
            [JetBrains.Annotations.NotNull] string requiredSecurityPolicyUri,
            int millisecondsTimeout)
        {
            // Per-URI step of the public SelectEndpoint. The enforce flags and millisecondsTimeout
            // are accepted here but not passed on to SelectEndpointInternal.
            ContractUtils.RequiresNotNull(discoveryUri, "discoveryUri");
            ContractUtils.RequiresNotNull(discoveryUrlString, "discoveryUrlString");
            ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");
            ContractUtils.RequiresNotNull(allowedMessageSecurityModes, "allowedMessageSecurityModes");
            ContractUtils.RequiresNotNull(requiredSecurityPolicyUri, "requiredSecurityPolicyUri");
            ContractUtils.EnsuresNotNullResult<SelectEndpointResult>();

            // EndpointConfiguration.Create runs inside ClientUtils.Invoke; its result is passed on
            // as the endpoint configuration.
            EndpointConfiguration configuration = null;
            ClientUtils.Invoke(

                delegate(Call diagnostics) { },

                delegate()
                {
                    configuration = EndpointConfiguration.Create();
                }
            );

            // Restricts eligible endpoints to URLs with the opc.tcp scheme.
            string allowedScheme = Utils.UriSchemeOpcTcp;

            return ClientUtils.SelectEndpointInternal(discoveryUri, configuration, discoveryUrlString, sdkApplicationConfiguration, endpointDescriptionChecks,
                allowedScheme, allowedMessageSecurityModes, allowZeroLevel, securityPreference, requiredSecurityPolicyUri);
        }

        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static SelectEndpointResult SelectEndpointInternal(
            [JetBrains.Annotations.NotNull] Uri discoveryUri,
            [JetBrains.Annotations.NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [JetBrains.Annotations.NotNull] string discoveryUrlString,
            [JetBrains.Annotations.NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            EndpointDescriptionChecks endpointDescriptionChecks,
            [JetBrains.Annotations.NotNull] string allowedScheme,
            [JetBrains.Annotations.NotNull] ICollection<MessageSecurityMode> allowedMessageSecurityModes,
            bool allowZeroLevel,
            Sign securityPreference,
            [JetBrains.Annotations.NotNull] string requiredSecurityPolicyUri)
        {
            ContractUtils.RequiresNotNull(discoveryUri, "discoveryUri");
            ContractUtils.RequiresNotNull(sdkEndpointConfiguration, "sdkEndpointConfiguration");
            ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");
            ContractUtils.RequiresNotNull(discoveryUrlString, "discoveryUrlString");
            ContractUtils.RequiresNotNull(allowedScheme, "allowedScheme");
            ContractUtils.RequiresNotNull(allowedMessageSecurityModes, "allowedMessageSecurityModes");
            ContractUtils.RequiresNotNull(requiredSecurityPolicyUri, "requiredSecurityPolicyUri");
            ContractUtils.EnsuresNotNullResult<SelectEndpointResult>();

            // Only opc.tcp discovery URIs are queried. The http and https URIs that
            // GetDiscoveryUris produces fall to the default branch, which returns a result with
            // EndpointCriteriaNotSatisfiedException.
            switch (discoveryUri.Scheme)
            {
                case "opc.tcp":
                {
                    Exception exception = null;
                    // GetEndpoints is asked with a single profile filter entry holding the opc.tcp
                    // scheme string.
                    StringCollection profileUris = new StringCollection
                    {
                        Utils.UriSchemeOpcTcp
                    };

                    EndpointDescriptionCollection sdkEndpointDescriptionCollection = null;

                    // The discovery client comes from the application configuration. Its
                    // GetEndpoints call runs inside Invocation.Invoke, which returns any error
                    // instead of throwing it.
                    ISdkDiscoveryClient client = sdkApplicationConfiguration.CreateSdkDiscoveryClient();
                    exception = Invocation.Invoke(

                        delegate(Call diagnostics) { diagnostics.Details = $"profileUris = {profileUris}"; },

                        delegate()
                        {
                            sdkEndpointDescriptionCollection = client.GetEndpoints(profileUris);
                        }
                    );

                    // A null collection ends selection with a result carrying the GetEndpoints
                    // error, or EndpointCriteriaNotSatisfiedException when there is none.
                    if (sdkEndpointDescriptionCollection == null)
                        return new SelectEndpointResult { Exception = exception ?? new EndpointCriteriaNotSatisfiedException(discoveryUrlString) };

                    // Each endpoint is paired with its position in the server's list before
                    // filtering, so the check predicate receives the original index. ToList runs
                    // this first filter once. The reason strings from both predicates are
                    // discarded.
                    List<Toolkit.IndexedItem<EndpointDescription>> checkedEndpointItems = 
                        (from x in sdkEndpointDescriptionCollection.Select((Value, Index) => new Toolkit.IndexedItem<EndpointDescription>(Index, Value))
                         where ClientUtils.CheckSdkEndpointDescription(x.Item, discoveryUrlString, x.Index, endpointDescriptionChecks, out var reason)
                         select x).ToList();

                    // This eligibility filter is deferred. It runs again each time sortedItems is
                    // enumerated, which happens both for the selection and for the report.
                    IEnumerable<Toolkit.IndexedItem<EndpointDescription>> eligibleEndpointItems =
                        from x in checkedEndpointItems
                            where ClientUtils.IsSdkEndpointDescriptionEligible(x.Item, allowedScheme, allowedMessageSecurityModes, allowZeroLevel, requiredSecurityPolicyUri, out var reason) select x;

                    // The key is the negated preference, so higher scores sort first. OrderBy is
                    // stable, so ties keep the server's order. Example: scores 5, 20, 20 at
                    // indices 0, 1, 2 give keys -5, -20, -20 and the order 1, 2, 0.
                    IOrderedEnumerable<Toolkit.IndexedItem<EndpointDescription>> sortedItems =
                        eligibleEndpointItems.OrderBy(delegate(Toolkit.IndexedItem<EndpointDescription> item)
                        {
                            string detail;
                            return -ClientUtils.SdkEndpointDescriptionPreference(item.Item, securityPreference, out detail);
                        });

                    Toolkit.IndexedItem<EndpointDescription> sdkSelectedEndpoint = sortedItems.FirstOrDefault();

                    // No endpoint passed the checks and eligibility filters. The exception
                    // variable is null here, so this path always reports
                    // EndpointCriteriaNotSatisfiedException.
                    if (sdkSelectedEndpoint == null)
                        return new SelectEndpointResult
                        {
                            SdkEndpointDescription = null,
                            SdkEndpointDescriptionCollection = null,
                            Exception =
                                exception ??
                                new EndpointCriteriaNotSatisfiedException(discoveryUrlString),
                        };

                    // The selected endpoint is returned as the server sent it; its URL is not
                    // rewritten here.
                    EndpointDescription adjustedSdkEndpointDescription = sdkSelectedEndpoint.Item;

                    // On success all four properties are set. SdkEndpointDescriptionCollection
                    // holds the full server list before filtering, not only the eligible entries.
                    return new SelectEndpointResult
                    {
                        SdkEndpointDescription = adjustedSdkEndpointDescription,
                        SdkEndpointDescriptionCollection = sdkEndpointDescriptionCollection,
                        Exception = null,
                        Report = string.Join(", ",
                            from x in sortedItems
                                let detail = (x.Item.Server != null && x.Item.Server.ApplicationName != null) ?
                                      x.Item.Server.ApplicationName.Text : 
                                   null
                                let securityLevelDelta = ComputeSdkEndpointDescriptionPreference(x.Item, securityPreference)
                                select string.Format("[{0} (sl={1:d}, {2}), {3}, {4}, {5}, ({6})]", x.Item.EndpointUrl, securityLevelDelta, (securityLevelDelta >= 0) ? "preferred" : "not preferred", x.Item.SecurityMode, x.Item.SecurityPolicyUri, x.Item.TransportProfileUri, detail)),
                    };
                }
                // Other schemes are not queried, so the result carries an exception and the
                // public overload does not count it as successful.
                default:
                    return new SelectEndpointResult { Exception = new EndpointCriteriaNotSatisfiedException(discoveryUrlString) };
            }
        }

        /// <summary>
        /// Result of endpoint selection. A null Exception marks success, and the public
        /// SelectEndpoint uses it to choose among the per-URI results.
        /// </summary>
        internal class SelectEndpointResult
        {
            /// <summary>
            /// Null on success. On failure it holds the discovery error or an
            /// EndpointCriteriaNotSatisfiedException, and the other properties stay null.
            /// </summary>
            [CanBeNull]
            public Exception Exception { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }

            /// <summary>
            /// The complete endpoint list returned by discovery. It is set only on success.
            /// </summary>
            [CanBeNull]
            public EndpointDescriptionCollection SdkEndpointDescriptionCollection { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }

            /// <summary>
            /// The highest-ranked eligible endpoint. It is set only on success.
            /// </summary>
            [CanBeNull]
            public EndpointDescription SdkEndpointDescription { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }

            /// <summary>
            /// Readable ranking of the eligible endpoints with scores and server names. It is set
            /// only on success.
            /// </summary>
            [CanBeNull]
            public string Report { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }
        }
    }
}
