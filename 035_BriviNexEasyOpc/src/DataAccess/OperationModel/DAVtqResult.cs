using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel.Formatting;

namespace BriviNex.EasyOpc.DataAccess.OperationModel {
/// <summary>
/// Holds result of an operation in form of a <see cref="DAVtq"/> (value, timestamp, and quality).
/// </summary>
[Serializable]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[InheritTestersAttribute(false)]
[InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAVtqResultInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[DescriptionAttribute("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
[GuidAttribute("6075EE51-ED43-48F6-A61C-B7E814D7C7B0")]
[ClassInterfaceAttribute(ClassInterfaceType.None)]
[CLSCompliantAttribute(true)]
[ComDefaultInterface(typeof(_DAVtqResult))]
[ComVisible(true)]
[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
[KnownTypeAttribute(typeof(DAVtq))]
[MembersFromAttribute(typeof(_OperationResult))]
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public class DAVtqResult : OperationResult, _DAVtqResult, ICloneable
{
	/// <summary>
	/// Represents the TypeFormatter reference.
	/// </summary>
	[NotNull]
	// ReSharper disable once InconsistentNaming
	private static readonly DAVtqResultFormatter VtqResultFormatter = new DAVtqResultFormatter();

	// ----- "Operation Result" Properties -------------------------------------

	///<summary>
	/// Gets the status information represented by this object.
	///</summary>
	[XmlIgnoreAttribute()]
	[DefaultValueAttribute(StatusInfo.Unknown)]
	[DescriptionAttribute("Status information.")]
	[ValidValue(StatusInfo.Unknown)]
	[ValidValue(StatusInfo.Good)]
	[ValidValue(StatusInfo.Uncertain)]
	[ValidValue(StatusInfo.Bad)]
	public StatusInfo StatusInfo
	{
		// The quality status counts only when the operation succeeded and produced a value; an
		// exception or a missing Vtq reports Unknown rather than a stale quality.
		get
		{
			// Exception is tested first, so a result that carries both an exception and a Vtq
			// still reports Unknown.
			if (Exception != null)
				return StatusInfo.Unknown;
			if (Vtq == null)
				return StatusInfo.Unknown;
			return Vtq.Quality.StatusInfo;
		}
	}

	/// <summary>
	/// The <see cref="DAVtq"/> stored within this instance.
	/// </summary>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DAVtq _vtq;

	/// <summary>
	/// Gets a DAVtq (value, timestamp and quality) that is a successful result of the operation.
	/// </summary>
	/// <value>
	/// A <see cref="DAVtq"/> value.
	/// </value>
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
	[DescriptionAttribute("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.")]
	[DefaultValueAttribute(null)]
	[ValidValuesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[PropertyBehaviorAttribute(true)]
	public DAVtq Vtq
	{
		get {return _vtq;}
		private set {_vtq = value;}
	}

	/// <summary>
	/// A constructor that initializes an instance to default values.
	/// </summary>
	public DAVtqResult()
	{
	}

	/// <summary>
	/// Initializes a new instance with a argument.
	/// </summary>
	/// <param name="state">The argument that correlates a subsequent callback to a previous operation request. Only valid on asynchronous operation completion.</param>
	/// <param name="vtq">The value that represents a result of an operation that completed successfully.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public DAVtqResult([CanBeNull] object state, [NotNull] DAVtq vtq)
		: base(state)
	{
		// This overload demands a non-null Vtq, which is the successful-result form; error results
		// use the overloads that take an exception.
		ContractUtils.RequiresNotNull(vtq, "vtq");
		Vtq = vtq;
	}

	/// <summary>
	/// A constructor that initializes an instance with an exception.
	/// </summary>
	/// <param name="state">The argument that correlates a subsequent callback to a previous operation request. Only valid on asynchronous operation completion.</param>
	/// <param name="exception">An exception that represents an error condition that occurred while performing the operation. It can be a non-COM exception, a COM exception or another exception.</param>
	/// <param name="errorCode">The error code. If positive, then it is a success or a warning code. If negative, then it is an error code.</param>
	public DAVtqResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
		: base(state, exception, errorCode)
	{
		// These two preconditions pair an exception with a zero-or-negative code and a missing
		// exception with a zero-or-positive code. For example, (null, 0) and (ex, -5) pass, while
		// (null, -5) and (ex, 3) fail.
		Contract.Requires((exception == null) || (errorCode <= 0));
		Contract.Requires((exception != null) || (errorCode >= 0));
	}

	/// <summary>
	/// A constructor that initializes an instance with a value and possibly an exception.
	/// </summary>
	/// <param name="state">The argument that correlates a subsequent callback to a previous operation request. Only valid on asynchronous operation completion.</param>
	/// <param name="exception">An exception that represents an error condition that occurred while performing the operation. It can be a non-COM exception, a COM exception or another exception.</param>
	/// <param name="errorCode">The error code. If positive, then it is a success or a warning code. If negative, then it is an error code.</param>
	/// <param name="vtq">The value that represents a result of an operation that completed successfully.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public DAVtqResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] DAVtq vtq)
		: base(state, exception, errorCode)
	{
		// This is the same pairing rule as the exception-only constructor. Vtq may be null here,
		// so a caller can report a failure that still carries a partial value.
		Contract.Requires((exception == null) || (errorCode <= 0));
		Contract.Requires((exception != null) || (errorCode >= 0));
		Vtq = vtq;
	}

	/// <summary>
	/// Initializes a new instance based on another instance.
	/// </summary>
	/// <param name="vtqResult">An object that specifies state information for this instance.</param>
	internal DAVtqResult([NotNull] DAVtqResult vtqResult)
		: this(vtqResult.State, vtqResult.Exception, vtqResult.ErrorCode, (vtqResult.Vtq == null) ? DAVtq.Null : new DAVtq(vtqResult.Vtq))
	{
		// Because the chained constructor reads vtqResult before this check runs, a null argument
		// fails in the initializer rather than here. A source without a Vtq is copied as
		// DAVtq.Null, never as null, and any other Vtq is copied into a new DAVtq instead of being
		// shared.
		ContractUtils.RequiresNotNull(vtqResult, "vtqResult");
	}

	/// <summary>
	/// Initializes a new instance based on serialization information.
	/// </summary>
	/// <param name="info">The object that holds serialization information for this instance.</param>
	/// <param name="context">The contextual information about the source or destination for this instance.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected DAVtqResult([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// The base class restores the common result fields from info; the Vtq entry is the one
		// added in GetObjectData.
		ContractUtils.RequiresNotNull(info, "info");
		Vtq = (DAVtq) info.GetValue("Vtq", typeof(DAVtq));
	}

	/// <summary>
	/// Determines whether two <see cref="DAVtqResult"/> instances are equal.
	/// </summary>
	/// <param name="vtqResult1">The first instance.</param>
	/// <param name="vtqResult2">The second instance.</param>
	/// <returns>If the instances are considered equal, returns <c>true</c>, otherwise returns <c>false</c>.</returns>
	public static bool operator ==([CanBeNull] DAVtqResult vtqResult1, [CanBeNull] DAVtqResult vtqResult2)
	{
		// The reference test covers two nulls as well as the same instance. The object casts below
		// keep the null test from re-entering this operator.
		if (ReferenceEquals(vtqResult1, vtqResult2))
			return true;
		if ((object) vtqResult1 == null || (object) vtqResult2 == null)
			return false;
		return vtqResult1.Equals(vtqResult2);
	}

	/// <summary>
	/// Determines whether two <see cref="DAVtqResult"/> instances are not equal.
	/// </summary>
	/// <param name="vtqResult1">The first instance.</param>
	/// <param name="vtqResult2">The second instance.</param>
	/// <returns>If the instances are not considered equal, returns <c>true</c>, otherwise returns <c>false</c>.</returns>
	public static bool operator !=([CanBeNull] DAVtqResult vtqResult1, [CanBeNull] DAVtqResult vtqResult2)
	{
		// This operator is defined through == so that the two operators can never disagree.
		return !(vtqResult1 == vtqResult2);
	}

	/// <summary>
	/// Determines whether this instance and a specified object are considered equal.
	/// </summary>
	/// <param name="obj">An object to compare to this instance.</param>
	/// <returns>
	/// <c>true</c> if object is <see cref="DAVtqResult"/> and its value is equal to this instance; otherwise, <c>false</c>.
	/// </returns>
	public override bool Equals(object obj)
	{
		// An exact runtime type match is required, so a derived result never equals a base
		// DAVtqResult. Without it, equality would not be symmetric.
		if (obj == null || GetType() != obj.GetType())
			return false;
		return Equals((DAVtqResult) obj);
	}

	/// <summary>
	/// Computes the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	public override int GetHashCode()
	{
		// Equal results must give equal hashes, so only the base fields and Vtq feed the hash.
		// ObjectUtilities handles a null Vtq.
		return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Vtq) ^ 0;
	}

	/// <summary>
	/// Creates a copy of this instance.
	/// </summary>
	/// <returns>
	/// A new instance of the original.
	/// </returns>
	[NotNull]
	[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
	private DAVtqResult Clone()
	{
		ContractUtils.EnsuresNotNullResult<DAVtqResult>();
		return default(DAVtqResult);
	}

	/// <summary>
	/// Creates a deep copy of this instance.
	/// </summary>
	/// <returns>
	/// A new instance of the original.
	/// </returns>
	[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
	object ICloneable.Clone()
	{
		// The interface member forwards to the private typed Clone, so the public surface exposes
		// only ICloneable.
		return Clone();
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
	/// </summary>
	/// <param name="info">The object to populate with data.</param>
	/// <param name="context">The destination for this serialization.</param>
	[SecurityCritical]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		// The base fields must be written before the Vtq entry, and the serialization constructor
		// reads them in the same way through base(info, context).
		NoContract.RequiresNotNull(info, "info");
		base.GetObjectData(info, context);
		// The value may be null when the result carries only an error.
		info.AddValue("Vtq", Vtq);
	}

	/// <summary>
	/// Gets a string equivalent of itself.
	/// </summary>
	string _DAVtqResult.DisplayString
	{
		get {return ToString();}
	}

	/// <summary>
	/// Returns a <see cref="OperationResultFormatter"/> object that specializes in
	/// formatting this operation and its operation result.
	/// </summary>
	/// <value>
	/// A <see cref="OperationResultFormatter"/>-derived object.
	/// </value>
	protected override OperationResultFormatter Formatter
	{
		// A single static formatter is shared by all instances, and the class invariant requires
		// it to be non-null.
		get {return VtqResultFormatter;}
	}

	/// <summary>
	/// Determines whether this instance and another specified <see cref="DAVtqResult"/> instance are equal.
	/// </summary>
	/// <param name="other">The other object.</param>
	/// <returns>
	/// <c>true</c> if the value of the other parameter is the same as the value of this instance; otherwise, <c>false</c>.
	/// </returns>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	protected bool Equals([NotNull] DAVtqResult other)
	{
		// This typed overload is reached only after Equals(object) has checked the runtime type,
		// so the argument is never null on that path.
		ContractUtils.RequiresNotNull(other, "other");
		return default(bool);
	}

	/// <summary>
	/// Reads all properties, all elements in the XML reader at the same level, and sets
	/// the respective properties of this instance. This is one of the sub-methods of the <see cref="ReadXml"/>
	/// method.
	/// </summary>
	/// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void ReadXmlElement(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");

		// The base elements are read first to match the order WriteXmlElement emits them.
		base.ReadXmlElement(reader);

		// A missing Vtq element leaves Vtq unset rather than failing, which mirrors the writer
		// skipping a null Vtq.
		Vtq = reader.DeserializeIfPresent<DAVtq>("Vtq", XmlNs);
	}

	/// <summary>
	/// Writes all properties, one by one, to the XML writer. This is one of the sub-methods
	/// of the <see cref="WriteXml"/> method.
	/// </summary>
	/// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		NoContract.RequiresNotNull(writer, "writer");

		base.WriteXmlElement(writer);

		// A null Vtq produces no element, so an error-only result round-trips without a Vtq node.
		writer.SerializeIfNotNull("Vtq", XmlNs, Vtq);
	}

	/// <summary>
	/// The XML namespace to use when de/serializing an element pertaining to this type.
	/// </summary>
	[NotNull]
	private string XmlNs
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default(string);
		}
	}

	/// <summary>
	/// Checks the class invariant.
	/// </summary>
	[ContractInvariantMethod]
	[UsedImplicitly]
	private static void ClassInvariant()
	{
		// Formatter returns this static field directly, so it must never be null.
		Contract.Invariant(VtqResultFormatter != null);
	}

	/// <summary>
	/// Checks the type invariant.
	/// </summary>
	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	Type _DAVtqResult.GetType()
	{
		// base.GetType is called to reach the runtime type and avoid recursing into this explicit
		// interface member.
		return base.GetType();
	}
}
}
