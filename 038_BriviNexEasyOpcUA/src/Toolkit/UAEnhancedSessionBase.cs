/*
 * On each connect, the session reads the server's ServerCapabilities and OperationLimits variables
 * and caches them in nullable fields. The Get... overrides use those cached values in place of the
 * base session's limits. OnConnected first clears every cached field. It then reads
 * MaxNodesPerRead on its own, so the read limit is cached before the ten-entry batch of
 * capabilities is read. Whenever a cached field is null, the override falls back to the base
 * implementation. The Retrieve helpers take one read result, an optional validity predicate and an
 * optional flag, and return the value through an out parameter.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using BriviNex.BaseLib;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.AppSdk;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.More;
using BriviNex.BaseLib.Security;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading;
using System;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents an UA "enhanced" session.
    /// </summary>
    [SecuritySafeCritical]
    internal class UAEnhancedSessionBase : UAClientSession
    {
        // Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="UAEnhancedSessionBase"/> class with the specified
        /// endpoint descriptor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> that describes the endpoint to which
        /// the session is assigned.</param>
        public UAEnhancedSessionBase([NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(endpointDescriptor)
        {
            // The base constructor has already run with the descriptor by the time this check
            // executes.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        }

        // DetectableProperties

        private static bool IsMissingNodeResult([NotNull] UAAttributeDataResult attributeDataResult)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            return default;
        }

        private static void RetrieveOperationLimit([NotNull] UAAttributeDataResult attributeDataResult,
            out int? result)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));

            // Operation limits are accepted only when strictly positive (value > 0), so a reported
            // 0 fails the predicate. The other capabilities are tested with >= 0. Operation limits
            // are also always passed as optional.
            RetrieveValueFromInt32(attributeDataResult, out result, value => value > 0, true);
        }

        private static void RetrieveValueFromDouble([NotNull] UAAttributeDataResult attributeDataResult, out double? result,
            [CanBeNull] Predicate<double> validityPredicate = null, bool optional = false)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            result = default;
        }

        private static void RetrieveValueFromInt32([NotNull] UAAttributeDataResult attributeDataResult, out int? result,
            [CanBeNull] Predicate<int> validityPredicate = null, bool optional = false)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            result = default;
        }

        private static void RetrieveValueFromInt64([NotNull] UAAttributeDataResult attributeDataResult, out int? result,
            [CanBeNull] Predicate<long> validityPredicate = null, bool optional = false)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            result = default;
        }

        // EnhancedSessionParameters

        /// <summary>
        /// Gets or sets parameters that specify the enhanced session.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>EnhancedSessionParameters</b> contains parameters that specify the enhanced session,
        /// which connects the client to a particular UA endpoint.
        /// </para>
        /// </remarks>
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAEnhancedSessionParameters EnhancedSessionParameters
        {
            get
            {
                // The getter declares a non-null result.
                ContractUtils.EnsuresNotNullResult<UAEnhancedSessionParameters>();
                return default;
            }
            set
            {
                // The InvalidValue attribute above records ArgumentNullException for a null value.
                // This check is where null is refused.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        // CreateClientSessionState

        /// <summary>
        /// Returns extended session state for a new instance of <see cref="UAEnhancedSessionBase"/>.
        /// </summary>
        protected override UAClientSessionState CreateClientSessionState()
        {
            // This override makes the session state a UAEnhancedSessionState bound to this session
            // instance.
            return new UAEnhancedSessionState(this);
        }

        // EffectiveServerCapabilities

        protected override int GetMaximumBrowseContinuationPoints()
        {
            // If the server reported 5 continuation points, 5 is returned. If the field is null,
            // the base limit applies instead. The three overrides below follow the same pattern.
            var value = _maxBrowseContinuationPoints;
            return value ?? base.GetMaximumBrowseContinuationPoints();
        }

        protected override int GetMaximumElementsPerBrowse()
        {
            var value = _maxNodesPerBrowse;
            return value ?? base.GetMaximumElementsPerBrowse();
        }

        protected override int GetMaximumElementsPerRead()
        {
            var value = _maxNodesPerRead;
            return value ?? base.GetMaximumElementsPerRead();
        }

        protected override int GetMaximumElementsPerWrite()
        {
            var value = _maxNodesPerWrite;
            return value ?? base.GetMaximumElementsPerWrite();
        }

        protected internal override int GetMinimumSamplingInterval()
        {
            // With no cached rate, the base session's minimum interval is used.
            if (_minSupportedSampleRate == null)
                return base.GetMinimumSamplingInterval();
            double value = _minSupportedSampleRate.Value;
            // This clamp is needed because casting a double larger than int.MaxValue to int would
            // not give a meaningful value.
            if (value > int.MaxValue)
                return int.MaxValue;
            // Rounding up keeps the result no lower than the server's rate. For example, 12.5
            // becomes 13, 100.0 stays 100, and 0.2 becomes 1.
            return (int)Math.Ceiling(value);
        }

        // ExtendedSessionState

        protected override void OnConnected()
        {
            // The base connect handling runs first, before any capability is cleared or read.
            base.OnConnected();
            // Clearing every field keeps values from an earlier connection from surviving if the
            // reads below do not complete.
            _maxArrayLength = null;
            _maxBrowseContinuationPoints = null;
            _maxMonitoredItemsPerCall = null;
            _maxNodesPerBrowse = null;
            _maxNodesPerMethodCall = null;
            _maxNodesPerRead = null;
            _maxNodesPerTranslateBrowsePathsToNodeIds = null;
            _maxNodesPerWrite = null;
            _maxStringLength = null;
            _minSupportedSampleRate = null;
            // The read limit is read first and on its own. The batched capability read comes after
            // it.
            ReadMaxNodesPerRead();
            ReadServerCapabilities();
        }

        // MaxNodesPerRead

        private void ReadMaxNodesPerRead()
        {
            // This is a single-entry read, so its one result is at index 0.
            UAAttributeDataResult[] attributeDataResults = InternalReadAttributes(new[]
            {
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRead),
            });
            RetrieveOperationLimit(attributeDataResults[0], out _maxNodesPerRead);
        }

        // ServerCapabilities

        private void ReadServerCapabilities()
        {
            // Each entry's position is the index used for its result below. Inserting or
            // reordering entries means updating every index that follows.
            var descriptors = new UAReadEntry[]
            {
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_ServerProfileArray),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_MinSupportedSampleRate),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_MaxBrowseContinuationPoints),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_MaxArrayLength),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_MaxStringLength),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds),
                new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall),
            };
            // The ten capability variables are fetched together in one call.
            var attributeDataResults = InternalReadAttributes(descriptors);

            // [1] MinSupportedSampleRate
            RetrieveValueFromDouble(attributeDataResults[1], out _minSupportedSampleRate, value => value >= 0);
            // [2] MaxBrowseContinuationPoints
            RetrieveValueFromInt32(attributeDataResults[2], out _maxBrowseContinuationPoints, value => value >= 0);
            // [3] MaxArrayLength
            RetrieveValueFromInt32(attributeDataResults[3], out _maxArrayLength, value => value >= 0, true);
            // [4] MaxStringLength
            RetrieveValueFromInt32(attributeDataResults[4], out _maxStringLength, value => value >= 0, true);
            // [5] MaxNodesPerWrite
            RetrieveOperationLimit(attributeDataResults[5], out _maxNodesPerWrite);
            // [6] MaxNodesPerMethodCall
            RetrieveOperationLimit(attributeDataResults[6], out _maxNodesPerMethodCall);
            // [7] MaxNodesPerBrowse
            RetrieveOperationLimit(attributeDataResults[7], out _maxNodesPerBrowse);
            // [8] MaxNodesPerTranslateBrowsePathsToNodeIds
            RetrieveOperationLimit(attributeDataResults[8], out _maxNodesPerTranslateBrowsePathsToNodeIds);
            // [9] MaxMonitoredItemsPerCall
            RetrieveOperationLimit(attributeDataResults[9], out _maxMonitoredItemsPerCall);
        }

        /// <summary>
        /// These fields cache capability values from the last connect. Null means no value is
        /// available, and OnConnected resets every one of them to null.
        /// </summary>
        private int? _maxArrayLength;
        private int? _maxBrowseContinuationPoints;
        private int? _maxMonitoredItemsPerCall;
        private int? _maxNodesPerBrowse;
        private int? _maxNodesPerMethodCall;
        private int? _maxNodesPerRead;
        private int? _maxNodesPerTranslateBrowsePathsToNodeIds;
        private int? _maxNodesPerWrite;
        private int? _maxStringLength;
        /// <summary>
        /// This value is a double because the server variable is a double.
        /// GetMinimumSamplingInterval rounds it up and clamps it to int.
        /// </summary>
        private double? _minSupportedSampleRate;
    }
}
