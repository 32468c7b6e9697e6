using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
// Result of a browse: holds either a node element collection or an exception, together with
// optional user state.
[ComDefaultInterface(typeof(_DANodeElementCollectionResult))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Description("Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-DA Server's address space.")]
[DisplayName("OPC-DA Node Element Collection Result")]
[ComVisible(true)]
[Guid("68EACD57-F815-4C99-A22E-A5399F83F37E")]
[Designable]
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DANodeElementCollectionResult : global::BriviNex.BaseLib.OperationModel.Generic.ValueResult<global::BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection>, global::BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DANodeElementCollectionResult
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="DANodeElementCollectionResult"/> class.</summary>
	public DANodeElementCollectionResult()
	{
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="DANodeElementCollectionResult"/> class
	/// with <see cref="BriviNex.BaseLib.OperationModel.IValueResult.Value" /> given.<seealso cref="Exception"/></summary>
	/// <param name="state">
	/// User defined state.<seealso cref="BriviNex.BaseLib.OperationModel.Result.State"/></param>
	/// <param name="value">
	/// Value of the result.<seealso cref="Value"/></param>
	public DANodeElementCollectionResult([CanBeNull] object state, [CanBeNull, ItemNotNull] global::BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection value)
		: base(state, Always.PassThroughNullOrAllNonNull(value, nameof(value)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DANodeElementCollectionResult"/> class
	/// with <see cref="BriviNex.BaseLib.OperationModel.Result.Exception" /> given.<seealso cref="Exception"/></summary>
	/// <param name="state">
	/// User defined state.<seealso cref="BriviNex.BaseLib.OperationModel.Result.State"/></param>
	/// <param name="exception">
	/// Value of the <see cref="BriviNex.BaseLib.OperationModel.Result.Exception"/> property.</param>
	public DANodeElementCollectionResult([CanBeNull] object state, [NotNull] global::System.Exception exception)
		: base(state, Always.PassThroughNonNull(exception, nameof(exception)))
	{
	}

	
	/// <summary>
	/// Initializes a new instance of the <see cref="DANodeElementCollectionResult" /> class
	/// with <see cref = "BriviNex.BaseLib.OperationModel.Result.Exception" /> and <see cref="BriviNex.BaseLib.OperationModel.IValueResult.Value" /> given.<seealso cref="Exception" /><seealso cref="Value" /></summary>
	/// <param name="state" >
	/// User defined state.<seealso cref="BriviNex.BaseLib.OperationModel.Result.State" /></param>
	/// <param name="exception" >
	/// Value of the <see cref = "BriviNex.BaseLib.OperationModel.Result.Exception" /> property.</param>
	/// <param name="value" >
	/// Value of the result.<seealso cref="Value" /></param>
	public DANodeElementCollectionResult([CanBeNull] object state, [CanBeNull] global::System.Exception exception, [CanBeNull] object value)
		: base(state, exception, value)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DANodeElementCollectionResult"/> class with properties of the given object.</summary>
	/// <param name="nodeElementCollectionResult">
	/// <see cref="DANodeElementCollectionResult"/> instance that provides initial values for this instance.</param>
	public DANodeElementCollectionResult([NotNull] DANodeElementCollectionResult nodeElementCollectionResult)
		: base(Always.PassThroughNonNull(nodeElementCollectionResult, nameof(nodeElementCollectionResult)))
	{
	}

	#endregion // Constructors

	#region Comfortable Factory Methods

	/// <summary>
	/// Creates a new instance, based on the supplied <see cref="Exception"/> or <see cref="Value"/>, with optionally specified state.</summary>
	/// <param name="exception">
	/// Exception.</param>
	/// <param name="nodeElementCollection">
	/// The <see cref="BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection"/> to assign to the <see cref="Value"/> property.</param>
	/// <param name="state">
	/// User defined state.<seealso cref="BriviNex.BaseLib.OperationModel.Result.State"/>.</param>
	[NotNull]
	internal static DANodeElementCollectionResult Create([CanBeNull] global::System.Exception exception, [CanBeNull, ItemNotNull] global::BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection nodeElementCollection, [CanBeNull] object state = null)
	{
		// An exception takes priority, so a collection passed together with an exception is
		// dropped.
		if (exception != null)
			return new DANodeElementCollectionResult(state, exception);
		else
			return new DANodeElementCollectionResult(state, nodeElementCollection);
	}
	#endregion // Comfortable Factory Methods

	#region Serialization/Deserialization

	// The base restores all the data, because this class adds no fields of its own.
	private DANodeElementCollectionResult([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}
	#endregion // Serialization/Deserialization

	#region Equality Operators

	// object.Equals deals with nulls and then calls the overridden Equals.
	public static bool operator ==([CanBeNull]DANodeElementCollectionResult left, [CanBeNull]DANodeElementCollectionResult right)
	{
		return object.Equals(left, right);
	}

	public static bool operator !=([CanBeNull]DANodeElementCollectionResult left, [CanBeNull]DANodeElementCollectionResult right)
	{
		return !object.Equals(left, right);
	}

	#endregion // Equality Operators

	#region Property - Value

  /// <summary>
  /// Gets or sets a value that is a successful result of the operation.</summary>
  [Description("Gets or sets a value that is a successful result of the operation.")]
  [DisplayName("Value")]
  [PropertyBehavior(true)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	new public BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection Value
	{
		[Pure]
		get
		{
			return base.Value;
		}

		set
		{
			// The setter requires null or a collection with no null elements, the same rule as in
			// the value constructor.
			base.Value = Always.PassThroughNullOrAllNonNull(value, nameof(value));
		}
	}

	#endregion // Property - Value

	#region Object Identity

	/// <summary>
	/// Checks this instance for equality of its contents with another instance.</summary>
	/// <param name="obj">
	/// The other instance.</param>
	/// <returns>
	/// True of all properties, including inherited ones, are equal.</returns>
	public override bool Equals(object obj)
	{
		// Null is checked before the type comparison, because calling GetType on null would throw.
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact type match is required, which here means the same class, since the class is
		// sealed.
		if (obj.GetType() != this.GetType())
			return false;
		return Equals((DANodeElementCollectionResult)obj);
	}

	/// <summary>
	/// Checks this instance for equality of its contents with another instance.</summary>
	/// <param name="other">
	/// The other instance.</param>
	/// <returns>
	/// True if equal.</returns>
	private bool Equals([NotNull] DANodeElementCollectionResult other)
	{
		// Casting to the non-generic ValueResult calls the base content comparison instead of this
		// private overload, which would loop.
		return base.Equals((global::BriviNex.BaseLib.OperationModel.ValueResult)other);
	}

	/// <summary>
	/// Gets the hash code.</summary>
	/// <returns>
	/// The hash code.</returns>
	public override int GetHashCode()
	{
		// Matches Equals, which adds nothing beyond the base comparison.
		return base.GetHashCode();
	}

	/// <summary>
	/// Returns a deep clone of the result.</summary>
	/// <returns>
	/// Deep clone of the result.</returns>
	[NotNull]
	private DANodeElementCollectionResult DeepClone()
	{
		// Goes through the base copy constructor, so the depth of the copy depends on the base
		// class.
		return new DANodeElementCollectionResult(this);
	}


	public override object Clone()
	{
		return this.DeepClone();
	}

	#endregion // Object Identity

	#region Serialization

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.</summary>
	/// <param name="info">
	/// <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">
	/// Stream context (ignored).</param>
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
	}
	#endregion // Serialization

	#region _DANodeElementCollectionResult Members

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _DANodeElementCollectionResult.DisplayString
	{
		get
		{
			return this.ToString();
		}
	}

	void _DANodeElementCollectionResult.SetState(object state)
	{
		base.SetState(state);
	}

	void _DANodeElementCollectionResult.SetValue(object value)
	{
		// The cast throws InvalidCastException for a value of another type, and the setter then
		// checks for null elements.
		this.Value = (BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection)value;
	}


	// ReSharper disable RedundantOverridenMember
	Type _DANodeElementCollectionResult.GetType()
	{
		return base.GetType();
	}
	// ReSharper restore RedundantOverridenMember

	#endregion // _DANodeElementCollectionResult Members
} // class DANodeElementCollectionResult
} // namespace BriviNex.EasyOpc.DataAccess.OperationModel

#pragma warning restore 1591
