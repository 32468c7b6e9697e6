using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.DataTypeModel
{
	/// <summary>A .NET Primitive Data Type.</summary>
	/// <remarks>This class is thread-safe.</remarks>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description("A basic or built-in type of the data type system.")]
	[DisplayName("Primitive Data Type")]
	[Guid("702F1E76-32AC-470E-A2A5-AE01609C51FD"), ClassInterface(ClassInterfaceType.None),
	ComDefaultInterface(typeof(_PrimitiveDataType))]
	[InheritTesters(false)]
	[Testing.Instances("BriviNex.BaseLibFactory.DataTypeModel.PrimitiveDataTypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class PrimitiveDataType : DataType, _PrimitiveDataType
	{
		/// <summary>Initializes a new instance of the <see cref="PrimitiveDataType"/> class.</summary>
		public PrimitiveDataType()
			: this(typeof(object))
		{
			// Nothing else needed.
		}


		/// <summary>Initializes a new instance of the <see cref="PrimitiveDataType"/> class.</summary>
		/// <param name="name">The value of the <see cref="DataType.Name"/> property
		/// identifying the primitive data type. This is typically used when an URI is not available
		/// (i.e. when the <b>FullName</b> property is not available).</param>
		/// <param name="fullName">The <see cref="DataType.FullName"/> of a primitive data type.
		/// In general, this parameter holds a part of the data type's description that
		/// does not get modified if the data type is instantiated, extended or otherwise "specialized".
		/// This parameter must be supplied and non-empty.</param>
		/// <param name="valueType"><see cref="Type"/> of values represented by this data type.</param>
		/// <remarks>
		/// This version of the constructor was added because not all primitive data types we work with have a URI.
		/// </remarks>
		public PrimitiveDataType([NotNull] string name, [NotNull] string fullName, [NotNull] System.Type valueType)
			: base(name.PassThroughNonNull("name"), fullName.PassThroughNonNull("fullName"))
		{
			// ValueType must never be null, because hashing, ToString and persistence all
			// dereference it without a check.
			valueType.RequiresNotNull(nameof(valueType));

			_valueType = valueType;
		}


		/// <summary>Initializes a new instance of the <see cref="PrimitiveDataType"/> class.</summary>
		/// <param name="name">A non-null value of the <see cref="DataType.Name"/> property
		/// identifying the primitive data type. This is typically used when an URI is not available
		/// (i.e. when the <paramref name="fullName"/> parameter is not available).</param>
		/// <param name="valueType"><see cref="Type"/> of values represented by this data type.</param>
		/// <remarks>
		/// This version of the constructor was added because not all primitive data types we work with have a URI.
		/// </remarks>
		public PrimitiveDataType([NotNull] string name, [NotNull] System.Type valueType)
			: this(name.PassThroughNonNull("name"), name.PassThroughNonNull("name"), valueType.PassThroughNonNull(nameof(valueType)))
		{
			// Nothing else needed.
		}


		/// <summary>Initializes a new instance of the <see cref="PrimitiveDataType"/> class.</summary>
		/// <param name="valueType"><see cref="Type"/> of values represented by this data type.</param>
		public PrimitiveDataType([NotNull] System.Type valueType)
			: this("", valueType.PassThroughNonNull(nameof(valueType)))
		{
			// Nothing else needed.
		}


		/// <summary>Initializes new instance of the <see cref="PrimitiveDataType"/> class
		/// from an existing instance of this class.</summary>
		/// <param name="primitiveDataType">The <see cref="PrimitiveDataType"/> object to be copied.</param>
		/// <remarks>This constructor implements so called "copy constructor" design pattern, and it
		/// is effectively a "clone" method.</remarks>
		public PrimitiveDataType([NotNull] PrimitiveDataType primitiveDataType)
			: base(primitiveDataType.PassThroughNonNull(nameof(primitiveDataType)))
		{
			// The Type reference itself is shared with the source, since Type objects stand for
			// runtime types and are not duplicated.
			_valueType = primitiveDataType.ValueType;
		}


		/// <summary>Initializes a new instance of the <see cref="PrimitiveDataType"/> class.</summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		private PrimitiveDataType([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The assembly-qualified name is stored, so the type has to be found again by that name. Passing
			// true makes the lookup throw instead of returning null. A type outside mscorlib or
			// the calling assembly may not be found from FullName alone.
			_valueType = System.Type.GetType(info.GetStringNotNull("ValueTypeFullName"), true);
		}


		/// <summary>
		/// <para>
		/// Determines if the operands are equal.
		/// </para>
		/// </summary>
		/// <param name="left">
		/// The left operand.
		/// </param>
		/// <param name="right">
		/// The right operand.
		/// </param>
		/// <returns>
		///	<para>
		/// <c>true</c> if the operands are equal, <c>false</c> otherwise.
		/// </para>
		/// </returns>
		/// <seealso cref="op_Inequality(PrimitiveDataType, PrimitiveDataType)"/>
		/// <seealso cref="Equals(object)"/>
		public static bool operator ==([CanBeNull] PrimitiveDataType left, [CanBeNull] PrimitiveDataType right)
		{
			// Object.Equals handles null on either side and then calls the overridden Equals.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// <para>
		/// Determines if the operands are NOT equal.
		/// </para>
		/// </summary>
		/// <param name="left">
		/// The left operand.
		/// </param>
		/// <param name="right">
		/// The right operand.
		/// </param>
		/// <returns>
		///	<para>
		/// <c>true</c> if the operands are NOT equal, <c>false</c> otherwise.
		/// </para>
		/// </returns>
		/// <seealso cref="op_Equality(PrimitiveDataType, PrimitiveDataType)"/>
		/// <seealso cref="Equals(object)"/>
		public static bool operator !=([CanBeNull] PrimitiveDataType left, [CanBeNull] PrimitiveDataType right)
		{
			return !Object.Equals(left, right);
		}


		/// <summary>
		/// .NET type of values represented by this data type.
		/// </summary>
		[Description("The .NET type of values represented by this data type.")]
		[DisplayName("Value Type")]
		[DataMember]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public System.Type ValueType
		{
			get { return _valueType; }
			set
			{
				// ValueType must never be null, so null throws ArgumentNullException, which is
				// also the invalid value declared on the property.
				value.RequiresNotNull(nameof(value));
				_valueType = value;
			}
		}


		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as PrimitiveDataType;
			// Equality needs the same exact type here, because any other DataType subtype fails
			// the cast and compares unequal.
			return other is not null && Equals(other);
		}


		public override int GetHashCode()
		{
			// The hash mixes the base hash with the hash of ValueType so that it stays consistent
			// with Equals.
			var result = base.GetHashCode();

			// Add the value type
			result = (result * 397) ^ _valueType.GetHashCode();

			return result;
		}


		public override object Clone()
		{
			return this.DeepClone();
		}


		public override string ToString(string format, IFormatProvider formatProvider)
		{
			// The text ends with the full name of the value type in parentheses, for example
			// "(System.Int32)".
			var result = base.ToString(format, formatProvider) + "(" + ValueType.FullName + ")";
			// The "V" format ends with a line break so that entries can be stacked line by line.
			if (format == "V")
				return result + Environment.NewLine;

			return result;
		}


		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			info.RequiresNotNull(nameof(info));

			base.GetObjectData(info, context);
			// This key has to match the one read by the deserializing constructor. Only the name
			// is kept, not the Type object.
			info.AddValue("ValueTypeFullName", ValueType.AssemblyQualifiedName);
		}


		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _PrimitiveDataType.DisplayString
		{
			get { return ToString(); }
		}


		EnumerationDataType _PrimitiveDataType.AsEnumerationDataType()
		{
			return this.AsEnumerationDataType();
		}


		OpaqueDataType _PrimitiveDataType.AsOpaqueDataType()
		{
			return this.AsOpaqueDataType();
		}


		PrimitiveDataType _PrimitiveDataType.AsPrimitiveDataType()
		{
			return this.AsPrimitiveDataType();
		}


		SequenceDataType _PrimitiveDataType.AsSequenceDataType()
		{
			return this.AsSequenceDataType();
		}


		StructuredDataType _PrimitiveDataType.AsStructuredDataType()
		{
			return this.AsStructuredDataType();
		}


		UnionDataType _PrimitiveDataType.AsUnionDataType()
		{
			return this.AsUnionDataType();
		}


		/// <exclude/>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);

			// GetType is called here without the throw flag, so a name that cannot be resolved
			// gives null, and the ValueType setter then throws ArgumentNullException.
			ValueType = System.Type.GetType(reader.ReadElementStringNonNull("ValueType", XmlNs));
		}


		/// <exclude/>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);

			// FullName can be null for some types, such as open generic parameters. An empty
			// string is written in that case so that an element is always present.
			writer.WriteElementString("ValueType", XmlNs, ValueType.FullName ?? "");
		}


		/// <exclude/>
		internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
		{
			return false;
		}


		/// <exclude/>
		internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
		{
			// A primitive type has no parts, so it never contains another type from the list.
			return false;
		}


		/// <exclude/>
		internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
		{
			// A primitive type counts as a whole unit, so this always returns true.
			return true;
		}


		/// <summary>
		/// Name of the XML data contract.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			get { return ObjectUtilities.DataContractStaticNamespace<PrimitiveDataType>(this); }
		}


		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		private PrimitiveDataType DeepClone()
		{
			return new PrimitiveDataType(this);
		}


		private bool Equals([NotNull] PrimitiveDataType other)
		{
			if (!base.Equals(other))
				return false;

			// Types are compared by reference. When they differ, the mismatch is recorded against
			// ValueType before false is returned.
			return _valueType == other._valueType || false.AnnotateWithMemberName(EqualsAnnotationList, nameof(ValueType));
		}


		// Property fields

		/// <summary>A backing field for the <see cref="ValueType"/> property.</summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private System.Type _valueType;


		// Object invariant

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Nothing else needed for now.
		}


		System.Type _PrimitiveDataType.GetType()
		{
			return this.GetType();
		}

	}
}
