namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    ///   Represents a set of filters specific to browsing OPC-DA leaf nodes.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DALeafBrowseFilter : DANodeBrowseFilter
    {
        /// <summary>
        /// The empty data type means no filtering by type. Starting from it keeps the field
        /// non-null before any setter runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private VarType _dataType = VarTypes.Empty;

        // -- Standard "Equals" functionality -- STANDARD "EQUALS" FUNCTIONALITY --------------- Standard "Equals" functionality --

        public static bool operator ==([CanBeNull] DALeafBrowseFilter left, [CanBeNull] DALeafBrowseFilter right)
        {
            // Both nulls give true. Otherwise the left side's virtual Equals decides.
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DALeafBrowseFilter left, [CanBeNull] DALeafBrowseFilter right)
        {
            // Always the exact negation of ==.
            return !object.Equals(left, right);
        }

        /// <summary>
        ///   Gets or sets the required data type.
        /// </summary>
        /// <value>
        ///   The required data type.
        ///   The default is no filtering.
        /// </value>
        [DisplayName("Data Type")]
        [Description("Specifies to only return nodes of certain data type. Use Empty for no filtering.")]
        [DefaultValue(typeof(VarType), "Empty")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public VarType DataType
        {
            get
            {
                // Postcondition: never null, which follows from the field initializer and the
                // setter check.
                ContractUtils.EnsuresNotNullResult<VarType>();
                return _dataType;
            }
            set
            {
                // Null is rejected so the invariant on the field holds. Use the empty data type to
                // switch off type filtering.
                ContractUtils.RequiresNotNull(value, "value");
                _dataType = value;
            }
        }

        /// <summary>
        ///   Gets or sets the value which determines whether the filter must accept only readable leafs or also non-readable.
        /// </summary>
        /// <value>
        ///   true if only readable leaves should be accepted, false if also non-readable leaves should be accepted.
        ///   The default is false.
        /// </value>
        [DisplayName("Require Readable")]
        [Description("Determines whether the leaves returned by the filter must be readable.")]
        [DefaultValue(false)]
        public bool RequireReadable { get; set; }

        /// <summary>
        ///   Gets or sets the value which determines whether the filter must accept only writable leafs or also non-writable.
        /// </summary>
        /// <value>
        ///   true if only writable leaves should be accepted, false if also non-writable leaves should be accepted.
        ///   The default is false.
        /// </value>
        [DisplayName("Require Writable")]
        [Description("Determines whether the leaves returned by the filter must be writable.")]
        [DefaultValue(false)]
        public bool RequireWritable { get; set; }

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

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, matching the base class rule.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // This calls the typed overload, which compares all four values.
            return this.Equals((DALeafBrowseFilter)obj);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Each step multiplies by 397 and mixes in one more value. A bool hashes to 1 for true
            // and 0 for false, so a false flag just multiplies the running result by 397.
            int result = base.GetHashCode();
            result = (result * 397) ^ _dataType.GetHashCode();
            result = (result * 397) ^ RequireReadable.GetHashCode();
            result = (result * 397) ^ RequireWritable.GetHashCode();
            return result;
        }

        /// <summary>
        ///   Creates a deep copy of this object as its CLS-compliant base type.
        /// </summary>
        /// <returns>
        ///   The cloned object.
        /// </returns>
        public override object Clone()
        {
            // All five values are copied, so the clone equals the original. The data type object
            // itself is shared, not duplicated.
            DALeafBrowseFilter result = new DALeafBrowseFilter {
                DataType = this.DataType, NamePattern = this.NamePattern, RequireReadable = this.RequireReadable,
                VendorFilter = this.VendorFilter, RequireWritable = this.RequireWritable
            };
            return result;
        }

        /// <summary>
        ///   Determines whether the specified <see cref="DANodeBrowseFilter"/> is equal to this instance.
        /// </summary>
        /// <param name="other">
        ///   The <see cref="DANodeBrowseFilter"/> to compare with this instance.
        /// </param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DALeafBrowseFilter other)
        {
            // ContractVerification(false) turns off static contract checking for this method only.
            // The runtime null check above still applies.
            ContractUtils.RequiresNotNull(other, "other");
            return
                base.Equals(other) &&
                Equals(_dataType, other._dataType) &&
                RequireReadable == other.RequireReadable &&
                RequireWritable == other.RequireWritable;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The data type must never be null. Equals, GetHashCode and Clone all use it.
            Contract.Invariant(_dataType != null);
        }
    }
}
