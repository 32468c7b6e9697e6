/*
 * Turns a string into a Prolog list of one-character atoms, one per UTF-16 char in order, ending
 * in the NList default tail; an empty string yields only that tail.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Terms {
/// <summary>
/// Constructs a Prolog term representing a Prolog list.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1722:IdentifiersShouldNotHaveIncorrectPrefix", Justification = "By desing.")]
public sealed class NChars : NList {
    public NChars([NotNull] string characters) : base(
        Always.PassThroughNonNull(characters, nameof(characters)).ToCharArray().Select(ch =>
            Atom.Add(new string(ch, 1)))) { }
}
}
