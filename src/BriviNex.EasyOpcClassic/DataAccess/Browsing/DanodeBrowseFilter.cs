namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    ///   Represents a set of general filters for DA node browsing.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DANodeBrowseFilter : System.ICloneable
    {
        /// <summary>
        ///   The default name pattern.
        /// </summary>
        public const string DefaultNamePattern = "";

        /// <summary>
        ///   The default vendor filter.
        /// </summary>
        public const string DefaultVendorFilter = "";

        private string _namePattern;

        private string _vendorFilter;


        // -- Standard "Equals" functionality -- STANDARD "EQUALS" FUNCTIONALITY --------------- Standard "Equals" functionality --


        public static bool operator ==([CanBeNull] DANodeBrowseFilter left, [CanBeNull] DANodeBrowseFilter right)
        {
            // object.Equals gives true for two nulls and false when only one side is null.
            // Otherwise it calls the virtual Equals on the left side, so a derived type's rules
            // apply.
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DANodeBrowseFilter left, [CanBeNull] DANodeBrowseFilter right)
        {
            // Always the exact negation of ==.
            return !object.Equals(left, right);
        }


        // -- Construction and Destruction ------------------------ CONSTRUCTION AND DESTRUCTION --


        /// <summary>
        ///   Initializes a new instance of the <see cref="DANodeBrowseFilter"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DANodeBrowseFilter()
        {
            // Empty strings mean no filtering and keep both properties non-null, as the object
            // invariant requires.
            NamePattern = DefaultNamePattern;
            VendorFilter = DefaultVendorFilter;
        }


        // -- Properties ------------------------------------------------------ PROPERTIES --


        /// <summary>
        ///   Gets or sets the name pattern.
        /// </summary>
        /// <value>
        ///   The name pattern, or empty string for no filtering. The default is the empty string.
        /// </value>
        /// <remarks>
        ///   For more information about wildcards, see <see cref="PatternUtils.IsMatch"/> method.
        /// </remarks>
        [DisplayName("Name Pattern")]
        [Description("A wildcard string to filter the returned element names (empty string for no filtering).")]
        [DefaultValue(DefaultNamePattern)]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public string NamePattern
        {
            get { return _namePattern; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                _namePattern = value;
            }
        }

        /// <summary>
        ///   Gets or sets the vendor filter.
        /// </summary>
        /// <value>
        ///   The vendor filter, or empty string for no filtering.  The default is the empty string.
        /// </value>
        /// <remarks>
        ///   <para>
        ///     The vendor filter is further filtering of the returned nodes. What it actually does,
        ///     depending on the server, is to vendor specific, but usually it filters based on some
        ///     additional server specific properties, like access rights. (For example Kepware
        ///     server interprets the string given as a vendor filter as a hexadecimal number with a
        ///     server specific flag meaning and does the filtering accordingly.)
        ///   </para>
        /// </remarks>
        [DisplayName("Vendor Filter")]
        [Description("A server specific filter string (empty string for no filtering).")]
        [DefaultValue(DefaultVendorFilter)]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public string VendorFilter
        {
            get { return _vendorFilter; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                _vendorFilter = value;
            }
        }


        // -- Operations -------------------------------------------------------------- OPERATIONS --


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
            // Null never equals an instance.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (!ReferenceEquals(this, obj))
            {
                // An exact type match is required, so a plain node filter never equals a branch or
                // leaf filter with the same values. This keeps equality symmetric across the
                // hierarchy.
                if (obj.GetType() != this.GetType())
                {
                    return false;
                }

                // This calls the protected typed overload, which compares the values.
                return this.Equals((DANodeBrowseFilter)obj);
            }

            return true;
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Both strings are assumed non-null, as the invariant requires. The factor of 397
            // makes swapped values hash differently. For example, pattern "a" with vendor filter
            // "b" differs from pattern "b" with vendor filter "a". Overflow wraps in the default
            // unchecked context.
            return (NamePattern.GetHashCode() * 397) ^ VendorFilter.GetHashCode();
        }

        /// <summary>
        ///   Creates a deep copy of this object as its CLS-compliant base type.
        /// </summary>
        /// <returns>
        ///   The cloned object.
        /// </returns>
        public virtual object Clone()
        {
            // Copying the string references is enough for an independent copy, because strings are
            // immutable. Subclasses override this so the clone keeps their runtime type.
            return new DANodeBrowseFilter { NamePattern = this.NamePattern, VendorFilter = this.VendorFilter };
        }

        /// <summary>
        ///   Determines whether the specified <see cref="DANodeBrowseFilter"/> is equal to this instance.
        /// </summary>
        /// <param name="other">
        ///   The <see cref="DANodeBrowseFilter"/> to compare with this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DANodeBrowseFilter other)
        {
            // The comparison is ordinal and case-sensitive, so "Tag*" and "tag*" are different
            // filters.
            ContractUtils.RequiresNotNull(other, "other");
            return
                string.Equals(NamePattern, other.NamePattern) &&
                string.Equals(VendorFilter, other.VendorFilter);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both strings must stay non-null. GetHashCode and the browse parameters depend on it.
            Contract.Invariant(NamePattern != null);
            Contract.Invariant(VendorFilter != null);
        }
    }
}
