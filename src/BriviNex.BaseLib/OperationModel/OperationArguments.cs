using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
namespace BriviNex.BaseLib.OperationModel;
partial class OperationArguments
{
	#region Constructors
	/// <summary>
	/// Initializes a new instance of the <see cref="OperationArguments" /> class.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	[ThrowsNothing]
	public OperationArguments()
		: this(state: null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="OperationArguments" /> class.
	/// </summary>
	/// <param name="state">The state.</param>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	[ThrowsNothing]
	public OperationArguments([CanBeNull] object state)
	{
		// State is assigned through the property so a derived class sees the same path as a later
		// set; null is allowed and is the default when the parameterless constructor chains here.
		State = state;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="OperationArguments"/> class.
	/// </summary>
	/// <param name="args">The arguments to copy.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="args" /> is <see langword="null" />.</para>
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public OperationArguments([NotNull] OperationArguments args)
		: this(Always.PassThroughNonNull(args).State)
	{
	}

	/// <summary>
	/// Constructor for deserialization.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
	/// <exception cref="ArgumentNullException">
	/// 	<paramref name="info"/> is <see langword="null" />.
	/// </exception>
	/// <exception cref="SerializationException">
	/// 	An error occurs during deserialization.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected OperationArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info), context)
	{
		// The key "State" must match the name written by GetObjectData; renaming either side
		// breaks reading of previously serialized data.
		State = info.GetObject("State");
	}
	#endregion

	#region Operators
	/// <summary>
	/// Equality operator.
	/// </summary>
	/// <param name="operationArguments1">The first <see cref="OperationArguments"/> to compare.</param>
	/// <param name="operationArguments2">The second <see cref="OperationArguments"/> to compare.</param>
	/// <returns>
	///   <see langword="true"/> if the arguments have the same value; otherwise, <see langword="false"/>.
	/// </returns>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cryptographic.Standard", "CA5350:Analyze this source security issue. (CA5350)")]
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] OperationArguments operationArguments1,
		[CanBeNull] OperationArguments operationArguments2)
	{
		// Reference check first makes two nulls, or the same instance, equal without calling
		// Equals, so a null left operand never dereferences.
		if (ReferenceEquals(operationArguments1, operationArguments2))
		{
			return true;
		}

		// If either is null, they are unequal (because of the above comparison).
		if (operationArguments1 is null || operationArguments2 is null)
		{
			// Reached only when exactly one side is null, since the both-null case already
			// returned above.
			return false;
		}

		// Dispatches to the virtual Equals(object), so a derived runtime type is compared by its
		// own override, including its type check.
		return operationArguments1.Equals((object)operationArguments2);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	/// <param name="operationArguments1">The first <see cref="OperationArguments"/> to compare.</param>
	/// <param name="operationArguments2">The second <see cref="OperationArguments"/> to compare.</param>
	/// <returns>
	///   <see langword="true"/> if the arguments have different value; otherwise, <see langword="false"/>.
	/// </returns>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] OperationArguments operationArguments1,
		[CanBeNull] OperationArguments operationArguments2)
	{
		// Defined through == so the two operators can never disagree.
		return !(operationArguments1 == operationArguments2);
	}
	#endregion

	#region Protected and Private Custom Comparison Methods
	/// <summary>
	/// Determines whether the specified object has the same value as the current object.
	/// </summary>
	/// <param name="other">The object for the comparison.</param>
	/// <returns>
	/// 	<see langword="true"/> if the specified object has the same value as the current object;
	/// otherwise, <see langword="false"/>.
	/// </returns>
	/// <remarks>
	/// This method is called from type-specific inner workings within
	/// <see cref="Object.Equals(object)" />.
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] OperationArguments other)
	{
		// Callers only pass a non-null instance of the same runtime type, but the check keeps a
		// direct call from a derived class from dereferencing null.
		Always.RequiresNotNull(other);
		// Base state is compared first, then State by value rather than by reference, so two
		// separately built State objects with equal content compare equal.
		return base.Equals(other)
			&& ObjectUtilities.ValueEquals(other.State, State);
	}
	#endregion

	#region Serialization and Deserialization
	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> object with the data required to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
	/// <exception cref="ArgumentNullException">
	/// 	<paramref name="info"/> is <see langword="null" />.
	/// </exception>
	/// <exception cref="SerializationException">
	/// 	An error occurs during serialization.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info);

		// Base data must be added before State so the base deserialization constructor finds its
		// own keys regardless of what this class adds.
		base.GetObjectData(info, context);

		// State is stored as a plain object, so binary serialization requires its runtime type to
		// be serializable too.
		info.AddValue("State", State);
	}

	/// <summary>
	/// When overridden in a derived class, reads state from an XML element.
	/// </summary>
	/// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="reader"/> is <see langword="null" />.</para>
	/// </exception>
	/// <exception cref="ArgumentException">
	/// 	The XML is not formatted correctly.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// 	The XmlReader cannot resolve the type of the element being deserialized.
	/// </exception>
	/// <exception cref="XmlException">
	/// 	Unable to resolve the XML data.
	/// </exception>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		// Reading order must mirror WriteXmlElement exactly: base content first, then the State
		// element.
		Always.RequiresNotNull(reader);

		// The base reads its elements before this class reads State; swapping the order would make
		// the reader meet elements out of sequence.
		base.ReadXmlElement(reader);

		// State
		State = reader.PolymorphicDeserialize<object>("State", XmlNs);
	}

	/// <summary>
	/// When overridden in a derived class, writes the state to an XML element.
	/// </summary>
	/// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="writer"/> is <see langword="null" />.</para>
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// 	The XmlReader cannot resolve the type of the element being serialized.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// Writing order must match ReadXmlElement: base elements first, then State.
		Always.RequiresNotNull(writer);

		// Base content is written before State so a reader that reads in the same order sees the
		// elements where it expects them.
		base.WriteXmlElement(writer);

		// State
		writer.PolymorphicSerialize("State", XmlNs, State);
	}

	/// <summary>
	/// Returns the XML target namespace (normally used for serialization and deserialization).
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "BriviNex.BaseLib.OperationModel.OperationArguments.XmlNs")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "BriviNex.BaseLib.OperationModel.OperationArguments.XmlNs")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ThrowsNothing]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
	#endregion
}
