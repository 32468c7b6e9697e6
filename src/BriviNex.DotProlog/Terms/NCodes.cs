using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Terms {
/// <summary>
/// Constructs a Prolog term representing a Prolog list.
/// </summary>
public sealed class NCodes : NList {
    /// <summary>
    /// Each char becomes its integer code, so "ab" gives [97, 98].
    /// </summary>
    public NCodes([NotNull] string characters) : base(
        Always.PassThroughNonNull(characters, nameof(characters)).ToCharArray().Select(ch =>
            new PInteger(ch))) { }
}
}
