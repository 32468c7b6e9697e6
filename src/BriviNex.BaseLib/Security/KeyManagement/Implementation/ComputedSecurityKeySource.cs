using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Internal.Extensions;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation {
using Timing = BriviNex.BaseLib.Timing;
/// <summary>
/// Derives the current token Id from absolute time alone, so instances built with the same
/// lifetime, offset and counter type compute the same Id and the same time to the next key.
/// </summary>
[Designable(false)]
internal class ComputedSecurityKeySource : Object2, IFormattable, ISecurityKeySource {
  public override string ToString() {
    return GetType().Name;
  }

  [NotNull]
  public string ToString([CanBeNull] string? format) {
    return ToString(format, null);
  }

  public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider) {
    return format switch {
      "S" => "Computed",
      _ => ToString() ?? "",
    };
  }

  public ComputedSecurityKeySource([NotNull] CircularCounterType tokenIdType,
      [NotNull] Timing.ITiming timing, [NotNull] ISecurityPolicy securityPolicy,
      double keyLifetime, double keyOffset) {
    _keyLifetime = keyLifetime;
    _keyOffset = keyOffset;
    _securityPolicy = securityPolicy;
    _timing = timing;
    _tokenIdType = tokenIdType;
  }

  public ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId,
      long requestedKeyCount) {
    var absoluteTicks = GetAbsoluteTicks();
    var (currentTokenId, beginOfLifeAbsoluteTick) =
        GetCurrentTokenIdAndBeginOfLifeAbsoluteTick(absoluteTicks);

    // See the description in the interface for the special meaning of the parameters.
    var actualStartingTokenId = startingTokenId == 0 ?
        currentTokenId
        : startingTokenId;
    var actualRequestedKeyCount = requestedKeyCount;
    // Debatable could be to use this logic or to fail because of zero number of required keys.
    if (actualRequestedKeyCount == 0 && startingTokenId == 0) {
      actualRequestedKeyCount = 1;
    }

    // Prevent to generate large amount of keys - specially in the case the information was not obtained yet
    // from the server.
    actualRequestedKeyCount = Math.Min(MaximumRequestedKeyCount, actualRequestedKeyCount);

    var keys = new byte[actualRequestedKeyCount][];

    // We generate the security keys on the fly. OK, this is simpler for use of server...
    var keySize = _securityPolicy.GetKeySize();
    for (var i = 0; i < actualRequestedKeyCount; i++) {
      var key = new byte[keySize];
      #pragma warning disable 168
      keys[i] = key;
      #pragma warning restore 168
    }

    // Remaining milliseconds of the current key, clamped at 0; e.g. begin 10_000, lifetime 1000,
    // now 10_250 gives 750.
    var timeToNextKey = Math.Max(beginOfLifeAbsoluteTick + _keyLifetime - absoluteTicks, 0);

    return ValueResult.Success(new SecurityKeysInfo(_securityPolicy.UriString,
      actualStartingTokenId, keys, timeToNextKey, _keyLifetime));
  }

  /// <summary>
  /// The wall clock is read only once. The base is UTC milliseconds minus the tick count, and later
  /// calls add the tick count to it, so later changes to the system clock do not move the result.
  /// </summary>
  private double GetAbsoluteTicks() {
    lock (_serialize) {
      if (_computerStartAbsoluteTick < 0) {
        // Start of life.
        #pragma warning disable CA1062
        var result =
            DateTime.UtcNow.Ticks / 10000.0;
        _computerStartAbsoluteTick = result - _timing.GetTickCount64();
        return result;
        #pragma warning restore CA1062
      }
      else {
        return _computerStartAbsoluteTick + _timing.GetTickCount64();
      }
    }
  }

  /// <summary>
  /// Gets the current token Id and its beginning of life absolute tick.
  /// </summary>
  private (long CurrentTokenId, double BeginOfLifeAbsoluteTick) GetCurrentTokenIdAndBeginOfLifeAbsoluteTick(
      double absoluteTicks) {
    // E.g. ticks 10_250, offset 0, lifetime 1000 give k0 = 10; with MinimumValue 1 and
    // NumberOfValues 4 the Id is 1 + 10 % 4 = 3 and the key began at 10_000.
    var k0 = Math.Floor((absoluteTicks + _keyOffset) / _keyLifetime);
    var currentTokenId = _tokenIdType.MinimumValue + (long)Math.Floor(k0 % _tokenIdType.NumberOfValues);
    var beginOfLifeAbsoluteTick = k0 * _keyLifetime - _keyOffset;

    return (currentTokenId, beginOfLifeAbsoluteTick);
  }

  public long MaximumRequestedKeyCount { get; set; } = DefaultMaximumRequestedKeyCount;

  public const long DefaultMaximumRequestedKeyCount = 16383;

  /// <summary>
  /// Negative until the first call captures the base.
  /// </summary>
  private double _computerStartAbsoluteTick = -1;

  [NotNull]
  private readonly object _serialize = new object();

  private readonly double _keyLifetime;

  private readonly double _keyOffset;

  [NotNull]
  private readonly ISecurityPolicy _securityPolicy;

  [NotNull]
  #pragma warning disable IDE0032 // Use auto property
  private readonly BriviNex.BaseLib.Timing.ITiming _timing;
  #pragma warning restore IDE0032

  [NotNull]
  private readonly CircularCounterType _tokenIdType;
}
}
