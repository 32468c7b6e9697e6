using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.PubSub
{

/// <summary>
/// Describes how to select the <c>EasyUASubscriber</c> object.
/// </summary>
[Serializable]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_EasyUASubscriberSelector))]
[Instances("BriviNex.EasyOpcFactory.UA.EasyUASubscriberSelectorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyUASubscriberSelector))]
[Tester(tester: "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(tester: "BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Describes how to select the EasyUASubscriber object.")]
[DisplayName("AlleRo Subscriber Selector")]
[Guid("a73e01b4-954e-466c-bf54-5ce811a7a7d7")]
[Designable]
public sealed class EasyUASubscriberSelector :
	ParameterizedSelector<EasyUASubscriberInstanceParameters, EasyUASubscriberAdaptableParameters>,
	_EasyUASubscriberSelector
{
	/// <summary>
	/// Constants for default values of the <see cref="Isolated"/> property.
	/// </summary>
	public const bool DefaultIsolated = false;

	/// <summary>
	/// Constructor.
	/// </summary>
	public EasyUASubscriberSelector()
		: this(differentiator: string.Empty, isolated: false)
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="instanceParameters">Instance parameters (the most important parameter).</param>
	/// <param name="isolated">Specifies whether the engine will be isolated from the rest of the application.</param>
	/// <param name="differentiator">Differentiator property.</param>
	/// <param name="isolatedParameters">Parameters to be applied to the isolated object.</param>
	public EasyUASubscriberSelector(
		[NotNull] EasyUASubscriberInstanceParameters instanceParameters,
		bool isolated,
		[NotNull] string differentiator,
		[NotNull] EasyUASubscriberAdaptableParameters isolatedParameters)
		: base(
			Always.PassThroughNonNull(instanceParameters, nameof(instanceParameters)),
			isolated,
			Always.PassThroughNonNull(differentiator, nameof(differentiator)),
			Always.PassThroughNonNull(isolatedParameters, nameof(isolatedParameters)))
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	public EasyUASubscriberSelector([NotNull] EasyUASubscriberSelector selector)
		: base(Always.PassThroughNonNull(selector, nameof(selector)))
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="differentiator">Differentiator property.</param>
	public EasyUASubscriberSelector([NotNull] string differentiator)
		: this(Always.PassThroughNonNull(differentiator, nameof(differentiator)), isolated: false)
	{
	}


	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="differentiator">Differentiator property.</param>
	/// <param name="isolated">Specifies whether the object will be isolated from the rest of the application.</param>
	public EasyUASubscriberSelector([NotNull] string differentiator, bool isolated)
		: base(
			instanceParameters: EasyUASubscriberInstanceParameters.Default,
			isolated: isolated,
			differentiator: Always.PassThroughNonNull(differentiator, nameof(differentiator)),
			isolatedParameters: EasyUASubscriberAdaptableParameters.Default)
	{
	}


	/// <summary>
	/// Serialization constructor.
	/// </summary>
	private EasyUASubscriberSelector(
		[NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}

	/// <summary>
	/// The default value (using constructor parameters).
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUASubscriberSelector Default => new EasyUASubscriberSelector();

	/// <summary>
	/// Equality operator.
	/// </summary>
	/// <param name="left">The left operand.</param>
	/// <param name="right">The right operand.</param>
	/// <returns>True if the operands are equal.</returns>
	public static bool operator ==([CanBeNull] EasyUASubscriberSelector left, [CanBeNull] EasyUASubscriberSelector right)
	{
		// Delegates to the static object.Equals, which returns true when both are null and false
		// when only one is, before reaching the instance Equals override.
		return Equals(left, right);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	/// <param name="left">The left operand.</param>
	/// <param name="right">The right operand.</param>
	/// <returns>True if the operands are not equal.</returns>
	public static bool operator !=([CanBeNull] EasyUASubscriberSelector left, [CanBeNull] EasyUASubscriberSelector right)
	{
		// Kept as the exact negation of the equality operator so that == and != can never disagree
		// for the same pair of operands.
		return !Equals(left, right);
	}

	/// <summary>
	/// Indicates whether the current object is equal to another object of the same type.
	/// </summary>
	/// <param name="obj">An object to compare with this object.</param>
	public override bool Equals([CanBeNull] object obj)
	{
		// null check
		if (obj == null)
			return false;

		// Same object
		if (ReferenceEquals(this, obj))
			return true;

		// Different type
		if (obj.GetType() != GetType())
			return false;

		// New type
		return Equals((EasyUASubscriberSelector) obj);
	}

	/// <summary>
	/// Indicates whether the current object is equal to another object of the same type.
	/// </summary>
	/// <param name="other">An object to compare with this object.</param>
	public bool Equals([CanBeNull] EasyUASubscriberSelector other)
	{
		// null check
		if (other == null)
			return false;

		// All field comparison lives in the base class; this type adds no state of its own, so
		// equality is the base equality once null is excluded.
		return base.Equals(other);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	public override int GetHashCode()
	{
		// Must stay consistent with Equals: because equality is fully delegated to the base, the
		// hash code is delegated too, so equal selectors hash alike.
		return base.GetHashCode();
	}


	/// <summary>
	/// Returns a string representation of this object.
	/// </summary>
	public override string ToString()
	{
		string standardName = StandardName;
		// The parentheses are added only when StandardName is non-empty, so an unnamed selector
		// shows just the fixed prefix text without an empty "()".
		return "^ OPC UA Subscriber" + (standardName.IsEmpty() ? "" : " (" + standardName + ")");
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	public override object Clone() => DeepClone();


	/// <summary>
	/// Populates the serialization information with the data needed to serialize the object.
	/// </summary>
	/// <param name="info">Serialization information.</param>
	/// <param name="context">Streaming context.</param>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The argument is validated here before the base writes into it, so a null info fails with
		// an argument error naming "info".
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
	}

	#region Public Properties implementing the _EasyUASubscriberSelector interface

	/// <summary>
	/// A human-readable description of the object.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EasyUASubscriberSelector.DisplayString => ToString();

	/// <summary>
	/// Standard object name.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	string _EasyUASubscriberSelector.StandardName
	{
		// The cast routes through the _Parameters interface implementation, because this explicit
		// interface member has the same name and would otherwise call itself.
		get => ((_Parameters)this).StandardName;
		set => ((_Parameters)this).StandardName = value;
	}
	/// <summary>
	/// Differentiator property.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EasyUASubscriberSelector.Differentiator
	{
		get => base.Differentiator;
		// A null assigned through the COM interface is stored as an empty string, so the base
		// class never sees a null differentiator from this path.
		set => base.Differentiator = value ?? "";
	}


	#endregion

	/// <summary>
	/// Reads the element from XML.
	/// </summary>
	/// <param name="reader">The XML reader.</param>
	protected override void ReadXmlElement(XmlReader reader)
	{
		// Adds nothing to the base reading; the override keeps the read path symmetric with
		// WriteXmlElement so both can be extended together.
		base.ReadXmlElement(reader);
	}

	/// <summary>
	/// Writes the XML element to XML.
	/// </summary>
	/// <param name="writer">The XML writer.</param>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// Adds nothing to the base writing; any element written here must also be read back in
		// ReadXmlElement for round-trips to keep working.
		base.WriteXmlElement(writer);
	}

	/// <summary>
	/// Returns a deep clone of the object.
	/// </summary>
	[NotNull]
	private EasyUASubscriberSelector DeepClone()
	{
		// Cloning goes through the copy constructor, so anything the base copy constructor copies
		// is what a clone receives; Clone and the copy constructor cannot drift apart.
		return new EasyUASubscriberSelector(this);
	}

	#region Public Properties / methods implementing the _Selector interface

	/// <summary>
	/// Returns the type of the current instance.
	/// </summary>
	Type _EasyUASubscriberSelector.GetType()
	{
		// Gives COM clients access to the runtime type, which they cannot reach through
		// object.GetType directly.
		return base.GetType();
	}

	// The members below only forward to the base properties; the interface needs its own entry
	// points because the base members are not part of the COM-visible contract.
	EasyUASubscriberInstanceParameters _EasyUASubscriberSelector.InstanceParameters
	{
		get => base.InstanceParameters;
		set => base.InstanceParameters = value;
	}
	bool _EasyUASubscriberSelector.Isolated
	{
		get => base.Isolated;
		set => base.Isolated = value;
	}
	EasyUASubscriberAdaptableParameters _EasyUASubscriberSelector.IsolatedParameters
	{
		get => base.IsolatedParameters;
		set => base.IsolatedParameters = value;
	}
	void _EasyUASubscriberSelector.Reset()
	{
		// Reset is implemented entirely by the base, which decides which values are restored.
		base.Reset();
	}

	#endregion
}

}
