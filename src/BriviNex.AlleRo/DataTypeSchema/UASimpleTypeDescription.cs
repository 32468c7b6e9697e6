using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
/// <summary>
/// Provides the concrete data type description for OPC UA data types derived from built-in data types.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UASimpleTypeDescription))]
[ComVisible(true)]
[Description("Provides the concrete data type description for OPC UA data types derived from built-in data types.")]
[Designable(true)]
[DisplayName("OPC UA Simple Type Description")]
[Guid("AF4FE3ED-A772-4C21-A31F-11F19BEFA1FE")]
public class UASimpleTypeDescription : UADataTypeDescription, ComTypes._UASimpleTypeDescription
{
    #region Construction

    /// <summary>
    /// DesignTime constructor.
    /// </summary>
    public UASimpleTypeDescription()
        : this(UANodeId.Null, UAQualifiedName.Null, UABuiltInType.Null)
    {
    }

    /// <summary>
    /// Regular constructor using a base simple type specified by its data type ID.
    /// </summary>
    public UASimpleTypeDescription(UANodeId dataTypeId, UAQualifiedName name, UANodeId baseDataTypeId,
        UABuiltInType builtInType)
        : base(Always.PassThroughNonNull(dataTypeId, nameof(dataTypeId)),
            Always.PassThroughNonNull(name, nameof(name)))
    {
        // The base data type ID must be non-null because equality, hashing, ToString and
        // serialization all use it without a null check; it is stored as given, not copied.
        Always.RequiresNotNull(baseDataTypeId, nameof(baseDataTypeId));
        _baseDataTypeId = baseDataTypeId;
        BuiltInType = builtInType;
    }

    /// <summary>
    /// Convenience constructor using BaseDataType as the base data type.
    /// </summary>
    public UASimpleTypeDescription(UANodeId dataTypeId, UAQualifiedName name,
        UABuiltInType builtInType)
        : this(Always.PassThroughNonNull(dataTypeId, nameof(dataTypeId)),
            Always.PassThroughNonNull(name, nameof(name)),
            UADataTypeIds.BaseDataType,
            builtInType)
    {
    }

    /// <summary>
    /// Convenience constructor using a base data type description.
    /// </summary>
    public UASimpleTypeDescription(UANodeId dataTypeId, UAQualifiedName name,
        UASimpleTypeDescription baseSimpleDataTypeDescription)
        : this(Always.PassThroughNonNull(dataTypeId, nameof(dataTypeId)),
            Always.PassThroughNonNull(name, nameof(name)),
            Always.PassThroughNonNull(baseSimpleDataTypeDescription, nameof(baseSimpleDataTypeDescription)),
            Always.PassThroughNonNull(baseSimpleDataTypeDescription, nameof(baseSimpleDataTypeDescription)).BuiltInType)
    {
    }

    /// <summary>
    /// Convenience constructor using a base data type description.
    /// </summary>
    public UASimpleTypeDescription(UANodeId dataTypeId, UAQualifiedName name,
        UASimpleTypeDescription baseSimpleDataTypeDescription, UABuiltInType builtInType)
        : this(Always.PassThroughNonNull(dataTypeId, nameof(dataTypeId)),
            Always.PassThroughNonNull(name, nameof(name)),
            Always.PassThroughNonNull(baseSimpleDataTypeDescription, nameof(baseSimpleDataTypeDescription)).DataTypeId,
            builtInType)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UASimpleTypeDescription(UASimpleTypeDescription simpleTypeDescription)
        : base(Always.PassThroughNonNull(simpleTypeDescription, nameof(simpleTypeDescription)))
    {
        // The base data type ID is cloned so that the copy shares no node ID instance with the
        // source; BuiltInType is an enum and copies by value.
        _baseDataTypeId = simpleTypeDescription.BaseDataTypeId.TypedClone();
        BuiltInType = simpleTypeDescription.BuiltInType;
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    protected UASimpleTypeDescription([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key names must match those written in GetObjectData; the read order does not matter
        // because SerializationInfo looks values up by name.
        BuiltInType = info.GetObject<UABuiltInType>("BuiltInType");
        // A missing or null BaseDataTypeId fails here, which keeps the non-null rule for the field
        // also for deserialized instances.
        _baseDataTypeId = info.GetObjectNotNull<UANodeId>("BaseDataTypeId");
    }

    #endregion

    #region Object invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Equality

    #region public static bool operator ==([CanBeNull] UASimpleTypeDescription left, [CanBeNull] UASimpleTypeDescription right)

    /// <summary>
    /// Returns whether one simple data type description is equal to another.
    /// </summary>
    /// <param name="left">
    /// First simple data type description to compare.
    /// </param>
    /// <param name="right">
    /// Second simple data type description to compare.
    /// </param>
    /// <returns></returns>
    public static bool operator ==([CanBeNull] UASimpleTypeDescription left, [CanBeNull] UASimpleTypeDescription right)
    {
        // Equals(object, object) handles null on either side before calling the virtual Equals, so
        // two nulls compare equal and one null compares unequal.
        return Equals(left, right);
    }

    #endregion

    #region public static bool operator !=([CanBeNull] UASimpleTypeDescription left, [CanBeNull] UASimpleTypeDescription right)

    /// <summary>
    /// Returns whether one simple data type description is not equal to another.
    /// </summary>
    /// <param name="left">
    /// First simple data type description to compare.
    /// </param>
    /// <param name="right">
    /// Second simple data type description to compare.
    /// </param>
    /// <returns></returns>
    public static bool operator !=([CanBeNull] UASimpleTypeDescription left, [CanBeNull] UASimpleTypeDescription right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region public override bool Equals(object obj)

    /// <summary>
    /// Determines whether the specified simple data type description is equal to the current simple data type
    /// description.
    /// </summary>
    /// <returns>
    /// true if the specified simple data type description is equal to the current simple data type description;
    /// otherwise, false.
    /// </returns>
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
        // Exact runtime types must match, so a derived description never equals a base simple
        // description even when the shared fields agree; this keeps equality symmetric.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UASimpleTypeDescription)obj);
    }

    #endregion

    #region public override int GetHashCode()

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current object.
    /// </returns>
    public override int GetHashCode()
    {
        // Combines base, base type ID and built-in type with the multiplier 397 in the same fields
        // Equals compares, so equal objects get equal hashes. Changing a property changes the
        // hash, so do not mutate an instance while it is a dictionary key.
        return (base.GetHashCode() * 397 ^ _baseDataTypeId.GetHashCode()) * 397 ^ (int)BuiltInType;
    }

    #endregion

    #region Protected equality members

    #region protected bool Equals([NotNull] UASimpleTypeDescription other)

    /// <summary>
    /// Determines whether the specified simple data type description is equal to the current simple data type
    /// description.
    /// </summary>
    /// <returns>
    /// true if the specified simple data type description is equal to the current simple data type description;
    /// otherwise, false.
    /// </returns>
    protected bool Equals([NotNull] UASimpleTypeDescription other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // The base comparison runs first, so differing IDs or names short-circuit before the node
        // ID comparison.
        return base.Equals(other) && _baseDataTypeId.Equals(other._baseDataTypeId) && (BuiltInType == other.BuiltInType);
    }

    #endregion

    #endregion

    #endregion

    #region Protected object members

    #region public override string ToString()

    /// <summary>
    /// Returns the string representation of this UASimpleTypeDescription object.
    /// </summary>
    /// <returns>UASimpleTypeDescription string.</returns>
    public override string ToString() => $"{base.ToString()}; Simple({BuiltInType}, \"{_baseDataTypeId}\")";

    #endregion

    #endregion

    #region virtual members

    #region public override ValueResult<UADataTypeInfo> ToUADataTypeInfoResult(IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema, bool requireBaseDataTypes)

    /// <summary>
    /// Returns a data type description corresponding to the current object.
    /// </summary>
    /// <param name="readOnlyDataTypeSchema">Read-only collection used to look up base data types that were specified by name.</param>
    /// <param name="requireBaseDataTypes">If <c>true</c> the method checks whether base data types are known (which may cause additional reads).</param>
    /// <returns>Data type description.</returns>
    public override ValueResult<UADataTypeInfo> ToUADataTypeInfoResult(IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema,
        bool requireBaseDataTypes)
    {
        Always.RequiresNotNull(readOnlyDataTypeSchema, nameof(readOnlyDataTypeSchema));
        // Stays null when base types are not required; the resulting info then carries only the
        // base type's node descriptor, not its resolved info.
        UADataTypeInfo baseDataTypeInfo = null;
        if (requireBaseDataTypes)
        {
            // The lookup can fail, for example for an unknown base type, and that failure is
            // passed back unchanged instead of throwing.
            var baseDataTypeInfoResult = readOnlyDataTypeSchema.FindDataTypeInfo(BaseDataTypeId, false, true);
            if (!baseDataTypeInfoResult.Succeeded)
            {
                return ValueResult.FromFailed<UADataTypeInfo>(baseDataTypeInfoResult);
            }
            baseDataTypeInfo = baseDataTypeInfoResult.Value;
        }
        // Descriptors are built with a null endpoint, so the info refers to the node IDs only and
        // is bound to no server.
        var result = new UASimpleTypeInfo(
            new UAModelNodeDescriptor(UAEndpointDescriptor.Null, (UANodeDescriptor)DataTypeId), Name,
            new UAModelNodeDescriptor(UAEndpointDescriptor.Null, (UANodeDescriptor)BaseDataTypeId), baseDataTypeInfo, BuiltInType);

        return ValueResult.Success<UADataTypeInfo>(result);
    }

    #endregion

    #region public override void GetObjectData(SerializationInfo info, StreamingContext context)

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// Serialization information.
    /// </param>
    /// <param name="context">
    /// Streaming context.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // Key names here are the contract with the serialization constructor; renaming one breaks
        // reading of previously saved data.
        info.AddValue("BaseDataTypeId", BaseDataTypeId);
        info.AddValue("BuiltInType", BuiltInType);
    }

    #endregion

    #endregion

    #region public override object Clone()

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone() => DeepClone();

    #endregion

    #region Public properties

    #region [DisplayName("Base Data Type ID")] public UANodeId BaseDataTypeId { get; set; }

    /// <summary>
    /// The base data type of the simple data type.
    /// </summary>
    [Description("The base data type of the simple data type.")]
    [DisplayName("Base Data Type ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UANodeId BaseDataTypeId
    {
        get { return _baseDataTypeId; }
        // Null is rejected, matching the InvalidValue attribute, so the field never holds null
        // after construction.
        set { _baseDataTypeId = Always.PassThroughNonNull(value, nameof(value)); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UANodeId _baseDataTypeId;

    #endregion

    #region [DisplayName("Built-In Type")] public UABuiltInType BuiltInType { get; set; }

    /// <summary>
    /// The built-in type used for the encoding of the simple data type.
    /// </summary>
    [Description("The built-in type used for the encoding of the simple data type.")]
    [DefaultValue(UABuiltInType.Null)]
    [DisplayName("Built-In Type")]
    [PropertyBehavior(true)]
    public UABuiltInType BuiltInType { get; set; }

    #endregion

    #endregion

    #region ComTypes._UASimpleTypeDescription Members

#pragma warning disable 1591
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UASimpleTypeDescription.DisplayString => ToString();
    /// <summary>
    /// COM callers pass the schema as an untyped object; the cast throws if it does not implement
    /// IUAReadOnlyDataTypeSchema.
    /// </summary>
    ValueResult ComTypes._UASimpleTypeDescription.ToUADataTypeInfoResult(object readOnlyDataTypeSchema,
        bool requireBaseDataTypes)
    {
        return ToUADataTypeInfoResult((IUAReadOnlyDataTypeSchema)Always.PassThroughNonNull(readOnlyDataTypeSchema, nameof(readOnlyDataTypeSchema)),
            requireBaseDataTypes);
    }
    /// <summary>
    /// Returns the runtime type of the instance, exposed for COM callers that cannot reach
    /// Object.GetType directly.
    /// </summary>
    Type ComTypes._UASimpleTypeDescription.GetType() => base.GetType();
#pragma warning restore 1591

    #endregion

    #region Private members

    #region private bool ShouldSerializeBaseDataTypeId()

    /// <summary>
    /// Found by name by the component model designer, which reflects on the ShouldSerialize prefix;
    /// the property is persisted only when it is not the null node ID.
    /// </summary>
    private bool ShouldSerializeBaseDataTypeId()
    {
        return !BaseDataTypeId.IsNull;
    }

    #endregion

    #region private void ResetBaseDataTypeId()

    /// <summary>
    /// Designer reset counterpart to ShouldSerializeBaseDataTypeId; it resets to the null node ID
    /// rather than null, which the setter would reject.
    /// </summary>
    private void ResetBaseDataTypeId()
    {
        BaseDataTypeId = UANodeId.Null;
    }

    #endregion

    #endregion

    #region Protected members

    #region protected override void ReadXmlElement(XmlReader reader)

    /// <summary>
    /// When overridden in a derived class, reads the description from the XML reader.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        // The base elements are read first, and the writer emits them first, so both sides must
        // keep the same element order for XmlReader to find them in sequence.
        base.ReadXmlElement(reader);
        BaseDataTypeId = reader.DeserializeNotNull<UANodeId>("BaseDataTypeId", XmlNs);
        // An absent BuiltInType element yields Null, matching the writer, which passes Null as its
        // default value.
        BuiltInType = reader.ReadElementContentAsEnumWithDefault<UABuiltInType>("BuiltInType", XmlNs, UABuiltInType.Null);
    }

    #endregion

    #region protected override void WriteXmlElement(XmlWriter writer)

    /// <summary>
    /// When overridden in a derived class, writes the description to the XML writer.
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        writer.Serialize("BaseDataTypeId", XmlNs, BaseDataTypeId);
        writer.WriteElementStringAsEnumWithDefault("BuiltInType", XmlNs, BuiltInType, UABuiltInType.Null);
    }

    #endregion

    #endregion

    #region Private properties

    #region [NotNull] private string XmlNs { get; }

    /// <summary>
    /// The namespace is computed from the runtime type on each access, so XML read and written by a
    /// derived type uses that type's namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    #endregion

    #region [NotNull] private UASimpleTypeDescription DeepClone()

    /// <summary>
    /// Copy of this instance where parameters are also deep-cloned.
    /// </summary>
    /// <returns>
    /// Deep clone of this instance.
    /// </returns>
    [NotNull]
    private UASimpleTypeDescription DeepClone()
    {
        // Cloning goes through the copy constructor, which clones the base data type ID.
        return new UASimpleTypeDescription(this);
    }

    #endregion
}

}
