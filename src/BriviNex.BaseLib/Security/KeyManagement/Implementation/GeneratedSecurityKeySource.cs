using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation {
/// <summary>
/// Keeps consecutive keys in _securityKeyRecordList, indexed by displacement from _oldestTokenId,
/// where 0 means the list is empty. Members that read or change this state run under _serialize.
/// </summary>
[Designable(false)]
internal class GeneratedSecurityKeySource : Object2, IFormattable, ISecurityKeySource {
  public GeneratedSecurityKeySource([NotNull] CircularCounterType tokenIdType,
      [NotNull] Timing.ITiming timing, [NotNull] ISecurityPolicyProvider securityPolicyProvider) {
    _securityPolicyProvider = securityPolicyProvider;
    _timing = timing;
    _tokenIdType = tokenIdType;
  }

  /// <summary>
  /// Equal parameters return early, so OnParametersChanged and the policy lookup it may do run only
  /// on a real change.
  /// </summary>
  public void ModifyParameters([NotNull] SecurityKeySourceParameters securityKeySourceParameters) {
    lock (_serialize) {
      // Return immediately if equal - no changes to the record of key records.
      if (securityKeySourceParameters.Equals(_parameters)) {
        return;
      }
      var oldParameters = _parameters;
      _parameters = securityKeySourceParameters;
      // The on-changed function is called only when there is really a change in the value.
      OnParametersChanged(oldParameters);
    }
  }

  public override string ToString() {
    return $"{GetType().Name}({_tokenIdType})";
  }

  [NotNull]
  public string ToString([CanBeNull] string? format) {
    return ToString(format, null);
  }

  public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider) {
    return format switch {
      "S" => "Generated",
      _ => ToString() ?? "",
    };
  }

  public ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId,
      long requestedKeyCount) {
    var securityPolicyUriString = "";
    long firstTokenId;
    double timeToNextKey, keyLifetime;

    var resultKeyList =
        new List<byte[]>();
    lock (_serialize) {
      // Advances the current token first, so the window, the requested range and the reported
      // times all refer to the same current Id.
      UpdateCurrentTokenId(_parameters.KeyLifetime);

      // See the description in the interface for the special meaning of the parameters.
      // Debatable could be to use this logic or to fail because of zero number of required keys.
      var actualRequestedKeyCount = requestedKeyCount;
      // A zero count with a zero start means "the current key", so one key is returned.
      if (actualRequestedKeyCount == 0 && startingTokenId == 0) {
        actualRequestedKeyCount = 1;
      }
      // Prevent to generate large amount of keys - specially in the case the information was not obtained yet
      // from the server.
      actualRequestedKeyCount = Math.Min(_parameters.MaximumRequestedKeyCount,
          actualRequestedKeyCount);

      // Determine the first key that we are going to return.
      // ReSharper disable once ConditionIsAlwaysTrueOrFalse
      if (startingTokenId == 0) {
        // From the current one.
        firstTokenId = _currentTokenId;
      }
      else if (_tokenIdType.Compare(startingTokenId, _currentTokenId) < 0) {
        // It has already expired, or is outside of the computed range.
        firstTokenId = _oldestTokenId == 0 ?
           startingTokenId
           : _tokenIdType.Maximum(_oldestTokenId, startingTokenId);
      }
      else {
        // Yet to come.
        firstTokenId = startingTokenId;

        // Generate future keys. We may be asked to return older tokens than exist, while still returning
        // current information.
        var nextTokenId = NextTokenId;
        // The end is capped at MaximumFutureKeyCount tokens past the current one, so a large count
        // cannot make the loop below generate keys far ahead.
        var endOfKeysTokenId = _tokenIdType.OffsetBy(firstTokenId, actualRequestedKeyCount);
        var maximumFutureTokenId = _tokenIdType.OffsetBy(_currentTokenId, _parameters.MaximumFutureKeyCount);
        if (_tokenIdType.Compare(endOfKeysTokenId, maximumFutureTokenId) > 0) {
          endOfKeysTokenId = maximumFutureTokenId;
        }
        // Keys are generated in token order starting at NextTokenId because the list is addressed
        // by displacement and must have no gaps.
        while (_tokenIdType.Compare(endOfKeysTokenId, nextTokenId) > 0) {
          // For security reasons we want to make it even impossible to generate any key at all if the
          // policy is not found - that's what this method does.
          var exception = GetOrGenerateSecurityKeyRecord(nextTokenId,
              out _);
          // A missing policy fails the whole call instead of returning a partial key set.
          if (exception != null) {
            return ValueResult.Failure<SecurityKeysInfo>(exception);
          }
          _tokenIdType.Increment(ref nextTokenId);
        }
      }

      var maximumTokenId = _tokenIdType.OffsetBy(_currentTokenId, _parameters.MaximumFutureKeyCount);
      var endTokenId = _tokenIdType.OffsetBy(firstTokenId, actualRequestedKeyCount);
      // ReSharper disable once ConditionIsAlwaysTrueOrFalse
      if (_tokenIdType.Compare(endTokenId, maximumTokenId) > 0) {
        // Shrinks the count so the last key stays within the future limit; e.g. current 10,
        // MaximumFutureKeyCount 5, first 12, count 10 gives 15 - 12 = 3.
        actualRequestedKeyCount = _tokenIdType.Displacement(maximumTokenId, firstTokenId);
      }

      timeToNextKey = -1;
      if (actualRequestedKeyCount == 0) {
        // Nothing requested.

        // Security policy is taken from the current key.
        securityPolicyUriString = SecurityPolicy?.UriString ?? string.Empty;
        // The only available information.
        keyLifetime = _parameters.KeyLifetime;
      }
      else {
        // We now know the first token id.

        // Generate security keys.
        // We return the keys that have the same security policy and the same key lifetime as the first one.
        // The behavior was tested with the UaExpert client with following results:
        // - It honors the SecurityPolicyUri parameter specified by the user, but it also sends the key
        //   for the current policy if those parameters are out of sync because the
        //   security policy has changed recently.
        // - After it receives keys with different lifetime, the cycle starting with the GetSecurityKeys
        //   call occurs faster - the lifetime is taken from the last key(s).

        var tokenId = firstTokenId;

        // The key to SecurityPolicyUriString:
        // - UA Expert always takes the security policy from the first key;
        // - Matrikon wants the security policy from the key that matches the key with _currentTokenId - while
        //   this does not seem to be mentioned in the specification.

        string? expectedSecurityPolicyUriString = null;
        var expectedKeyLifetime = -1.0;
        // When the range starts at the current key, that key's lifetime is not taken as the
        // reference for the keys that follow.
        var observedMatchOfCurrentTokenId = firstTokenId == _currentTokenId;

        for (var i = 0L; i < actualRequestedKeyCount; i++) {
          var exception = GetOrGenerateSecurityKeyRecord(tokenId,
              out var securityKeyRecord);
          if (exception != null) {
            return ValueResult.Failure<SecurityKeysInfo>(exception);
          }

          if (tokenId == _currentTokenId) {
            timeToNextKey = securityKeyRecord.KeyLifetime;
          }

          if (i == 0) {
            expectedSecurityPolicyUriString = securityKeyRecord.SecurityPolicyUriString;

            if (!observedMatchOfCurrentTokenId) {
              expectedKeyLifetime = securityKeyRecord.KeyLifetime;
            }
          }
          else {
            // Stops at the first key whose policy differs from the first key's, so all returned
            // keys share one policy URI and fewer keys than requested may come back.
            if (securityKeyRecord.SecurityPolicyUriString != expectedSecurityPolicyUriString) {
              break;
            }

            if (i == 1 & observedMatchOfCurrentTokenId) {
              // Last seen key lifetime for the current token.
              expectedKeyLifetime = securityKeyRecord.KeyLifetime;
            }
            else if (securityKeyRecord.KeyLifetime != expectedKeyLifetime) {
              break;
            }
          }

          resultKeyList.Add(securityKeyRecord.Key);
          _tokenIdType.Increment(ref tokenId);
        }

        securityPolicyUriString = expectedSecurityPolicyUriString;
        // If no reference lifetime was recorded, the configured lifetime is reported.
        keyLifetime = expectedKeyLifetime >= 0 ?
            expectedKeyLifetime
            : _parameters.KeyLifetime;
      }

      // Ensures a record for the current token exists even when the requested range did not
      // include it.
      if (timeToNextKey < 0) {
        // Generate the key if needed.
        var exception = GetOrGenerateSecurityKeyRecord(_currentTokenId,
            out var securityKeyRecord);
        if (exception != null) {
          return ValueResult.Failure<SecurityKeysInfo>(exception);
        }
        timeToNextKey = securityKeyRecord.KeyLifetime;
      }

      timeToNextKey = Math.Max(_currentKeyBeginOfLifeTick + _currentKeyLifetime - _timing.GetTickCount64(), 0);
    }

    // Convert list to array as soon as we are out of the locked block.
    var resultKeys = resultKeyList.ToArray();

    return ValueResult.Success(new SecurityKeysInfo(securityPolicyUriString,
      firstTokenId, resultKeys, timeToNextKey, keyLifetime));
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  private long NextTokenId {
    get {
      // The token after the last stored record, or the current token when the list is empty; e.g.
      // oldest 7 with 3 records gives 10.
      return _oldestTokenId == 0 ?
          _currentTokenId
          : _tokenIdType.OffsetBy(_oldestTokenId, _securityKeyRecordList.Count);
    }
  }

  [CanBeNull]
  private ISecurityPolicy? SecurityPolicy {
    get => _securityPolicy;
    // Reference equality means a new key function is created only for a different policy instance.
    set {
      if (ReferenceEquals(value, _securityPolicy)) {
        return;
      }
      var oldValue = _securityPolicy;
      _securityPolicy = value;
      OnSecurityPolicyChanged(oldValue);
    }
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  private void AddSecurityKeyRecord(long securityTokenId,
      (byte[] Key, string SecurityPolicyUriString, double KeyLifetime) securityKeyRecord) {
    // Only the first record sets _oldestTokenId, so callers must add records in consecutive token
    // order for the index mapping to hold.
    if (_securityKeyRecordList.Count == 0) {
      // Empty list.
      _securityKeyRecordList.Add(securityKeyRecord);
      _oldestTokenId = securityTokenId;
    }
    else {
      // At least one element.
      _securityKeyRecordList.Add(securityKeyRecord);
      // _oldestTokenId is already set and need not be changed.
    }
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  [CanBeNull]
  private Exception? GetOrGenerateSecurityKeyRecord(long securityTokenId,
      out (byte[] Key, string SecurityPolicyUriString, double KeyLifetime) securityKeyRecord) {
    if (!TryGetSecurityKeyRecord(securityTokenId, out securityKeyRecord)) {
      // Not found - generate one...

      // Take the security policy URI from the parameters - always.
      // The policy without that URI may not be found.
      var securityPolicyUriString = _parameters.SecurityPolicyUriString;
      // Without a key function, because no policy was found for the URI, no key is produced and
      // the caller receives this error.
      if (_generateKeyFunction == null) {
        return new CustomException($"The computed security key source could not find security policy \"{securityPolicyUriString}\".").SetErrorId("BriviNex.{54661157}");
      }
      var key = _generateKeyFunction.Invoke();
      var keyLifetime = _parameters.KeyLifetime;
      securityKeyRecord = (key, securityPolicyUriString, keyLifetime);
      AddSecurityKeyRecord(securityTokenId, securityKeyRecord);
    }

    return null;
  }

  [UsedImplicitly]
  private void ObjectInvariant() {
  }

  private void OnParametersChanged([NotNull] SecurityKeySourceParameters oldValue) {
    var newSecurityPolicyUriString = _parameters.SecurityPolicyUriString;
    if (newSecurityPolicyUriString != oldValue.SecurityPolicyUriString) {
      SecurityPolicy = _securityPolicyProvider.FindSecurityPolicy(newSecurityPolicyUriString);
    }
    // When the lifetime changes after the first update, elapsed keys are counted with the old
    // lifetime, the one the running key started with.
    if (_parameters.KeyLifetime != oldValue.KeyLifetime && _currentKeyBeginOfLifeTick >= 0) {
      // Hm... We want to preserve the key lifetime for the moment.
      UpdateCurrentTokenId(oldValue.KeyLifetime);
    }
  }

  private void OnSecurityPolicyChanged([CanBeNull] ISecurityPolicy? oldValue) {
    if (SecurityPolicy != null) {
      _generateKeyFunction = SecurityPolicy.CreateGenerateKeyFunction();
    }
    else {
      _generateKeyFunction = null;
    }
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  private void RemoveSecurityKeyRecord(long securityTokenId) {
    // I am trusting my caller that he has checked for empty list before calling this method and that
    // the passed parameter is exactly the same as _oldestTokenId.

    // Trivial deletion - we are supposed to pass in the _oldestTokenId because we do not perform
    // any search based on the key here.
    _securityKeyRecordList.RemoveAt(0);
    // Records are consecutive, so the next oldest is the successor; 0 marks an empty list.
    _oldestTokenId = _securityKeyRecordList.Count == 0 ?
        0
        : _tokenIdType.Successor(_oldestTokenId);
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  private void SweepObsoleteKeys() {
    // Drops records more than MaximumPastKeyCount tokens behind the current one; e.g. current 20
    // and limit 3 remove 16 and keep 17.
    while (_oldestTokenId != 0 && _tokenIdType.Displacement(_currentTokenId, _oldestTokenId) > _parameters.MaximumPastKeyCount) {
      RemoveSecurityKeyRecord(_oldestTokenId);
    }
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  private bool TryGetSecurityKeyRecord(long securityTokenId,
      out (byte[] Key, string SecurityPolicyUriString, double KeyLifetime) securityKeyRecord) {
    securityKeyRecord = default;
    // Empty list?
    if (_securityKeyRecordList.Count == 0) {
      return false;
    }
    // Before the earliest one in the list, or after the latest one in the list?
    var displacement = _tokenIdType.Displacement(securityTokenId, _oldestTokenId);
    // Negative means the Id precedes the oldest record; a displacement at or beyond Count means
    // the key has not been generated yet.
    if (displacement < 0) {
      return false;
    }
    if (displacement >= _securityKeyRecordList.Count) {
      return false;
    }
    // The displacement is below Count here, so the cast to int cannot overflow.
    securityKeyRecord = _securityKeyRecordList[(int)displacement];
    return true;
  }

  /// <devdoc>
  /// Serialization of calls within this class is handled by caller.
  /// </devdoc>
  private void UpdateCurrentTokenId(double keyLifetime) {
    // Gets the current time.
    var currentAbsoluteTime = _timing.GetTickCount64();

    // The first call only starts the clock; the token Id keeps its initial value.
    if (_currentKeyBeginOfLifeTick < 0) {
      // First update. Start of the life for the key currently associated with the current token.
      _currentKeyBeginOfLifeTick = currentAbsoluteTime;
      _currentKeyLifetime = keyLifetime;
      return;
    }

    // Whole lifetimes elapsed since the current key began; e.g. begin 1000, lifetime 300, now 1700
    // gives 2, so begin moves to 1600 and the Id advances by 2.
    var deltaKeyCount = (long)Math.Floor((currentAbsoluteTime - _currentKeyBeginOfLifeTick) / _currentKeyLifetime);
    if (deltaKeyCount == 0) {
      return;
    }

    // Determine the Id of the new current token
    _currentKeyBeginOfLifeTick += deltaKeyCount * _currentKeyLifetime;
    _currentKeyLifetime = keyLifetime;
    _currentTokenId = _tokenIdType.OffsetBy(_currentTokenId, deltaKeyCount);
    // If the keys we already know are too far into the future while still not expired, the current
    // call will not return any keys at all. But it will not generate any unnecessary keys either.
    if (_oldestTokenId != 0 && _tokenIdType.Compare(_currentTokenId, NextTokenId) >= 0) {
      _securityKeyRecordList.Clear();
      return;
    }

    // Dispose of the old keys, if any.
    SweepObsoleteKeys();
  }

  [NotNull]
  private readonly object _serialize = new object();

  private double _currentKeyBeginOfLifeTick = -1;

  private double _currentKeyLifetime;

  /// <summary>
  /// Starts at 1 because 0 means "current" for callers and "empty" for _oldestTokenId.
  /// </summary>
  private long _currentTokenId = 1;

  [CanBeNull]
  private Func<byte[]>? _generateKeyFunction;

  private long _oldestTokenId;

  [NotNull]
  private SecurityKeySourceParameters _parameters = new SecurityKeySourceParameters();

  [CanBeNull]
  private ISecurityPolicy? _securityPolicy;

  [NotNull]
  private readonly ISecurityPolicyProvider _securityPolicyProvider;

  [NotNull]
  private readonly List<(byte[] Key, string SecurityPolicyUriString, double KeyLifetime)>
      _securityKeyRecordList = new List<(byte[] Key, string SecurityPolicyUriString, double KeyLifetime)>();

  [NotNull]
  #pragma warning disable IDE0032 // Use auto property
  private readonly Timing.ITiming _timing;
  #pragma warning restore IDE0032

  [NotNull]
  private readonly CircularCounterType _tokenIdType;
}
}
