using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using ComTypes = BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeModel;

/// <summary>
/// Contains parameters for XML Schema data type system (in OPC UA).
/// </summary>
[Description("Contains parameters for XML Schema data type system (in OPC UA).")]
[Designable]
[DisplayName("OPC-UA XML Schema DTS Parameters")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UAXmlSchemaDtsParameters))]
[ComVisible(true)]
[Guid("a5e0072c-7702-49fc-b3fd-2016ee0c8cc8")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[Instances(typeof(UADataTypeSystemParameters))]
[Instances("BriviNex.EasyOpcFactory.UA.DataTypeModel.UAXmlSchemaDtsParametersInstances, BriviNex.EasyOpcFactory")]
[Serializable]
public sealed class UAXmlSchemaDtsParameters : UADataTypeSystemParameters, ComTypes._UAXmlSchemaDtsParameters
{
    /// <summary>
    /// Creates a new object.
    /// </summary>
    public UAXmlSchemaDtsParameters()
    {
        // Needed because an auto-property bool starts as false, while the documented default and
        // DefaultValue are true.
        this.Reset();
    }

    /// <summary>
    /// Creates a new object from an existing data type system parameter object (copy constructor).
    /// </summary>
    /// <param name="dataTypeSystemParameters">
    /// Existing object to copy parameters from. Cannot be <c>null</c>.
    /// </param>
    public UAXmlSchemaDtsParameters([NotNull] UADataTypeSystemParameters dataTypeSystemParameters)
        : base(Always.PassThroughNonNull(dataTypeSystemParameters, "dataTypeSystemParameters"))
    {
        // The source is a general data type system parameter object without this class's flag, so
        // only the base state is copied and the flag is reset to true.
        Always.RequiresNotNull(dataTypeSystemParameters, "dataTypeSystemParameters");
        this.Reset();
    }

    /// <summary>
    /// Creates a new object from an existing one (copy constructor).
    /// </summary>
    /// <param name="xmlSchemaDtsParameters">
    /// Existing object to copy parameters from. Cannot be <c>null</c>.
    /// </param>
    public UAXmlSchemaDtsParameters([NotNull] UAXmlSchemaDtsParameters xmlSchemaDtsParameters)
        : base(Always.PassThroughNonNull(xmlSchemaDtsParameters, "xmlSchemaDtsParameters"))
    {
        Always.RequiresNotNull(xmlSchemaDtsParameters, "xmlSchemaDtsParameters");
        // The base constructor copies only the inherited state. Any property added to this class
        // must also be copied here, or Clone will drop it.
        this.SelectLowestLevelDataTypeDescription = xmlSchemaDtsParameters.SelectLowestLevelDataTypeDescription;
    }

    /// <summary>
    /// Creates a new object by deserializing it from a stream.
    /// </summary>
    /// <param name="info">Serialization information. Cannot be <c>null</c>.</param>
    /// <param name="context">Streaming context.</param>
    /// <exception cref="SerializationException">Problems during deserialization.</exception>
    [SuppressMessage("Performance", "CA1866:Use char overload", Justification = "The value is non-constant.")]
    private UAXmlSchemaDtsParameters(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // The key must match the one written in GetObjectData. GetBoolean throws
        // SerializationException when the key is missing, so data without this entry cannot be
        // deserialized.
        this.SelectLowestLevelDataTypeDescription = info.GetBoolean("SelectLowestLevelDataTypeDescription");
    }

    /// <summary>
    /// Gets a default object having all properties set to their default values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAXmlSchemaDtsParameters Default => new UAXmlSchemaDtsParameters();

    #region Equality operators

    /// <summary>
    /// Compares two objects for value equality.
    /// </summary>
    /// <param name="first">First object. Can be <c>null</c>.</param>
    /// <param name="second">Second object. Can be <c>null</c>.</param>
    public static bool operator ==([CanBeNull] UAXmlSchemaDtsParameters first, [CanBeNull] UAXmlSchemaDtsParameters second)
    {
        // Covers both operands being null as well as the same instance.
        if (ReferenceEquals(first, second))
            return true;
        if ((first is null) || (second is null))
            return false;
        return first.Equals(second);
    }

    /// <summary>
    /// Compares two objects for value equality.
    /// </summary>
    /// <param name="first">First object. Can be <c>null</c>.</param>
    /// <param name="second">Second object. Can be <c>null</c>.</param>
    public static bool operator !=([CanBeNull] UAXmlSchemaDtsParameters first, [CanBeNull] UAXmlSchemaDtsParameters second)
    {
        // Defined through == so that the two operators always give opposite results.
        return !(first == second);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the flag whether restricting the data type description to the lowest level data types.
    /// </summary>
    /// <value>
    /// <c>true</c> if data type description shall be restricted to the lowest level data types only,
    /// <c>false</c> if all data types encountered during server metadata data type tree scanning will be included.
    /// The latter setting will result in worst performance. The default value is <c>true</c>.
    /// </value>
    [DisplayName("Select Lowest Level Data Type Description")]
    [Description("Determines whether the data type description will be restricted to the lowest level data types only.")]
    [PropertyBehavior(true)]
    [DefaultValue(true)]
    public bool SelectLowestLevelDataTypeDescription { get; set; }

    #endregion

    #region System.Object Implementations

    /// <summary>
    /// Determines whether the specified object is value equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so a base-class parameter object with the same
        // inherited state is never equal to this one.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((UAXmlSchemaDtsParameters) obj);
    }

    /// <summary>
    /// Determines whether the specified object is value equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    public bool Equals([CanBeNull] UAXmlSchemaDtsParameters other)
    {
        if (other is null)
            return false;

        // Inherited state is compared first, then the flag; both must match.
        return base.Equals(other) && (other.SelectLowestLevelDataTypeDescription == this.SelectLowestLevelDataTypeDescription);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    public override int GetHashCode()
    {
        // A bool hashes to 1 for true and 0 for false, so flipping the flag toggles only the
        // lowest bit of the base hash. For example, a base hash of 6 gives 7 with the flag true
        // and 6 with it false.
        return base.GetHashCode()
               ^ this.SelectLowestLevelDataTypeDescription.GetHashCode();
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        return "UA XML Schema DTS Parameters";
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        return this.DeepClone();
    }

    #endregion

    #region ComTypes._UAXmlSchemaDtsParameters Members

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAXmlSchemaDtsParameters.DisplayString => this.ToString();

    #endregion

    #region Serialization

    /// <summary>
    /// Method called by the serialization when the object is to be serialized.
    /// </summary>
    /// <param name="info">Serialization information. Cannot be <c>null</c>.</param>
    /// <param name="context">Streaming context.</param>
    /// <exception cref="System.Security.SecurityException">
    /// The immediate caller does not have infrastructure permission.
    /// </exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // The key is the one read back by the deserialization constructor. Renaming it breaks
        // reading previously stored data.
        info.AddValue("SelectLowestLevelDataTypeDescription", this.SelectLowestLevelDataTypeDescription);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._UAXmlSchemaDtsParameters.StandardName
    {
        get => ((_Parameters)this).StandardName;
        set => ((_Parameters)this).StandardName = value;
    }

    #endregion

    #region XML Serialization

    /// <summary>
    /// Reads the content of an XML element corresponding to this object.
    /// </summary>
    /// <param name="reader">XML reader to use.</param>
    [SuppressMessage("Performance", "CA1866:Use char overload", Justification = "The value is non-constant.")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base elements are read first because XmlReader moves forward only; the order must
        // mirror WriteXmlElement.
        base.ReadXmlElement(reader);
        // Reading and writing both use true as the default. Keep it equal to DefaultValue and
        // Reset so that an omitted element round-trips correctly.
        this.SelectLowestLevelDataTypeDescription = reader.ReadElementContentAsBooleanWithDefault("SelectLowestLevelDataTypeDescription", this.XmlNs, true);
    }

    /// <summary>
    /// Writes the content of an XML element corresponding to this object.
    /// </summary>
    /// <param name="writer">XML writer to use.</param>
    [SuppressMessage("Performance", "CA1866:Use char overload", Justification = "The value is non-constant.")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The base elements are written before this class's element, in the same order
        // ReadXmlElement expects.
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsBooleanWithDefault("SelectLowestLevelDataTypeDescription", this.XmlNs, this.SelectLowestLevelDataTypeDescription, true);
    }

    #endregion

    /// <summary>
    /// Elements are written in the data contract namespace of the runtime type, so XML reading and
    /// writing use the same namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #region Private Utilities

    [NotNull]
    private UAXmlSchemaDtsParameters DeepClone()
    {
        return new UAXmlSchemaDtsParameters(this);
    }

    /// <summary>
    /// The single place where the flag's default is set; both the default constructor and the
    /// conversion constructor rely on it.
    /// </summary>
    private void Reset()
    {
        this.SelectLowestLevelDataTypeDescription = true;
    }

    #endregion

    #region ComTypes._UAXmlSchemaDtsParameters Members

    /// <summary>
    /// Explicit COM interface member that returns the runtime type of the object.
    /// </summary>
    Type ComTypes._UAXmlSchemaDtsParameters.GetType()
    {
        return this.GetType();
    }

    #endregion
}
