using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// Comparer over the name property of <see cref="MemberInfoOverloads"/>
/// </summary>
internal class MemberInfoOverloadsNameComparer : IComparer<MemberInfoOverloads>
{
    #region Public Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public MemberInfoOverloadsNameComparer() : this(true)
    { 
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="ascending">Sort direction</param>
    public MemberInfoOverloadsNameComparer(bool ascending)
    {
        // False reverses the result sign, giving descending order.
        _ascending = ascending;
    }
    #endregion
    #region IComparer Members
    /// <summary>
    /// Compares two members by name.
    /// </summary>
    /// <param name="memberInfoA">Member A</param>
    /// <param name="memberInfoB">Member B</param>
    /// <returns>Compare</returns>
    public int Compare([CanBeNull] MemberInfoOverloads memberInfoA, [CanBeNull] MemberInfoOverloads memberInfoB)
    {
        // Handle some special cases (when memberInfoA or memberInfoB are null)
        if (memberInfoA == null)
        {
            // Nulls sort before any non-null member in ascending order; in descending order they
            // still come first, because the direction factor applies only to the name comparison.
            if (memberInfoB == null)
            {
                return 0; // Both are null
            }
            return -1; // memberInfoA is less than memberInfoB
        }
        if (memberInfoB == null)
        {
            return 1; // memberInfoA is greater than memberInfoB
        }

        // Compare names
        return string.Compare(memberInfoA.Name, memberInfoB.Name, System.StringComparison.Ordinal)*(_ascending ? 1 : -1);
    }
    #endregion
    #region Private Data Members
    /// <summary>
    /// Set once in the constructor; the default constructor chooses ascending.
    /// </summary>
    private readonly bool _ascending;
    #endregion
}
