using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

namespace BriviNex.DotProlog.Terms {

/// <summary>
/// Contains a number of commonly needed <see cref="Atom"/>s.
/// </summary>
// ReSharper disable once InconsistentNaming
[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "By design.")]
public static class TermAtoms {
    /// <summary>
    /// Gets the <c>.</c> atom.
    /// </summary>
    [NotNull]
    public static readonly Atom Dot = Atom.Add(".");

    /// <summary>
    /// Gets the <c>[]</c> atom, representing an empty Prolog list.
    /// </summary>
    [NotNull]
    public static readonly Atom EmptyList = Atom.Add("[]");

    /// <summary>
    /// Gets the <c></c> atom, representing an empty atom name.
    /// </summary>
    [NotNull]
    public static readonly Atom Null = Atom.Add("");
}

} // namespace BriviNex.DotProlog.Terms
