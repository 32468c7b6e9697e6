/*
 * Orders MemberInfoOverloads groups by their Name using ordinal comparison, in ascending or
 * descending direction, for any sort taking an IComparer of MemberInfoOverloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

internal class MemberInfoOverloadsNameComparer : IComparer<MemberInfoOverloads>
{
    /// <summary>
    /// Construction;
    /// </summary>
    public MemberInfoOverloadsNameComparer()
        : this(true)
    {
    }

    /// <summary>
    /// Construction;
    /// </summary>
    public MemberInfoOverloadsNameComparer(bool ascending)
    {
        _ascending = ascending;
    }

    /// <summary>
    /// Compara two objects.
    /// </summary>
    [SuppressMessage(@"Microsoft.Design", @"CA1062:Validate arguments of public methods")]
    public int Compare([CanBeNull] MemberInfoOverloads memberInfoA, [CanBeNull] MemberInfoOverloads memberInfoB)
    {
        // Null groups sort before every non-null group, and two nulls compare equal; because these
        // branches return early, the direction factor never moves nulls to the end.
        if (memberInfoA == null)
        {
            if (memberInfoB == null)
                return 0;
            else
                return -1;
        }
        if (memberInfoB == null)
            return 1;

        // Ordinal comparison goes by character code, so "Zeta" sorts before "alpha" when
        // ascending; multiplying by -1 reverses that order for descending.
        return string.Compare(memberInfoA.Name, memberInfoB.Name, StringComparison.Ordinal) * (_ascending ? 1 : -1);
    }

    private readonly bool _ascending;

} // class MemberInfoOverloadsNameComparer

} // namespace BriviNex.BaseLib.Forms.Common
