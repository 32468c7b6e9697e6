using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA.ComplexData.ComTypes;

namespace BriviNex.EasyOpc.UA.ComplexData
{

/// <summary>
/// Contains parameters for OPC UA Complex Data client.
/// </summary>
[Description("Contains parameters for OPC UA Complex Data client.")]
[DisplayName("OPC-UA Complex Data Parameters")]
[Designable]
[Guid("18D80FB0-78AE-4F75-AC79-B03F32F46D05")]
[ComDefaultInterface(typeof(_UAComplexDataParameters))]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAComplexDataParameters))]
[Instances("BriviNex.EasyOpcFactory.UA.Plugins.ComplexData.UAComplexDataParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public class UAComplexDataParameters : Parameters, _UAComplexDataParameters
{
    /// <summary>
    /// Instance with all properties equal to their default values.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UAComplexDataParameters Default => new();

    [DefaultValue(true)]
    [Description("Determines whether the plug-in will try to resolve the data type encoding IDs if they are missing.")]
    [DisplayName("Try Resolve Missing Data Type Encoding IDs")]
    [PropertyBehavior(true)]
    public bool TryResolveMissingDataTypeEncodingIds { get; set; }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAComplexDataParameters()
    {
        TryResolveMissingDataTypeEncodingIds = true;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAComplexDataParameters([NotNull] UAComplexDataParameters complexDataParameters)
        : base(Always.PassThroughNonNull(complexDataParameters))
    {
        // The base call has already rejected null; this check only documents the precondition for
        // the line below.
        Always.RequiresNotNull(complexDataParameters);
        TryResolveMissingDataTypeEncodingIds = complexDataParameters.TryResolveMissingDataTypeEncodingIds;
    }

    // Operators
    //--------------------------------------------------------------------------------------------------

    /// <summary>
    /// Indicates whether the two specified objects are equal.
    /// </summary>
    public static bool operator ==(
        [CanBeNull] UAComplexDataParameters first,
        [CanBeNull] UAComplexDataParameters second)
    {
        // This also covers both arguments being null, which counts as equal.
        if (ReferenceEquals(first, second))
            return true;
        // Exactly one null operand is unequal; otherwise the comparison goes to the instance
        // Equals.
        return (first is null) || (second is null) ? false : first.Equals(second);
    }

    /// <summary>
    /// Indicates whether the two specified objects are not equal.
    /// </summary>
    public static bool operator !=(
        [CanBeNull] UAComplexDataParameters first,
        [CanBeNull] UAComplexDataParameters second)
    {
        return !(first == second);
    }

    /// <summary>
    /// Deserializes an object from a <see cref="SerializationInfo"/>
    /// instance and a <see cref="StreamingContext"/> instance.
    /// </summary>
    protected UAComplexDataParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // The key must match the one written in GetObjectData, or deserialization throws for a
        // missing member.
        TryResolveMissingDataTypeEncodingIds = info.GetBoolean("TryResolveMissingDataTypeEncodingIds");
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact runtime type match keeps equality symmetric between this class and subclasses.
        return (obj.GetType() == GetType()) && Equals((UAComplexDataParameters)obj);
    }

    /// <summary>
    /// Tests whether this instance is equal to a specified object.
    /// </summary>
    public bool Equals(UAComplexDataParameters other)
    {
        if (other is null)
            return false;

        return base.Equals(other)
            && other.TryResolveMissingDataTypeEncodingIds == TryResolveMissingDataTypeEncodingIds;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        // XOR with the flag's hash; instances that differ only in the flag get different hash
        // codes because the bool hash is 0 or 1.
        return base.GetHashCode()
            ^ TryResolveMissingDataTypeEncodingIds.GetHashCode();
    }

    /// <summary>
    /// Returns a String that represents the current Object.
    /// </summary>
    public override string ToString()
    {
        return "UA Complex Data Parameters";
    }

    /// <summary>
    /// Creates a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so base state and the flag are copied
        // together.
        return DeepClone();
    }

    // Public methods related to serialization
    // ----------------------------------------

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        // Add the base class data
        base.GetObjectData(info, context);

        // The base data is added first; the key name is shared with the deserializing constructor.
        info.AddValue("TryResolveMissingDataTypeEncodingIds", TryResolveMissingDataTypeEncodingIds);
    }

    // COM-specific methods
    // --------------------

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAComplexDataParameters.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAComplexDataParameters.StandardName
    {
        // Forwards to the base COM interface so that both interfaces share one StandardName value.
        get => ((_Parameters)this).StandardName;
        set => ((_Parameters)this).StandardName = value;
    }

    /// <summary>
    /// Exposes the runtime type to COM callers under the interface's own GetType member.
    /// </summary>
    Type _UAComplexDataParameters.GetType() => base.GetType();

    // Protected methods (for XML serialization)
    //--------------------------------------------------------------------------------------------------

    /// <summary>
    /// Reads the contents of the <c>Parameters</c> element, using the specified
    /// <see cref="XmlReader"/>.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader);

        // Read the base class data
        base.ReadXmlElement(reader);

        // When the element is absent the flag falls back to true, matching the constructor
        // default. It must be read after the base elements to follow the written order.
        TryResolveMissingDataTypeEncodingIds = reader.ReadElementContentAsBooleanWithDefault("TryResolveMissingDataTypeEncodingIds", XmlNs, true);
    }

    /// <summary>
    /// Writes the contents of the <c>Parameters</c> element, using the specified
    /// <see cref="XmlWriter"/>.
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer);

        // Write the base class data
        base.WriteXmlElement(writer);

        // Passes true as the default so that the writer and the reader agree on it, keeping round
        // trips stable.
        writer.WriteElementStringAsBooleanWithDefault("TryResolveMissingDataTypeEncodingIds", XmlNs, TryResolveMissingDataTypeEncodingIds, true);
    }

    /// <summary>
    /// The namespace comes from this object's data contract, so reading and writing use the same
    /// one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    // Cloning
    // ----------------------

    [NotNull]
    private UAComplexDataParameters DeepClone()
    {
        return new UAComplexDataParameters(this);
    }
}

}
