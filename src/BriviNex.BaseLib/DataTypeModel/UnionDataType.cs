using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// Represents a (tagged) union data type.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UnionDataType))]
    [Description("A (tagged) union data type.")]
    [DisplayName("Union Data Type")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("9379EA98-04D2-470C-9D24-AEED0B8B4832")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.UnionDataTypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UnionDataType: CompositeDataType, ComTypes._UnionDataType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType" /> class.
        /// </summary>
        public UnionDataType()
            : this(Enumerable.Empty<DataField>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType" /> class.
        /// </summary>
        /// <param name="dataFields">The data fields.</param>
        public UnionDataType([NotNull] IEnumerable<DataField> dataFields)
            : this(string.Empty, string.Empty, Always.PassThroughNonNull(dataFields, nameof(dataFields)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType"/> class.
        /// </summary>
        /// <param name="name">The name of the data type. Assigned to the full name of the data type, too.</param>
        public UnionDataType([NotNull] string name)
            : this(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(name, nameof(name)), Array.Empty<DataField>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType"/> class.
        /// </summary>
        /// <param name="name">The name of the data type.</param>
        /// <param name="fullName">The full name of the data type.</param>
        public UnionDataType([NotNull] string name, [NotNull] string fullName)
            : this(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(fullName, nameof(fullName)), Array.Empty<DataField>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="fullName">The full name.</param>
        /// <param name="dataFields">The fields.</param>
        public UnionDataType(
            [NotNull] string name, [NotNull] string fullName, [NotNull] IEnumerable<DataField> dataFields)
            : base(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(fullName, nameof(fullName)), Always.PassThroughNonNull(dataFields, nameof(dataFields)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType"/> class.
        /// </summary>
        /// <param name="unionDataType">Type of the union data.</param>
        public UnionDataType([NotNull] UnionDataType unionDataType)
            : base(Always.PassThroughNonNull(unionDataType, nameof(unionDataType)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnionDataType"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Called by the deserialization code.")]
        private UnionDataType([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Determines whether the values of two specified <see cref="UnionDataType"/> class objects are equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// true when the values of <paramref name="left"/> and <paramref name="right"/> are equal; false when
        /// they are not.
        /// </returns>
        public static bool operator ==([CanBeNull] UnionDataType left, [CanBeNull] UnionDataType right)
        {
            // With two nulls this returns true. Otherwise it resolves to the virtual
            // Equals(object) of left, which accepts any UnionDataType.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the values of two specified <see cref="UnionDataType"/> class objects are not equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// true when the values of <paramref name="left"/> and <paramref name="right"/> are not equal; false when
        /// they are.
        /// </returns>
        public static bool operator !=([CanBeNull] UnionDataType left, [CanBeNull] UnionDataType right)
        {
            return !Equals(left, right);
        }

        #region Overriden Object methods

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current instance.
        /// </summary>
        /// <param name="obj">Another <see cref="object"/> to compare to.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="object"/> is equal to the current
        /// instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // A type test is enough here because the class is sealed, so no derived type can break
            // symmetry.
            return obj is UnionDataType unionDataType && Equals(unionDataType);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Adds nothing to the base hash, which matches Equals: the private Equals adds no
            // checks of its own.
            return base.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone returns a fresh instance built by the copy constructor, so how deep the copy
            // goes depends on the CompositeDataType copy constructor.
            return DeepClone();
        }

        #region ComTypes._UnionDataType Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UnionDataType.DisplayString
        {
            get { return ToString(); }
        }

        EnumerationDataType ComTypes._UnionDataType.AsEnumerationDataType()
        {
            return this.AsEnumerationDataType();
        }

        OpaqueDataType ComTypes._UnionDataType.AsOpaqueDataType()
        {
            return this.AsOpaqueDataType();
        }

        PrimitiveDataType ComTypes._UnionDataType.AsPrimitiveDataType()
        {
            return this.AsPrimitiveDataType();
        }

        SequenceDataType ComTypes._UnionDataType.AsSequenceDataType()
        {
            return this.AsSequenceDataType();
        }

        StructuredDataType ComTypes._UnionDataType.AsStructuredDataType()
        {
            return this.AsStructuredDataType();
        }

        UnionDataType ComTypes._UnionDataType.AsUnionDataType()
        {
            return this.AsUnionDataType();
        }

        // Forwarded through the _CompositeDataType COM interface so that this object's conversion
        // and validation apply; a null argument is rejected before it gets there.
        void ComTypes._UnionDataType.Add(object dataField)
        {
            ((ComTypes._CompositeDataType)this).Add(Always.PassThroughNonNull(dataField, nameof(dataField)));
        }

        // Passed through unchecked; how a null or unknown field name is handled is left to the
        // composite implementation.
        void ComTypes._UnionDataType.Remove(string fieldName)
        {
            ((ComTypes._CompositeDataType)this).Remove(fieldName);
        }

        // Explicit so COM clients can get the runtime type, which object.GetType does not expose
        // through COM.
        Type ComTypes._UnionDataType.GetType()
        {
            return GetType();
        }
        #endregion

        /// <summary>
        /// Gets the XML namespace for serialization, as needed by <see cref="ReadXmlElement"/> and <see cref="WriteXmlElement"/>.
        /// </summary>
        /// <value>
        /// The XML namespace for serialization.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override string XmlNs => this.DataContractStaticNamespace();

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private UnionDataType DeepClone()
        {
            // This uses the public copy constructor, so every Clone call goes through the same
            // null check and base copy logic as a direct copy.
            return new UnionDataType(this);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        private bool Equals([NotNull] UnionDataType other)
        {
            // This does not catch the ArgumentException the base raises when it finds a circular
            // comparison, so that exception reaches callers of == and Equals(object).
            return base.Equals(other);
        }

    }
}
