/*
 * Extends a client session so that, on each connection, it reads the server's advertised
 * capability and operation-limit variables and uses the valid ones in place of the base class
 * defaults. OnConnected clears the cached limits, reads the per-read node limit on its own, and
 * then reads the remaining capabilities in one batch. Each value passes through a Retrieve helper
 * that converts it and checks its range and validity, storing null when anything fails. The
 * overridden getters return a cached limit when one is present and otherwise defer to the base
 * implementation. CreateClientSessionState supplies the matching enhanced state object.
 */
using System;
using System.Linq;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Interop;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    internal class UAEnhancedClientSessionBase : UAClientSession
    {
        public UAEnhancedClientSessionBase([NotNull] IServiceProvider serviceProvider, [NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
        {
        }

        /// <summary>
        /// True only when the read call itself succeeded but the returned attribute data carries
        /// the status code bits 0x8034; a failed read yields false.
        /// </summary>
        private static bool IsMissingNodeResult([NotNull] UAAttributeDataResult attributeDataResult)
        {
            return attributeDataResult.Succeeded && (attributeDataResult.AttributeData.StatusCode.CodeBits == 0x8034);
        }

        /// <summary>
        /// Operation limits must be at least 1, so a server value of 0 or less, or one outside the
        /// int range, leaves the result null and the base default applies.
        /// </summary>
        private static void RetrieveOperationLimit([NotNull] UAAttributeDataResult attributeDataResult, out int? result)
        {
            RetrieveValueFromInt64(attributeDataResult, out result, value => value >= 1, optional: true);
        }

        private static void RetrieveValueFromDouble([NotNull] UAAttributeDataResult attributeDataResult, out double? result, [CanBeNull] Predicate<double> validityPredicate = null, bool optional = false)
        {
            // Null is the fallback result: it stays when the conversion fails or when the
            // predicate rejects the value.
            result = null;
            var exception = UAClientEngine.ObtainDouble(attributeDataResult, out var value);
            if (exception != null)
            {
                if (optional)
                {
                    var missingNode = IsMissingNodeResult(attributeDataResult);
                }
                return;
            }
            // With no predicate, every converted value is kept; with one, a rejected value becomes
            // null, for example -1 under value >= 0.
            result = validityPredicate != null && !validityPredicate(value) ? null : (double?)value;
        }

        private static void RetrieveValueFromInt32([NotNull] UAAttributeDataResult attributeDataResult, out int? result, [CanBeNull] Predicate<int> validityPredicate = null, bool optional = false)
        {
            result = null;
            var exception = UAClientEngine.ObtainInt32(attributeDataResult, out var value);
            if (exception != null)
            {
                if (optional)
                {
                    var missingNode = IsMissingNodeResult(attributeDataResult);
                }
                return;
            }
            result = validityPredicate != null && !validityPredicate(value) ? null : (int?)value;
        }

        private static void RetrieveValueFromInt64([NotNull] UAAttributeDataResult attributeDataResult, out int? result, [CanBeNull] Predicate<long> validityPredicate = null, bool optional = false)
        {
            result = null;
            var exception = UAClientEngine.ObtainInt64(attributeDataResult, out var value);
            if (exception != null)
            {
                if (optional)
                {
                    var missingNode = IsMissingNodeResult(attributeDataResult);
                }
                return;
            }
            // Values that do not fit in int are dropped to null rather than truncated, so
            // 5000000000 gives null.
            if (value < Int32.MinValue || value > Int32.MaxValue)
                return;
            // The predicate sees the original long, which the check above has kept within int
            // range, so the cast cannot overflow.
            result = validityPredicate != null && !validityPredicate(value) ? null : (int?)value;
        }

        /// <summary>
        /// Enhanced client session parameters.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAEnhancedSessionParameters EnhancedSessionParameters
        {
            get { return (UAEnhancedSessionParameters)ClientSessionParameters; }
            // Assigning null leaves the current parameters in place instead of storing null.
            set { ClientSessionParameters = value ?? EnhancedSessionParameters; }
        }

        /// <summary>
        /// Server limits cached per connection; null means the value was not read, could not be
        /// converted or was rejected, and the matching getter then uses the base value.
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
        private double? _minSupportedSampleRate;
        protected override UAClientSessionState CreateClientSessionState()
        {
            return new UAEnhancedClientSessionState(this);
        }

        protected override int GetMaximumBrowseContinuationPoints()
        {
            // Each of these getters prefers the server-reported limit and falls back to the base
            // class value when the cached field is null.
            return _maxBrowseContinuationPoints ?? base.GetMaximumBrowseContinuationPoints();
        }

        protected override int GetMaximumElementsPerBrowse()
        {
            return _maxNodesPerBrowse ?? base.GetMaximumElementsPerBrowse();
        }

        protected override int GetMaximumElementsPerRead()
        {
            return _maxNodesPerRead ?? base.GetMaximumElementsPerRead();
        }

        protected override int GetMaximumElementsPerWrite()
        {
            return _maxNodesPerWrite ?? base.GetMaximumElementsPerWrite();
        }

        protected internal override int GetMinimumSamplingInterval()
        {
            if (!_minSupportedSampleRate.HasValue)
                return base.GetMinimumSamplingInterval();
            // The rate is a double, non-negative by its predicate, and is rounded up, so 0.5 gives
            // 1 and 100.2 gives 101; anything above Int32.MaxValue is clamped before the cast.
            var result = _minSupportedSampleRate.Value;
            if (result > Int32.MaxValue)
                return Int32.MaxValue;
            return (int)Math.Ceiling(result);
        }

        protected override void OnConnected()
        {
            base.OnConnected();
            // The caches are cleared first so that limits from an earlier connection do not
            // survive a reconnect when a read on this connection fails.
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
            // MaxNodesPerRead is read alone before the batch, so GetMaximumElementsPerRead already
            // reflects it when the ten-entry read below runs.
            ReadMaxNodesPerRead();
            ReadServerCapabilities();
        }

        [ElementsNotNull]
        [NotNull]
        protected UAAttributeDataResult[] InternalReadAttributes([ElementsNotNull] [NotNull] UAReadEntry[] readEntryArray)
        {
            // Reads with Int32.MaxValue and no timestamps, then pairs each exception with the data
            // at the same index into one result per entry; Zip stops at the shorter array.
            InternalReadAttributes(readEntryArray, Int32.MaxValue, TimestampsToReturn.Neither,
                out var exceptionArray, out var attributeDataArray, out _);
            var result = exceptionArray.Zip(
                attributeDataArray, (exception, data) => UAAttributeDataResult.Create(exception, data)).ToArray();
            return result;
        }

        private void ReadMaxNodesPerRead()
        {
            var results = InternalReadAttributes(new[]
                {
                    new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRead),
                });
            RetrieveOperationLimit(results[0], out _maxNodesPerRead);
        }

        private void ReadServerCapabilities()
        {
            // The indexes used below follow the order of these entries, so inserting or reordering
            // an entry means shifting those indexes to match.
            var readEntries = new[]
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
            var results = InternalReadAttributes(readEntries);
            // Sample rate, continuation points, array length and string length accept zero; the
            // operation limits below require at least 1.
            RetrieveValueFromDouble(results[1], out _minSupportedSampleRate, value => value >= 0);
            RetrieveValueFromInt32(results[2], out _maxBrowseContinuationPoints, value => value >= 0);
            RetrieveValueFromInt32(results[3], out _maxArrayLength, value => value >= 0, optional: true);
            RetrieveValueFromInt32(results[4], out _maxStringLength, value => value >= 0, optional: true);
            RetrieveOperationLimit(results[5], out _maxNodesPerWrite);
            RetrieveOperationLimit(results[6], out _maxNodesPerMethodCall);
            RetrieveOperationLimit(results[7], out _maxNodesPerBrowse);
            RetrieveOperationLimit(results[8], out _maxNodesPerTranslateBrowsePathsToNodeIds);
            RetrieveOperationLimit(results[9], out _maxMonitoredItemsPerCall);
        }

    }
}
