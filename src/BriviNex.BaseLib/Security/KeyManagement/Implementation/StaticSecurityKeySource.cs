using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation {
/// <summary>
/// Returns the one configured key for every token Id, with a fixed lifetime and a time to the next
/// key of int.MaxValue milliseconds. The current token is always 1.
/// </summary>
[Designable(false)]
internal class StaticSecurityKeySource : Object2, IFormattable, ISecurityKeySource {
  public override string ToString() {
    return GetType().Name;
  }

  [NotNull]
  public string ToString([CanBeNull] string? format) {
    return ToString(format, null);
  }

  public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider) {
    return format switch {
      "S" => "Static",
      _ => ToString() ?? "",
    };
  }

  public StaticSecurityKeySource([NotNull] CircularCounterType tokenIdType,
      [NotNull] ISecurityPolicy securityPolicy, double keyLifetime, [NotNull] byte[] key) {
    _key = key;
    _keyLifetime = keyLifetime;
    _securityPolicy = securityPolicy;
    _tokenIdType = tokenIdType;
  }

  public ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId, long requestedKeyCount) {
    // See the description in the interface for the special meaning of the parameters.
    var actualStartingTokenId = startingTokenId == 0 ? _currentTokenId : startingTokenId;
    var actualRequestedKeyCount = requestedKeyCount;
    // Debatable could be to use this logic or to fail because of zero number of required keys.
    if (actualRequestedKeyCount == 0 && startingTokenId == 0) {
      actualRequestedKeyCount = 1;
    }

    // Prevent to generate large amount of keys - specially in the case the information was not obtained yet
    // from the server.
    actualRequestedKeyCount = Math.Min(MaximumRequestedKeyCount, actualRequestedKeyCount);

    var keys = new byte[actualRequestedKeyCount][];
    for (var i = 0; i < actualRequestedKeyCount; i++) {
      // Every slot holds a reference to the same _key array, so a change to one returned key shows
      // in all of them and in later results.
      keys[i] = _key;
    }

    return ValueResult.Success(new SecurityKeysInfo(_securityPolicy.UriString,
      actualStartingTokenId, keys, _timeToNextKey, _keyLifetime));
  }

  public long MaximumRequestedKeyCount { get; set; } = DefaultMaximumRequestedKeyCount;

  public const long DefaultMaximumRequestedKeyCount = 16383;

  private readonly double _keyLifetime;

  [NotNull]
  private readonly byte[] _key;

  [NotNull]
  private readonly ISecurityPolicy _securityPolicy;

  [NotNull]
  private readonly CircularCounterType _tokenIdType;

  private readonly int _currentTokenId = 1;

  private readonly double _timeToNextKey = int.MaxValue; // Max. 24 days.
}
}
