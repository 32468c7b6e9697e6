/*
 * Implements a key source that never yields keys: each GetSecurityKeys call, whatever its
 * arguments, invokes the supplied factory and wraps the resulting exception in a failed
 * ValueResult.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation {
[Designable(false)]
internal class FailingSecurityKeySource : Object2, IFormattable, ISecurityKeySource {
  public override string ToString() {
    return GetType().Name;
  }

  public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider) {
    return format switch {
      "S" => "Failing",
      _ => ToString() ?? "",
    };
  }

  [NotNull]
  public string ToString([CanBeNull] string? format) {
    return ToString(format, null);
  }

  public FailingSecurityKeySource([NotNull] Func<Exception> createExceptionFunction) {
    _createExceptionFunction = createExceptionFunction;
  }

  public ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId,
      long requestedKeyCount) {
    // The factory is invoked once per call, so whether repeated failures share one exception
    // object depends entirely on the factory.
    return ValueResult.Failure<SecurityKeysInfo>(_createExceptionFunction.Invoke());
  }

  [NotNull]
  private readonly Func<Exception> _createExceptionFunction;
}
}
