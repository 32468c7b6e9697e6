using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal.Extensions;

/// <summary>
///     A number of extensions for the <see cref="ILegalInfoProvider" /> interface.
/// </summary>
[ComVisible(false)]
public static class ILegalInfoProviderExtension
{
    // ReSharper disable once UnusedMethodReturnValue.Global
    /// <summary>
    ///     Gets the notices provided by the specified <see cref="ILegalInfoProvider" /> interface.
    /// </summary>
    /// <param name="legalInfoProvider">
    ///     The provider of licensing and legal information.
    /// </param>
    /// <returns>
    ///     Collection of notices associated with the product.
    /// </returns>
    [NotNull]
    public static IEnumerable<string> GetNotices([NotNull] this ILegalInfoProvider legalInfoProvider)
    {
        // Starts with an empty visited set, which the provider can use to skip objects it has
        // already reported.
        return Always.PassThroughNonNull(legalInfoProvider).GetNotices(new HashSet<object>());
    }
}
