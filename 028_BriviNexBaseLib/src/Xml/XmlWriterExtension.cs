/*
 * Static extension methods on XmlWriter, grouped into overload families (DataContractSerialize,
 * DynamicSerialize, NetDataContractSerialize, Serialize, SerializeIfNotNull, SerializeWithDefault,
 * WriteConvertedElementString and the WriteElementStringAs… families, with and without a namespace
 * or a default value), whose bodies consist of argument precondition checks. Reference arguments
 * are checked with ContractUtils.RequiresNotNull, and element names are also tested with
 * Contract.Requires<ArgumentException> against String.IsNullOrEmpty. The only shared member is one
 * static NetDataContractSerializer created at type initialization, whose non-null state is
 * declared as a class invariant. None of the methods reads or changes that field or any other
 * shared state, so no call order between them is required.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Xml
{
/// <summary>
/// ComVisible(false) keeps this static class hidden from COM clients even when the assembly as a
/// whole is COM-visible. Its members are reached as extension calls on an XmlWriter instance, such
/// as writer.WriteElementStringAsInt("Count", 3).
/// </summary>
[ComVisible(false)]
public static class XmlWriterExtension
{
[ContractInvariantMethod]
[UsedImplicitly]
private static void ClassInvariant()
{
    // This holds because the field is readonly and is assigned in its initializer from a
    // constructor call. That call yields an object or throws, and nothing in the class assigns the
    // field again.
    Contract.Invariant(NetDataContractSerializer != null);
}
////////////////////////////////////////////////////////////////////////////////
// Private members

/// <summary>
/// Holds a reference to <see cref="NetDataContractSerializer"/> instance.
/// </summary>
/// <remarks>
/// This is created here once, so that it can be reused if multiple objects are serialized.
/// </remarks>
[NotNull]
private static readonly NetDataContractSerializer NetDataContractSerializer = new NetDataContractSerializer();

////////////////////////////////////////////////////////////////////////////////
// DataContractSerialize(xmlWriter, tagName, defaultNamespace, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static void DataContractSerialize<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [CanBeNull] TObject o)
{
    // The checks run in a fixed order: xmlWriter, elementName null, elementName empty, then
    // defaultNamespace. The object o is not checked because it is declared CanBeNull, so a null o
    // is an accepted input for this overload, unlike the NotNull variant below.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    // elementName has already passed the null check, so this Requires only rejects the empty
    // string. For elementName = "", RequiresNotNull passes but !IsNullOrEmpty("") is false, so
    // under Code Contracts runtime checking an ArgumentException is raised.
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(elementName));
    // defaultNamespace must be non-null but gets no emptiness test, so defaultNamespace = ""
    // passes.
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
}



/// <summary>
/// Same contract as DataContractSerialize&lt;TObject&gt; with one added requirement: o must be
/// non-null, where the sibling overload accepts null.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void DataContractSerializeNotNull<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [NotNull] TObject o)
{
    // The first four checks repeat DataContractSerialize in the same order, so both overloads
    // reject the same writer, name and namespace inputs.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(elementName));
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
    // For a value-type TObject such as int, the argument can never be null, so this check only
    // rejects reference types and Nullable<T> values that hold no value.
    ContractUtils.RequiresNotNull(o, "o");
}

////////////////////////////////////////////////////////////////////////////////
// DynamicSerialize(xmlWriter, tagName, defaultNamespace, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void DynamicSerialize
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [CanBeNull] object o)
{
    // Non-generic counterpart of DataContractSerialize<TObject>: o is typed object, so a
    // value-type argument is boxed on the way in. A null o is still accepted because it is not
    // checked.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    // The null check above already ran, so only elementName = "" fails here.
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(elementName));
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
}



/// <summary>
/// Adds a non-null check on o. A boxed int always passes it, while a Nullable&lt;int&gt; with no
/// value boxes to null and fails it.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void DynamicSerializeNotNull
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [NotNull] object o)
{
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(elementName));
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
    // This is the only check that separates this method from DynamicSerialize; every other check
    // is the same and runs in the same order.
    ContractUtils.RequiresNotNull(o, "o");
}

////////////////////////////////////////////////////////////////////////////////
// NetDataContractSerialize(xmlWriter, tagName, defaultNamespace, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static void NetDataContractSerialize
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [CanBeNull] object o)
{
    // Same checks and order as DynamicSerialize. None of them uses the shared
    // NetDataContractSerializer field, so that field has no effect on whether a call passes.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(elementName));
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
}



/// <summary>
/// defaultNamespace is declared with the keyword string where sibling overloads use String. Both
/// name System.String, so the null check on it behaves identically.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void NetDataContractSerializeNotNull
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] string defaultNamespace,
    [NotNull] object o)
{
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(elementName));
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
    // o is typed object, so any boxed value type passes; only a null reference or an empty
    // Nullable<T> fails.
    ContractUtils.RequiresNotNull(o, "o");
}

////////////////////////////////////////////////////////////////////////////////
// Serialize(xmlWriter, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void Serialize<TObject>
    ([NotNull] this XmlWriter xmlWriter,
    [NotNull] TObject o)
{
    // This overload takes no element name or namespace, so only the writer and o are checked. o
    // must be non-null even though it is generic, unlike SerializeIfNotNull(xmlWriter, o).
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(o, "o");
}

////////////////////////////////////////////////////////////////////////////////
// Serialize(xmlWriter, elementName, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void Serialize<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] TObject o)
{
    // elementName is checked for null only. There is no IsNullOrEmpty test in the Serialize
    // family, so elementName = "" passes every check here, whereas the DataContractSerialize
    // family rejects it.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    ContractUtils.RequiresNotNull(o, "o");
}

////////////////////////////////////////////////////////////////////////////////
// Serialize(xmlWriter, elementName, defaultNamespace, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void Serialize<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [NotNull] TObject o)
{
    // All four arguments must be non-null, and neither string is tested for emptiness. For
    // example, elementName = "" with defaultNamespace = "" passes, while elementName = "" fails
    // DataContractSerialize.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
    ContractUtils.RequiresNotNull(o, "o");
}

////////////////////////////////////////////////////////////////////////////////
// SerializeIfNotNull(xmlWriter, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void SerializeIfNotNull<TObject>
    ([NotNull] this XmlWriter xmlWriter,
    [CanBeNull] TObject o)
{
    // Only the writer is checked; o is CanBeNull and left unchecked, so null passes. That is the
    // sole difference in checks from Serialize<TObject>(xmlWriter, o), where a null o fails.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
}

////////////////////////////////////////////////////////////////////////////////
// SerializeIfNotNull(xmlWriter, elementName, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void SerializeIfNotNull<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName,
    [CanBeNull] TObject o)
{
    // elementName must be non-null but may be empty, and o is not checked at all.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
}

////////////////////////////////////////////////////////////////////////////////
// SerializeIfNotNull(xmlWriter, elementName, defaultNamespace, o) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void SerializeIfNotNull<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [CanBeNull] TObject o)
{
    // Same as the two-argument SerializeIfNotNull plus a null check on defaultNamespace; a null o
    // still passes every check.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
}

////////////////////////////////////////////////////////////////////////////////
// SerializeWithDefault(xmlWriter, elementName, defaultNamespace, o, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
public static void SerializeWithDefault<TObject>
    ([NotNull] this XmlWriter xmlWriter, [NotNull] string elementName, [NotNull] String defaultNamespace,
    [NotNull] TObject o, [NotNull] TObject defaultValue)
{
    // Both o and defaultValue must be non-null and share TObject, so they come from one inferred
    // type. For example, o = 5 and defaultValue = 0 infer TObject = int. elementName and
    // defaultNamespace are checked for null only, with no emptiness test.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(elementName, "elementName");
    ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
    ContractUtils.RequiresNotNull(o, "o");
    // For value-type TObject this check always passes, so a default only meets a null test when
    // TObject is a reference type or Nullable<T>.
    ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
}

////////////////////////////////////////////////////////////////////////////////
// WriteConvertedElementString(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteConvertedElementString<T>([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, [NotNull] T value)
{
    // localName gets no separate RequiresNotNull. The single IsNullOrEmpty Requires covers both
    // cases, so localName = null and localName = "" both fail with ArgumentException under runtime
    // checking rather than through ContractUtils.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    // value is generic T, so the null test only matters for reference types and Nullable<T>; value
    // types always pass.
    ContractUtils.RequiresNotNull(value, "value");
}



////////////////////////////////////////////////////////////////////////////////
// WriteConvertedElementString(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteConvertedElementString<T>([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, [NotNull] T value)
{
    // Same as the two-argument overload plus ns. ns is tested for null only, so ns = "" passes.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
    ContractUtils.RequiresNotNull(value, "value");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsArrayOfByte(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsArrayOfByte([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, [NotNull] byte[] value)
{
    // value must be a non-null array but may have length zero; new byte[0] passes every check
    // here.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(value, "value");
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsArrayOfByte(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsArrayOfByte([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, [NotNull] byte[] value)
{
    // Here value is checked before ns, the reverse of the parameter order and of the other ns
    // overloads. So when both are null, the value check is evaluated first.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(value, "value");
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsBoolean(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsBoolean([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, bool value)
{
    // bool cannot be null, so only the writer and localName are constrained; both true and false
    // pass.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsBoolean(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsBoolean([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, bool value)
{
    // ns must be non-null but may be empty; value is unconstrained.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsByte(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsByte([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, byte value)
{
    // Every byte from 0 to 255 passes; no range is imposed beyond the type's own.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsByte(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsByte([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, byte value)
{
    // Same checks as the two-argument byte overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsDateTime(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsDateTime([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, DateTime value,
    XmlDateTimeSerializationMode serializationMode)
{
    // serializationMode is not validated. Any XmlDateTimeSerializationMode member passes, and so
    // does an integer cast to that enum outside its defined members. DateTime.MinValue and
    // DateTime.MaxValue pass as well.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsDateTime(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsDateTime([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, DateTime value, XmlDateTimeSerializationMode serializationMode)
{
    // Adds a null check on ns; value and serializationMode stay unchecked, as in the overload
    // without ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsDouble(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsDouble([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, double value)
{
    // value is not checked, so NaN, PositiveInfinity and NegativeInfinity pass like any finite
    // double.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsDouble(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsDouble([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, double value)
{
    // Same as the two-argument double overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsEnum(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsEnum([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, [NotNull] Enum value)
{
    // The parameter type is System.Enum, a reference type, so an enum argument arrives boxed.
    // value can be null only when a null Enum reference is passed, which the next check rejects.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(value, "value");
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsEnum(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsEnum([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, [NotNull] Enum value)
{
    // ns is checked before value here, following parameter order.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
    ContractUtils.RequiresNotNull(value, "value");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsEnumWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsEnumWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] string ns, [NotNull] Enum value, [NotNull] Enum defaultValue)
{
    // value and defaultValue are both typed Enum, so nothing ties them to the same enum type. A
    // value from one enum and a default from another pass all checks.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
    ContractUtils.RequiresNotNull(value, "value");
    ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsFloat(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsFloat([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, float value)
{
    // value is not checked, so float.NaN and the infinities pass like any finite float.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsFloat(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsFloat([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, float value)
{
    // Same as the two-argument float overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsGuid(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsGuid([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, Guid value)
{
    // Guid is a struct, so value is never null and any Guid passes; only the writer and localName
    // are constrained.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsGuid(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsGuid([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, Guid value)
{
    // Same as the two-argument Guid overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsInt(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsInt([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, int value)
{
    // value is not range-checked, so int.MinValue and int.MaxValue pass like any other int.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsInt(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsInt([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, int value)
{
    // Same as the two-argument int overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsLong(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsLong([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, long value)
{
    // value is not range-checked, so any long, including long.MinValue, passes.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsLong(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsLong([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, long value)
{
    // Same as the two-argument long overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsShort(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsShort([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, short value)
{
    // Any short from -32768 to 32767 passes; the type's own range is the only limit.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsShort(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsShort([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, short value)
{
    // Same as the two-argument short overload plus a null check on ns.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringIfNotNull(localName, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringIfNotNull([NotNull] this XmlWriter xmlWriter, [NotNull] string localName, [CanBeNull] string value)
{
    // value is a CanBeNull string and is not checked, so null, "" and any other string all pass;
    // only the writer and localName are constrained.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringIfNotNull(localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringIfNotNull([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] string ns, [CanBeNull] string value)
{
    // Adds a null check on ns; value is still unchecked, so a null value passes.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}



////////////////////////////////////////////////////////////////////////////////
// WriteElementStringIfNotNull(prefix, localName, ns, value) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringIfNotNull([NotNull] this XmlWriter xmlWriter, [NotNull] string prefix, [NotNull] string localName, [NotNull] string ns, [CanBeNull] string value)
{
    // prefix must be non-null but gets no emptiness test, so prefix = "" passes. localName is
    // tested for null and empty by one Requires, and ns for null only.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    ContractUtils.RequiresNotNull(prefix, "prefix");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsBooleanWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsBooleanWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName, [NotNull] String ns, bool value, bool defaultValue)
{
    // value and defaultValue are unconstrained bools, so a pair with value equal to defaultValue,
    // such as both false, passes like any other pair.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsByteWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsByteWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] String ns, byte value, byte defaultValue)
{
    // Any byte pair passes, including value == defaultValue; only the writer, localName and ns are
    // checked.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsDateTimeWithDefault(localName, ns, value, serializationMode, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsDateTimeWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] String ns, DateTime value,
    XmlDateTimeSerializationMode serializationMode, DateTime defaultValue)
{
    // None of value, serializationMode or defaultValue is validated, so any DateTime pair with any
    // mode passes once the writer, localName and ns pass.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsDoubleWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsDoubleWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] String ns, double value, double defaultValue)
{
    // NaN is allowed for both value and defaultValue. Note that NaN never equals NaN under ==,
    // which matters to any code that compares the two.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsFloatWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsFloatWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] String ns, float value, float defaultValue)
{
    // As for double, float NaN and the infinities pass for both value and defaultValue.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsGuidWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsGuidWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] String ns, Guid value, Guid defaultValue)
{
    // Both Guids are structs and are never null, so any pair passes; only the writer, localName
    // and ns are checked.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsIntWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsIntWithDefault([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] String ns, int value, int defaultValue)
{
    // Any int pair passes, for example value = 0 with defaultValue = 0; no relation between the
    // two is checked.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsLongWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsLongWithDefault([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] String ns, long value, long defaultValue)
{
    // Any long pair passes; no range or relation between value and defaultValue is checked.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringAsShortWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringAsShortWithDefault([NotNull] this XmlWriter xmlWriter, [NotNull] string localName,
    [NotNull] String ns, short value, short defaultValue)
{
    // Any short pair passes; no range or relation between value and defaultValue is checked.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
}

////////////////////////////////////////////////////////////////////////////////
// WriteElementStringWithDefault(localName, ns, value, defaultValue) overloads

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static void WriteElementStringWithDefault([NotNull] this XmlWriter xmlWriter,
    [NotNull] string localName,
    [NotNull] String ns, [NotNull] string value, [NotNull] string defaultValue)
{
    // Unlike WriteElementStringIfNotNull, both value and defaultValue must be non-null here,
    // though either may be "". Only localName has an emptiness test.
    ContractUtils.RequiresNotNull(xmlWriter, "xmlWriter");
    Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(localName));
    ContractUtils.RequiresNotNull(ns, "ns");
    ContractUtils.RequiresNotNull(value, "value");
    // defaultValue is checked last, so a call with null value and null defaultValue has the value
    // check evaluated first.
    ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
}
}
}
