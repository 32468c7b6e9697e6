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
/// Contains parameters for OPC UA server-based data type model provider.
/// </summary>
[Description("Contains parameters for OPC UA server-based data type model provider.")]
[Designable]
[DisplayName("OPC-UA Server DTMP Parameters")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UAServerDtmpParameters))]
[ComVisible(true)]
[Guid("98e7a0dc-d592-4cbe-aadf-20f7320acf62")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
[Instances(typeof(UAServerDtmpParameters))]
[Instances("BriviNex.EasyOpcFactory.UA.DataTypeModel.UAServerDtmpParametersInstances, BriviNex.EasyOpcFactory")]
[Serializable]
public class UAServerDtmpParameters : Parameters, ComTypes._UAServerDtmpParameters
{
    /// <summary>
    /// Creates a new object.
    /// </summary>
    public UAServerDtmpParameters()
    {
    }

    /// <summary>
    /// Creates a new object from an existing one (copy constructor).
    /// </summary>
    /// <param name="serverDtmpParameters">
    /// Existing object to copy parameters from. Cannot be <c>null</c>.
    /// </param>
    public UAServerDtmpParameters([NotNull] UAServerDtmpParameters serverDtmpParameters)
        : base(Always.PassThroughNonNull(serverDtmpParameters, "serverDtmpParameters"))
    {
        Always.RequiresNotNull(serverDtmpParameters, "serverDtmpParameters");
    }

    /// <summary>
    /// Creates a new object by deserializing it from a stream.
    /// </summary>
    /// <param name="info">Serialization information. Cannot be <c>null</c>.</param>
    /// <param name="context">Streaming context.</param>
    /// <exception cref="SerializationException">Problems during deserialization.</exception>
    [SuppressMessage("Performance", "CA1866:Use char overload", Justification = "The value is non-constant.")]
    protected UAServerDtmpParameters(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
    }

    /// <summary>
    /// Gets a default object having all properties set to their default values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAServerDtmpParameters Default => new();


    #region Equality operators

    /// <summary>
    /// Compares two objects for value equality.
    /// </summary>
    /// <param name="first">First object. Can be <c>null</c>.</param>
    /// <param name="second">Second object. Can be <c>null</c>.</param>
    public static bool operator ==([CanBeNull] UAServerDtmpParameters first, [CanBeNull] UAServerDtmpParameters second)
    {
        // Covers both operands being null as well as the same instance.
        if (ReferenceEquals(first, second))
            return true;
        // Exactly one side is null at this point, so the two cannot be equal.
        if ((first is null) || (second is null))
            return false;
        return first.Equals(second);
    }

    /// <summary>
    /// Compares two objects for value equality.
    /// </summary>
    /// <param name="first">First object. Can be <c>null</c>.</param>
    /// <param name="second">Second object. Can be <c>null</c>.</param>
    public static bool operator !=([CanBeNull] UAServerDtmpParameters first, [CanBeNull] UAServerDtmpParameters second)
    {
        // Defined through == so that the two operators always give opposite results.
        return !(first == second);
    }

    #endregion

    #region System.Object implementations

    /// <summary>
    /// Determines whether the specified object is value equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    public override bool Equals(object obj)
    {
        // An exact runtime type match is required, so an instance of a derived class never equals
        // a plain instance of this class.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((UAServerDtmpParameters) obj);
    }

    /// <summary>
    /// Determines whether the specified object is value equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    public bool Equals([CanBeNull] UAServerDtmpParameters other)
    {
        // The class declares no fields of its own, so equality is decided by the base class state.
        if (other is null)
            return false;

        return base.Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        // Constant text; it is also what COM clients get as DisplayString.
        return "UA Server DTMP Parameters";
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        // Copies through the copy constructor, which leaves all state copying to the base class.
        return this.DeepClone();
    }

    #endregion

    #region ComTypes._UAServerDtmpParameters Members

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAServerDtmpParameters.DisplayString => this.ToString();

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
        // Checked before the base call so that a null argument is reported under this method's
        // parameter name.
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
    }

    // COM-facing StandardName that forwards to the base _Parameters interface, so COM clients and
    // .NET callers read and write the same value. It is excluded from data contract serialization,
    // so it is not stored twice.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._UAServerDtmpParameters.StandardName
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
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Argument check only; the class adds no XML elements of its own.
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
    }

    /// <summary>
    /// Writes the content of an XML element corresponding to this object.
    /// </summary>
    /// <param name="writer">XML writer to use.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Argument check only; the output is exactly what the base class writes.
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
    }


    #endregion


    // Private helper behind Clone, built on the copy constructor.
    [NotNull]
    private UAServerDtmpParameters DeepClone()
    {
        return new UAServerDtmpParameters(this);
    }

    #region ComTypes._UAServerDtmpParameters Members

    // Explicit COM interface member that returns the runtime type, which can be a derived class.
    Type ComTypes._UAServerDtmpParameters.GetType()
    {
        return this.GetType();
    }

    #endregion
}
