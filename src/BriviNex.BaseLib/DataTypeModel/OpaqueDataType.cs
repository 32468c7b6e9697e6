using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.DataTypeModel
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>Opaque data type. In other contexts might be called "box", from which XML name is derived.</summary>
	/// <remarks>This class is thread-safe.</remarks>
	/// ----------------------------------------------------------------------------------------------------
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description("A data type whose concrete representation is hidden from its users.")]
	[DisplayName("Opaque Data Type")]
	[Guid("E4FFED49-D852-49FD-995F-8D65008BE135"), ClassInterface(ClassInterfaceType.None),
	ComDefaultInterface(typeof(_OpaqueDataType))]
	[Instances("BriviNex.BaseLibFactory.DataTypeModel.OpaqueDataTypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class OpaqueDataType : DataType, _OpaqueDataType
	{
		// == ARGUMENT-LESS CONSTRUCTOR ==

		/// ----------------------------------------------------------------------------------------------------
		/// <summary>Initializes a new instance of the <see cref="OpaqueDataType"/> class.</summary>
		/// ----------------------------------------------------------------------------------------------------
		public OpaqueDataType()
			: this(String.Empty, String.Empty, -1)
		{
			// Nothing else needed.
		}


		/// ----------------------------------------------------------------------------------------------------
		/// <summary>Initializes a new instance of the <see cref="OpaqueDataType"/> class.</summary>
		/// <param name="sizeInBits">How many bits the opaque value occupies. Equals to -1 when unknown.</param>
		/// ----------------------------------------------------------------------------------------------------
		public OpaqueDataType(int sizeInBits)
			: this(String.Empty, String.Empty, sizeInBits)
		{
			// Nothing else needed.
		}


		/// ----------------------------------------------------------------------------------------------------
		/// <summary>Initializes a new instance of the <see cref="OpaqueDataType"/> class.</summary>
		/// <param name="name">A non-null value of the <see cref="DataType.Name"/> property
		/// identifying the opaque data type. This is typically used when an URI is not available
		/// (i.e. when the <b>FullName</b> property is not available).</param>
		/// ----------------------------------------------------------------------------------------------------
		public OpaqueDataType([NotNull] string name)
			: this(name.PassThroughNonNull("name"), name.PassThroughNonNull("name"), -1)
		{
			// Nothing else needed.
		}


		/// ----------------------------------------------------------------------------------------------------
		/// <summary>Initializes a new instance of the <see cref="OpaqueDataType"/> class.</summary>
		/// <param name="name">A non-null value of the <see cref="DataType.Name"/> property
		/// identifying the opaque data type. This is typically used when an URI is not available
		/// (i.e. when the <paramref name="fullName"/> parameter is not available).</param>
		/// <param name="fullName">A non-null value of the <see cref="DataType.FullName"/> property
		/// identifying the opaque data type. This parameter holds a part of the data type's description that
		/// does not get modified if the data type is instantiated, extended or otherwise "specialized".</param>
		/// <param name="sizeInBits">The value of the <see cref="SizeInBits"/> property.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="sizeInBits"/> parameter is negative
		/// but not equal to -1.</exception>
		/// ----------------------------------------------------------------------------------------------------
		[Throws(typeof(ArgumentOutOfRangeException))]
		public OpaqueDataType([NotNull] string name, [NotNull] string fullName, [ValueLimits(-1, int.MaxValue)] int sizeInBits)
			: base(name.PassThroughNonNull("name"), fullName.PassThroughNonNull("fullName"))
		{
			// Only -1 may stand below zero; it means the size is unknown, so -1 is accepted and -2
			// or less throws.
			Always.Requires<ArgumentOutOfRangeException>(sizeInBits >= -1, "sizeInBits");
			_sizeInBits = sizeInBits;
		}


		/// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes new instance of the <see cref="OpaqueDataType"/> class from an existing
		/// instance of this class.
		/// </summary>
		/// <param name="opaqueDataType">The <see cref="OpaqueDataType"/> object to be copied.</param>
		/// <remarks>
		/// This constructor implements so called "copy constructor" design pattern, and it
		/// is effectively a "clone" method.
		/// </remarks>
		/// ----------------------------------------------------------------------------------------------------
		public OpaqueDataType([NotNull] OpaqueDataType opaqueDataType)
			: base(opaqueDataType.PassThroughNonNull(nameof(opaqueDataType)))
		{
			// SizeInBits is a plain int, so the copy shares nothing with the source once the base
			// fields are copied.
			_sizeInBits = opaqueDataType.SizeInBits;
		}


		/// ----------------------------------------------------------------------------------------------------
		/// <summary>Initializes a new instance of the <see cref="OpaqueDataType"/> class.</summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		/// ----------------------------------------------------------------------------------------------------
		private OpaqueDataType([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key "SizeInBits" must match the one written in GetObjectData, or binary
			// deserialization throws.
			_sizeInBits = info.GetInt32("SizeInBits");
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
		/// <seealso cref="op_Inequality(OpaqueDataType, OpaqueDataType)"/>
		/// <seealso cref="Equals(object)"/>
		public static bool operator ==([CanBeNull] OpaqueDataType left, [CanBeNull] OpaqueDataType right)
		{
			// Object.Equals handles null on either side and then calls the overridden Equals, so
			// two nulls compare equal and one null compares unequal.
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
		/// <seealso cref="op_Equality(OpaqueDataType, OpaqueDataType)"/>
		/// <seealso cref="Equals(object)"/>
		public static bool operator !=([CanBeNull] OpaqueDataType left, [CanBeNull] OpaqueDataType right)
		{
			return !Object.Equals(left, right);
		}


		/// ----------------------------------------------------------------------------------------------------
		/// <summary>How many bits the opaque value occupies. Equals -1 when unknown.</summary>
		/// ----------------------------------------------------------------------------------------------------
		[DefaultValue(-1)]
		[PropertyBehavior(true)]
		[ValueLimits(-1, int.MaxValue)]
		[Description("How many bits the opaque value occupies. Equals to -1 when unknown.")]
		[DisplayName("Size In Bits")]
		public int SizeInBits
		{
			get { return _sizeInBits; }

			[Throws(typeof(ArgumentOutOfRangeException))]
			set 
			{
				// Same rule as the constructor: -1 means unknown, and any value below -1 throws.
				Always.Requires<ArgumentOutOfRangeException>(value >= -1, "value");
				_sizeInBits = value; 
			}
		}


		/// <summary>
		/// Equality needs the same exact type here, because the cast to OpaqueDataType fails for
		/// any other DataType subtype, which then compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as OpaqueDataType;
			// The private overload compares the base fields first and then the size.
			return other is not null && Equals(other);
		}


		public override int GetHashCode()
		{
			// The hash mixes the base hash with the size so that objects equal under Equals get
			// equal hashes. With base hash 5 and size 8 the result is (5 * 397) ^ 8 = 1985 ^ 8 =
			// 1993.
			var result = base.GetHashCode();

			// Add the SizeInBits
			result = (result * 397) ^ _sizeInBits;

			return result;
		}


		public override object Clone()
		{
			return DeepClone();
		}



		public override string ToString(string format, IFormatProvider formatProvider)
		{
			// An unknown size (-1) adds nothing to the text, while a size of 16 adds "(16)".
			var sizeInBitsString = SizeInBits == -1 ? "" : $"({SizeInBits})";
			var result = base.ToString(format, formatProvider) + sizeInBitsString;

			// The "V" format ends with a line break so that entries can be stacked line by line.
			if (format == "V")
				return result + Environment.NewLine;

			return result;
		}


		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			info.RequiresNotNull(nameof(info));

			// The base writes its fields before this adds SizeInBits, and the deserializing
			// constructor reads them back under the same key.
			base.GetObjectData(info, context);
			info.AddValue("SizeInBits", SizeInBits);
		}


		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _OpaqueDataType.DisplayString
		{
			get { return ToString(); }
		}


		EnumerationDataType _OpaqueDataType.AsEnumerationDataType()
		{
			return this.AsEnumerationDataType();
		}


		OpaqueDataType _OpaqueDataType.AsOpaqueDataType()
		{
			return this.AsOpaqueDataType();
		}


		PrimitiveDataType _OpaqueDataType.AsPrimitiveDataType()
		{
			return this.AsPrimitiveDataType();
		}


		SequenceDataType _OpaqueDataType.AsSequenceDataType()
		{
			return this.AsSequenceDataType();
		}


		StructuredDataType _OpaqueDataType.AsStructuredDataType()
		{
			return this.AsStructuredDataType();
		}


		UnionDataType _OpaqueDataType.AsUnionDataType()
		{
			return this.AsUnionDataType();
		}


		/// <exclude/>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);

			// An absent element reads back as -1, which pairs with the writer leaving out the
			// default. Reading goes through the setter, so values below -1 throw.
			SizeInBits = reader.ReadElementContentAsIntWithDefault("SizeInBits", XmlNs, -1);
		}


		/// <exclude/>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);

			// A size of -1 is the default and goes with the read default above, so the same value
			// comes back when the XML is read again.
			writer.WriteElementStringAsIntWithDefault("SizeInBits", XmlNs, SizeInBits, -1);
		}


		/// <exclude/>
		internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
		{
			// An opaque type has no visible parts, so it never contains another type from the
			// list.
			return false;
		}


		/// <exclude/>
		internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
		{
			return false;
		}


		/// <exclude/>
		internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
		{
			// An opaque type counts as a whole unit, so this always returns true.
			return true;
		}


		/// <summary>
		/// Name of the XML data contract.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			get { return ObjectUtilities.DataContractStaticNamespace<OpaqueDataType>(this); }
		}



		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		private OpaqueDataType DeepClone()
		{
			return new OpaqueDataType(this);
		}


		private bool Equals(
			[NotNull]
			OpaqueDataType other)
		{
			if (!base.Equals(other))
				return false;

			// When the sizes differ, the mismatch is recorded against SizeInBits before false is
			// returned, so the member that failed can be reported.
			return _sizeInBits == other._sizeInBits || false.AnnotateWithMemberName(EqualsAnnotationList, nameof(SizeInBits));
		}


		// Property fields

		/// ----------------------------------------------------------------------------------------------------
		/// <summary>A backing field for the <see cref="SizeInBits"/> property.</summary>
		/// ----------------------------------------------------------------------------------------------------
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _sizeInBits;


		// Object invariant

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Nothing else needed for now.
		}


		/// <summary>
		/// This COM-facing member returns the runtime type of this object.
		/// </summary>
		System.Type _OpaqueDataType.GetType()
		{
			return this.GetType();
		}

	}
}
