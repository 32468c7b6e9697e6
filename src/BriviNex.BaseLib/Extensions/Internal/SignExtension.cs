using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Provides extension methods for the <see cref="Sign" /> enumeration.
/// </summary>
[ComVisible(false)]
public static class SignExtension
{
    /// <summary>
    /// Selects one not-<b>null</b> value based on the <see cref="Sign"/>.
    /// </summary>
    /// <remarks>
    /// This method is a convenient equivalent to a switch statement on the <i>sign</i>
    /// parameter. If all positive- and negative-case values are the same in respective
    /// methods, it may be more convenient to use one of the Sign methods instead, which would also
    /// save the callee from having to know value-related details.</remarks>
    /// <exception cref="ArgumentOutOfRangeException"><i>sign</i> has an incorrect value.</exception>
    /// <exception cref="ArgumentNullException"><i>negativeValue</i>, <i>noneValue</i> or <i>positiveValue</i> is <b>null</b>.</exception>
    [NotNull]
    public static TValue SelectNotNull<TValue>(this Sign sign,
        [NotNull] TValue negativeValue,
        [NotNull] TValue noneValue,
        [NotNull] TValue positiveValue)
    {
        // Any value outside the three named members is rejected before the switch runs.
        Always.Requires(sign == Sign.Negative || sign == Sign.None || sign == Sign.Positive);
        Always.RequiresNotNull(negativeValue);
        Always.RequiresNotNull(noneValue);
        Always.RequiresNotNull(positiveValue);

        switch (sign)
        {
                case Sign.Negative:
                {
                    return negativeValue;
                }
                case Sign.None:
                {
                    return noneValue;
                }
                case Sign.Positive:
                {
                    return positiveValue;
                }
            default:
                // Not reached after the check above, but the compiler needs a return on every
                // path.
                return default!;
        }
    }
}
