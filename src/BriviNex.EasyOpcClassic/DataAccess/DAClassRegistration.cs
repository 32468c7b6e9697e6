using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.DataAccess
{
////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A set of values needed for COM class registration of an OPC server implementing a DA (data access) specification.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

#region Class DAClassRegistration

[Serializable]
[ComVisible(false)]
[Designable]
[Editor("BriviNex.EasyOpc.Design.DataAccess.DAClassRegistrationEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public partial class DAClassRegistration : ComClassRegistration, ICloneable
{
    #region Public Constants

    /// <summary>Default value for <see cref="Vendor"/> property.</summary>
    public const string DefaultVendor = "";

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _vendor;

    #endregion

    #region Default Values

    /// <summary>Default value for <see cref="ComClassRegistration.ImplementedCategories"/> property.</summary>
    [NotNull]
    public static Collection<Guid> DefaultImplementedCategories
    {
        get
        {
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<System.Collections.ObjectModel.Collection<System.Guid>>() != null);

            // A new collection is built on every call, so a caller that changes the returned
            // collection, or the collection assigned by ResetImplementedCategories, never alters
            // the default seen by later calls.
            return new Collection<Guid> {Catids.OPCDAServer20, Catids.OPCDAServer30};
        }
    }

    #endregion

    #region Public Operator == and != Overloads

    /// <summary>For given arguments, returns <b>true</b> if the first argument is equal to the second one, <b>false</b> otherwise.</summary>
    /// <param name="first">First item.</param>
    /// <param name="second">Second item.</param>
    public static bool operator ==([CanBeNull] DAClassRegistration first, [CanBeNull] DAClassRegistration second)
    {
        if (ReferenceEquals(first, second))
            return true;

        // The casts to object keep this null check from calling this operator again and recursing.
        if (((object)first == null) || ((object)second == null))
            return false;

        return first.Equals(second);
    }

    /// <summary>For given arguments, returns <b>false</b> if the first argument is equal to the second one, <b>true</b> otherwise.</summary>
    /// <param name="first">First item.</param>
    /// <param name="second">Second item.</param>
    public static bool operator !=([CanBeNull] DAClassRegistration first, [CanBeNull] DAClassRegistration second)
    {
        // This is defined as the negation of ==, so the null and reference rules are identical for
        // both operators.
        return (!(first == second));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Vendor name.
    /// </summary>
    [DefaultValue("")]
    [Description("Vendor name.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Vendor
    {
        get
        {
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<System.String>() != null);

            return _vendor;
        }
        set
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(value != null, "value");

            string oldValue = _vendor;
            _vendor = value;
            // PropertyChanged is raised only when the value actually differs. Assigning the
            // current value raises nothing.
            if (_vendor != oldValue)
                OnPropertyChanged("Vendor");
        }
    }

    #endregion

    #region Overridden Object Methods

    /// <summary>Test for equality of objects.</summary>
    /// <param name="obj">Object to check for equality with current instance.</param>
    /// <returns><b>True</b> if given object equals to this instance, <b>false</b> otherwise.</returns>
    public override bool Equals(object obj)
    {
        // Comparing exact runtime types means an instance of a derived type never equals a
        // DAClassRegistration. This keeps Equals symmetric across the hierarchy.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        DAClassRegistration other = (DAClassRegistration) obj;
        return Equals(other);
    }

    /// <summary>Get hash code for this instance.</summary>
    /// <returns>Hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // The hash combines the same two parts that Equals compares, the base state and Vendor, so
        // equal instances hash alike. The hash changes when Vendor changes, so an instance should
        // not be modified while it is a key in a hashed collection.
        int hashCode =
            base.GetHashCode() ^
            Vendor.GetHashCode() ^
            0;
        return hashCode;
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// The explicit implementation returns the strongly typed private Clone, which builds the copy
    /// through the copy constructor.
    /// </summary>
    object ICloneable.Clone()
    {
        return Clone();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Checks whether the given <see cref="DAClassRegistration"/> instance is equal to <b>this</b> one.
    /// </summary>
    /// <param name="other">The <see cref="DAClassRegistration"/> instance to compare with <b>this</b> one.</param>
    /// <returns><b>True</b> if the given instance of <see cref="DAClassRegistration"/> is equal to <b>this</b> one, <b>false</b> otherwise.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] DAClassRegistration other)
    {
        System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>((object)other != null, "other");

        if (!base.Equals((ComClassRegistration)other))
            return false;
        return other.Vendor == Vendor;
    }

    /// <summary>
    /// Registration services are activated after registering the CLSID. In this method, the writing of OLE related information is done.
    /// </summary>
    /// <param name="versionIndependentProgIdRegistryKey">Version independent ProgId registry key.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ServerRegistration")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterVersionIndependentProgId")]
    protected override void RegisterVersionIndependentProgId(RegistryKey versionIndependentProgIdRegistryKey)
    {
        System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(versionIndependentProgIdRegistryKey != null, "versionIndependentProgIdRegistryKey");

        // The base entries are written first, and then the OPC and Vendor subkeys are added
        // beneath the same key.
        base.RegisterVersionIndependentProgId(versionIndependentProgIdRegistryKey);

        // The OPC subkey is created with no values, so only its presence is recorded.
        RegistryKey opcKey = versionIndependentProgIdRegistryKey.CreateSubKey("OPC");
        if (opcKey == null)
            throw new SystemException("RegistryKey.CreateSubKey failed in ServerRegistration.RegisterVersionIndependentProgId for OPC.");

        // An empty Vendor removes any Vendor subkey left by an earlier registration instead of
        // writing an empty one. Passing false means no exception is thrown when that subkey does
        // not exist.
        if (string.IsNullOrEmpty(Vendor))
        {
            versionIndependentProgIdRegistryKey.DeleteSubKey("Vendor", false);
        }
        else
        {
            RegistryKey vendorKey = versionIndependentProgIdRegistryKey.CreateSubKey("Vendor");
            if (vendorKey == null)
                throw new SystemException("RegistryKey.CreateSubKey failed in ServerRegistration.RegisterVersionIndependentProgId for Vendor.");
            // The empty name sets the default value of the Vendor key.
            vendorKey.SetValue("", Vendor);
        }
    }

    /// <summary>
    /// Resets the <see cref="ComClassRegistration.ImplementedCategories"/> property to its default value.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected void ResetImplementedCategories()
    {
        ImplementedCategories = DefaultImplementedCategories;
    }

    /// <summary>
    /// Determines whether the <see cref="ComClassRegistration.ImplementedCategories"/> property should be serialized.
    /// </summary>
    /// <returns><b>True</b> if the <see cref="ComClassRegistration.ImplementedCategories"/> property should be serialized, <b>false</b> otherwise.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected bool ShouldSerializeImplementedCategories()
    {
        // The comparison is a set comparison, so order and duplicates are ignored. For example,
        // {DA 3.0, DA 2.0} or {DA 2.0, DA 2.0, DA 3.0} counts as the default and is not
        // serialized.
        return (!new GuidSet(ImplementedCategories).SetEquals(DefaultImplementedCategories));
    }

    #endregion

    #region Private Methods

    [NotNull]
    private DAClassRegistration Clone()
    {
        System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<DAClassRegistration>() != null);

        return new DAClassRegistration(this);
    }

    #endregion

    #region Class Invariant

    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // This invariant matches the null check in the Vendor setter, so the Vendor getter never
        // returns null.
        System.Diagnostics.Contracts.Contract.Invariant(_vendor != null);
    }

    #endregion
}

#endregion


} // namespace BriviNex.EasyOpc.DataAccess
