using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{

/// <summary>
/// Provides the concrete data type description for OPC UA structure data types.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAStructureDescription))]
[ComVisible(true)]
[Description("Provides the concrete data type description for OPC UA structure data types.")]
[Designable(true)]
[DisplayName("OPC UA Structure Description")]
[Guid("994A5FF5-3F9C-4744-904A-49A58000F173")]
public class UAStructureDescription : UADataTypeDescription, ComTypes._UAStructureDescription
{
    #region Construction

    /// <summary>
    /// DesignTime constructor.
    /// </summary>
    public UAStructureDescription()
        : this(UANodeId.Null, UAQualifiedName.Null, new UAStructureDefinition())
    {
    }

    /// <summary>
    /// Regular constructor.
    /// </summary>
    public UAStructureDescription(UANodeId dataTypeId, UAQualifiedName name, UAStructureDefinition structureDefinition)
        : base(Always.PassThroughNonNull(dataTypeId, nameof(dataTypeId)),
            Always.PassThroughNonNull(name, nameof(name)))
    {
        // The definition must be non-null because equality, hashing and serialization use it
        // without checks; the regular constructor stores the caller's instance without copying, so
        // later changes to it show through here.
        Always.RequiresNotNull(structureDefinition, nameof(structureDefinition));
        _structureDefinition = structureDefinition;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UAStructureDescription(UAStructureDescription structureDescription)
        : base(Always.PassThroughNonNull(structureDescription, nameof(structureDescription)))
    {
        // The copy constructor clones the definition so the copy shares no field list with the
        // source.
        _structureDefinition = structureDescription.StructureDefinition.TypedClone();
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    protected UAStructureDescription([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // This key must match the name written in GetObjectData; a missing or null value fails, so
        // the field is never null.
        _structureDefinition = info.GetObjectNotNull<UAStructureDefinition>("StructureDefinition");
    }

    #endregion

    #region Object invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Equality

    #region public static bool operator ==([CanBeNull] UAStructureDescription left, [CanBeNull] UAStructureDescription right)

    /// <summary>
    /// Returns whether one structure data type description is equal to another.
    /// </summary>
    /// <param name="left">
    /// First structure data type description to compare.
    /// </param>
    /// <param name="right">
    /// Second structure data type description to compare.
    /// </param>
    /// <returns></returns>
    public static bool operator ==([CanBeNull] UAStructureDescription left, [CanBeNull] UAStructureDescription right)
    {
        return Equals(left, right);
    }

    #endregion

    #region public static bool operator !=([CanBeNull] UAStructureDescription left, [CanBeNull] UAStructureDescription right)

    /// <summary>
    /// Returns whether one structure data type description is not equal to another.
    /// </summary>
    /// <param name="left">
    /// First structure data type description to compare.
    /// </param>
    /// <param name="right">
    /// Second structure data type description to compare.
    /// </param>
    /// <returns></returns>
    public static bool operator !=([CanBeNull] UAStructureDescription left, [CanBeNull] UAStructureDescription right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region public override bool Equals(object obj)

    /// <summary>
    /// Determines whether the specified structure data type description is equal to the current structure data type
    /// description.
    /// </summary>
    /// <returns>
    /// true if the specified structure data type description is equal to the current structure data type description;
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
        // Exact runtime types must match, keeping equality symmetric across derived classes.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAStructureDescription)obj);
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
        // Uses the same fields as Equals; the hash follows the mutable definition, so keep
        // instances unchanged while they are hashed.
        return base.GetHashCode() * 397 ^ _structureDefinition.GetHashCode();
    }

    #endregion

    #region Protected equality members

    #region protected bool Equals([NotNull] UAStructureDescription other)

    /// <summary>
    /// Determines whether the specified structure data type description is equal to the current structure data type
    /// description.
    /// </summary>
    /// <returns>
    /// true if the specified structure data type description is equal to the current structure data type description;
    /// otherwise, false.
    /// </returns>
    protected bool Equals([NotNull] UAStructureDescription other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return base.Equals(other) && _structureDefinition.Equals(other._structureDefinition);
    }

    #endregion

    #endregion

    #endregion

    #region Protected object members

    #region public override string ToString()

    /// <summary>
    /// Returns the string representation of this UAStructureDescription object.
    /// </summary>
    /// <returns>UAStructureDescription string.</returns>
    public override string ToString() => base.ToString() + $"; Structure";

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
        UADataTypeInfo baseDataTypeInfo = null;
        if (requireBaseDataTypes)
        {
            // The base type comes from the structure definition, not from this description; a
            // failed lookup is returned before any field is processed.
            var baseDataTypeInfoResult = readOnlyDataTypeSchema.FindDataTypeInfo(StructureDefinition.BaseDataTypeId, false, true);
            if (!baseDataTypeInfoResult.Succeeded)
            {
                return ValueResult.FromFailed<UADataTypeInfo>(baseDataTypeInfoResult);
            }
            baseDataTypeInfo = baseDataTypeInfoResult.Value;
        }
        var structureFieldInfos = new List<UAStructureFieldInfo>();
        // Fields are converted in definition order and the first failing field aborts the whole
        // conversion, so the result never holds a partial field list. An empty field list gives a
        // structure info with no fields.
        foreach (UAStructureField structureField in StructureDefinition.Fields)
        {
            // The same schema and flag are passed on, so field data types are resolved under the
            // same rule as the base type.
            var structureFieldInfoResult = structureField.ToUAStructureFieldInfoResult(readOnlyDataTypeSchema, requireBaseDataTypes);
            if (!structureFieldInfoResult.Succeeded)
            {
                return ValueResult.FromFailed<UADataTypeInfo>(structureFieldInfoResult);
            }
            structureFieldInfos.Add(structureFieldInfoResult.Value);
        }
        var result = new UAStructureTypeInfo(
            new UAModelNodeDescriptor(UAEndpointDescriptor.Null, (UANodeDescriptor)DataTypeId), Name,
            new UAModelNodeDescriptor(UAEndpointDescriptor.Null, (UANodeDescriptor)StructureDefinition.BaseDataTypeId), baseDataTypeInfo,
            StructureDefinition.StructureType, structureFieldInfos);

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
        // This key name is the contract with the serialization constructor.
        info.AddValue("StructureDefinition", StructureDefinition);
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

    #region [DisplayName("Structure Definition")] public UAStructureDefinition StructureDefinition { get; set; }

    /// <summary>
    /// The definition of the structure data type.
    /// </summary>
    [Description("The definition of the structure data type.")]
    [DisplayName("Structure Definition")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UAStructureDefinition StructureDefinition
    {
        get { return _structureDefinition; }
        set { _structureDefinition = Always.PassThroughNonNull(value, nameof(value)); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAStructureDefinition _structureDefinition;

    #endregion

    #endregion

    #region ComTypes._UAStructureDescription Members

#pragma warning disable 1591
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAStructureDescription.DisplayString => ToString();
    ValueResult ComTypes._UAStructureDescription.ToUADataTypeInfoResult(object readOnlyDataTypeSchema,
        bool requireBaseDataTypes)
    {
        // The untyped COM argument is cast to the schema interface, and an unsuitable object
        // throws.
        return ToUADataTypeInfoResult((IUAReadOnlyDataTypeSchema)Always.PassThroughNonNull(readOnlyDataTypeSchema, nameof(readOnlyDataTypeSchema)),
            requireBaseDataTypes);
    }
    Type ComTypes._UAStructureDescription.GetType() => base.GetType();
#pragma warning restore 1591

    #endregion

    #region Private members

    #region private bool ShouldSerializeStructureDefinition()

    /// <summary>
    /// Persisted only when it differs from a default-constructed definition; this relies on the
    /// value inequality of UAStructureDefinition, and a new instance is allocated on each call.
    /// </summary>
    private bool ShouldSerializeStructureDefinition()
    {
        return StructureDefinition != new UAStructureDefinition();
    }

    #endregion

    #region private void ResetStructureDefinition()

    /// <summary>
    /// Resets to an empty definition rather than null, which the setter would reject.
    /// </summary>
    private void ResetStructureDefinition()
    {
        StructureDefinition = new UAStructureDefinition();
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
        // The base elements must be read before StructureDefinition, in the same order
        // WriteXmlElement writes them.
        base.ReadXmlElement(reader);
        StructureDefinition = reader.DeserializeNotNull<UAStructureDefinition>("StructureDefinition", XmlNs);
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
        writer.Serialize("StructureDefinition", XmlNs, StructureDefinition);
    }

    #endregion

    #endregion

    #region Private properties

    #region [NotNull] private string XmlNs { get; }

    /// <summary>
    /// The namespace follows the runtime type, so a derived class reads and writes under its own
    /// namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    #endregion

    #region [NotNull] private UAStructureDescription DeepClone()

    /// <summary>
    /// Copy of this instance where parameters are also deep-cloned.
    /// </summary>
    /// <returns>
    /// Deep clone of this instance.
    /// </returns>
    [NotNull]
    private UAStructureDescription DeepClone()
    {
        // This goes through the copy constructor, which clones the structure definition.
        return new UAStructureDescription(this);
    }

    #endregion
}

}
