using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
/// <summary>
/// OPC-A&amp;E node browse filter.
/// </summary>
/// <completionlist cref="AENodeBrowseFilter"/>
[ComVisible(false)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class AENodeBrowseFilter : ICloneable
{
    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] AENodeBrowseFilter left, [CanBeNull] AENodeBrowseFilter right)
    {
        // Equals(object, object) handles nulls and reference equality before calling the virtual
        // Equals.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] AENodeBrowseFilter left, [CanBeNull] AENodeBrowseFilter right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the OPC-A&amp;E server specific filter string.
    /// </summary>
    /// <remarks>
    /// The content is arbitrary and depends on the specific OPC-A&amp;E server. The default value is empty string.
    /// If the value is <c>null</c>, the behavior is as if empty strings were used.
    /// </remarks>
    [NotNull]
    [DefaultValue("")]
    [Description("A server specific filter string (empty string for no filtering).")]
    [DisplayName("Vendor Filter")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public string VendorFilter
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return _vendorFilter;
        }
        set
        {
            // A null vendor filter is rejected, so the field is never null and the hash and
            // equality code can use it directly.
            ContractUtils.RequiresNotNull(value, nameof(value));

            _vendorFilter = value;
        }
    }
    /// <summary>
    /// The empty string is the default and means no vendor filtering.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _vendorFilter = "";

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified <see cref="System.Object"/> value.
    /// </summary>
    /// <param name="obj">An object to compare to this instance.</param>
    /// <returns>
    ///   <c>true</c> if <paramref name="obj"/> is an instance of <see cref="AENodeBrowseFilter"/>
    ///   and equals the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact type check means a derived filter never equals a base filter that has the same
        // value.
        if (obj.GetType() != GetType())
            return false;

        return Equals((AENodeBrowseFilter) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // The hash uses only the vendor filter, the same field that equality compares, so equal
        // filters always hash alike.
        return _vendorFilter.GetHashCode();
    }

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>Copy of the object.</returns>
    public virtual object Clone()
    {
        // Automatic copy constructor
        return new AENodeBrowseFilter
        {
            // Instance members
            VendorFilter = VendorFilter,
        };
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to a specified object.
    /// </summary>
    /// <param name="other">An object to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <paramref name="other"/> object is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] AENodeBrowseFilter other)
    {
        ContractUtils.RequiresNotNull(other, nameof(other));

        // The string comparison is ordinal and case-sensitive, so "A" and "a" are different
        // filters.
        return
            // Instance members
            (_vendorFilter == other._vendorFilter);
    }

    /// <summary>
    /// The object invariant method.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_vendorFilter != null);
    }
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
