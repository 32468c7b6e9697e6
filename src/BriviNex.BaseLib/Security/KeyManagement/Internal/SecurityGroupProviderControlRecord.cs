using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// Security group provider control record.
/// </summary>
internal class SecurityGroupProviderControlRecord
{
    /// <summary>
    /// A sweep starts when the list holds more than this many states and trims it down to
    /// StatesSizeShrinkTo. For example, 121 states lead to 21 removals, leaving 100.
    /// </summary>
    public int StatesSizeLimitTo { get; set; } = 120;

    public int StatesSizeShrinkTo { get; set; } = 100;

    /// <summary>
    /// Starting security token Id.
    /// </summary>
    private long _startingSecurityTokenId;

    /// <summary>
    /// Sorted list of security token IDs and corresponding state (bool value).
    /// </summary>
    [NotNull]
    private readonly SortedList<long, bool> _securityTokenIdStateSortedList = new();

    /// <summary>
    /// Security group ID.
    /// </summary>
    [NotNull]
    private readonly string _securityGroupId;

    /// <summary>
    /// Security key provider.
    /// </summary>
    [NotNull]
    private readonly ISecurityKeyProvider _securityKeyProvider;

    /// <summary>
    /// Token Id type.
    /// </summary>
    [NotNull]
    private readonly CircularCounterType _tokenIdType;

    private readonly Luid _tracingLineage;

    /// <summary>
    /// Constructs an object.
    /// </summary>
    public SecurityGroupProviderControlRecord([NotNull] CircularCounterType tokenIdType, [NotNull] string securityGroupId,
        [NotNull] ISecurityKeyProvider securityKeyProvider, Luid tracingLineage)
    {
        _securityGroupId = securityGroupId;
        _securityKeyProvider = securityKeyProvider;
        _tokenIdType = tokenIdType;
        _tracingLineage = tracingLineage;
    }

    /// <summary>
    /// Handles incoming security token.
    /// If the state for security token Id "zero-ed out" (decremented by one, in the *token Id type* sense), is
    /// not present on the list and it is set to "true"/"alarm", it means that some event has happened, but is not
    /// yet known by the system which could be either a reader or server. In this case, we should call refresh.
    /// </summary>
    [NotNull]
    public OperationResult ForceKeyReset(bool state, long securityTokenId)
    {
        // Zero doubles as the "no refresh" marker, so a transition detected at token Id 0 never
        // triggers a refresh.
        long tokenIdToRefreshChangesTo = 0;

        lock (_securityTokenIdStateSortedList)
        {
            bool previousState;
            // The previous state must be read before SetState overwrites it.
            bool isPreviousState = TryGetState(securityTokenId, out previousState);
            SetState(securityTokenId, state);

            // Inference is made only for a token seen for the first time or one whose state
            // flipped. Repeats of the same state do nothing.
            if (!isPreviousState || (state != previousState))
            {
                // We need to make an inference about the previous state
                if (state)
                {
                    // State has changed from false to true
                    long precedingToken = _tokenIdType.Predecessor(securityTokenId); // Token id preceding this one
                    // A rising edge is reported at this token when its predecessor is unknown
                    // or false.
                    bool isPrecedingState = TryGetState(precedingToken, out bool precedingStateValue);
                    if (!isPrecedingState || (precedingStateValue == false))
                    {
                        tokenIdToRefreshChangesTo = securityTokenId; // Positive p-edge detected
                    }
                }
                else
                {
                    // State has changed from true to false
                    long succeedingToken = _tokenIdType.Successor(securityTokenId); // Succeeding token Id
                    bool isSucceedingState = TryGetState(succeedingToken, out bool succeedingStateValue);
                    // A false arriving just before a known true places the rising edge at the
                    // successor, so the refresh starts there.
                    if (isSucceedingState && succeedingStateValue)
                    {
                        tokenIdToRefreshChangesTo = succeedingToken; // Negative p-edge detected
                    }
                }
            }

            SweepObsoleteStates();
        }

        // Tracing and the provider refresh run outside the list lock.
        if (tokenIdToRefreshChangesTo != 0)
        {
            SecurityKeyProviderControl.TraceSource.TraceInformation(
                "{0} [{1}] Detected state transition from 0 to 1 at first security token Id: {2}.",
                _tracingLineage, _securityGroupId, tokenIdToRefreshChangesTo);
            return _securityKeyProvider.RefreshSecurityKeys(_securityGroupId, tokenIdToRefreshChangesTo);
        }

        return OperationResult.Success;
    }

    private void SetState(long securityTokenId, bool state)
    {
        bool addedNewTokenId = _securityTokenIdStateSortedList.ContainsKey(securityTokenId);
        _securityTokenIdStateSortedList[securityTokenId] = state;
        if (!addedNewTokenId)
        {
            // Check whether the starting should be adjusted
            if ((_startingSecurityTokenId == 0) ||
                (_tokenIdType.Compare(securityTokenId, _startingSecurityTokenId) < 0))
            {
                _startingSecurityTokenId = securityTokenId;
            }
        }
    }

    private void SweepObsoleteStates()
    {
        if (_securityTokenIdStateSortedList.Count > StatesSizeLimitTo)
        {
            SecurityKeyProviderControl.TraceSource.TraceInformation(
                "{0} [{1}] Sweeping obsolete states ({2} to {3}), starting security token Id: {4}.",
                _tracingLineage, _securityGroupId, _securityTokenIdStateSortedList.Count, StatesSizeShrinkTo,
                _startingSecurityTokenId);

            // Search index from beginning of list (i.e. give chronological priority)
            int index = _securityTokenIdStateSortedList.IndexOfKey(_startingSecurityTokenId);
            // Removal starts at the oldest token in circular order and keeps removing at the same
            // index, which shifts the next entry into place. At the end of the list it wraps to
            // index 0.
            while (_securityTokenIdStateSortedList.Count > StatesSizeShrinkTo)
            {
                _securityTokenIdStateSortedList.RemoveAt(index);
                if (index == _securityTokenIdStateSortedList.Count)
                {
                    index = 0;
                }
            }

            // The first surviving entry after the removed run becomes the new start. An emptied
            // list resets it to the zero marker.
            _startingSecurityTokenId = (_securityTokenIdStateSortedList.Count == 0)
                ? 0
                : _securityTokenIdStateSortedList.Keys[index];

            SecurityKeyProviderControl.TraceSource.TraceInformation(
                "{0} [{1}] Obsolete states swept, new starting security token Id: {2}.",
                _tracingLineage, _securityGroupId, _startingSecurityTokenId);
        }
    }

    private bool TryGetState(long securityTokenId, out bool state) =>
        _securityTokenIdStateSortedList.TryGetValue(securityTokenId, out state);
}
