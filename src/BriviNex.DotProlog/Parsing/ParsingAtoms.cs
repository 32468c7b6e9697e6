namespace BriviNex.DotProlog.Parsing;

using JetBrains.Annotations;

using BriviNex.DotProlog.Terms;

/// <summary>
/// Atoms the term parser treats specially.
/// </summary>
internal static class ParsingAtoms
{
    /// <summary>
    /// The <c>{}</c> atom, functor of a term in curly brackets.
    /// </summary>
    [NotNull]
    public static readonly Atom CurlyBraces = Atom.Add("{}");

    /// <summary>
    /// The <c>-</c> atom; followed by a number it makes a negative number.
    /// </summary>
    [NotNull]
    public static readonly Atom Minus = Atom.Add("-");
}
