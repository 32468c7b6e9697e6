using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Terms {
/// <summary>
/// Provides methods for <see cref="Term"/>s.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "G.")]
public static class TermUtilities {
    /// <summary>
    /// Creates a list of variable bindings that make the two arguments syntactically equivalent.
    /// If the arguments can not be made equivalent, the method returns <c>null</c>.
    /// This method does not perform occurs check.
    /// </summary>
    /// <param name="first">First term.</param>
    /// <param name="second">Second term.</param>
    /// <returns>If the two terms can be unified, returns one possible solution (as a list of variables bound to values).
    /// If the terms can not be unified, returns <c>null</c>.</returns>
    [CanBeNull]
    [ItemNotNull]
    public static Solution? UnifyWithoutOccursCheck([NotNull] Term first, [NotNull] Term second) {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));

        // Arguments are checked here first so that a null is reported against this method's
        // parameters before delegating.
        return Term.Unify(first, second, OccursCheckFlag.False);
    }
}

} // namespace BriviNex.DotProlog.Terms
