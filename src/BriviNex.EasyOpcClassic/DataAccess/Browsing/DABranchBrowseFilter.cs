namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    ///   Represents a set of filters specific to browsing OPC-DA branch nodes.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DABranchBrowseFilter : DANodeBrowseFilter
    {
        // -- Standard "Equals" functionality -- STANDARD "EQUALS" FUNCTIONALITY --------------- Standard "Equals" functionality --

        public static bool operator ==([CanBeNull] DABranchBrowseFilter left, [CanBeNull] DABranchBrowseFilter right)
        {
            // Both nulls give true. Otherwise the left side's virtual Equals decides.
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DABranchBrowseFilter left, [CanBeNull] DABranchBrowseFilter right)
        {
            // Always the exact negation of ==.
            return !object.Equals(left, right);
        }

        /// <summary>
        ///   Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">
        ///   The <see cref="object"/> to compare with this instance.
        /// </param>
        /// <returns>
        ///   true if the specified <see cref="object"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // Same instance: equal without comparing values.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, matching the base class rule, so equality stays
            // symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // This calls the typed overload, which compares the inherited values.
            return this.Equals((DABranchBrowseFilter)obj);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // There are no fields beyond the base, so the base hash stays consistent with Equals.
            return base.GetHashCode();
        }

        /// <summary>
        ///   Creates a deep copy of this object as its CLS-compliant base type.
        /// </summary>
        /// <returns>
        ///   The cloned object.
        /// </returns>
        public override object Clone()
        {
            // A branch filter must be created here. A base clone would fail the exact type check
            // in Equals and would not equal the original.
            return new DABranchBrowseFilter { NamePattern = this.NamePattern, VendorFilter = this.VendorFilter };
        }

        /// <summary>
        ///   Determines whether the specified <see cref="DANodeBrowseFilter"/> is equal to this instance.
        /// </summary>
        /// <param name="other">
        ///   The <see cref="DANodeBrowseFilter"/> to compare with this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] DABranchBrowseFilter other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Only the inherited name pattern and vendor filter take part in equality.
            return
                base.Equals(other);
        }
    }
}
