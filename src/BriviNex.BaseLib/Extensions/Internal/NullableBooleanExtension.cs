using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for nullable <c>Boolean</c>.
/// </summary>
#pragma warning disable CA1510
[PublicAPI]
#pragma warning restore CA1510
[ComVisible(false)]
public static class NullableBooleanExtension
{
    /// <summary>
    /// Perform a computation based on the value of this nullable <c>Boolean</c>.
    /// </summary>
    /// <typeparam name="TResult">Type of the result.</typeparam>
    /// <param name="value">Value.</param>
    /// <param name="trueResult">Result if the value is <see langword="true"/>.</param>
    /// <param name="falseResult">Result if the value is <see langword="false"/>.</param>
    /// <param name="nullResult">Result if the value is <see langword="null"/>.</param>
    /// <returns>Result of the computation.</returns>
    [CanBeNull]
    public static TResult Switch<TResult>(this bool? value, [CanBeNull] TResult trueResult, [CanBeNull] TResult falseResult, [CanBeNull] TResult nullResult)
    {
        // The nested conditional reads the flag only after HasValue, so null always selects
        // nullResult.
        return value.HasValue
            ? value.GetValueOrDefault() ? trueResult : falseResult
            : nullResult;
    }
}
