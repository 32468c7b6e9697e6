using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel
{

/// <summary>
/// A structured data type, such as a record or an advanced union.
/// </summary>
/// <remarks>
/// Example usage:
/// <code language="C#">
/// var structuredDataType = new StructuredDataType();
/// structuredDataType.Add(new DataField("SeverityLevel", PrimitiveDataType.CreateFrom(typeof(UInt16))));
/// structuredDataType.Add(new DataField("ElapsedTime", PrimitiveDataType.CreateFrom(typeof(Int32))));
/// structuredDataType.Add(new DataField("MachineNo", PrimitiveDataType.CreateFrom(typeof(Int32))));
/// structuredDataType.Add(new DataField("SupervisorName", PrimitiveDataType.CreateFrom(typeof(string))));
/// structuredDataType.Add(new DataField("BatchNumber", new SequenceDataType(new PrimitiveDataType(typeof(Int32)))));
/// structuredDataType.Add(new DataField("Sender", new PrimitiveDataType(typeof(ValueTuple&lt;string, int&gt;), "Tuple[]")));
/// </code>
/// Bear in mind that naming a field the same as its type (as seen above - e.g. <b>MachineNo</b> vs. <b>Int32</b>) is a potential problem as
/// with some clients and some ways of naming some features the ambiguity arises if the type name and the field name are not
/// distinguishable (clients tend to interpret the type in such case). This is especially the case with TypeToSchemaConverters.
/// </remarks>
[Serializable]
[ComVisible(true)]
[Guid("58B91600-3DA9-47F3-9B6D-82C4E7BDD2AB")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_StructuredDataType))]
[CLSCompliant(true)]
[DisplayName("Structured Data Type")]
[Description("A structured data type, such as a record or an advanced union.")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.StructuredDataTypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
public sealed class StructuredDataType : CompositeDataType, _StructuredDataType
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public StructuredDataType()
        : this(Enumerable.Empty<DataField>())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataFields">The data fields.</param>
    public StructuredDataType([NotNull] IEnumerable<DataField> dataFields)
        : this(string.Empty, string.Empty, Always.PassThroughNonNull(dataFields, "dataFields"))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">The name by which the type is known.</param>
    public StructuredDataType([NotNull] string name)
        : this(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(name, "name"), Array.Empty<DataField>())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">The name by which the type is known.</param>
    /// <param name="fullName">The fully qualified name of the type.</param>
    public StructuredDataType([NotNull] string name, [NotNull] string fullName)
        : this(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"), Array.Empty<DataField>())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">The name by which the type is known.</param>
    /// <param name="fullName">The fully qualified name of the type.</param>
    /// <param name="dataFields">The data fields.</param>
    public StructuredDataType([NotNull] string name, [NotNull] string fullName, [NotNull] IEnumerable<DataField> dataFields)
        : base(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"), Always.PassThroughNonNull(dataFields, "dataFields"))
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="structuredDataType">The object to copy from.</param>
    public StructuredDataType([NotNull] StructuredDataType structuredDataType)
        : base(Always.PassThroughNonNull(structuredDataType, "structuredDataType"))
    {
    }

    /// <summary>
    /// Contructor (for deserialization).
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    private StructuredDataType([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the two objects are equal, false otherwise.</returns>
    [SuppressMessage("Usage", "CA2225")]
    public static bool operator ==([CanBeNull] StructuredDataType left, [CanBeNull] StructuredDataType right)
    {
        // This calls Object.Equals(object, object). It returns true when both operands are null
        // and false when only one is, and otherwise uses the overridden Equals.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the two objects are not equal, false otherwise.</returns>
    [SuppressMessage("Usage", "CA2225")]
    public static bool operator !=([CanBeNull] StructuredDataType left, [CanBeNull] StructuredDataType right)
    {
        return !Equals(left, right);
    }

    #region 'System.Object' Specific Methods

    /// <summary>
    /// Determines whether the specified <b>Object</b> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <b>Object</b> to compare with this instance.</param>
    /// <returns><b>True</b> if the specified <b>Object</b> is equal to this instance; <b>False</b> otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        var typedOther = obj as StructuredDataType;
        // Only another StructuredDataType can be equal, even when another composite type has the
        // same fields.
        return typedOther is not null && Equals(typedOther);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A <b>Int32</b> value that represents a hash code for this instance..</returns>
    public override int GetHashCode()
    {
        // Equality adds nothing beyond the base class, so the base hash stays consistent with
        // Equals.
        return base.GetHashCode();
    }

    #endregion

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>Copy of the current instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>Copy of the current instance.</returns>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private StructuredDataType DeepClone()
    {
        // The copy constructor does all the copying in CompositeDataType, so what the clone shares
        // with the source is decided there.
        return new StructuredDataType(this);
    }

    #region 'Object2' Specific Methods

    /// <summary>
    /// Determines whether two <b>StructuredDataType</b> objects are equal in their values.
    /// </summary>
    /// <param name="other"><b>StructuredDataType</b> object to compare with this instance.</param>
    /// <returns><b>True</b> if the two objects are equivalent, <b>False</b> otherwise.</returns>
    private bool Equals([NotNull] StructuredDataType other)
    {
        // This class has no state of its own, so equality is fully defined by the composite base.
        return
            base.Equals(other)
                ;
    }

    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _StructuredDataType.DisplayString
    {
        get { return ToString(); }
    }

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

    // The field is passed as a plain object because COM clients cannot name the DataField type, so
    // its type is checked by the composite's own Add.
    void _StructuredDataType.Add(object dataField)
    {
        ((_CompositeDataType) this).Add(Always.PassThroughNonNull(dataField, "dataField"));
    }

    // The name is passed on unchecked, so handling of a null or unknown field name is left to the
    // composite.
    void _StructuredDataType.Remove(string fieldName)
    {
        ((_CompositeDataType) this).Remove(fieldName);
    }

    Type _StructuredDataType.GetType()
    {
        return GetType();
    }

    #region Serialization (General)

    /// <summary>
    /// Gets the deserialization namespace.
    /// </summary>
    /// <value>A <b>String</b> value.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override string XmlNs
    {
        // The namespace is taken from this type's data contract, so StructuredDataType and other
        // composites write their fields in separate namespaces.
        get { return ObjectUtilities.DataContractStaticNamespace<StructuredDataType>(this); }
    }

    #endregion

} // class StructuredDataType

} // namespace BriviNex.BaseLib.DataTypeModel
