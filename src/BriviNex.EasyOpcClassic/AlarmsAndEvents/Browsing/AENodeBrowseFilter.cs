using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// OPC-A&amp;E node browse filter encapsulating the options to be used in <see cref="IEasyAEClient.BrowseNodes(object, AENodeDescriptor, AEBrowseParameters)">IEasyAEClient.BrowseNodes(object, AENodeDescriptor, AEBrowseParameters)</see> method call.
    /// </summary>
    /// <seealso cref="IEasyAEClient.BrowseNodes(object, AENodeDescriptor, AEBrowseParameters)">IEasyAEClient.BrowseNodes(object, AENodeDescriptor, AEBrowseParameters)</seealso>
    [System.Runtime.InteropServices.ComVisible(false)]
    [DesignableAttribute]
    [DisplayName("OPC-A&E Node Browse Filter")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AENodeBrowseFilter : ICloneable
    {
        /// <summary>
        /// The field starts as an empty string, never null, and the setter keeps it that way.
        /// Equality and hashing depend on this.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _vendorFilter = "";

        /// <summary>A server specific filter string (empty string for no filtering).</summary>
        /// <value>String containing a server specific filter value.</value>
        /// <exception cref="ArgumentNullException">
        /// <para>The property is set to a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        [DefaultValue("")]
        [Description("A server specific filter string (empty string for no filtering).")]
        [DisplayName("Vendor Filter")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [UsedImplicitly]
        [NotNull]
        public string VendorFilter
        {
            get { return _vendorFilter; }
            set
            {
                // Null is rejected because an empty string already means no filtering.
                Always.RequiresNotNull(value, nameof(value));

                _vendorFilter = value;
            }
        }

        // * Object identity, equality and comparison support: ==, !=, Equals, GetHashCode

        /// <summary>
        /// Determines wheter two instances of <see cref="AENodeBrowseFilter"/> are &quot;equal&quot;
        /// by comparing their attributes.
        /// </summary>
        /// <param name="left">First object to be compared.</param>
        /// <param name="right">Second object to be compared.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are equal.
        /// </returns>
        public static bool operator ==([CanBeNull] AENodeBrowseFilter left, [CanBeNull] AENodeBrowseFilter right)
        {
            // This goes through object.Equals, so it handles null on either side without
            // recursion: two nulls are equal, and one null is unequal.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines wheter two instances of <see cref="AENodeBrowseFilter"/> are &quot;not equal&quot;.
        /// This is a logical negation of equality operator.
        /// </summary>
        /// <param name="left">First object to be compared.</param>
        /// <param name="right">Second object to be compared.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are not equal.
        /// </returns>
        public static bool operator !=([CanBeNull] AENodeBrowseFilter left, [CanBeNull] AENodeBrowseFilter right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">Another object to compare with this one.</param>
        /// <returns><see langword="true"/> if the objects are equal; <see langword="false"/> otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requiring the exact same type keeps equality symmetric for subclasses: a derived
            // instance never equals a base one.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast cannot fail because the types match exactly and obj is not null.
            return Equals((AENodeBrowseFilter) obj);
        }

        /// <summary>
        /// Generates a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash uses the same single field as equality, so equal filters give equal
                // hashes. The field is never null, so this call cannot throw.
                return _vendorFilter.GetHashCode();
            }
        }

        /// <summary>
        /// Clones current instance.
        /// </summary>
        /// <returns>A (shallow) copy of current instance.</returns>
        public virtual object Clone()
        {
            // Copying through the setter keeps the non-null check. A string copied by reference is
            // enough because strings are immutable.
            return new AENodeBrowseFilter {
                VendorFilter = this.VendorFilter };
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">Another object to compare with this one.</param>
        /// <returns><see langword="true"/> if the objects are equal; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="other" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        protected bool Equals([NotNull] AENodeBrowseFilter other)
        {
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // This is an ordinal, case-sensitive string comparison, so filters that differ only in
            // letter case are unequal.
            return object.Equals(other._vendorFilter, this._vendorFilter);
        }

        [UsedImplicitly]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "System.Diagnostics.Debug.Assert* family of methods is OK with literals.")]
        private void ObjectInvariant()
        {
            // This states the invariant that the initializer and the setter maintain.
            Debug.Assert(_vendorFilter != null);
        }
    }
}
