using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA;

/// <content>
/// Contains definition of the public type <see cref="UAServiceResult"/>.
/// </content>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAServiceResult))]
[ComVisible(true)]
[Description("The service result combines the status code and diagnostic information.")]
[Designable]
[DisplayName("OPC-UA Service Result")]
[ExceptionContractAnnotation(true)]
[Guid("FD8498B2-E9F1-4636-98FB-8462190804D0")]
[Instances("BriviNex.EasyOpcFactory.UA.UAServiceResultInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAServiceResult))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed partial class UAServiceResult : Info, _UAServiceResult, IFormattable
{
	#region Fields

	// Never null: the constructors and the setter reject null, so formatting and hashing read this
	// without a check.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _additionalInfo;

	// Null means there is no nested result. ToLongString and ToDebugView recurse through this
	// chain, so a result that contains itself would never finish formatting.
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UAServiceResult _innerResult;

	// Null is kept apart from an empty text. Description returns null only when this field is
	// null.
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UALocalizedText _localizedText;

	// Never null. UAQualifiedName.Null marks the case with no symbolic ID, and the formatting
	// methods test IsNull rather than comparing with null.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UAQualifiedName _qualifiedSymbolicId;

	// Never null, because every write goes through a null check.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UAStatusCode _statusCode;

	// Cache of ToLongString, filled on the first read of Text under the _serialize lock. The
	// property setters clear it, so Text follows a property change.
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _text;

	#endregion

	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="UAServiceResult"/> class with default values.
	/// </summary>
	[ThrowsNothing]
	public UAServiceResult() : this(DefaultStatusCode)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAServiceResult"/> class, copying the values from another instance.
	/// </summary>
	/// <param name="serviceResult">The source instance.</param>
	[Throws(typeof(ArgumentNullException))]
	public UAServiceResult([NotNull] UAServiceResult serviceResult)
		: this(
			new UAStatusCode(Always.PassThroughNonNull(serviceResult, nameof(serviceResult))._statusCode),
			new UAQualifiedName(serviceResult._qualifiedSymbolicId),
			serviceResult._localizedText is null ? null : new UALocalizedText(serviceResult._localizedText),
			serviceResult._additionalInfo,
			serviceResult._innerResult is null ? null : new UAServiceResult(serviceResult._innerResult))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAServiceResult"/> class with the given values.
	/// </summary>
	/// <param name="statusCode">The status code.</param>
	/// <param name="qualifiedSymbolicId">The qualified symbolic identifier.</param>
	/// <param name="localizedText">The localized description.</param>
	/// <param name="additionalInfo">Additional diagnostic information.</param>
	/// <param name="innerResult">Nested error information.</param>
	[ThrowsNothing]
	public UAServiceResult(
		[NotNull] UAStatusCode statusCode,
		[NotNull] UAQualifiedName qualifiedSymbolicId,
		[CanBeNull] UALocalizedText localizedText,
		[NotNull] string additionalInfo,
		[CanBeNull] UAServiceResult innerResult)
	{
		// The three arguments that cannot be null are checked here, before any field is assigned.
		// The constructor is marked ThrowsNothing, so a null argument means the contract
		// attributes are inconsistent.
		Always.RequiresNotNull(statusCode, nameof(statusCode));
		Always.RequiresNotNull(qualifiedSymbolicId, nameof(qualifiedSymbolicId));
		Always.RequiresNotNull(additionalInfo, nameof(additionalInfo));
		// The arguments are stored as given, with no copy. Only the copy constructor makes fresh
		// instances of the status code, name and text.
		_statusCode = statusCode;
		_qualifiedSymbolicId = qualifiedSymbolicId;
		_localizedText = localizedText;
		_additionalInfo = additionalInfo;
		_innerResult = innerResult;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAServiceResult"/> class with serialized data.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
	/// <param name="context">The source of the serialized data.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	private UAServiceResult([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		// Each value is assigned through its public setter, so the null checks on AdditionalInfo,
		// QualifiedSymbolicId and StatusCode also apply to deserialized data. The names must match
		// the keys written by GetObjectData.
		AdditionalInfo = info.GetStringNotNull(nameof(AdditionalInfo));
		// Only the plain string is stored. Any culture information in the localized text is lost
		// on a round trip, because the Description setter rebuilds the text from this string
		// alone.
		Description = info.GetString(nameof(Description));
		InnerResult = info.GetObject<UAServiceResult>(nameof(InnerResult));
		QualifiedSymbolicId = info.GetObjectNotNull<UAQualifiedName>(nameof(QualifiedSymbolicId));
		StatusCode = info.GetObjectNotNull<UAStatusCode>(nameof(StatusCode));
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAServiceResult"/> class with the given status code.
	/// </summary>
	/// <param name="statusCode">The status code.</param>
	[ThrowsNothing]
	internal UAServiceResult([NotNull] UAStatusCode statusCode)
		: this(Check.PassThroughNonNull(statusCode, nameof(statusCode)), new UAQualifiedName(), null, String.Empty, null)
	{
	}

	#endregion
}
