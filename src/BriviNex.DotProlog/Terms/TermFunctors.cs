using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

namespace BriviNex.DotProlog.Terms {

/// <summary>
/// Contains a number of commonly needed <see cref="Functor"/>s.
/// </summary>
// ReSharper disable once InconsistentNaming
[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "By design.")]
public static class TermFunctors {
    /// <summary>
    /// Gets the <c>./2</c> functor.
    /// </summary>
    [NotNull]
    public static readonly Functor Dot_2 = new(TermAtoms.Dot, 2);
}

} // namespace BriviNex.DotProlog.Terms
