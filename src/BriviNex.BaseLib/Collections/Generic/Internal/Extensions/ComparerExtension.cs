#region Using directives

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{

/// <summary>
/// Extension methods to the <see cref="IComparer{T}" /> family of interfaces.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
[ComVisible(false)]
public static class ComparerExtension
{
    #region Public extension methods

    /// <summary>
    /// Returns a comparer that returns an opposite of the result produced by the
    /// <paramref name="comparer" />.
    /// </summary>
    /// <returns>
    /// This inversion is done outside comparer interface in order to avoid any need for
    /// implementing the invert functionality by the comparer.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Invert")]
    [NotNull]
    public static IComparer<T> Invert<T>([NotNull] this IComparer<T> comparer)
    {
        // The comparer is validated before wrapping, so a null comparer fails here at the call
        // rather than later at the first comparison.
        return new InverterComparer<T>(comparer.PassThroughNonNull(nameof(comparer)));
    }

    #endregion
}

}
