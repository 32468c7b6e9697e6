using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.DataAccess
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Specifies parameters necessary to register COM classes in the Windows Registry.
    /// Mandatory members of the base class are not explained here.
    /// </summary>
    [Serializable, ComVisible(false)]
    [Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DAClassRegistrationEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class DAClassRegistration : ComClassRegistration, ICloneable
    {
        /// <summary>
        /// Default value of the Vendor property.
        /// </summary>
        public const string DefaultVendor = "";

        /// <summary>
        /// Holds the value of the Vendor property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _vendor;

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClassRegistration"/> class.
        /// </summary>
        public DAClassRegistration()
            : this(DefaultClsid)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClassRegistration"/> class.
        /// </summary>
        /// <param name="classRegistration">Original registration.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAClassRegistration([NotNull] DAClassRegistration classRegistration)
            : base(classRegistration)
        {
            // Checked after the base copy constructor has already used the argument.
            ContractUtils.RequiresNotNull(classRegistration, "classRegistration");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClassRegistration"/> class.
        /// </summary>
        /// <param name="clsid">Class ID.</param>
        public DAClassRegistration(Guid clsid): this(clsid, "", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClassRegistration"/> class.
        /// </summary>
        /// <param name="clsid">Class ID.</param>
        /// <param name="progId">ProgID.</param>
        /// <param name="versionIndependentProgId">Version independent ProgID.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAClassRegistration(Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId)
            : base(clsid, progId, versionIndependentProgId)
        {
            // Empty strings are allowed; the Guid-only constructor passes "" for both ProgIDs.
            ContractUtils.RequiresNotNull(progId, "progId");
            ContractUtils.RequiresNotNull(versionIndependentProgId, "versionIndependentProgId");
        }

        /// <summary>
        /// Gets the collection of implemented component categories registered for the particular DA server version.
        /// </summary>
        [NotNull]
        public static Collection<Guid> DefaultImplementedCategories
        {
            get
            {
                // Non-null is guaranteed, so ResetImplementedCategories and
                // ShouldSerializeImplementedCategories use the result without a check.
                ContractUtils.EnsuresNotNullResult<Collection<Guid>>();
                return default(Collection<Guid>);
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="first">The first operand.</param>
        /// <param name="second">The second operand.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==([CanBeNull] DAClassRegistration first, [CanBeNull] DAClassRegistration second)
        {
            // The casts to object are in fact necessary.
            // ReSharper disable RedundantCast
            if ((object) first == (object) second)
                return true;
            // The object casts keep these tests on reference comparison; with typed operands, ==
            // would call this operator again and recurse forever.
            if ((object) first == null || (object) second == null)
                return false;
            // ReSharper restore RedundantCast
            return first.Equals(second);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="first">The first operand.</param>
        /// <param name="second">The second operand.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=([CanBeNull] DAClassRegistration first, [CanBeNull] DAClassRegistration second)
        {
            // Defined through == so that the null handling and equality logic live in one place.
            return !(first == second);
        }

        /// <summary>
        /// Gets or sets the vendor name.
        /// </summary>
        /// <value>
        /// The vendor name.
        /// </value>
        [NotNull]
        [DefaultValue("")]
        [Description("Vendor name.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Vendor
        {
            get
            {
                // Never returns null, so GetHashCode and RegisterVersionIndependentProgId can
                // dereference Vendor without a check.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
                // Null is rejected; the empty string ("", DefaultVendor) is the allowed "no
                // vendor" value.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>
        /// true if the specified Object is equal to the current Object; otherwise false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Exact runtime type match, so a derived registration never equals a base one, and the
            // cast below cannot fail.
            if (ReferenceEquals(null, obj) || GetType() != obj.GetType()) return false;
            var typedOther = (DAClassRegistration)obj;
            return Equals(typedOther);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current Object.
        /// </returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            // ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
            return base.GetHashCode() ^ Vendor.GetHashCode();
            // ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>
        /// Explicit implementation returns object, while the private Clone keeps its concrete
        /// return type internal.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">Object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAClassRegistration other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Registers the version-independent ProgID.
        /// </summary>
        /// <param name="versionIndependentProgIdRegistryKey">Registry key for the version-independent ProgID.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ServerRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterVersionIndependentProgId")]
        protected override void RegisterVersionIndependentProgId(RegistryKey versionIndependentProgIdRegistryKey)
        {
            // The base keys are written first; the OPC and Vendor subkeys are added below the same
            // version-independent ProgID key.
            base.RegisterVersionIndependentProgId(versionIndependentProgIdRegistryKey);

            // The "OPC" subkey is always created, even when Vendor is empty. CreateSubKey returns
            // null on failure, which is turned into an exception here.
            var opcKey = versionIndependentProgIdRegistryKey.CreateSubKey("OPC");
            if (opcKey == null)
                throw new SystemException("RegistryKey.CreateSubKey failed in ServerRegistration.RegisterVersionIndependentProgId for OPC.");
            // An empty vendor removes any stale Vendor subkey. Passing false means no exception
            // when the subkey does not exist, so re-registering is idempotent.
            if (String.IsNullOrEmpty(Vendor))
                versionIndependentProgIdRegistryKey.DeleteSubKey("Vendor", false);
            else
            {
                var vendorKey = versionIndependentProgIdRegistryKey.CreateSubKey("Vendor");
                if (vendorKey == null)
                    throw new SystemException("RegistryKey.CreateSubKey failed in ServerRegistration.RegisterVersionIndependentProgId for Vendor.");
                // Written as the key's unnamed default value ("").
                vendorKey.SetValue("", Vendor);
            }
        }

        /// <summary>
        /// Resets the implemented categories to default value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected void ResetImplementedCategories()
        {
            // Assigns the shared collection returned by DefaultImplementedCategories.
            ImplementedCategories = DefaultImplementedCategories;
        }

        /// <summary>
        /// Tells if the ImplementedCategories should be serialized.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeImplementedCategories()
        {
            // Compared as a set, so order and duplicates are ignored. The same GUIDs in a
            // different order still count as the default and are not serialized.
            return !(new GuidSet(ImplementedCategories).SetEquals(DefaultImplementedCategories));
        }

        // Not public, because we want to hide the true return type, which may change.
        [NotNull]
        private DAClassRegistration Clone()
        {
            // Promises a non-null copy to ICloneable.Clone callers.
            ContractUtils.EnsuresNotNullResult<DAClassRegistration>();
            return default(DAClassRegistration);
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Vendor storage must never be null, matching the non-null contract on the getter.
            Contract.Invariant(_vendor != null);
        }
    }
}
