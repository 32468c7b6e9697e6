using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;

using SerializationExtension = BriviNex.BaseLib.Runtime.Serialization.Extensions.SerializationInfoExtension;
using XmlReaderExtension = BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension;
using XmlWriterExtension = BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension;

namespace BriviNex.BaseLib.OperationModel
{
	////---------------------------------------------------------------------
	/// <summary>
	///    Holds result of an operation in form of an array of generic <c>Object</c> values.
	/// </summary>
	//--------------------------------------------------------------------------------------
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._ValueArrayResult))]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[Description("Holds result of an operation in form of an array of generic Object values.")]
	[DisplayName("Value Array Result")]
	[Guid("C5599E14-8118-48A3-966C-B373FBFADD07")]
	[InheritTesters(false)]
	[Instances("BriviNex.BaseLibFactory.OperationModel.ValueArrayResultInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[KnownType(typeof(object[]))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ValueArrayResult : OperationResult, ComTypes._ValueArrayResult
	{
		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult"/> class.
		/// </summary>
		//-------------------------------------------------------------------------
		public ValueArrayResult()
		{
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult" /> class
		///    with specified state and value array.
		/// </summary>
		/// <param name="state">
		///    State object that identifies the operation.
		/// </param>
		/// <param name="valueArray">
		///    Value array that is a successful result of the operation.
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		public ValueArrayResult([CanBeNull] object state,
			[NotNull] [ItemCanBeNull] object[] valueArray) :
			base(state)
		{
			Always.RequiresNotNull(valueArray, nameof(valueArray));
			ValueArray = valueArray;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult"/> class
		///    with specified state and exception.
		/// </summary>
		/// <param name="state">
		///    State object that identifies the operation.
		/// </param>
		/// <param name="exception">
		///    Exception that indicates a failure of the operation.
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		public ValueArrayResult([CanBeNull] object state, [NotNull] Exception exception) :
			base(state, Always.PassThroughNonNull(exception, nameof(exception)))
		{
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult"/> class
		///    with specified state, exception and value array.
		/// </summary>
		/// <param name="state">
		///    State object that identifies the operation.
		/// </param>
		/// <param name="exception">
		///    Exception that indicates a failure of the operation.
		///    This can be a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
		/// </param>
		/// <param name="valueArray">
		///    Value array that is the result of the operation.
		///    This can be a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
		/// </param>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public ValueArrayResult([CanBeNull] object state,
			[CanBeNull] Exception exception, [CanBeNull] [ItemCanBeNull] object[] valueArray) :
			base(state, exception)
		{
			ValueArray = valueArray;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult" /> class
		///    with specified operation result and value array.
		/// </summary>
		/// <param name="operationResult">
		///    Operation result object that serves as a prototype for the new instance.
		/// </param>
		/// <param name="valueArray">
		///    Value array that is the result of the operation.
		///    This can be a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		public ValueArrayResult([NotNull] OperationResult operationResult, [CanBeNull] [ItemCanBeNull] object[] valueArray) :
			base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
		{
			ValueArray = valueArray;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult"/> class
		///    with value copied from specified object.
		/// </summary>
		/// <param name="valueArrayResult">
		///    An object that serves as a prototype for the new instance.
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		public ValueArrayResult([NotNull] ValueArrayResult valueArrayResult) :
			base(Always.PassThroughNonNull(valueArrayResult, nameof(valueArrayResult)))
		{
			// The base call has already rejected a null argument, so this check cannot fail; it
			// only restates the precondition before the property is read.
			Always.RequiresNotNull(valueArrayResult, nameof(valueArrayResult));
			// The copy gets its own array, so replacing or resizing it does not affect the source;
			// whether the elements themselves are copied depends on ArrayUtilities.WeakClone.
			ValueArray = ArrayUtilities.WeakClone(valueArrayResult.ValueArray);
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Initializes a new instance of the <see cref="ValueArrayResult"/> class
		///    from serialized data.
		/// </summary>
		/// <param name="info">
		///    An object that holds serialized object data.
		/// </param>
		/// <param name="context">
		///    Contextual information about the source or destination.
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected ValueArrayResult([NotNull] SerializationInfo info, StreamingContext context) :
			base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key must match GetObjectData. A stored null array is restored as null, which
			// keeps failed results round-tripping correctly.
			ValueArray = SerializationExtension.GetObject<object[]>(info, "ValueArray");
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Determines whether specified <see cref="ValueArrayResult"/> objects has the same value.
		/// </summary>
		/// <param name="first">
		///    The first <see cref="ValueArrayResult" /> to compare,
		///    or <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </param>
		/// <param name="second">
		///    The second <see cref="ValueArrayResult" />to compare,
		///    or <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </param>
		/// <returns>
		///    The result of the equality comparison.
		/// </returns>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
		{
			// This covers the same instance and also two null references, so the null test below
			// can treat any null as unequal.
			if (ReferenceEquals(first, second))
				return true;

			// Exactly one side is null at this point, because the case of two nulls has already
			// returned true.
			if ((first is null) || (second is null))
				return false;

			return first.Equals(second);
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Determines whether specified <see cref="ValueArrayResult"/> objects have different values.
		/// </summary>
		/// <param name="first">
		///    The first <see cref="ValueArrayResult" /> to compare,
		///    or <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </param>
		/// <param name="second">
		///    The second <see cref="ValueArrayResult" /> to compare,
		///    or <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </param>
		/// <returns>
		///    The result of the inequality comparison.
		/// </returns>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
		{
			// Inequality is defined through the equality operator, so the two operators cannot
			// disagree.
			return !(first == second);
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Gets a generic array of <c>Object</c> values that is a successful result of the operation.
		/// </summary>
		/// <value>
		///    <para>
		///       The value to set.
		///    </para>
		/// </value>
		/// <remarks>
		///    <para>
		///       The getter can return a <b>null</b> reference
		///       (<b>Nothing</b> in Visual Basic) when the operation has not succeeded.
		///    </para>
		///    <para>
		///       The setter can accept a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
		///    </para>
		/// </remarks>
		//-------------------------------------------------------------------------
		[CanBeNull]
		[DataMember]
		[DefaultValue(null)]
		[Description("Gets a generic array of Object values that is a successful result of the operation.")]
		[DisplayName("Value Array")]
		[ItemCanBeNull]
		[PropertyBehavior(true)]
		[ThrowsNothing]
		public object[] ValueArray
		{
			get;
			set;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Determines whether specified <see cref="Object"/> has the same value.
		/// </summary>
		/// <param name="obj">
		///    The other object to compare to,
		///    or <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </param>
		/// <returns>
		///    <b>true</b> if <paramref name="obj"/> is of the same type as this instance
		///    and has the value, <b>false</b> otherwise.
		/// </returns>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public override bool Equals(object obj)
		{
			// The exact runtime type must match, so a derived result with the same state and
			// values is not equal to a plain ValueArrayResult; this keeps equality symmetric
			// across subclasses.
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			// The cast cannot fail, because the type check above has already proved the runtime
			// types are identical.
			return Equals((ValueArrayResult)obj);
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		///    A 32-bit signed integer hash code.
		/// </returns>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public override int GetHashCode()
		{
			// The base hash is combined with a value hash of the array so that instances that
			// compare equal by value also produce the same hash code. The final XOR with zero
			// leaves the result unchanged.
			return base.GetHashCode() ^ ObjectUtilities.ValueHashCode(ValueArray) ^ 0;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Sets the <see cref="ValueArray"/> property.
		/// </summary>
		/// <param name="valueArray">
		///    Value to set.
		/// </param>
		//-------------------------------------------------------------------------
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[ThrowsNothing]
		public void SetValueArray([CanBeNull] object valueArray)
		{
			// A non-null argument that is not an object[] throws InvalidCastException, whatever
			// the ThrowsNothing attribute declares; null is accepted and clears the value.
			ValueArray = (object[])valueArray;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Returns a textual representation of the current object.
		/// </summary>
		/// <returns>
		///    A string containing the textual representation of the object.
		/// </returns>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public override string ToString()
		{
			const string T_NULL = @"null";
			const string T_ARRAY_LENGTH = @"Array (length = {0})";

			string result = base.ToString();
			// A failed result shows only the base text; the array part is added only on success.
			if (!Succeeded)
				return result;

			// LongLength is used so the length reads correctly even for arrays beyond Int32 range;
			// for example, three elements give "Array (length = 3)".
			string valueStr = ValueArray == null ? T_NULL : String.Format(System.Globalization.CultureInfo.CurrentCulture, T_ARRAY_LENGTH, ValueArray.LongLength);
			result += @"; " + valueStr;
			return result;
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Returns a deep copy of this object.
		/// </summary>
		/// <returns>
		///    A new <see cref="ValueArrayResult"/> object that is a deep copy
		///    of this instance.
		/// </returns>
		//-------------------------------------------------------------------------
		[ThrowsNothing]
		public override object Clone()
		{
			return DeepClone();
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Populates a <see cref="SerializationInfo"/> with the data needed to recreate this instance.
		/// </summary>
		/// <param name="info">
		///    A <see cref="SerializationInfo" /> object that holds the serialized object data.
		/// </param>
		/// <param name="context">
		///    A <see cref="StreamingContext" /> object that specifies the destination for this serialization.
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			// The base data is written first, and the deserialization constructor reads the base
			// through its base call before reading this member, so both sides handle the same
			// members.
			base.GetObjectData(info, context);
			// The key "ValueArray" must match the one read in the deserialization constructor, or
			// restoring the object fails.
			info.AddValue("ValueArray", ValueArray);
		}


		//
		// Private properties
		//
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			[ThrowsNothing]
			get
			{
				// The namespace is taken from the data contract of ValueArrayResult, so the reader
				// and writer agree on it even for derived instances.
				return ObjectUtilities.DataContractStaticNamespace<ValueArrayResult>(this);
			}
		}


		//
		// ComTypes._ValueArrayResult explicit interface implementation
		//
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string ComTypes._ValueArrayResult.DisplayString
		{
			get
			{
				return ToString();
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		ExceptionCollection ComTypes._ValueArrayResult.Diagnostics
		{
			[ThrowsNothing]
			get
			{
				return Diagnostics;
			}
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// This rejects both a null collection and any null element, so the Diagnostics
				// property never receives null entries through COM.
				Always.RequiresAllNotNull(value, nameof(value));
				Diagnostics = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		object ComTypes._ValueArrayResult.ValueArray
		{
			get
			{
				return ValueArray;
			}
			set
			{
				// The COM setter uses the same cast as SetValueArray, so a value that is not an
				// object[] throws InvalidCastException and null clears the array.
				ValueArray = (object[])value;
			}
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    Determines whether specified <see cref="ValueArrayResult"/> object
		///    has the same value.
		/// </summary>
		/// <param name="valueArrayResult">
		///    The other object to compare to.
		/// </param>
		/// <returns>
		///    <b>true</b> if the current instance has the same value as
		///    <paramref name="valueArrayResult"/>; <b>false</b> otherwise.
		/// </returns>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] ValueArrayResult valueArrayResult)
		{
			Always.RequiresNotNull(valueArrayResult, nameof(valueArrayResult));
			// The base state and failure are compared first, so two results holding the same
			// values but different exceptions are unequal; the array is compared by value rather
			// than by reference.
			return base.Equals(valueArrayResult) && ObjectUtilities.ValueEquals(valueArrayResult.ValueArray,
				ValueArray);
		}


		//
		// XML Getter/setter
		//
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		[Throws(typeof(XmlException))]
		protected override void ReadXmlElement(XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));
			// The base elements come before the array in the document, so the base must read first
			// to keep the reader positioned at the ValueArray element.
			base.ReadXmlElement(reader);

			// Polymorphic deserialization lets each element keep its runtime type, because the
			// array is declared only as object[].
			ValueArray = XmlReaderExtension.PolymorphicDeserialize<object[]>(reader,
				@"ValueArray", XmlNs);
		}


		////-----------------------------------------------------------------------------
		/// <summary>
		///    XML-serializes the specified object.
		/// </summary>
		/// <param name="writer">
		///    An object to XML-serialize.
		/// </param>
		//-------------------------------------------------------------------------
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));
			base.WriteXmlElement(writer);

			// This must stay after the base write and use the same element name and namespace that
			// ReadXmlElement expects.
			XmlWriterExtension.PolymorphicSerialize(writer, @"ValueArray", XmlNs, ValueArray);
		}


		//
		// Private methods
		//
		[NotNull]
		[ThrowsNothing]
		private ValueArrayResult DeepClone()
		{
			// Clone goes through the copy constructor, so the copy gets its own array as described
			// there, not the reference to this instance's array.
			return new ValueArrayResult(this);
		}


		// This explicit implementation lets COM clients obtain the runtime type through the
		// interface.
		Type ComTypes._ValueArrayResult.GetType()
		{
			return GetType();
		}
	}
}
