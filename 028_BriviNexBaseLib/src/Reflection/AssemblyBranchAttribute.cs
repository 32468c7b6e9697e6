using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reflection
{
    /// <summary>
    /// Indicates the branch of the assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    [ComVisible(false)]
    [Guid("50369CD3-5152-4624-A627-0153A495FECC")]
    public sealed class AssemblyBranchAttribute: Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="branch">
        /// String that specifies the branch.
        /// </param>
        public AssemblyBranchAttribute([NotNull] string branch)
        {
            // A null branch is rejected, but an empty string is accepted and stored as is.
            ContractUtils.RequiresNotNull(branch, "branch");
            _branch = branch;
        }
    
        /// <summary>
        /// Specified branch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private readonly string _branch;

        /// <summary>
        /// Specified branch.
        /// </summary>
        [NotNull]
        public string Branch
        {
            get
            {
                // This postcondition matches the invariant, so callers may use Branch without a
                // null check.
                ContractUtils.EnsuresNotNullResult<string>();
                return _branch;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // This is an exact type match; because the class is sealed, it accepts the same
            // objects an "is" test would.
            if (obj.GetType() != GetType())
                return false;
            // The type check above guarantees this cast cannot fail.
            return Equals((AssemblyBranchAttribute) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (base hash × 397) XOR the Branch
            // hash; the final XOR with 0 leaves the value unchanged.
            return base.GetHashCode() * 397 ^ Branch.GetHashCode() ^ 0;
        }

        private bool Equals([NotNull] AssemblyBranchAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The comparison is ordinal and case-sensitive, so branches differing only in case are
            // not equal.
            return String.Equals(Branch, other.Branch);
        }

        /// <summary>
        /// Defines object invariants.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_branch != null);
        }
    }
}
