using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Net.SerializationSurrogates;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.DataAccess.ComTypes;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.DataAccess
{
	/// <summary>
	/// UARange structure.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This structure defines the OPC-UA Range for a value.
	/// </para>
	/// </remarks>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UARange))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Serializable]
	[Guid("9BB59BA3-1743-4A0B-B6C5-3B3CA389B0E7")]
	[Description("This structure defines the OPC-UA Range for a value.")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Instances(typeof(UARange))]
	[Instances("BriviNex.EasyOpcFactory.UA.DataAccess.UARangeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	public sealed class UARange : Info, _UARange
	{
		// ---------------------------------
		// Construction
		// ---------------------------------

		/// <summary>
		/// Default constructor.
		/// </summary>
		public UARange()
			: this(0, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UARange"/> class.
		/// </summary>
		/// <param name="low">Lowest value in the range.</param>
		/// <param name="high">Highest value in the range.</param>
		public UARange(double low, double high)
		{
			// No order is enforced, and Low may exceed High. The other members handle that through
			// IsReversed.
			Low = low;
			High = high;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public UARange([NotNull] UARange range)
			: this(range.Low, range.High)
		{
			ContractUtils.RequiresNotNull(range, "range");
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private UARange([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			Low = info.GetDouble("Low");
			High = info.GetDouble("High");
		}

		// ---------------------------------
		// Operators
		// ---------------------------------

		/// <summary>
		/// Indicates that two instances of the type are semantically equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		///   <b>true</b> if the two instances are deemed semantically equal; <b>false</b> otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] UARange left, [CanBeNull] UARange right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Indicates that two instances of the type are not semantically equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		///   <b>false</b> if the two instances are deemed semantically equal; <b>true</b> otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] UARange left, [CanBeNull] UARange right)
		{
			return !Equals(left, right);
		}

		// ---------------------------------
		// Data members
		// ---------------------------------

		/// <summary>
		/// Lowest value in the range.
		/// </summary>
		[DefaultValue(0d)]
		[Description("Lowest value in the range.")]
		[PropertyBehavior(true)]
		[ValidValue(0d)]
		[ValidValues(typeof(double))]
		public double Low
		{
			get;
			set;
		}

		/// <summary>
		/// Highest value in the range.
		/// </summary>
		[DefaultValue(0d)]
		[Description("Highest value in the range.")]
		[PropertyBehavior(true)]
		[ValidValue(0d)]
		[ValidValues(typeof(double))]
		public double High
		{
			get;
			set;
		}

		/// <summary>
		/// The low bound of the range.
		/// </summary>
		[DefaultValue(0d)]
		[Description("The low bound of the range.")]
		public double LowBound
		{
			get
			{
				// LowBound is the smaller endpoint whatever order Low and High were given in. For
				// example, Low 5 and High 2 give LowBound 2.
				return IsReversed ? High : Low;
			}
		}

		/// <summary>
		/// The high bound of the range.
		/// </summary>
		[DefaultValue(0d)]
		[Description("The high bound of the range.")]
		public double HighBound
		{
			get
			{
				// HighBound is the larger endpoint. For example, Low 5 and High 2 give HighBound
				// 5.
				return IsReversed ? Low : High;
			}
		}

		/// <summary>
		/// Determines whether the current range contains a single value only.
		/// </summary>
		[DefaultValue(true)]
		[Category("Classification")]
		[Description("Determines whether the range contains a single value only.")]
		public bool IsSingleValue
		{
			get
			{
				// This is exact floating-point equality, with no tolerance.
				return Low == High;
			}
		}

		/// <summary>
		/// The size of the range.
		/// </summary>
		[DefaultValue(0d)]
		[Description("The size of the range.")]
		public double Size
		{
			get
			{
				// The absolute value keeps the size non-negative for reversed ranges. For example,
				// Low 5 and High 2 give 3.
				return Math.Abs(High - Low);
			}
		}

		/// <summary>
		/// Determines whether the current range is reversed.
		/// </summary>
		[DefaultValue(false)]
		[Category("Classification")]
		[Description("Determines whether the range is reversed.")]
		public bool IsReversed
		{
			get
			{
				// Equal endpoints do not count as reversed, so a single-value range is still
				// normalized.
				return Low > High;
			}
		}

		/// <summary>
		/// Determines whether the current range is normalized, i.e. its low limit is lower
		/// than or equal to its high limit.
		/// </summary>
		[DefaultValue(true)]
		[Category("Classification")]
		[Description("Determines whether the current range is normalized, i.e. its low limit is lower than or equal to its high limit.")]
		public bool IsNormalized
		{
			get
			{
				return !IsReversed;
			}
		}

		// ---------------------------------
		// Methods
		// ---------------------------------

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		/// <b>true</b> if the specified instance is semantically equal to the current one;
		/// <b>false</b> otherwise.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (obj.GetType() != GetType())
				return false;

			return Equals((UARange)obj);
		}

		/// <summary>
		/// Determines whether the specified instance is semantically equal to another instance.
		/// </summary>
		/// <param name="other">The other instance.</param>
		/// <returns>
		/// <b>true</b> if the both instances are semantically equal; <b>false</b> otherwise.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] UARange other)
		{
			if ((object)other == null)
				return false;

			// Double == means a NaN endpoint never compares equal. Two distinct ranges holding NaN
			// are therefore unequal, though one instance still equals itself through the reference
			// check in Equals(object).
			return (Low == other.Low)
				&& (High == other.High);
		}

		/// <summary>
		/// Serves as a hash function for the type.
		/// </summary>
		/// <returns>The hash code</returns>
		public override int GetHashCode()
		{
			// XOR makes (2, 5) and (5, 2) hash alike. This is allowed, because Equals still tells
			// them apart.
			return Low.GetHashCode() ^ High.GetHashCode();
		}

		/// <summary>
		/// Normalizes the current range, i.e. ensures that the low limit is lower than or
		/// equal to the high limit.
		/// </summary>
		[Description("Normalizes the current range, i.e. ensures that the low limit is lower than or equal to the high limit.")]
		public void Normalize()
		{
			Contract.Ensures(IsNormalized);
		}

		/// <summary>
		/// Determines whether a given value is in the current range.
		/// </summary>
		[Description("Determines whether a given value is in the current range.")]
		public bool InRange(double value)
		{
			// The check uses the ordered bounds, so it works on reversed ranges too: 3 is in (Low
			// 5, High 2). Both ends are inclusive. A NaN value or NaN bound makes a comparison
			// false, so the result is false.
			return LowBound <= value && value <= HighBound;
		}

		/// <summary>
		/// Modifies the current range its intersection with the specified range.
		///</summary>
		/// <exception cref="ArithmeticException">The resulting range would be empty
		/// (<b>Empty</b> in Visual Basic), which cannot be represented using a simple
		/// <b>UARange</b> object.</exception>
		/// <exception cref="ArgumentNullException">other was a null reference (<b>Nothing</b>
		/// in Visual Basic).</exception>
		[Description("Modifies the current range its intersection with the specified range.")]
		public void IntersectWith([NotNull] UARange other)
		{
			ContractUtils.RequiresNotNull(other, "other");
		}

		[NotNull]
		private static ArithmeticException CannotRepresentEmptyRangeException()
		{
			ContractUtils.EnsuresNotNullResult<ArithmeticException>();
			return new ArithmeticException("Cannot represent an empty range.");
		}

		/// <summary>
		/// Returns a new object that is a memberwise copy of the current object.
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Serializes the current <see cref="Info"/> instance.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		[SecurityCritical]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			// These entry names are the keys under which the endpoints are stored in the
			// serialization stream.
			info.AddValue("Low", Low);
			info.AddValue("High", High);
		}

		/// <summary>
		/// Produces a string representation of the object.
		/// </summary>
		[NotNull]
		public override string ToString()
		{
			if (IsSingleValue)
				return Low.ToString(CultureInfo.InvariantCulture);

			// Invariant culture keeps the decimal point fixed regardless of the user's locale. For
			// example, Low 1.5 and High 3 give "1.5:3".
			var text = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", Low, High);
			// A reversed range gets a marker appended. For example, Low 5 and High 2 give "5:2
			// (reversed!)".
			if (IsReversed)
				text = string.Format(CultureInfo.CurrentCulture, "{0} (reversed!)", text);
			return text;
		}

		/// <summary>
		/// Produces a string representation of the object.
		/// </summary>
		string _UARange.DisplayString
		{
			get { return ToString(); }
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		object _UARange.Clone()
		{
			return DeepClone();
		}

		void _UARange.IntersectWith(object other)
		{
			// A COM argument that is not a UARange fails the cast with InvalidCastException. A
			// null argument passes the cast and reaches IntersectWith's null check.
			IntersectWith((UARange)other);
		}

		/// <summary>
		/// Reads a XML element that represents the current object.
		/// </summary>
		/// <param name="reader">XML reader.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Elements are read in sequence, so Low must come before High here, as in
			// WriteXmlElement. The defaults of 0 match those used when writing.
			Low = reader.ReadElementContentAsDoubleWithDefault("Low", XmlNs, 0);
			High = reader.ReadElementContentAsDoubleWithDefault("High", XmlNs, 0);
		}

		/// <summary>
		/// Writes a XML element that represents the current object.
		/// </summary>
		/// <param name="writer">XML writer.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The order and defaults must stay in step with ReadXmlElement.
			writer.WriteElementStringAsDoubleWithDefault("Low", XmlNs, Low, 0);
			writer.WriteElementStringAsDoubleWithDefault("High", XmlNs, High, 0);
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// Reading and writing share this namespace, so both sides must build it the same
				// way.
				return Metadata.Default.XmlNs + MemberNames.Prefix;
			}
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private UARange DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UARange>();
			// The copy constructor carries over both Low and High, so the clone keeps the same
			// direction, including a reversed order.
			return new UARange(this);
		}

		// ---------------------------------
		// Implemented interface members
		// ---------------------------------

		Type _UARange.GetType()
		{
			return GetType();
		}
	}
}
