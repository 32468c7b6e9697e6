using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel;

/// <summary>
/// A structured data type, such as a record or an advanced union.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_StructuredDataType))]
[ComVisible(true)]
[Description("A structured data type, such as a record or an advanced union.")]
[DisplayName("Structured Data Type")]
[Guid("58B91600-3DA9-47F3-9B6D-82C4E7BDD2AB")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.StructuredDataTypeInstances, BriviNex.BaseLibFactory")]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
public sealed class StructuredDataType : CompositeDataType, _StructuredDataType
{
#region Construction

    /// <summary>
    /// The default constructor. Initializes this object with default values.
    /// </summary>
    public StructuredDataType()
        : this(Enumerable.Empty<DataField>())
    {
    }

    /// <summary>
    /// Constructor that initializes the <see cref="CompositeDataType.DataFields"/> property.
    /// </summary>
    /// <param name="dataFields">The initial value of the
    /// <see cref="CompositeDataType.DataFields"/> property.</param>
    public StructuredDataType([NotNull] IEnumerable<DataField> dataFields)
        : this(string.Empty, string.Empty, Always.PassThroughNonNull(dataFields, nameof(dataFields)))
    {
    }

#endregion

#region Constructors for use by descendant classes

    /// <summary>
    /// Constructor that initializes the <see cref="DataType.Name"/> property.
    /// </summary>
    /// <param name="name">The initial value of the <see cref="DataType.Name"/> property.</param>
    public StructuredDataType(
        [NotNull] string name)
        : this(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(name, nameof(name)), Enumerable.Empty<DataField>())
    {
    }

    /// <summary>
    /// Constructor that initializes the <see cref="DataType.Name"/> and <see cref="DataType.FullName"/> properties.
    /// </summary>
    /// <param name="name">The initial value of the <see cref="DataType.Name"/> property.</param>
    /// <param name="fullName">The initial value of the <see cref="DataType.FullName"/> property.</param>
    public StructuredDataType(
        [NotNull] string name, [NotNull] string fullName)
        : this(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(fullName, nameof(fullName)), Enumerable.Empty<DataField>())
    {
    }

    /// <summary>
    /// Constructor that initializes the <see cref="DataType.Name"/>, <see cref="DataType.FullName"/>,
    /// and <see cref="CompositeDataType.DataFields"/> properties.
    /// </summary>
    /// <param name="name">The initial value of the <see cref="DataType.Name"/> property.</param>
    /// <param name="fullName">The initial value of the <see cref="DataType.FullName"/> property.</param>
    /// <param name="dataFields">The initial value of the
    /// <see cref="CompositeDataType.DataFields"/> property.</param>
    public StructuredDataType(
        [NotNull] string name, [NotNull] string fullName, [NotNull] IEnumerable<DataField> dataFields)
        : base(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(fullName, nameof(fullName)), Always.PassThroughNonNull(dataFields, nameof(dataFields)))
    {
    }

#endregion

#region Copy constructors

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="structuredDataType">The other instance.</param>
    public StructuredDataType([NotNull] StructuredDataType structuredDataType)
        : base(Always.PassThroughNonNull(structuredDataType, nameof(structuredDataType)))
    {
    }

#endregion

#region Constructor for deserialization

    /// <summary>
    /// Constructor for deserialization, as described at
    /// <see href="http://msdn2.microsoft.com/en-us/library/ty01x675(VS.80).aspx"/>.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    private StructuredDataType([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

#endregion

#region Operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">The left-side operand.</param>
    /// <param name="right">The right-side operand.</param>
    /// <returns>True if the left-side operand is equal to the right-side operand.</returns>
    public static bool operator ==([CanBeNull] StructuredDataType left, [CanBeNull] StructuredDataType right)
    {
        // ReSharper disable PossibleNullReferenceException
        return Equals(left, right);
        // ReSharper restore PossibleNullReferenceException
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">The left-side operand.</param>
    /// <param name="right">The right-side operand.</param>
    /// <returns>True if the left-side operand is not equal to the right-side operand.</returns>
    public static bool operator !=([CanBeNull] StructuredDataType left, [CanBeNull] StructuredDataType right)
    {
        // ReSharper disable PossibleNullReferenceException
        return !Equals(left, right);
        // ReSharper restore PossibleNullReferenceException
    }

#endregion

#region Public methods

    /// <summary>
    /// Determines whether a specified object is equal to this instance.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // null pattern
        if (obj == null)
        {
            // A null argument is never equal, even though the == operator treats two nulls as
            // equal.
            return false;
        }

        // identity pattern
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Only an exact StructuredDataType matches. A union or other composite with the same
        // fields still compares unequal.
        if (!(obj is StructuredDataType other))
        {
            return false;
        }

        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
    /// </summary>
    public override int GetHashCode()
    {
        // This delegates to the base class. Equals also compares only base state, so equal
        // instances hash alike.
        return base.GetHashCode();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    public override object Clone()
    {
        // Delegate to the strongly-typed overload
        return DeepClone();
    }

#endregion

#region _StructuredDataType Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _StructuredDataType.DisplayString => ToString();

    EnumerationDataType _StructuredDataType.AsEnumerationDataType()
    {
        return this.AsEnumerationDataType();
    }

    OpaqueDataType _StructuredDataType.AsOpaqueDataType()
    {
        return this.AsOpaqueDataType();
    }

    PrimitiveDataType _StructuredDataType.AsPrimitiveDataType()
    {
        return this.AsPrimitiveDataType();
    }

    SequenceDataType _StructuredDataType.AsSequenceDataType()
    {
        return this.AsSequenceDataType();
    }

    StructuredDataType _StructuredDataType.AsStructuredDataType()
    {
        return this.AsStructuredDataType();
    }

    UnionDataType _StructuredDataType.AsUnionDataType()
    {
        return this.AsUnionDataType();
    }

    void _StructuredDataType.Add(object dataField)
    {
        ((_CompositeDataType)this).Add(Always.PassThroughNonNull(dataField, nameof(dataField)));
    }

    void _StructuredDataType.Remove(string fieldName)
    {
        ((_CompositeDataType)this).Remove(fieldName);
    }

    Type _StructuredDataType.GetType()
    {
        return GetType();
    }

#endregion

#region Xml Serialization Support

    /// <summary>
    /// Returns the namespace to be used during XML serialization and deserialization of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override string XmlNs => ObjectUtilities.DataContractStaticNamespace<StructuredDataType>(this);

#endregion

#region Implementation

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private StructuredDataType DeepClone()
    {
        // Call copy constructor
        return new StructuredDataType(this);
    }

    /// <summary>
    /// StructuredDataType adds no fields, so equality rests wholly on the base comparison of name
    /// and fields.
    /// </summary>
    private bool Equals([NotNull] StructuredDataType other)
    {
        // base class
        return base.Equals(other);
    }

#endregion
}
