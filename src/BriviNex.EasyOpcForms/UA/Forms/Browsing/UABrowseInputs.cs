namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Browsing;
    using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains inputs to OPC-UA user browsing.
    /// </summary>
    [Serializable]
    [ComDefaultInterface(typeof(_UABrowseInputs))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1F58092E-A5D1-410E-9CD8-3071934FE9C4")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseInputsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABrowseInputs))]
    [GeneratedTestCategory("OpcUA")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains inputs to OPC-UA user browsing.")]
    [Designable]
    public sealed class UABrowseInputs : _UABrowseInputs, INotifyPropertyChanged
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UABrowseInputs()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="browseInputs">
        /// Object whose property values will be assigned to respective properties of this instance.
        /// Must not be a null reference (<c>Nothing</c> in Visual Basic).
        /// </param>
        /// <remarks>
        /// This is a copy constructor.
        /// </remarks>
        public UABrowseInputs([NotNull] UABrowseInputs browseInputs)
        {
            // Validates the source after the empty constructor body would have run; no state is
            // copied because this class declares no fields.
            ContractUtils.RequiresNotNull(browseInputs, nameof(browseInputs));
        }

        /// <summary>
        /// Default value for the entire instance.
        /// </summary>
        [NotNull]
        public static UABrowseInputs Default
        {
            get
            {
                // Promises callers a non-null result under Code Contracts, which matches the
                // [NotNull] annotation on the property.
                ContractUtils.EnsuresNotNullResult<UABrowseInputs>();
                return new UABrowseInputs();
            }
        }

        /// <summary>
        /// Equality operator that uses custom comparison (not the default reference comparison).
        /// </summary>
        /// <returns>
        /// <c>true</c> if left and right operands are equal, <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UABrowseInputs left, [CanBeNull] UABrowseInputs right)
        {
            // Routes through the static object.Equals, so two nulls compare equal, one null
            // compares unequal, and otherwise the overridden Equals(object) decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator that uses custom comparison (not the default reference comparison).
        /// </summary>
        /// <returns>
        /// <c>true</c> if left and right operands are not equal, <c>false</c> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UABrowseInputs left, [CanBeNull] UABrowseInputs right)
        {
            // Defined as the exact negation of the == operator so both operators always agree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Compares the instance to another object, using custom method.
        /// </summary>
        /// <param name="obj">
        /// The other object to compare to.
        /// </param>
        /// <returns>
        /// True when the objects are equal, false when not.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (ReferenceEquals(obj, null))
                return false;
            // Same reference short-circuits to true without the typed comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type match is required before the cast below, so the cast cannot
            // throw.
            if (obj.GetType() != GetType())
                return false;
            // Calls the private typed overload, whose argument is non-null here by the checks
            // above.
            return Equals((UABrowseInputs)obj);
        }

        /// <summary>
        /// A hash code that uses custom method.
        /// </summary>
        public override int GetHashCode()
        {
            // The class declares no fields, so every instance hashes alike; any field added later
            // must be folded in here together with Equals.
            return 0;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns a string that represents the instance.
        /// </summary>
        string _UABrowseInputs.DisplayString
        {
            // The COM interface exposes the text as a property because COM clients cannot call the
            // overridden ToString directly.
            get { return ToString(); }
        }

        /// <summary>
        /// Compares the instance to another instance of the same type, using custom comparison.
        /// </summary>
        /// <param name="other">
        /// The other instance to compare to.
        /// </param>
        /// <returns>
        /// True when the instances are equal, false when not.
        /// </returns>
        // ReSharper disable UnusedParameter.Local
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] UABrowseInputs other)
        {
            // Only the public Equals(object) calls this, after its null and type checks, so the
            // requirement holds on every shown path.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The class declares no fields, so any two instances are equal.
            return true;
        }
        // ReSharper restore UnusedParameter.Local

        /// <summary>
        /// Returns the type of this instance.
        /// </summary>
        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public object Clone()
        {
            return new UABrowseInputs(this);
        }

        Type _UABrowseInputs.GetType()
        {
            // Explicit interface member so COM clients can get the .NET type through the
            // interface.
            return GetType();
        }
    }
}
