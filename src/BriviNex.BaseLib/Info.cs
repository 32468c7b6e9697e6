using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using LINQPad;
using ComponentModelDescriptionAttribute=System.ComponentModel.DescriptionAttribute;
using LinqPadCustomMember = BriviNex.BaseLib.LinqPad.CustomMember;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{

/// <summary>
/// An object that holds information.
/// </summary>
[CLSCompliant(true)]
[Guid("9818D729-7B6B-46FD-A2B3-1E9F5F57EA16")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_Info))]
[ComVisible(true)]
[ComponentModelDescription("An object that holds information.")]
[Designable]
[Serializable]
[Instances("BriviNex.BaseLibFactory.InfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TestOption("UnequalTest", false)]
[ToolboxItem(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class Info: Object2, _Info, ICloneable, ICustomMemberProvider, System.Runtime.Serialization.ISerializable, IXmlSerializable
{

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="Info"/> class.
/// </summary>
public Info()
{
}

/// <summary>
/// Initializes a new instance of the <see cref="Info"/> class.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public Info([NotNull] Info info)
    : this()
{
    // Info holds no state, so there is nothing to copy here. Derived classes copy their own fields
    // in their own copy constructors.
    ContractUtils.RequiresNotNull(info, nameof(info));
}

/// <summary>
/// Constructor used by the BinaryDeserializer to instantiate the object.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected Info([NotNull] System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context)
{
    // Reads nothing because GetObjectData writes nothing. Derived classes read back exactly what
    // their override of GetObjectData adds.
    ContractUtils.RequiresNotNull(info, nameof(info));
}

#endregion

#region Equality

/// <summary>
/// Determines whether two specified object instances are equal.
/// </summary>
public static bool operator ==([CanBeNull] Info left, [CanBeNull] Info right)
{
    return (Equals(left, right));
}

/// <summary>
/// Determines whether two specified object instances are not equal.
/// </summary>
public static bool operator !=([CanBeNull] Info left, [CanBeNull] Info right)
{
    return (!Equals(left, right));
}

/// <summary>
/// Determines whether the specified System.Object is equal to the current instance.
/// </summary>
public override bool Equals(object obj)
{
    if (ReferenceEquals(obj, null))
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    if (obj.GetType() != GetType())
        return false;
    return (Equals((Info) obj));
}

/// <summary>
/// Returns a hash code for this instance.
/// </summary>
/// <returns>
/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
/// </returns>
public override int GetHashCode()
{
    // All instances of one type compare equal, so they must share a hash code. A constant
    // satisfies that rule for every derived type that adds no fields.
    return (0);
}

/// <summary>
/// Returns a String that represents the current object.
/// </summary>
/// <returns>
/// A <see cref="String"/> that represents the current object.
/// </returns>
public override string ToString()
{
    // Gives the runtime type name, e.g. "Info", so derived types show their own name without
    // overriding.
    return (GetType().Name);
}

/// <summary>
/// Determines whether two instances are equal.
/// </summary>
// ReSharper disable once UnusedParameter.Local
[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected bool Equals([NotNull] Info other)
{
    ContractUtils.RequiresNotNull(other, nameof(other));
    // Info has no fields, so two instances of the same exact type are always equal. Derived types
    // that add state compare it in their own equality.
    return (true);
}

#endregion

// COM clients see ToString through this explicit member.
string _Info.DisplayString => ToString();

Type _Info.GetType()
{
    return (GetType());
}

#region Cloning

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
/// <returns> A new object that is a copy of this instance. </returns>
[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
public virtual object Clone()
{
    // Virtual so that derived types can extend cloning. The default is the memberwise copy below.
    return DeepClone();
}

#endregion

#region Object Deep-Cloning

/// <summary>
/// Returns a deep copy of the current object.
/// </summary>
/// <returns> New object that is a copy of the current instance. </returns>
[NotNull]
[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
private Info DeepClone()
{
    ContractUtils.EnsuresNotNullResult<Info>();
    // MemberwiseClone is shallow. Reference-type fields added by derived classes end up shared
    // between the original and the clone unless they are copied separately.
    return ((Info) MemberwiseClone());
}

#endregion

#region LINQPad Custom Display

// LINQPad shows the members listed by the shared provider instead of its default reflection dump.
IEnumerable<string> ICustomMemberProvider.GetNames()
{
    return (LinqPadCustomMember.Provider.GetNames(this));
}

IEnumerable<Type> ICustomMemberProvider.GetTypes()
{
    return (LinqPadCustomMember.Provider.GetTypes(this));
}

IEnumerable<object> ICustomMemberProvider.GetValues()
{
    return (LinqPadCustomMember.Provider.GetValues(this));
}

#endregion

#region ISerializable Members

/// <summary>
/// Populates a SerializationInfo with the data needed to serialize the target object.
/// </summary>
/// <param name="info"> The SerializationInfo to populate with data. </param>
/// <param name="context"> The destination for this serialization. </param>
[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
[SecurityCritical]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context)
{
    // Writes no entries. Derived overrides add their own values and must stay in step with the
    // deserialization constructor.
    NoContract.RequiresNotNull(info, nameof(info));
}

#endregion

#region IXmlSerializable Members

/// <summary>
/// Implements <see cref="IXmlSerializable">IXmlSerializable</see>.
/// </summary>
public virtual XmlSchema GetSchema()
{
    // Returning null from GetSchema follows the IXmlSerializable convention.
    return (null);
}

/// <summary>
/// Implements <see cref="IXmlSerializable">IXmlSerializable</see>.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public virtual void ReadXml(System.Xml.XmlReader reader)
{
    #region Contracts

    NoContract.RequiresNotNull(reader, nameof(reader));

    #endregion

    // Skips the XML declaration, comments and whitespace so the reader is positioned on the
    // element itself.
    reader.MoveToContent();
    // Must be read before ReadStartElement consumes the start tag. After that, the flag no longer
    // describes this element.
    var isEmptyElement = reader.IsEmptyElement;
    reader.ReadStartElement();
    // A self-closing element such as <X/> has no content and no end tag, so calling ReadEndElement
    // there would throw.
    if (!isEmptyElement)
    {
        ReadXmlElement(reader);
        reader.ReadEndElement();
    }
}

/// <summary>
/// Implements <see cref="IXmlSerializable">IXmlSerializable</see>.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public virtual void WriteXml(System.Xml.XmlWriter writer)
{
    #region Contracts

    NoContract.RequiresNotNull(writer, nameof(writer));

    #endregion

    // No wrapper element is written here. The serializer has already opened the outer element, and
    // content goes inside it.
    WriteXmlElement(writer);
}

/// <summary>
/// When implemented in a derived class, reads the element from an instance of <see cref="XmlSerializer"/>.
/// </summary>
/// <param name="reader"> XmlReader in a wider serialization context. </param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected virtual void ReadXmlElement([NotNull] System.Xml.XmlReader reader)
{
    // Default reads nothing. The override must leave the reader on the end tag, which ReadXml then
    // consumes.
    ContractUtils.RequiresNotNull(reader, nameof(reader));
}

/// <summary>
/// When implemented in a derived class, delegates <see cref="IXmlSerializable"/>.<see cref="IXmlSerializable.WriteXml"/>.
/// </summary>
/// <param name="writer">
/// XmlWriter in a wider serialization context.
/// Please note that one needs to call WriteStartElement method before delegating to this method.
/// </param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected virtual void WriteXmlElement([NotNull] System.Xml.XmlWriter writer)
{
    // Default writes nothing, matching ReadXmlElement, which also reads nothing.
    ContractUtils.RequiresNotNull(writer, nameof(writer));
}

#endregion

}

}
