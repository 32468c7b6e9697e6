using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    #region ComVisible interface

    /// <summary>
    /// The COM interface of UABrowseInputs; it has its own interface ID, apart from the class ID.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Designable]
    [Guid("8DEC0ADC-E183-47BD-BB3D-EA22ADA30341")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [SuppressMessage("Microsoft.Design", "CA1037:TypeNamesShouldNotMatchNamespaces")]
    [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    public interface _UABrowseInputs
    {
        [DispId(201)]
        string DisplayString { get; }

        Type GetType();
    }

    #endregion

    /// <summary>
    /// Contains inputs to OPC-UA user browsing.
    /// </summary>
    /// <excludetoc/>
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseInputs))]
    [Serializable]
    [Guid("1F58092E-A5D1-410E-9CD8-3071934FE9C4")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains inputs to OPC-UA user browsing.")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.AlleRoFactory.Forms.Browsing.UABrowseInputsInstances, BriviNex.AlleRoFactory")]
    [Instances(typeof(UABrowseInputs))]
    public sealed class UABrowseInputs : _UABrowseInputs, INotifyPropertyChanged
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>UABrowseInputs</c> class.
        /// </summary>
        public UABrowseInputs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>UABrowseInputs</c> class by copying an existing object.
        /// </summary>
        /// <param name="browseInputs">The object to copy.</param>
        public UABrowseInputs([NotNull] UABrowseInputs browseInputs)
        {
            // Nothing to copy yet. The check still rejects null so the contract stays stable once
            // fields are added.
            ContractUtils.RequiresNotNull(browseInputs, "browseInputs");
        }

        #endregion

        /// <summary>
        /// Returns the default value.
        /// </summary>
        [NotNull]
        public static UABrowseInputs Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseInputs>();
                // A fresh instance on every access, as with the node element's Default.
                return new UABrowseInputs();
            }
        }

        #region Equality members

        /// <summary>
        ///  Determines whether the specified <see cref="UABrowseInputs"/> instance is equal to another instance.
        /// </summary>
        /// <param name="left">First object to compare.</param>
        /// <param name="right">Second object to compare.</param>
        /// <returns>
        /// <b>True</b> if the objects are considered to be equal;
        /// otherwise <b>false</b>.  If parameter <c>obj</c> is null, the method returns <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] UABrowseInputs left, [CanBeNull] UABrowseInputs right)
        {
            // Null-safe through the static object.Equals: two nulls are equal, and null against an
            // instance is not.
            return Equals(left, right);
        }

        /// <summary>
        /// Not-equals operator.
        /// </summary>
        /// <param name="left">First object to compare.</param>
        /// <param name="right">Second object to compare.</param>
        /// <returns>
        /// <b>True</b> if the objects are considered to be different;
        /// otherwise <b>False</b>.  If parameter <c>obj</c> is null, the method returns <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] UABrowseInputs left, [CanBeNull] UABrowseInputs right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <b>True</b> if the specified object is equal to the current object;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type check. The class is sealed, so this only matters for rejecting unrelated
            // types.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowseInputs) obj);
        }

        /// <summary>
        /// Computes a hash code for the value.
        /// </summary>
        /// <returns>
        /// A hash code for this object.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The class holds no data, so every instance hashes the same, consistent with
                // Equals returning true for any two instances. When a field is added, add it here
                // and in Equals together.
                int hashCode = 0;
                return hashCode;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets the string to be displayed.
        /// </summary>
        string _UABrowseInputs.DisplayString
        {
            // COM clients read this through dispatch id 201.
            get { return ToString(); }
        }

        #endregion

        #region Equality members - worker functions

        /// <summary>
        /// Indicates whether the current object is equal to another object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool Equals([NotNull] UABrowseInputs other)
        {
            // The class has no state, so any two instances are equal. This matches the constant
            // hash code.
            ContractUtils.RequiresNotNull(other, "other");

            bool result = true;
            return result;
        }

        #endregion

        #region IReflect members

        /// <summary>
        /// Returns the <see cref="System.Type">Type</see> object for this class.
        /// </summary>
        /// <returns>
        /// The <see cref="System.Type">Type</see> object for this class.
        /// </returns>
        Type _UABrowseInputs.GetType()
        {
            // Inside the class this call binds to object.GetType, not back to this explicit
            // implementation, so it does not recurse.
            return GetType();
        }
        #endregion
    }
}
