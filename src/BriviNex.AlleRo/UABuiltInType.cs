using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// The OPC UA built-in data types. The numeric value of each member is the numeric identifier of the
/// corresponding standard data type node (the null member stands for no type).
/// </summary>
[ComVisible(true)]
[Description("The OPC UA built-in data types.")]
public enum UABuiltInType
{
	/// <summary>No type (a null value).</summary>
	Null = 0,

	/// <summary>A two-state logical value (true or false).</summary>
	Boolean = 1,

	/// <summary>An integer value between -128 and 127.</summary>
	SByte = 2,

	/// <summary>An integer value between 0 and 255.</summary>
	Byte = 3,

	/// <summary>An integer value between -32 768 and 32 767.</summary>
	Int16 = 4,

	/// <summary>An integer value between 0 and 65 535.</summary>
	UInt16 = 5,

	/// <summary>A 32-bit signed integer.</summary>
	Int32 = 6,

	/// <summary>A 32-bit unsigned integer.</summary>
	UInt32 = 7,

	/// <summary>A 64-bit signed integer.</summary>
	Int64 = 8,

	/// <summary>A 64-bit unsigned integer.</summary>
	UInt64 = 9,

	/// <summary>An IEEE single precision (32 bit) floating point value.</summary>
	Float = 10,

	/// <summary>An IEEE double precision (64 bit) floating point value.</summary>
	Double = 11,

	/// <summary>A sequence of Unicode characters.</summary>
	String = 12,

	/// <summary>An instance in time.</summary>
	DateTime = 13,

	/// <summary>A 128-bit globally unique identifier.</summary>
	Guid = 14,

	/// <summary>A sequence of bytes.</summary>
	ByteString = 15,

	/// <summary>An XML element.</summary>
	XmlElement = 16,

	/// <summary>An identifier for a node in the address space of an OPC UA server.</summary>
	NodeId = 17,

	/// <summary>A node identifier that may contain a namespace URI and a server index.</summary>
	ExpandedNodeId = 18,

	/// <summary>A numeric identifier for an error or condition.</summary>
	StatusCode = 19,

	/// <summary>A name qualified by a namespace.</summary>
	QualifiedName = 20,

	/// <summary>Human readable text with an optional locale identifier.</summary>
	LocalizedText = 21,

	/// <summary>A structure that contains an application specific data type.</summary>
	ExtensionObject = 22,

	/// <summary>A data value with an associated status code and timestamps.</summary>
	DataValue = 23,

	/// <summary>A union of all of the types specified above.</summary>
	Variant = 24,

	/// <summary>A structure that contains detailed error and diagnostic information.</summary>
	DiagnosticInfo = 25,

	/// <summary>Any numeric value.</summary>
	Number = 26,

	/// <summary>Any signed integer value.</summary>
	Integer = 27,

	/// <summary>Any unsigned integer value.</summary>
	UInteger = 28,

	/// <summary>An enumerated value.</summary>
	Enumeration = 29,
}
