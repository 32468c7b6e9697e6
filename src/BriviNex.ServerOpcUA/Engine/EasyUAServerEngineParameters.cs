using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.User;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Represents a serializable collection of parameters used for determining certain OPC-UA parameters
/// heuristically.
/// </summary>
/// <completionlist cref="EasyUAServerEngineParameters"/>
[ComVisible(false)]
[CLSCompliant(true)]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[Description("Contains values for determining certain OPC-UA parameters heuristically.")]
[Designable]
[DisplayName("AlleRo Server Engine Parameters")]
[ExceptionContractAnnotation(true)]
[Guid("C37A3486-EF49-4DAF-8A40-8F30A374BF36")]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAServerEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyUAServerEngineParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyUAServerEngineParameters : UAServerEngineParameters
{
	/// <summary>
	/// Initializes a new instance of the <see cref="EasyUAServerEngineParameters"/> class with default content.
	/// </summary>
	[ThrowsNothing]
	public EasyUAServerEngineParameters()
	{
		// Nothing here
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="EasyUAServerEngineParameters"/> class as a clone of other instance.
	/// </summary>
	/// <param name="easyUAServerEngineParameters">The other instance to clone.</param>
	[Throws(typeof(ArgumentNullException))]
	public EasyUAServerEngineParameters([NotNull] EasyUAServerEngineParameters easyUAServerEngineParameters) :
		base((UAServerEngineParameters) Always.PassThroughNonNull(easyUAServerEngineParameters, nameof(easyUAServerEngineParameters)))
	{
		// Copied after the base constructor has copied the inherited settings; both values pass
		// through the setters' range checks again.
		AllowedMessageSecurityModes = easyUAServerEngineParameters.AllowedMessageSecurityModes;
		AllowedUserIdentityTokenTypes = easyUAServerEngineParameters.AllowedUserIdentityTokenTypes;
	}

	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	private EasyUAServerEngineParameters([NotNull] SerializationInfo info, StreamingContext context) :
		base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		// The names read here must match the names written in GetObjectData, or deserialization
		// fails with a missing-member error.
		AllowedMessageSecurityModes = info.GetObject<UAMessageSecurityModes>(nameof(AllowedMessageSecurityModes));
		AllowedUserIdentityTokenTypes = info.GetObject<UserIdentityTokenTypes>(nameof(AllowedUserIdentityTokenTypes));
	}

	#region Default Values

	/// <summary>Default value for <see cref="AllowedMessageSecurityModes"/>.</summary>
	public const UAMessageSecurityModes DefaultAllowedMessageSecurityModes =
		UAMessageSecurityModes.SecurityNone | UAMessageSecurityModes.SecuritySign | UAMessageSecurityModes.SecuritySignAndEncrypt;

	/// <summary>Default value for <see cref="AllowedUserIdentityTokenTypes"/>.</summary>
	public const UserIdentityTokenTypes DefaultAllowedUserIdentityTokenTypes =
		UserIdentityTokenTypes.Anonymous | UserIdentityTokenTypes.Certificate | UserIdentityTokenTypes.IssuedToken |
		UserIdentityTokenTypes.Username;

	#endregion

	#region Predefined Parameter Sets

	/// <summary>Gets the instance with default values.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerEngineParameters Default
	{
		// Each access returns a fresh instance, so callers can modify the result without affecting
		// other users of the preset.
		[ThrowsNothing]
		get => new();
	}

	/// <summary>Gets the instance intended to be used for OPC compliance (a somewhat reasonable initial state).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerEngineParameters OpcCompliance
	{
		// Differs from Default by dropping None from the allowed message security modes and by
		// using the compliance certificate acceptance policy; user token types keep their
		// defaults.
		[ThrowsNothing]
		get => new()
		{
			AllowedMessageSecurityModes = UAMessageSecurityModes.SecuritySign | UAMessageSecurityModes.SecuritySignAndEncrypt,
			CertificateAcceptancePolicy = UACertificateAcceptancePolicy.OpcCompliance,
		};
	}

	/// <summary>Gets the instance intended to be used for testing/problem discovery (never use in production).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerEngineParameters TestingInsecure
	{
		// Only the certificate acceptance policy differs from Default; security modes and token
		// types keep their defaults.
		[ThrowsNothing]
		get => new()
		{
			CertificateAcceptancePolicy = UACertificateAcceptancePolicy.TestingInsecure,
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Defines the message security modes that the servers are allowed to use.
	/// </summary>
	[DefaultValue(DefaultAllowedMessageSecurityModes)]
	[Description("Defines the message security modes that the servers are allowed to use.")]
	[DisplayName("Allowed Message Security Modes")]
	[PropertyBehavior(true)]
	public UAMessageSecurityModes AllowedMessageSecurityModes
	{
		[ThrowsNothing]
		get => _allowedMessageSecurityModes;
		[Throws(typeof(InvalidEnumArgumentException))]
		set
		{
			// Only the lowest three bits may be set, so any combination of the three defined modes
			// passes. For example 5 is accepted, while 8 throws InvalidEnumArgumentException.
			Always.Requires<InvalidEnumArgumentException>(((int)value & ~7) == 0, nameof(value));
			_allowedMessageSecurityModes = value;
		}
	}
	/// <summary>
	/// Initialized to the default so that a parameterless construction and Reset give the same
	/// state.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UAMessageSecurityModes _allowedMessageSecurityModes = DefaultAllowedMessageSecurityModes;

	/// <summary>
	/// Defines the user identity token types that the servers are allowed to use.
	/// </summary>
	[DefaultValue(DefaultAllowedUserIdentityTokenTypes)]
	[Description("Defines the user identity token types that the servers are allowed to use.")]
	[DisplayName("Allowed User Identity Token Types")]
	[PropertyBehavior(true)]
	public UserIdentityTokenTypes AllowedUserIdentityTokenTypes
	{
		[ThrowsNothing]
		get => _allowedUserIdentityTokenTypes;
		[Throws(typeof(InvalidEnumArgumentException))]
		set
		{
			// Only the lowest four bits may be set, covering the four token types in the default.
			// For example 15 is accepted, while 16 throws.
			Always.Requires<InvalidEnumArgumentException>(((int)value & ~15) == 0, nameof(value));
			_allowedUserIdentityTokenTypes = value;
		}
	}
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UserIdentityTokenTypes _allowedUserIdentityTokenTypes = DefaultAllowedUserIdentityTokenTypes;

	#endregion

	#region Equality

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">The object to compare to the current object.</param>
	/// <returns>
	/// <c>true</c> if the specified object is equal to this object; otherwise, <c>false</c>.
	/// </returns>
	[ThrowsNothing]
	public override bool Equals([CanBeNull] object obj)
	{
		if (obj is null)
			return false;
		// This is the overloaded operator, which calls the static object.Equals and then the typed
		// Equals overload. It is not a reference check, so equal objects return true here as well.
		if (this == obj)
			return true;
		// Requires exact type equality, so a different subclass of the base parameters never
		// compares equal even when every value matches.
		if (obj.GetType() != GetType())
			return false;
		return Equals((EasyUAServerEngineParameters) obj);
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="other">The <see cref="EasyUAServerEngineParameters"/> to compare with the current object.</param>
	/// <returns><c>true</c> if <paramref name="other"/> is equal to this object; otherwise, <c>false</c>.</returns>
	[ThrowsNothing]
	public bool Equals([CanBeNull] EasyUAServerEngineParameters other)
	{
		if (other is null)
			return false;
		// Base settings are compared first, and the two local settings are compared only when the
		// base reports equality.
		return
			base.Equals(other) &&
			AllowedMessageSecurityModes == other.AllowedMessageSecurityModes &&
			_allowedUserIdentityTokenTypes == other._allowedUserIdentityTokenTypes;
	}

	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>A hash code for this instance.</returns>
	[ThrowsNothing]
	public override int GetHashCode() => base.GetHashCode();

	/// <summary>
	/// Determines whether two encapsulated objects are equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] EasyUAServerEngineParameters left, [CanBeNull] EasyUAServerEngineParameters right) =>
		Equals(left, right);

	/// <summary>
	/// Determines whether two encapsulated objects are not equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] EasyUAServerEngineParameters left, [CanBeNull] EasyUAServerEngineParameters right) =>
		!Equals(left, right);

	#endregion

	#region ICloneable Members

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>A new object that is a copy of this instance.</returns>
	[ThrowsNothing]
	public override object Clone()
	{
		// The copy is built through the copy constructor, so it has exactly this type.
		return DeepClone();
	}

	#endregion

	#region Resetting

	/// <summary>
	/// Resets the contents to a default (initial) state.
	/// </summary>
	[ThrowsNothing]
	public override void Reset()
	{
		// The base is reset first, and then the local settings are restored through their setters.
		// The default values always satisfy the range checks.
		base.Reset();
		AllowedMessageSecurityModes = DefaultAllowedMessageSecurityModes;
		AllowedUserIdentityTokenTypes = DefaultAllowedUserIdentityTokenTypes;
	}

	#endregion

	///////////////////////////////////////////////////////////////////////////
	// Serialization

	#region ISerializable Members

	/// <summary>
	/// Implements <see cref="ISerializable"/> by storing the contents to a serialization information object.
	/// </summary>
	/// <param name="info">The serialization information object to write to.</param>
	/// <param name="context">The <see cref="StreamingContext"/> for this serialization.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Rejects a null info before the base writes anything.
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		// ReSharper disable ExceptionNotDocumentedOptional
		info.AddValue("AllowedMessageSecurityModes", AllowedMessageSecurityModes);
		// These names must stay in step with the deserialization constructor; renaming either one
		// breaks previously stored data.
		info.AddValue("AllowedUserIdentityTokenTypes", AllowedUserIdentityTokenTypes);
		// ReSharper restore ExceptionNotDocumentedOptional
	}

	#endregion

	/// <summary>
	/// When overridden, writes the content represented by instance data to instance data
	/// represented by XML element.
	/// </summary>
	/// <param name="writer">The <see cref="XmlWriter"/> where this XML element is to be written.</param>
	/// <remarks>
	/// The instance data will be serialized into a subelement, the name of which is returned by the <see cref="P:XmlLocalName"/> property.
	/// The default implementation uses <see cref="O:System.Xml.XmlWriter.WriteString"/>.
	/// Note that data contracts can have only one root element, so the derived class should not override
	/// <see cref="M:ComponentParameters.WriteXml"/> itself.
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// Base elements are written before local ones, and ReadXmlElement reads them in the same
		// order. The reader relies on this element order, so both methods must change together.
		base.WriteXmlElement(writer);
		// Element 'AllowedMessageSecurityModes'
		writer.WriteElementStringAsEnumWithDefault("AllowedMessageSecurityModes", XmlNs,
			AllowedMessageSecurityModes, DefaultAllowedMessageSecurityModes);
		// Element 'AllowedUserIdentityTokenTypes'
		writer.WriteElementStringAsEnumWithDefault("AllowedUserIdentityTokenTypes", XmlNs,
			AllowedUserIdentityTokenTypes, DefaultAllowedUserIdentityTokenTypes);
	}

	/// <summary>
	/// When overridden, reads the content represented by instance data from
	/// instance data represented by XML element.
	/// </summary>
	/// <param name="reader">The <see cref="XmlReader"/> to read the XML element from.</param>
	/// <exception cref="XmlException">Error parsing XML.</exception>
	/// <remarks>
	/// The XML reader is positioned at the opening tag element corresponding to the instance data being deserialized
	/// on entry, and has to be positioned just behind the corresponding closing tag upon return (which is usually achieved through calling
	/// <see cref="M:XmlUtilities.SkipOverElement(XmlReader)"/>).
	/// The default implementation uses the <see cref="M:XmlReader.ReadContentAsString"/> method.
	/// The instance data will be deserialized from a subelement, the name of which is returned by the <see cref="P:XmlLocalName"/> property.
	/// Note that data contracts can have only one root element, so the derived class should not override
	/// <see cref="M:ComponentParameters.ReadXml"/> itself.
	/// </remarks>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		// Each current value is passed as the fallback, so when an element is missing the property
		// keeps its value. Because the writer uses the default values, omitted elements are
		// expected.
		base.ReadXmlElement(reader);
		// Element 'AllowedMessageSecurityModes'
		AllowedMessageSecurityModes = reader.ReadElementContentAsEnumWithDefault("AllowedMessageSecurityModes",
			XmlNs, AllowedMessageSecurityModes);
		// Element 'AllowedUserIdentityTokenTypes'
		AllowedUserIdentityTokenTypes = reader.ReadElementContentAsEnumWithDefault("AllowedUserIdentityTokenTypes",
			XmlNs, AllowedUserIdentityTokenTypes);
	}

	/// <summary>
	/// Provides a C# serialization/deserialization using static XML namespace.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		// The namespace is resolved for this exact type, so reading and writing use the same
		// namespace.
		[ThrowsNothing]
		get => ObjectUtilities.DataContractStaticNamespace<EasyUAServerEngineParameters>(this);
	}

	///////////////////////////////////////////////////////////////////////////
	// Cloning

	/// <summary>
	/// Clones the object on which the method is called.
	/// </summary>
	/// <returns>Cloned object of exactly the same type as the original object.</returns>
	[NotNull]
	[ThrowsNothing]
	private EasyUAServerEngineParameters DeepClone()
	{
		return new EasyUAServerEngineParameters(this);
	}
}
