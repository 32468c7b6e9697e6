using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;
namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// Record of a managed security group in <see cref="ManagedSecurityGroupProvider"/>.
/// </summary>
internal class ManagedSecurityGroupProviderRecord
{
    #region Private Nested Types

    /// <summary>
    /// Caches and manages information on security keys of a particular security group.
    /// </summary>
    private class ExecutionState
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionState"/> class.
        /// </summary>
        public ExecutionState([NotNull] CircularCounterType tokenIdType, [NotNull] ITiming timing)
        {
            _timing = timing;
            _tokenIdType = tokenIdType;
            InvalidateCache();
        }

        #endregion

        #region Public Properties

        public long LastGotCurrentKeysTick
        {
            [Pure]
            get => _lastGotCurrentKeysTick;
            private set => _lastGotCurrentKeysTick = value;
        }

        public double LastKnownKeyLifetime
        {
            [Pure]
            get => _lastKnownKeyLifetime;
            private set => _lastKnownKeyLifetime = value;
        }

        public double NextKeyBeginOfLifeTick
        {
            [Pure]
            get => _nextKeyBeginOfLifeTick;
            private set => _nextKeyBeginOfLifeTick = value;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fetches security keys from source(s).
        /// </summary>
        public (Exception?, int) FetchSecurityKeys(OperationType operationType, [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters, [NotNull] IEnumerable<ISecurityKeySource> securityKeySources)
        {
            // Determine the starting position of the request.
            long startingTokenId;
            long requestedKeyCount;
            double startingTick;
            var currentTick = _timing.GetTickCount64();

            switch (operationType)
            {
                case OperationType.FetchCurrentKeys:
                case OperationType.RefetchCurrentKeys:
                {
                    startingTokenId = 0;
                    requestedKeyCount = managedSecurityGroupParameters.InitialRequestedKeyCount;
                    startingTick = -1; // Undefined at the request time, determined from data.
                    break;
                }

                case OperationType.FetchFutureKeys:
                {
                    startingTokenId = _nextTokenId;
                    startingTick = _nextKeyBeginOfLifeTick;
                    // Future time still uncovered is the reserve horizon minus the begin of the
                    // first key not yet known. It is zero or negative when keys already reach far
                    // enough.
                    var requestedFutureTime = currentTick + managedSecurityGroupParameters.RequestedFutureKeyReserveTime
                        - startingTick;
                    requestedKeyCount = ComputeRequestedKeyCount(requestedFutureTime, _lastKnownKeyLifetime, managedSecurityGroupParameters);
                    if (requestedKeyCount <= 0) // Nothing needs to be fetched?
                        return (null, 0);
                    break;
                }

                case OperationType.FetchPastKeys:
                {
                    // Past keys are wanted back to this tick. If the current key already began
                    // before it, there is nothing to fetch.
                    var backwardMargin = currentTick - managedSecurityGroupParameters.RequestedPastKeyReserveTime;
                    var requestedPastTime = _currentKeyBeginOfLifeTick - backwardMargin;
                    if (requestedPastTime < 0) // Will not be regarded as keys from the past, not even from current key?
                        return (null, 0);
                    requestedKeyCount = ComputeRequestedKeyCount(requestedPastTime, _lastKnownKeyLifetime, managedSecurityGroupParameters);
                    if (requestedKeyCount == 0) // Nothing needs to be fetched?
                        return (null, 0);
                    // We prefer this method rather than just fetching start of the current key,
                    // in order to fetch at most MaximumRequestedKeyCount keys.
                    startingTokenId = _tokenIdType.OffsetBy(_currentTokenId, -requestedKeyCount);
                    startingTick = _currentKeyBeginOfLifeTick - _lastKnownKeyLifetime * requestedKeyCount;
                    break;
                }

                default:
                {
                    startingTokenId = -1; // Should never happen.
                    requestedKeyCount = -1; // Should never happen.
                    startingTick = -1; // Should never happen.
                    break;
                }
            }

            // Call source(s), until a result is procured.
            List<Exception>? exceptionList = null;
            var workingIndex = 0;
            foreach (var securityKeySource in securityKeySources)
            {
                // For current keys the starting tick is taken per attempt, so that the begin
                // estimate of the current key is anchored to the moment of the call.
                if (operationType is OperationType.FetchCurrentKeys or OperationType.RefetchCurrentKeys)
                {
                    startingTick = currentTick;
                    LastGotCurrentKeysTick = currentTick;
                }
                var exception = FetchSourceSecurityKeys(securityKeySource, startingTokenId, requestedKeyCount, startingTick, operationType);
                if (exception == null)
                    return (null, workingIndex);
                if (exceptionList == null)
                    exceptionList = new List<Exception>();
                exceptionList.Add(exception);
                workingIndex++;
            }

            // An empty source sequence yields a dedicated error. Otherwise all collected source
            // failures are combined.
            return (workingIndex == 0
                ? new CustomException("The security key provider has no security key sources configured.").SetErrorId("{22B83D92}")!
                : BriviNex.BaseLib.Utilities.Internal.ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList!), 0);
        }

        /// <summary>
        /// Refreshes the security keys by invalidating information about information about the next key.
        /// </summary>
        public void RefreshSecurityKeys()
        {
            // Moving the next begin to now makes the known future keys count as insufficient, so
            // the next future fetch will request keys again.
            NextKeyBeginOfLifeTick = _timing.GetTickCount64();
        }

        /// <summary>
        /// Removes obsolete security key data from the cache.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Synchronization: this method itself is synchronized.
        ///   </para>
        /// </remarks>
        public void SweepObsoleteKeys(
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
        {
            // Check preconditions.
            if (_currentKeyBeginOfLifeTick <= 0)
                return;

            // Compute the threshold time.
            var threshold = _currentKeyBeginOfLifeTick - managedSecurityGroupParameters.MinimumPastKeyReserveTime;

            lock (_securityKeyDictionary)
            {
                // Find obsolete pairs.
                var obsoletePairs = _securityKeyDictionary
                    .Where(pair => pair.Value.beginOfLifeTick < threshold)
                    .Select(pair => pair.Key)
                    .ToList();

                // Remove obsolete pairs.
                _securityKeyDictionary.RemoveRange(obsoletePairs);

                // If something was actually removed, invalidate the cache.
                if (obsoletePairs.Count > 0)
                    InvalidateCache();
            }
        }

        /// <summary>
        /// Determines a security token identifier that can be used for signing or encrypting using the specified tick.
        /// </summary>
        public bool TryDetermineSecurityTokenId(double tick, out long securityTokenId)
        {
            lock (_securityKeyDictionary)
            {
                // Is the cached item still valid?
                if (_cacheLifetime >= 0 && _cacheBeginOfLifeTick <= tick && tick <= _cacheBeginOfLifeTick + _cacheLifetime)
                {
                    securityTokenId = _cacheSecurityTokenId;
                    return true;
                }

                // Call internal method to perform the operation, update the cache.
                bool result = InternalTryDetermineSecurityTokenId(tick, out securityTokenId, out var beginOfLifeTick, out var lifetime);
                if (result)
                {
                    _cacheSecurityTokenId = securityTokenId;
                    _cacheBeginOfLifeTick = beginOfLifeTick;
                    _cacheLifetime = lifetime;
                }
                return result;
            }
        }

        /// <summary>
        /// Tries to get a security key for the specified security token Id.
        /// </summary>
        public bool TryGetSecurityKey(long securityTokenId, out (string securityPolicyUriString, byte[] key) securityKey, out (int numberOfKeys, long fromTokenId, long toTokenId) notFoundInfo)
        {
            securityKey = default;
            notFoundInfo = default;

            lock (_securityKeyDictionary)
            {
                bool found = _securityKeyDictionary.TryGetValue(securityTokenId, out var keyTuple);
                if (!found)
                {
                    var numberOfKeys = _securityKeyDictionary.Count;
                    var fromTokenId = _securityKeyDictionary.Keys.Aggregate(long.MaxValue, Math.Min);
                    var toTokenId = _securityKeyDictionary.Keys.Aggregate(long.MinValue, Math.Max);
                    if (numberOfKeys > 0)
                    {
                        // Plain min and max ignore wrap-around of circular ids, so the pair is put
                        // in circular order. With an empty dictionary the sentinel extremes stay
                        // unordered.
                        _tokenIdType.InPlaceOrder(ref fromTokenId, ref toTokenId);
                    }
                    notFoundInfo = (numberOfKeys, fromTokenId, toTokenId);
                    return false;
                }

                securityKey.securityPolicyUriString = keyTuple.securityPolicyUriString;
                securityKey.key = keyTuple.key;
                return true;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Computes the requested key count.
        /// </summary>
        private long ComputeRequestedKeyCount(double requestedTime, double keyLifetime,
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
        {
            // Number of keys needed to cover the requested time, rounded up. For example 250 time
            // units with a lifetime of 100 gives 2.5, so 3 keys.
            var rawRequested = requestedTime / keyLifetime;
            // Math.Ceiling on decimal cannot take a value beyond decimal range, so anything at or
            // above decimal.MaxValue is clamped first. A NaN or infinite ratio, as from a zero
            // lifetime, is not clamped here.
            var ceiling = (rawRequested >= ((double)decimal.MaxValue + 1)) ? decimal.MaxValue : Math.Ceiling((decimal)rawRequested);
            // The count is also capped by the largest displacement the circular token id type can
            // express, so the requested range never wraps past its own start.
            long requested = unchecked((long)Math.Min((decimal)_tokenIdType.MaximumDisplacement, ceiling));
            // Finally capped by the configured maximum, so one request never asks for more than
            // MaximumRequestedKeyCount keys.
            return Math.Min(managedSecurityGroupParameters.MaximumRequestedKeyCount, requested);
        }

        /// <summary>
        /// Fetches security keys from a source.
        /// </summary>
        private Exception? FetchSourceSecurityKeys(
            [NotNull] ISecurityKeySource securityKeySource,
            long startingTokenId,
            long requestedKeyCount,
            double startingTick,
            OperationType operationType
        )
        {
            // Call provide method, do preliminary processing of the result.
            ValueResult<SecurityKeysInfo> result;
            result = securityKeySource.GetSecurityKeys(startingTokenId, requestedKeyCount);
            if (!result.Succeeded)
                return result.Exception;

            // Assign an alias to the result, for clarity.
            var securityKeysInfo = result.Value;

            var securityPolicyUriString = securityKeysInfo.SecurityPolicyUriString;
            var keys = securityKeysInfo.Keys!;
            var timeToNextKey = securityKeysInfo.TimeToNextKey;
            var keyLifetime = securityKeysInfo.KeyLifetime;
            var firstTokenId = securityKeysInfo.FirstTokenId;

            // Check if this method told us to start anew.
            if (firstTokenId == 0)
                return new StartAnewException().SetErrorId("BriviNex.{419FEB75}");

            // Check if fetching future keys produced unexpected results.
            if (operationType == OperationType.FetchFutureKeys && firstTokenId != startingTokenId)
                return new StartAnewException().SetErrorId("BriviNex.{EDEED68F}");

            // Update the cached data regarding the current key, if appropriate.
            if (operationType is OperationType.FetchCurrentKeys or OperationType.RefetchCurrentKeys)
            {
                _currentTokenId = firstTokenId;
                // For now, avoid total time margin that would be negative; for remote sources,
                // this may be the result from the lack of proper synchronization between systems.
                _currentKeyBeginOfLifeTick = startingTick - Math.Max(keyLifetime - timeToNextKey, 0);
            }

            // Initialize loop.
            var tickOfKey = startingTokenId == 0 ? _currentKeyBeginOfLifeTick : startingTick + keyLifetime * _tokenIdType.Displacement(firstTokenId, startingTokenId);
            var tokenId = firstTokenId;
            var beginOfLifeTick = tickOfKey;
            // In a current-key request, the current key spans from its begin to the end of its
            // remaining time. Every later key in the loop gets the full lifetime.
            var keyLifetimeTemp = startingTokenId == 0 ? startingTick + timeToNextKey - _currentKeyBeginOfLifeTick : keyLifetime;

            // Process the result, iterate over all keys.
            lock (_securityKeyDictionary)
            {
                foreach (var key in keys)
                {
                    // Entries are overwritten by token id, so refetching an overlapping range
                    // replaces earlier data instead of duplicating it.
                    _securityKeyDictionary[tokenId] = (beginOfLifeTick, keyLifetimeTemp, securityPolicyUriString, key);

                    // Proceed to the next key.
                    _tokenIdType.Increment(ref tokenId);
                    beginOfLifeTick += keyLifetimeTemp;
                    // After the first key, the remaining keys use the full lifetime, so begin
                    // ticks lie back to back with no gaps.
                    keyLifetimeTemp = keyLifetime;
                }

                // Invalidate cached result, if any keys have been stored.
                if (keys.Length > 0)
                    InvalidateCache();
            }

            // Assign a future key starting token Id, if appropriate.
            switch (operationType)
            {
                case OperationType.FetchCurrentKeys:
                case OperationType.RefetchCurrentKeys:
                case OperationType.FetchFutureKeys:
                    _nextTokenId = tokenId;
                    // The next begin never moves backwards here. A refresh that set it to the
                    // current tick is therefore replaced by the later end of the fetched keys.
                    NextKeyBeginOfLifeTick = Math.Max(NextKeyBeginOfLifeTick, beginOfLifeTick);
                    break;
            }

            // Update lifetime.
            _lastKnownKeyLifetime = keyLifetime;

            // All done, success.
            return null;
        }

        /// <summary>
        /// This is a linear scan, and the caller must hold the dictionary lock. On a shared
        /// boundary tick, whichever matching entry is enumerated first is returned.
        /// </summary>
        private bool InternalTryDetermineSecurityTokenId(double tick, out long securityTokenId, out double beginOfLifeTick, out double lifetime)
        {
            // The security key dictionary lock is supposed to be already taken.

            foreach ((var tokenId, (double howStarted, double howLong, _, _)) in _securityKeyDictionary)
            {
                if (howStarted <= tick && tick <= howStarted + howLong)
                {
                    securityTokenId = tokenId;
                    beginOfLifeTick = howStarted;
                    lifetime = howLong;
                    return true;
                }
            }

            securityTokenId = 0;
            beginOfLifeTick = 0;
            lifetime = 0;
            return false;
        }

        private void InvalidateCache()
        {
            _cacheLifetime = -1;
        }
        #endregion

        #region Private Fields

        private long _cacheSecurityTokenId;
        private double _cacheBeginOfLifeTick;
        private double _cacheLifetime;

        private double _currentKeyBeginOfLifeTick;

        private long _currentTokenId;

        private long _lastGotCurrentKeysTick;

        private double _lastKnownKeyLifetime;

        private double _nextKeyBeginOfLifeTick;

        private long _nextTokenId;

        /// <summary>
        /// A synchronized mapping from token Ids to security keys and associated information.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Synchronization: the dictionary itself serves as a lock.
        ///   </para>
        /// </remarks>
        [NotNull]
        private readonly Dictionary<long, (double beginOfLifeTick, double lifetime, string securityPolicyUriString, byte[] key)> _securityKeyDictionary = new();

        [NotNull]
        private readonly ITiming _timing;

        [NotNull]
        private readonly CircularCounterType _tokenIdType;

        #endregion
    }


    /// <summary>
    /// Special <see cref="Exception"/> class which we use to signal "start anew".
    /// </summary>
    private class StartAnewException : Exception
    {
    }

    private enum OperationType
    {
        FetchCurrentKeys,
        FetchPastKeys,
        RefetchCurrentKeys,
        FetchFutureKeys,
    }

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="ManagedSecurityGroupProviderRecord"/> class.
    /// </summary>
    public ManagedSecurityGroupProviderRecord([NotNull] CircularCounterType tokenIdType, [NotNull] ITiming timing, [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
    {
        _executionPhase = OperationType.FetchCurrentKeys;
        _executionState = new ExecutionState(tokenIdType, timing);
        _managedSecurityGroupParameters = managedSecurityGroupParameters;
        _timing = timing;
        _tokenIdType = tokenIdType;
    }

    #endregion

    #region Private Class Methods

    /// <summary>
    /// Schedules the future fetch early enough to finish before the reserve runs out. The result is
    /// never below the minimum delay between requests.
    /// </summary>
    private static double ComputeFetchFutureKeysDueTime(
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters,
        double nextKeyBeginOfLifeTick, double currentTick)
    {
        var desiredDueTime = nextKeyBeginOfLifeTick - 
            managedSecurityGroupParameters.MinimumFutureKeyReserveTime -
            managedSecurityGroupParameters.EstimatedGetSecurityKeysTime;
        return Math.Max(managedSecurityGroupParameters.MinimumDelayBetweenGetSecurityKeys, desiredDueTime - currentTick);
    }

    private static double ComputeRefetchCurrentKeysDueTime(
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters,
        double gotCurrentKeysTick, double keyLifetime, double currentTick)
    {
        var factor = managedSecurityGroupParameters.RefetchCurrentKeysFactorOfKeyLifetime;
        // float.MaxValue used as the factor means current keys are never refetched.
        if (factor == float.MaxValue)
            return double.MaxValue;

        var displacedTime = factor * keyLifetime;
        var whenDue = gotCurrentKeysTick + displacedTime
            - managedSecurityGroupParameters.EstimatedGetSecurityKeysTime;
        // The refetch becomes due a factor of the lifetime after the last current fetch, less the
        // fetch estimate. A time already past gives 0, meaning run now.
        return Math.Max(0, whenDue - currentTick);
    }

    [NotNull]
    private static string FormatSecurityKeySourceList([ItemNotNull][NotNull] IReadOnlyList<ISecurityKeySource> securityKeySourceList)
    {
        return securityKeySourceList.ToStringWithCount(CultureInfo.CurrentCulture,
            new ArrayFormattingParameters(ArrayFormattingParameters.DenseAndLimitedTo3) { ElementFormat = "S" });
    }

    private static (OperationType operation, long dueTime) GetContinuationOperation(
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters,
        double gotCurrentKeysTick, double keyLifetime, double nextKeyBeginOfLifeTick, double currentTick)
    {
        var fetchFutureKeysDueTime = ComputeFetchFutureKeysDueTime(managedSecurityGroupParameters,
            nextKeyBeginOfLifeTick, currentTick);
        var refetchCurrentKeysDueTime = ComputeRefetchCurrentKeysDueTime(managedSecurityGroupParameters,
            gotCurrentKeysTick, keyLifetime, currentTick);
        // On a tie, the refetch of current keys wins.
        var (operation, dueTime) =
            refetchCurrentKeysDueTime <= fetchFutureKeysDueTime
            ? (OperationType.RefetchCurrentKeys, refetchCurrentKeysDueTime)
            : (OperationType.FetchFutureKeys, fetchFutureKeysDueTime);
        // The due time is clamped to int.MaxValue so the timer gets a value it can represent.
        // Fractions are truncated.
        long dueTimeInt64 = (long)Math.Min(int.MaxValue, dueTime);
        return (operation, dueTimeInt64);
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// A value of the <see cref="Configuration.ManagedSecurityGroupParameters"/> instance for this instance.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public ManagedSecurityGroupParameters ManagedSecurityGroupParameters
    {
        get => _managedSecurityGroupParameters;
        set
        {
            // Reference equality only: an equal but distinct instance is still applied.
            if (value == _managedSecurityGroupParameters)
                return;
            lock (_serialize)
            {
                if (_lockCount == 0)
                {
                    InternalSetManagedSecurityParameters(value);
                    return;
                }

                // While changes are locked, the value is held back and applied by UnlockChanges.
                _standInManagedSecurityGroupParameters = value;
            }
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Adds a security key source, delayed to <see cref="UnlockChanges"/> if a lock has been set.
    /// </summary>
    public void AddSecurityKeySource([NotNull] ISecurityKeySource securityKeySource)
    {
        lock (_serialize)
        {
            if (_lockCount == 0)
            {
                InternalAddSecurityKeySource(securityKeySource);
            }
            else
            {
                // Add to the list of added sources, for later processing.
                _addedSecurityKeySourceList!.Add(securityKeySource);
            }
        }
    }

    /// <summary>
    /// Determines a security token identifier that can be used for signing or encrypting with the specified security group at the present time.
    /// </summary>
    /// <seealso cref="GetSecurityKey">GetSecurityKey</seealso>
    [NotNull]
    public ValueResult<long> DetermineSecurityTokenId(double tick)
    {
        // Try to determine the security token Id right well...
        var success = _executionState.TryDetermineSecurityTokenId(tick, out var result);
        if (!success)
        {
            var sourceListString = FormatSecurityKeySourceList(_securityKeySourceList);
            var exception = _securityGroupException == null
                ? new CustomException("Security token Id is not yet available. Security key source(s): " + sourceListString + ".").SetErrorId("BriviNex.{8F7F0776}")!
                : new CustomException("Failed to determine security token Id. Security key source(s): " + sourceListString + ".", _securityGroupException).SetErrorId("BriviNex.{EFCF118B}")!;
            exception.Data["tick"] = tick;
            return ValueResult.Failure<long>(exception);
        }

        // Success.
        return ValueResult.Success(result);
    }

    /// <summary>
    /// Gets a security key for the specified security token Id.
    /// </summary>
    /// <seealso cref="DetermineSecurityTokenId">DetermineSecurityTokenId</seealso>
    [NotNull]
    public ValueResult<(string securityPolicyUriString, byte[] key)> GetSecurityKey(long securityTokenId)
    {
        // Try to get the key right well...
        var success = _executionState.TryGetSecurityKey(securityTokenId, out var result, out var notFoundInfo);
        if (success)
        {
            return ValueResult.Success(result);
        }

        // Failure.
        var sourceListString = FormatSecurityKeySourceList(_securityKeySourceList);
        if (_securityGroupException == null)
        {
            var notFoundInfoString = $"Number of available token Ids: {notFoundInfo.numberOfKeys}";
            if (notFoundInfo.numberOfKeys != 0)
            {
                notFoundInfoString += $", from {notFoundInfo.fromTokenId} to {notFoundInfo.toTokenId}";
            }
            Exception exception = new CustomException($"There is no security key available for security token Id {securityTokenId}. {notFoundInfoString}.\nSecurity key source(s): {sourceListString}.").SetErrorId("BriviNex.{6CA16A4B}")!;
            return ValueResult.Failure<(string securityPolicyUriString, byte[] key)>(exception);
        }

        Exception exception2 = new CustomException($"Failure getting security key for security token Id {securityTokenId}.\nSecurity key source(s): {sourceListString}.", _securityGroupException).SetErrorId("BriviNex.{38E6E080}")!;
        return ValueResult.Failure<(string securityPolicyUriString, byte[] key)>(exception2);
    }

    /// <summary>
    /// Locks further changes, until <see cref="UnlockChanges"/> is called.
    /// </summary>
    public void LockChanges()
    {
        lock (_serialize)
        {
            _lockCount++;
            if (_lockCount == 1)
            {
                // Last is "as-if already set".
                _standInManagedSecurityGroupParameters = new ManagedSecurityGroupParameters(_managedSecurityGroupParameters);

                // All added items are "as-if already there".
                _addedSecurityKeySourceList = new List<ISecurityKeySource>(_securityKeySourceList);

                // All items are "as-if to be removed".
                _removedSecurityKeySourceList = new List<ISecurityKeySource>(_securityKeySourceList);
            }
        }
    }

    /// <summary>
    /// Refreshes the security group keys. Subsequent calls to <see cref="DetermineSecurityTokenId"/> will yield an Id of a newly created security key.
    /// </summary>
    [NotNull]
    public OperationResult RefreshSecurityKeys(long firstSecurityTokenId)
    {
        // Set the "obsolete" flag of everything, remains effective until any retrieval occurs.
        _executionState.RefreshSecurityKeys();

        // If timer is running, start it now for immediate execution.
        _timer?.SafeOnce(0);

        return OperationResult.Success;
    }

    /// <summary>
    /// Removes a security key source, delayed to <see cref="UnlockChanges"/> if a lock has been set.
    /// </summary>
    public void RemoveSecurityKeySource([NotNull] ISecurityKeySource securityKeySource)
    {
        lock (_serialize)
        {
            if (_lockCount == 0)
            {
                InternalRemoveSecurityKeySource(securityKeySource);
            }
            else
            {
                // Remove from the list of added, if there.
                var index = _addedSecurityKeySourceList!.FindIndex(source => source == securityKeySource);
                if (index >= 0)
                {
                    _addedSecurityKeySourceList.RemoveAt(index);
                }
                else
                {
                    // Otherwise, add to the list of removed sources, for later processing.
                    _removedSecurityKeySourceList!.Add(securityKeySource);
                }
            }
        }
    }

    /// <summary>
    /// Unlocks changes, including those which occurred during the lock.
    /// </summary>
    public void UnlockChanges()
    {
        lock (_serialize)
        {
            // Calls must be balanced with LockChanges. Only the outermost unlock applies changes.
            _lockCount--;
            if (_lockCount == 0)
            {
                // Remove the items, using the lists at the time of locking ("as-if to be removed").
                _removedSecurityKeySourceList!.ForAll(InternalRemoveSecurityKeySource);

                // Add all the added items ("as-if already disappeared").
                _addedSecurityKeySourceList!.ForAll(InternalAddSecurityKeySource);

                // Set ManagedSecurityGroupParameters to now-reflect the latest.
                InternalSetManagedSecurityParameters(_standInManagedSecurityGroupParameters!);

                // Not necessary, but makes the object tidier.
                _standInManagedSecurityGroupParameters = null;
                _addedSecurityKeySourceList = null;
                _removedSecurityKeySourceList = null;
            }
        }
    }

    #endregion

    #region Private Methods

    [CanBeNull]
    private Exception? FetchSecurityKeys(OperationType operationType)
    {
        // Get consistent information about "thread-like" properties from security group.
        ManagedSecurityGroupParameters managedSecurityGroupParameters;
        List<ISecurityKeySource> securityKeySourceList;
        int lastWorkingSourceIndex;

        lock (_serialize)
        {
            managedSecurityGroupParameters = _managedSecurityGroupParameters.TypedClone();
            securityKeySourceList = new List<ISecurityKeySource>(_securityKeySourceList);
            lastWorkingSourceIndex = _lastWorkingSourceIndex;
        }

        // Re-order, so the last known working source is the first.
        var orderedSourceList = securityKeySourceList.Skip(lastWorkingSourceIndex).Concat(securityKeySourceList.Take(lastWorkingSourceIndex));

        // Call "parallel-with-thread" methods.
        (Exception? exception, int workingSourceIndex) = _executionState.FetchSecurityKeys(operationType, managedSecurityGroupParameters, orderedSourceList);
        if (exception != null)
            return exception;

        // Adapt "last working source" for next time.
        if (workingSourceIndex != lastWorkingSourceIndex)
        {
            lock (_serialize)
            {
                // The ordered sequence is lazy and built over the snapshot, so this gives the
                // source that succeeded. Its current index is looked up again, because the list
                // may have changed meanwhile.
                var workingSource = orderedSourceList.ElementAt(workingSourceIndex);
                var index = _securityKeySourceList.FindIndex(source => source == workingSource);
                _lastWorkingSourceIndex = index == -1 ? 0 : index;
            }
        }

        // Success
        return null;
    }

    private void InternalAddSecurityKeySource([NotNull] ISecurityKeySource securityKeySource)
    {
        // If this is the first source added...
        if (_securityKeySourceList.Count == 0)
        {
            // ... forget about the past exceptions.
            _securityGroupException = null;
        }

        _securityKeySourceList.Add(securityKeySource);
    }

    private void InternalRemoveSecurityKeySource([NotNull] ISecurityKeySource securityKeySource)
    {
        var index = _securityKeySourceList.FindIndex(source => source == securityKeySource);
        _securityKeySourceList.RemoveAt(index);

        // Adjust last working source, if necessary.
        if (_lastWorkingSourceIndex > index)
            _lastWorkingSourceIndex--;
    }

    private void InternalSetManagedSecurityParameters([NotNull] ManagedSecurityGroupParameters value)
    {
        var oldValue = _managedSecurityGroupParameters;
        _managedSecurityGroupParameters = value;
        OnManagedSecurityGroupParametersChanged(oldValue);
    }

    [Conditional("DEBUG")]
    private void ObjectInvariant()
    {
    }

    private void OnManagedSecurityGroupParametersChanged([NotNull] ManagedSecurityGroupParameters oldValue)
    {
        // Despite their names, these flags are true when the parameters are not empty.
        var oldIsEmpty = !oldValue.IsEmpty;
        var newIsEmpty = !_managedSecurityGroupParameters.IsEmpty;

        // Timer automation mechanism.
        if (newIsEmpty && !oldIsEmpty)
        {
            StartTimer();
        }
        if (newIsEmpty)
        {
            UpdateTimer();
        }
        if (!newIsEmpty && oldIsEmpty)
        {
            StopTimer();
        }
    }

    private (ExecutionState executionState, OperationType executionPhase, long dueTime, Exception? exception) PerformPhase([NotNull] ExecutionState executionState, OperationType executionPhase)
    {
        // Clone our thread-like parameters.
        ManagedSecurityGroupParameters managedSecurityGroupParameters;
        lock (_serialize)
        {
            managedSecurityGroupParameters = _managedSecurityGroupParameters.TypedClone();
        }

        // Do the security key synchronization.
        var exception = FetchSecurityKeys(executionPhase);
        if (exception != null)
        {
            // Special exceptions:
            if (exception is StartAnewException)
            {
                return (new ExecutionState(_tokenIdType, _timing), OperationType.FetchCurrentKeys, 0, null); // "Retry right away".
            }

            _securityGroupException = exception;

            // Make it retry several seconds after failure.
            long dueTime = (long)Math.Min(long.MaxValue, managedSecurityGroupParameters.FailureRetrialDelay);

            return (executionState, executionPhase, dueTime, null);
        }

        // If there is nothing left to be done right away, perform the next phase right away.
        if (executionPhase == OperationType.FetchCurrentKeys)
        {
            // A first current fetch is always followed at once by the past keys fetch.
            return (executionState, OperationType.FetchPastKeys, 0, null);
        }

        // Determine the next execution phase (and time).
        var tickCount = _timing.GetTickCount64(); // This is a "prolonged" tick count...
        var (newExecutionPhase, dueTime1) = GetContinuationOperation(managedSecurityGroupParameters,
            executionState.LastGotCurrentKeysTick, executionState.LastKnownKeyLifetime,
            executionState.NextKeyBeginOfLifeTick, tickCount);

        // Sweep obsolete keys from the cache, in case they have any.
        executionState.SweepObsoleteKeys(managedSecurityGroupParameters);

        // Return
        return (executionState, newExecutionPhase, dueTime1, null);
    }

    private void StartTimer()
    {
        _timer = _timing.CreateTimer(TimerCallback);
    }

    private void StopTimer()
    {
        ((IDisposable)_timer!).Dispose();
        _timer = null;
    }

    private void TimerCallback([CanBeNull] object? state)
    {
        var (newExecutionState, newExecutionPhase, newTimeout, exception) =
            PerformPhase(_executionState, _executionPhase);
        if (exception != null)
        {
            _securityGroupException = exception;
        }
        // State and phase are replaced together after each run, and the timer is re-armed for the
        // next one.
        _executionState = newExecutionState;
        _executionPhase = newExecutionPhase;
        var dueTime = newTimeout;
        _timer?.SafeOnce(dueTime);
    }

    private void UpdateTimer()
    {
        // Only a continuation operation can be rescheduled, it makes no sense for others.
        if (_executionPhase is OperationType.FetchFutureKeys or OperationType.RefetchCurrentKeys)
        {
            // Determine due time based on retrieved information and new parameters.
            var tickCount = _timing.GetTickCount64();// This is a "prolonged" tick count...
            var (newExecutionPhase, dueTime) = GetContinuationOperation(_managedSecurityGroupParameters,
                _executionState.LastGotCurrentKeysTick, _executionState.LastKnownKeyLifetime,
                _executionState.NextKeyBeginOfLifeTick, tickCount);
            _executionPhase = newExecutionPhase;
            _timer!.SafeOnce(dueTime);
        }
        else // Immediate operation - it now makes sense to change dueTime to 0.
        {
            _timer!.SafeOnce(0);
        }
    }

    /// <summary>
    /// A list of security key sources.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private readonly List<ISecurityKeySource> _securityKeySourceList = new();

    #endregion

    #region Private Fields

    [ItemNotNull]
    [CanBeNull]
    private List<ISecurityKeySource>? _addedSecurityKeySourceList;

    private OperationType _executionPhase;

    [NotNull]
    private ExecutionState _executionState;

    private int _lastWorkingSourceIndex;
    private int _lockCount;

    [NotNull]
    private ManagedSecurityGroupParameters _managedSecurityGroupParameters;

    [CanBeNull]
    private Exception? _securityGroupException;

    [CanBeNull]
    private List<ISecurityKeySource>? _removedSecurityKeySourceList;

    [NotNull]
    private readonly object _serialize = new();

    [CanBeNull]
    private ManagedSecurityGroupParameters? _standInManagedSecurityGroupParameters;

    [CanBeNull]
    private ITimerAbstraction? _timer;

    [NotNull]
    private readonly ITiming _timing;

    [NotNull]
    private readonly CircularCounterType _tokenIdType;

    #endregion
}
