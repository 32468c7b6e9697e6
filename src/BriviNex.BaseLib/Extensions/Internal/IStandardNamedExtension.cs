using System.Runtime.InteropServices;

using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <c>IStandardNamed</c> interface.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class IStandardNamedExtension
{
    /// <summary>
    /// Determines whether the object has a non-empty standard name.
    /// </summary>
    /// <param name="standardNamed">Standard-named object.</param>
    /// <returns>True if the object has a non-empty standard name; false otherwise.</returns>
    [Pure]
    public static bool HasStandardName([NotNull] this IStandardNamed standardNamed)
    {
        // A null standard name and an empty one both count as no name.
        return !string.IsNullOrEmpty(Always.PassThroughNonNull(standardNamed).StandardName);
    }
}
