using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// <see cref = "MemberInfoOverloads"/> comparer.
    /// </summary>
    internal class MemberInfoOverloadsNameComparer : IComparer<MemberInfoOverloads>
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public MemberInfoOverloadsNameComparer() : this(true)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name = "ascending">Ascending order; otherwise, descending order.</param>
        public MemberInfoOverloadsNameComparer(bool ascending)
        {
            _ascending = ascending;
        }

        #endregion

        #region Private Fields

        private readonly bool _ascending;

        #endregion

        #region Public Methods

        /// <summary>
        /// Compares two <see cref="MemberInfoOverloads"/>.
        /// </summary>
        /// <param name = "memberInfoA">The first <see cref="MemberInfoOverloads"/> to compare.</param>
        /// <param name = "memberInfoB">The second <see cref="MemberInfoOverloads"/> to compare.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public int Compare([CanBeNull] MemberInfoOverloads memberInfoA, [CanBeNull] MemberInfoOverloads memberInfoB)
        {
            // Nulls always sort first, whatever the direction, because the sign flip applies only
            // to the name comparison.
            if (memberInfoA == null)
            {
                if (memberInfoB == null)
                    return 0;
                return -1;
            }
            if (memberInfoB == null)
                return 1;
            // The comparison is ordinal and uses Name, which may include the first parameter type.
            // Case is significant, so uppercase names sort before lowercase ones.
            return String.Compare(memberInfoA.Name, memberInfoB.Name, StringComparison.Ordinal) * (_ascending ? 1 : -1);
        }

        #endregion
    }
}
