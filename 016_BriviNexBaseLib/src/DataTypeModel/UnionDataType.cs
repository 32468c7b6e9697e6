/*
 * Models a tagged union as a sealed CompositeDataType that adds no state of its own. Every public
 * constructor funnels into the base (name, fullName, dataFields) constructor or the base copy
 * constructor, with missing parts defaulting to empty strings or no fields. Equality and hashing
 * defer entirely to the base class once the other object is known to be a UnionDataType. The
 * explicit COM interface forwards conversions to the As* extension methods and field edits to the
 * composite interface implementation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A (tagged) union data type.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    // ReSharper disable once InconsistentNaming
    [ComVisible(true)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, " +
            "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.UnionDataTypeInstances, BriviNex.BaseLibFactory, " +
               "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Description("A (tagged) union data type.")]
    [DisplayName("Union Data Type")]
    [Guid("9379EA98-04D2-470C-9D24-AEED0B8B4832")]
    [ComDefaultInterface(typeof (ComTypes._UnionDataType))]
    public sealed class UnionDataType : CompositeDataType, ComTypes._UnionDataType
    {
        // Produces an empty name, an empty full name and no fields by way of the field-list
        // constructor.
        public UnionDataType()
            : this(Enumerable.Empty<DataField>())
        {
        }

        public UnionDataType([NotNull] IEnumerable<DataField> dataFields)
            : this(string.Empty, string.Empty, dataFields.PassThroughNonNull(nameof(dataFields)))
        {
        }

        // Uses the single name as both the name and the full name.
        public UnionDataType([NotNull] string name)
            : this(name.PassThroughNonNull(nameof(name)), name.PassThroughNonNull(nameof(name)), Enumerable.Empty<DataField>())
        {
        }

        public UnionDataType([NotNull] string name, [NotNull] string fullName)
            : this(name.PassThroughNonNull(nameof(name)), fullName.PassThroughNonNull(nameof(fullName)), Enumerable.Empty<DataField>())
        {
        }

        // All overloads except the copy and serialization constructors end here, so any validation
        // of fields happens in the base constructor.
        public UnionDataType([NotNull] string name, [NotNull] string fullName, [NotNull] IEnumerable<DataField> dataFields)
            : base(name.PassThroughNonNull(nameof(name)), fullName.PassThroughNonNull(nameof(fullName)), dataFields.PassThroughNonNull(nameof(dataFields)))
        {
        }

        // How far the copy goes depends on the base copy constructor; Clone relies on this path.
        public UnionDataType([NotNull] UnionDataType unionDataType)
            : base(unionDataType.PassThroughNonNull(nameof(unionDataType)))
        {
        }

        // Private because only the binary formatter calls it; there is no extra state to restore
        // here.
        private UnionDataType([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        public static bool operator ==([CanBeNull] UnionDataType left, [CanBeNull] UnionDataType right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UnionDataType left, [CanBeNull] UnionDataType right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Because the class is sealed, this cast succeeds only for this exact type, which
            // matches the exact-type rule in the base Equals(object).
            var unionDataType = obj as UnionDataType;
            return unionDataType != null && Equals(unionDataType);
        }

        public override int GetHashCode()
        {
            // The hash stays in line with Equals, since equality here is decided entirely by the
            // base class.
            return base.GetHashCode();
        }

        [NotNull]
        public override object Clone()
        {
            // Returns a new instance built by the copy constructor, typed as object to meet the
            // override's signature.
            return DeepClone();
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private UnionDataType DeepClone()
        {
            return new UnionDataType(this);
        }

        // Hides no extra comparison: the union adds no fields, so base equality is the whole rule.
        private bool Equals([NotNull] UnionDataType other)
        {
            return base.Equals(other);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override string XmlNs
        {
            // Overridden so the XML elements use this type's data contract namespace rather than
            // one fixed by a base class.
            get { return this.DataContractStaticNamespace(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UnionDataType.DisplayString
        {
            get { return ToString(); }
        }

        [NotNull]
        EnumerationDataType ComTypes._UnionDataType.AsEnumerationDataType()
        {
            // Each As* member forwards to the extension method of the same name for COM clients,
            // which cannot call extension methods.
            return this.AsEnumerationDataType();
        }

        [NotNull]
        OpaqueDataType ComTypes._UnionDataType.AsOpaqueDataType()
        {
            return this.AsOpaqueDataType();
        }

        [NotNull]
        PrimitiveDataType ComTypes._UnionDataType.AsPrimitiveDataType()
        {
            return this.AsPrimitiveDataType();
        }

        [NotNull]
        SequenceDataType ComTypes._UnionDataType.AsSequenceDataType()
        {
            return this.AsSequenceDataType();
        }

        [NotNull]
        StructuredDataType ComTypes._UnionDataType.AsStructuredDataType()
        {
            return this.AsStructuredDataType();
        }

        [NotNull]
        UnionDataType ComTypes._UnionDataType.AsUnionDataType()
        {
            return this.AsUnionDataType();
        }

        // Casts to the composite COM interface to reach the base class's explicit implementation;
        // the argument is passed through only after the non-null check.
        void ComTypes._UnionDataType.Add(object dataField)
        {
            ((ComTypes._CompositeDataType)this).Add(dataField.PassThroughNonNull(nameof(dataField)));
        }

        // Forwards the field name unchanged, so the composite implementation decides how null or
        // unknown names are handled.
        void ComTypes._UnionDataType.Remove(string fieldName)
        {
            ((ComTypes._CompositeDataType)this).Remove(fieldName);
        }

        // Exposes the runtime Type to COM clients through the interface.
        Type ComTypes._UnionDataType.GetType()
        {
            return GetType();
        }
    }
}
