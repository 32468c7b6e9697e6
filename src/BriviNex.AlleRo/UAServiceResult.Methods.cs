using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA;

public sealed partial class UAServiceResult
{
	/// <summary>
	/// Returns a value that indicates whether this instance is equal to the specified object.
	/// </summary>
	/// <param name="obj">The object to compare with the current instance.</param>
	/// <returns>True if this instance is equal to <paramref name="obj"/>;
	/// otherwise, false.</returns>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// A null object is never equal to an instance, and a reference to the same object is
		// always equal.
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		return obj is UAServiceResult other && Equals(other);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	[ThrowsNothing]
    public override int GetHashCode()
	{
		// Each member is combined with XOR, and every member that takes part in Equals is
		// included. A field added to Equals must also be added here. InnerResult is hashed
		// recursively.
		return StatusCode.GetHashCode()
			^ QualifiedSymbolicId.GetHashCode()
			^ (InnerResult?.GetHashCode() ?? 0)
			^ (Description?.GetHashCode() ?? 0)
			^ AdditionalInfo.GetHashCode()
			^ 0;
	}

	/// <summary>
	/// Returns a string that represents this instance.
	/// </summary>
	/// <returns>
	/// A <see cref="String"/> that represents this instance.
	/// </returns>
	[NotNull]
	[ThrowsNothing]
	public override string ToString()
	{
		return ToString(null, null);
	}

	/// <summary>
	/// Returns a string that represents this instance.
	/// </summary>
	/// <returns>
	/// A <see cref="String"/> that represents this instance.
	/// </returns>
	[NotNull]
	[Throws(typeof(FormatException))]
	public string ToString([CanBeNull] string format)
	{
		return ToString(format, null);
	}

	/// <summary>
	/// Converts this value to <see cref="UACodeBits"/>.
	/// </summary>
	/// <returns>
	/// The corresponding <see cref="UACodeBits"/> value.
	/// </returns>
	[ThrowsNothing]
	public UACodeBits ToUACodeBits()
	{
		return StatusCode.CodeBits;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>A new object that is a copy of this instance.</returns>
	[ThrowsNothing]
	public override object Clone()
	{
		return DeepClone();
	}


	#region IFormattable Members

	/// <summary>
	/// Converts the value of this instance to its equivalent string representation using the specified culture-specific format information.
	/// </summary>
	/// <param name="format">A format string containing formatting specifications.</param>
	/// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
	/// <returns>
	/// A string representation of value of this instance as specified by <paramref name="format"/> and <paramref name="formatProvider"/>.
	/// </returns>
	[Throws(typeof(FormatException))]
	public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
	{
		// "L" gives the long form and "V" gives the debug form. Any other format, including null,
		// gives the short form, so no FormatException is raised here.
		switch (format)
		{
			case "L":
				return ToLongString();
			case "V":
				return ToDebugView();
		}

		// For example, a status code with no symbolic name is shown as the status code alone. When
		// a name is set, the result is the status code and the name joined by " - ".
		if (_qualifiedSymbolicId.IsNull)
		{
			// No symbolic ID specified; just the status code
			return StatusCode.ToString();
		}

		return String.Format(formatProvider, "{0} - {1}", StatusCode, QualifiedSymbolicId);
	}

	#endregion

	#region ISerializable Members

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> object to populate with data.</param>
	/// <param name="context">The destination for this serialization.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The base data is written first. The deserialization constructor reads the base data back
		// before its own keys, and the key names must match the ones it reads.
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(AdditionalInfo), AdditionalInfo);
		// Only the Description string is stored, not the full localized text.
		info.AddValue(nameof(Description), Description);
		info.AddValue(nameof(InnerResult), InnerResult);
		info.AddValue(nameof(QualifiedSymbolicId), QualifiedSymbolicId);
		info.AddValue(nameof(StatusCode), StatusCode);
	}

	#endregion

	#region _UAServiceResult Members

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string _UAServiceResult.DisplayString
	{
		get => ToString();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAServiceResult.AdditionalInfo
	{
		[ThrowsNothing]
		get => AdditionalInfo;
		[ThrowsNothing]
		set => AdditionalInfo = value ?? "";
	}

	Type _UAServiceResult.GetType()
	{
		return base.GetType();
	}

	#endregion

	#region Xml Serialization

	/// <summary>
	/// Reads the content of the element from XML.
	/// </summary>
	/// <param name="reader">XML reader.</param>
	/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <see langref="null"/>.</exception>
	/// <exception cref="XmlException">An error occurred while deserializing the content.</exception>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);
		// Elements must be read in the same order that WriteXmlElement writes them. Each missing
		// element falls back to the default that the writer leaves out.
		AdditionalInfo = reader.ReadElementContentAsStringWithDefault(nameof(AdditionalInfo), XmlNs, "");
		Description = reader.ReadElementContentAsStringIfPresent(nameof(Description), XmlNs);
		InnerResult = reader.DeserializeIfPresent<UAServiceResult>(nameof(InnerResult), XmlNs);
		QualifiedSymbolicId = reader.DeserializeWithDefault<UAQualifiedName>(nameof(QualifiedSymbolicId), XmlNs, DefaultQualifiedSymbolicId);
		StatusCode = reader.DeserializeWithDefault<UAStatusCode>(nameof(StatusCode), XmlNs, DefaultStatusCode);
    }

	/// <summary>
	/// Writes the content of the element to XML.
	/// </summary>
	/// <param name="writer">XML writer.</param>
	/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langref="null"/>.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);
		// A value equal to its default is not written at all, and ReadXmlElement supplies the same
		// default when the element is absent. The default values in the reader and writer must
		// stay in line with each other.
		writer.WriteElementStringWithDefault(nameof(AdditionalInfo), XmlNs, AdditionalInfo, "");
		writer.WriteElementStringIfNotNull(nameof(Description), XmlNs, Description);
		writer.SerializeIfNotNull(nameof(InnerResult), XmlNs, InnerResult);
		writer.SerializeWithDefault(nameof(QualifiedSymbolicId), XmlNs, QualifiedSymbolicId, DefaultQualifiedSymbolicId);
		writer.SerializeWithDefault(nameof(StatusCode), XmlNs, StatusCode, DefaultStatusCode);
    }

	#endregion


	// DefaultValue/ShouldSerialize/Reset support methods

	/// <summary>
	/// Resets the <see cref="QualifiedSymbolicId"/> property back to its default value.
	/// </summary>
	[ThrowsNothing]
	private void ResetQualifiedSymbolicId()
	{
		QualifiedSymbolicId = DefaultQualifiedSymbolicId;
	}

	/// <summary>
	/// Determines whether the <see cref="QualifiedSymbolicId"/> property should be serialized.
	/// </summary>
	/// <returns>True if the property value differs from its default value, otherwise false.</returns>
	[ThrowsNothing]
	private bool ShouldSerializeQualifiedSymbolicId()
	{
		// A new UAServiceResult holds the same name that DefaultQualifiedSymbolicId returns. That
		// means a default instance reports false here.
		return (QualifiedSymbolicId != DefaultQualifiedSymbolicId);
	}

	/// <summary>
	/// Resets the <see cref="StatusCode"/> property back to its default value.
	/// </summary>
	[ThrowsNothing]
	private void ResetStatusCode()
	{
		StatusCode = DefaultStatusCode;
	}

	/// <summary>
	/// Determines whether the <see cref="StatusCode"/> property should be serialized.
	/// </summary>
	/// <returns>True if the property value differs from its default value, otherwise false.</returns>
	[ThrowsNothing]
	private bool ShouldSerializeStatusCode()
	{
		// This compares by value against a freshly made default. A status code equal to new
		// UAStatusCode() is therefore skipped.
		return (StatusCode != DefaultStatusCode);
	}

	[NotNull]
	[ThrowsNothing]
	internal string DebugView
	{
		get => ToString("V", CultureInfo.InvariantCulture);
    }
}
