using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Implements a sorting comparer in which names with an index (such as "#7") go first,
/// sorted according to their indices, followed by regular string sorting.
/// </summary>
[ComVisible(false)]
public class IndexedNameComparer : IComparer<string>
{
    /// <summary>
    /// The inner comparer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IComparer<string> _innerComparer;

    /// <summary>
    /// Initializes an instance of the <see cref="IndexedNameComparer"/> class.
    /// </summary>
    public IndexedNameComparer([NotNull] IComparer<string> innerComparer)
    {
        Always.RequiresNotNull(innerComparer, nameof(innerComparer));

        _innerComparer = innerComparer;
    }

    /// <summary>
    /// Implements <see cref="IComparer{T}.Compare"/>.
    /// </summary>
    public int Compare(string? x, string? y)
    {
        // If either is null, use the inner comparer as is
        if ((x == null) || (y == null))
        {
            // How null compares is entirely up to the inner comparer.
            return _innerComparer.Compare(x, y);
        }

        // Check whether the names look like indices
        var xLooksLikeIndex = IndexedNameUtilities.NameIsIndex(x);
        var yLooksLikeIndex = IndexedNameUtilities.NameIsIndex(y);

        // Names with indices first
        if (xLooksLikeIndex && !yLooksLikeIndex)
        {
            // Index-looking names sort before all others. For example, "#3" comes before "Alpha".
            return -1;
        }
        if (!xLooksLikeIndex && yLooksLikeIndex)
        {
            return 1;
        }

        // Compare the indices, when possible
        if (xLooksLikeIndex && IndexedNameUtilities.TryParseIndexFromName(x, out var index1)
            && IndexedNameUtilities.TryParseIndexFromName(y, out var index2))
        {
            // The comparison is numeric, so "#2" sorts before "#10", although the ordinal order is
            // the reverse. "#07" and "#7" compare equal. If either name fails to parse, as with
            // "#x", the inner comparer decides.
            if (index1 < index2)
            {
                return -1;
            }
            return (index1 == index2) ? 0 : 1;
        }

        // Default sorting using the inner comparer, if no idea how to do better
        return _innerComparer.Compare(x, y);
    }

    /// <summary>
    /// Returns a default instance of the <see cref="IndexedNameComparer"/> class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly IndexedNameComparer Default = new(StringComparer.Ordinal);

    /// <summary>
    /// Returns a default instance of the <see cref="IndexedNameComparer"/> class, meant for case-insensitive comparisons.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly IndexedNameComparer IgnoreCase = new(StringComparer.OrdinalIgnoreCase);
}
