using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;



using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a root browse node.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class RootBrowseNode
    {
        /// <summary>
        /// Determines whether a specified object is equal to this node.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // The class has no state, so equality rests on runtime type alone.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((RootBrowseNode)obj);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Every root node hashes the same, which agrees with all same-typed root nodes being
            // equal.
            return 0;
        }


        /// <summary>
        /// Returns a string that represents the current node.
        /// </summary>
        public override string ToString()
        {
            // This fixed text is the display name for every root node.
            return "(root browse node)";
        }

        #region Equality Operators


        /// <summary />
        public static bool operator ==([CanBeNull] RootBrowseNode left, [CanBeNull] RootBrowseNode right)
        {
            return Equals(left, right);
        }


        /// <summary />
        public static bool operator !=([CanBeNull] RootBrowseNode left, [CanBeNull] RootBrowseNode right)
        {
            return !Equals(left, right);
        }
        #endregion


        /// <summary />
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool Equals([NotNull] RootBrowseNode other)
        {
            // Static analysis flags this method as one that could be static, because it reads no
            // instance state.
            ContractUtils.RequiresNotNull(other, "other");
            // All root nodes (of the same type, which the caller has checked) are equal.
            return true;
        }
    }
}
