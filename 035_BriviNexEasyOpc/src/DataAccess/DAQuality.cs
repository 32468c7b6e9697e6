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
using BriviNex.BaseLib;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Formatting;

namespace BriviNex.EasyOpc.DataAccess
{
	/// <summary>
	/// Represents an item value data quality information.
	/// </summary>
	/// <remarks>
	/// For format specifiers, see <see cref="DAQualityFormatSpecifier"/>.
	/// </remarks>
	/// <seealso cref="DAQualityChoice"/>
	/// <seealso cref="DALimitChoice"/>
	/// <seealso cref="DAQualities"/>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_DAQuality))]
	[Description("Represents the quality state for an item's data value.")]
	[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Guid(@"71BD12A4-51C0-4CE2-9ADA-B046D638DE9D")]
	[BriviNex.BaseLib.Annotations.Designable]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	public sealed partial class DAQuality : Info, _DAQuality, ICloneable, IFormattable, INotifyPropertyChanged, IStandardNamed
	{
		#region Private Fields

		[NotNull]
		private static readonly DAQualityFormatter Formatter = new DAQualityFormatter();

		/// <summary>
		/// Default quality value.
		/// </summary>
		public const DAQualities DefaultInternalValue = DAQualities.BadNonspecific;
		/// <summary>
		/// Default quality numerical value.
		/// </summary>
		public const int DefaultNumericalValue = 0;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DAQualities _internalValue;

		#endregion

		#region Construction and Destruction

		///<summary>
		///Constructs the object.
		///</summary>
		///<remarks>
		///By default, it is initialized to a value reflecting <b>Bad</b> quality.
		///</remarks>
		public DAQuality()
			: this(DefaultInternalValue)
		{
		}

		/// <summary>
		/// Copy constructor from an instance of <see cref="DAQuality"/> class.
		/// </summary>
		/// <param name="quality"><see cref="DAQuality"/> to create a copy from.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="quality"/> is a null reference.</exception>
		/// <seealso cref="DAQuality(DAQualities)"/>
		public DAQuality([NotNull] DAQuality quality)
			: this((int)quality)
		{
			ContractUtils.RequiresNotNull(quality, "quality");
		}

		///<summary>
		///Constructs the object from raw internal data.
		///</summary>
		///<param name="internalValue">
		///The internal value, in the structured form.
		///</param>
		public DAQuality(DAQualities internalValue)
		{
			_internalValue = internalValue;
		}

		/// <summary>
		/// Constructs the object from the quality bit field.
		/// </summary>
		/// <param name="qualityChoice">
		/// Quality bit field will be set to this value and the status bit field will be cleared.
		/// </param>
		public DAQuality(DAQualityChoice qualityChoice)
		{
			// The value starts from the default so that the limit bits are defined before the
			// quality and sub-status are written over the upper bits.
			_internalValue = DefaultInternalValue;
			SetQualityAndSubStatus(qualityChoice);
		}

		/// <summary>
		/// Constructs the object from the status bit field and the limit bit field.
		/// </summary>
		/// <param name="statusChoice">
		/// Status bit field will be set to this value.
		/// </param>
		/// <param name="limitChoice">
		/// Limit bit field will be set to this value.
		/// </param>
		public DAQuality(DAStatusChoice statusChoice, DALimitChoice limitChoice)
		{
			// The value starts from the default, and then the status and limit fields are each
			// written over their own bits. Their order does not matter, because the masks do not
			// overlap.
			_internalValue = DefaultInternalValue;
			StatusBitField = statusChoice;
			LimitBitField = limitChoice;
		}

		/// <summary>
		/// Constructs the object from the status bit field.
		/// </summary>
		/// <param name="statusChoice">
		/// Status bit field will be set to this value.
		/// </param>
		public DAQuality(DAStatusChoice statusChoice)
			: this(statusChoice, DALimitChoice.LimitOk)
		{
		}

		/// <summary>
		/// Constructs the object from the numerical (integer) value.
		/// </summary>
		/// <param name="numericalValue">
		/// The numerical (integer) value, e.g. 192 for Good.
		/// </param>
		public DAQuality(int numericalValue)
			: this(DAQualitiesUtilities.FromInt32(numericalValue))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Serialization context.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="info"/> is a null reference.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private DAQuality([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			NumericalValue = info.GetInt32(@"NumericalValue");
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a default value.
		/// </summary>
		/// <value>
		/// The default value.
		/// </value>
		[NotNull]
		public static DAQuality Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAQuality>();
				// A new instance is returned on each call, so a caller that changes it cannot
				// alter the default seen by others.
				return new DAQuality(); ;
			}
		}

		#endregion

		#region Framework Overrides
		#region Serialization

		/// <summary>
		/// Reads content of XML element corresponding to this object.
		/// </summary>
		/// <param name="reader">
		/// Reader to read the content from.
		/// The reader's position must be set to start of the XML element.
		/// </param>
		/// <exception cref="FormatException">Unable to decode an element.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// The base content is read first, then NumericalValue. This order must match
			// WriteXmlElement, which writes in the same order.
			base.ReadXmlElement(reader);
			// When the NumericalValue element is absent, the value falls back to
			// DefaultNumericalValue, which is 0.
			NumericalValue = reader.ReadElementContentAsIntWithDefault(
				@"NumericalValue", XmlNs, DefaultNumericalValue);
		}

		/// <summary>
		/// Writes content of XML element corresponding to this object.
		/// </summary>
		/// <param name="writer">Writer to write the content to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");

			// The base content is written first, to mirror the read order in ReadXmlElement.
			base.WriteXmlElement(writer);
			writer.WriteElementStringAsIntWithDefault(
				@"NumericalValue", XmlNs, NumericalValue, DefaultNumericalValue);
		}
		#endregion

		/// <summary>
		/// Indicates whether a specified object is equal to the current one.
		/// </summary>
		/// <param name="obj">
		/// An <see cref="object"/> to compare with the current object. 
		/// </param>
		/// <returns>
		/// <b>true</b> if the specified object is equal to the current one; otherwise <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// An exact type match is required. The class is sealed, so only another DAQuality can
			// pass.
			if (obj == null || GetType() != obj.GetType())
				return false;
			DAQuality other = (DAQuality)obj;
			return Equals(other);
		}

		/// <summary>
		/// Returns the hash code of the object.
		/// </summary>
		/// <returns>
		/// Object's hash code.
		/// </returns>
		/// <remarks>
		/// The current implementation returns the hash code of the
		/// internal value.
		/// </remarks>
		/// <seealso cref="Equals"/>
		public override int GetHashCode()
		{
			// The hash is computed from the same field that equality compares, so equal instances
			// always hash alike.
			return _internalValue.GetHashCode();
		}

		/// <summary>
		/// Event occurring when a different value is set to a property of this instance.
		/// </summary>
		[field: NonSerialized]
		[Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		#region Public Methods

		/// <summary>
		/// Sets quality and sub-status to new values.
		/// </summary>
		/// <param name="qualityChoice">
		/// Quality to be set.
		/// </param>
		/// <param name="subStatus">
		/// Sub-status to be set.
		/// </param>
		/// <remarks>
		/// The method uses <see cref="StatusBitField"/> inside.
		/// </remarks>
		public void SetQualityAndSubStatus(DAQualityChoice qualityChoice, short subStatus)
		{
			// The quality choice is shifted by 4 here and the status setter shifts by 2 more, so
			// it ends in bits 6 and 7, where QualityChoiceBitFieldNumerical reads it. The
			// sub-status fills the 4 bits below it. The limit bits are kept. With quality choice 3
			// and sub-status 0, the status is 48, stored as 192.
			int internalValue = (UInt16)qualityChoice << 4 | (UInt16)subStatus;
			// Going through the StatusBitField setter keeps the limit bits and raises that
			// setter's own change notifications before the two below.
			StatusBitField = DAStatusChoiceUtilities.FromInt32(internalValue);

			// The handler is copied into a local first, so an unsubscribe on another thread
			// between the null check and the call cannot cause a null invocation.
			var propertyChanged = PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(@"QualityChoice"));
				propertyChanged(this, new PropertyChangedEventArgs(@"StatusBitField"));
			}
		}

		/// <summary>
		/// Sets quality to a new value. Sub-status is set to 0.
		/// </summary>
		/// <param name="qualityChoice">
		/// Quality to be set.
		/// </param>
		public void SetQualityAndSubStatus(DAQualityChoice qualityChoice)
		{
			// The sub-status is 0, so the status carries only the quality choice. For the choice
			// 3, it is 48.
			SetQualityAndSubStatus(qualityChoice, 0);
		}

		/// <summary>
		/// Gets a string that represents the object.
		/// </summary>
		/// <returns>
		/// A string that represents the object.
		/// </returns>
		/// <remarks>
		/// The object is represented as a returned value of <c>ToString(null)</c>.
		///	</remarks>
		/// <seealso cref="ToString(string)"/>
		[NotNull]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
			MessageId = "BriviNex.EasyOpc.DataAccess.DAQuality.ToString(System.String)")]
		public override string ToString()
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ToString(null);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <param name="format">Format string.</param>
		/// <returns>String representing the current object.</returns>
		/// <remarks>See <see cref="DAQualityFormatSpecifier"/> for format syntax.</remarks>
		[NotNull]
		public string ToString([CanBeNull] string format)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ToString(format, null);
		}
		#endregion

		#region Implementation of ICloneable
		[SuppressMessage("Microsoft.Reliability", @"CA2000:Dispose objects before losing scope")]
		object ICloneable.Clone()
		{
			return Clone();
		}
		#endregion

		#region Implementation of IFormattable
		/// <summary>
		/// Returns a string that represents the current object. 
		/// </summary>
		/// <param name="format">
		/// Format string.
		/// </param>
		/// <param name="formatProvider">
		/// Format provider.
		/// </param>
		/// <returns>
		/// A string formatted according to <paramref name="format"/> 
		/// and <paramref name="formatProvider"/>. 
		/// </returns>
		/// <remarks>
		/// See <see cref="DAQualityFormatSpecifier"/> for format syntax.
		/// </remarks>
		public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
		{
			// All ToString overloads end here. A null format and a null provider are passed on to
			// the shared formatter as given.
			return Formatter.Format(format, this, formatProvider);
		}
		#endregion

		#region Implementation of _DAQuality
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityCritical]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			base.GetObjectData(info, context);
			// The value is stored as a plain integer under the key NumericalValue.
			info.AddValue(@"NumericalValue", NumericalValue);
		}

		string _DAQuality.DisplayString
		{
			get { return ToString(); }
		}
		#endregion

		#region Implementation of _DAQuality
		Type _DAQuality.GetType()
		{
			return base.GetType();
		}
		#endregion

		#region Implementation of IStandardNamed
		/// <summary>
		/// Standard notation for the quality.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[InvalidValue(@"unk", typeof(ArgumentException))]
		[PropertyBehavior(false)]
		[ValidValue(@"")]
		[ValidValue("Null")]
		[ValidValue("None")]
		[ValidValue("Value")]
		string _DAQuality.StandardName
		{
			get { return StandardName; }
			// A null name is stored as an empty string, so the StandardName setter receives null
			// only through paths other than this interface.
			set { StandardName = value ?? @""; }
		}
		#endregion

		#region Public Operators

		/// <summary>
		/// True if two instances of the class hold the same value.
		/// </summary>
		/// <param name="left">Instance to compare.</param>
		/// <param name="right">Instance to compare.</param>
		/// <returns>
		/// True if the <paramref name="left"/> instance holds the same value as the <paramref name="right"/> one.
		/// </returns>
		/// <remarks>For use by various frameworks and languages.</remarks>
		public static bool operator ==([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
		{
			// This returns true when both sides are null or are the same instance. When only one
			// side is null, the next check returns false.
			if (ReferenceEquals(left, right))
				return true;
			if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
				return false;
			return left.Equals(right);
		}

		/// <summary>
		/// True if two instances of the class hold a different value.
		/// </summary>
		/// <param name="left">Instance to compare.</param>
		/// <param name="right">Instance to compare.</param>
		/// <returns>
		/// True if the <paramref name="left"/> instance holds a different value than the <paramref name="right"/> one.
		/// </returns>
		/// <remarks>For use by various frameworks and languages.</remarks>
		public static bool operator !=([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Integer (numerical value) conversion operator.
		/// </summary>
		/// <param name="quality">Value to convert.</param>
		/// <returns>Converted value.</returns>
		/// <seealso cref="NumericalValue"/>
		/// <seealso cref="ToInt32"/>
		public static implicit operator int([CanBeNull] DAQuality quality)
		{
			return ToInt32(quality);
		}

		/// <summary>
		/// Integer (numerical value) conversion operator.
		/// </summary>
		/// <param name="quality">Value to convert.</param>
		/// <returns>Converted value.</returns>
		/// <seealso cref="NumericalValue"/>
		/// <seealso cref="FromInt32"/>
		[NotNull]
		public static implicit operator DAQuality(int quality)
		{
			ContractUtils.EnsuresNotNullResult<DAQuality>();
			return FromInt32(quality);
		}

		/// <summary>
		/// Internal value type conversion operator.
		/// </summary>
		/// <param name="internalValue">Value to convert.</param>
		/// <returns>Converted value.</returns>
		/// <seealso cref="FromDAQualities"/>
		[NotNull]
		public static implicit operator DAQuality(DAQualities internalValue)
		{
			ContractUtils.EnsuresNotNullResult<DAQuality>();
			return FromDAQualities(internalValue);
		}

		/// <summary>
		/// Converts instance of <see cref="DAQuality"/> class to <see cref="DAQualities"/> structured type.
		/// </summary>
		/// <param name="quality">
		/// An instance of <see cref="DAQuality"/> class to convert to
		/// <see cref="DAQualities"/> structured type, or <b>null</b>.
		/// </param>
		/// <returns>Converted value.</returns>
		/// <seealso cref="ToDAQualities"/>
		/// <seealso cref="InternalValue"/>
		public static implicit operator DAQualities([CanBeNull] DAQuality quality)
		{
			return ToDAQualities(quality);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Converts <see cref="DAQualities"/> structured type to <see cref="DAQuality"/> class.
		/// </summary>
		/// <param name="internalValue">
		/// A <see cref="DAQualities"/> structured type value to convert to
		/// an instance of <see cref="DAQuality"/> class.
		/// </param>
		/// <returns>
		/// Converted value.
		/// </returns>
		/// <seealso cref="DAQuality(DAQualities)"/>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static DAQuality FromDAQualities(DAQualities internalValue)
		{
			ContractUtils.EnsuresNotNullResult<DAQuality>();
			return new DAQuality(internalValue);
		}

		/// <summary>
		/// Constructs the object from a value of the underlying type.
		/// </summary>
		/// <param name="value">
		/// Value to reconstruct the object from, e.g. 192 for Good.
		/// </param>
		/// <returns>
		/// The object corresponding to the value given.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static DAQuality FromInt32(int value)
		{
			ContractUtils.EnsuresNotNullResult<DAQuality>();
			return new DAQuality(value);
		}

		/// <summary>
		/// Converts <see cref="DAQuality"/> class to <see cref="DAQualities"/> structured type.
		/// </summary>
		/// <param name="quality">
		/// An instance of <see cref="DAQuality"/> class to convert to
		/// <see cref="DAQualities"/> structured type, or <b>null</b>.
		/// </param>
		/// <returns>Converted value.</returns>
		/// <seealso cref="FromDAQualities"/>
		/// <seealso cref="InternalValue"/>
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static DAQualities ToDAQualities([CanBeNull] DAQuality quality)
		{
			// A null instance converts to the Bad default, so ToInt32 and the implicit conversions
			// never throw on null.
			return quality != null ? quality.InternalValue : DefaultInternalValue;
		}

		/// <summary>
		/// Converts <see cref="DAQuality"/> class to <see cref="System.Int32"/> value.
		/// </summary>
		/// <param name="quality">
		/// An instance of <see cref="DAQuality"/> class to convert to
		/// <see cref="System.Int32"/> value, or <b>null</b>.
		/// </param>
		/// <returns>Converted value.</returns>
		/// <seealso cref="FromInt32"/>
		/// <seealso cref="NumericalValue"/>
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static int ToInt32([CanBeNull] DAQuality quality)
		{
			var internalValue = ToDAQualities(quality);
			return (int)internalValue;
		}
		#endregion

		#region Private Properties

		[NotNull]
		private static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(
			() => new EnumNamedValues(typeof(DAQualities)));

		/// <summary>
		/// A static <see cref="INamedValues"/> instance with all mappings of standard
		/// names to numerical values, and vice versa.
		/// </summary>
		[NotNull]
		private static INamedValues StandardNamedValues
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<INamedValues>();
				// The name table is built on first use. Lazy<T> by default builds it once even
				// under concurrent access.
				return LazyStandardNamedValues.Value;
			}
		}
		#endregion

		#region Class Invariant

		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(Formatter != null);
			Contract.Invariant(LazyStandardNamedValues != null);
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion

		#region Private Methods

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private DAQuality Clone()
		{
			ContractUtils.EnsuresNotNullResult<DAQuality>();
			// MemberwiseClone copies every field, including the PropertyChanged delegate, so the
			// clone starts with the same subscribers as the original.
			return (DAQuality)MemberwiseClone();
		}

		/// <summary>
		/// Determines whether the specified <see cref="DAQuality"/> is equal to this instance.
		/// </summary>
		/// <param name="other">
		/// The <see cref="DAQuality"/> to compare with this instance.
		/// </param>
		/// <returns>
		/// True if <paramref name="other"/> is equal to this instance, false otherwise.
		/// </returns>
		private bool Equals([NotNull] DAQuality other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// Equality is decided by the numerical value alone. This matches GetHashCode, because
			// NumericalValue is a direct cast of _internalValue.
			return NumericalValue == other.NumericalValue;
		}

		/// <summary>
		/// Determines whether a valid data value is carried with this quality.
		/// </summary>
		/// <value>
		/// True unless the quality is Bad with a status other than Last Known.
		/// </value>
		[Category(@"Classification")]
		[DefaultValue(false)]
		[Description(@"Determines whether a valid data value is carried with this quality.")]
		public bool CarriesValue
		{
			// A Bad quality whose status is LastKnown still counts as carrying a value. Every Good
			// or Uncertain quality counts as carrying a value too.
			get { return (!IsBad || StatusBitField == DAStatusChoice.LastKnown); }
		}

		/// <summary>
		/// Gets and sets the internal value of the quality, in the structured form.
		/// </summary>
		/// <value>
		/// One of <see cref="DAQualities"/> values.
		/// </value>
		[DefaultValue(DAQualities.BadNonspecific)]
		[Description(@"The numerical (integer) value of the quality.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[XmlIgnore]
		public DAQualities InternalValue
		{
			get
			{
				return _internalValue;
			}
			set
			{
				_internalValue = value;

				// The handler is copied into a local for the same reason as in the other setters.
				var propertyChanged = PropertyChanged;
				if (propertyChanged != null)
					propertyChanged(this, new PropertyChangedEventArgs(@"InternalValue"));
			}
		}

		/// <summary>
		/// Determines whether the quality bit field is Bad.
		/// </summary>
		[Category(@"Classification")]
		[DefaultValue(true)]
		[Description(@"Determines whether the Quality (QualityChoice) is Bad.")]
		[SuppressMessage("BriviNex.VSI", @"CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_QualityChoice")]
		public bool IsBad
		{
			get { return (QualityChoiceBitField == DAQualityChoice.Bad); }
		}

		/// <summary>
		/// Determines whether the quality bit field is Good.
		/// </summary>
		[Category(@"Classification")]
		[DefaultValue(false)]
		[Description(@"Determines whether the Quality (QualityChoice) is Good.")]
		[SuppressMessage("BriviNex.VSI", @"CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_QualityChoice")]
		public bool IsGood
		{
			get { return (QualityChoiceBitField == DAQualityChoice.Good); }
		}

		/// <summary>
		/// Determines whether the quality bit field is Uncertain.
		/// </summary>
		[Category(@"Classification")]
		[DefaultValue(false)]
		[Description(@"Determines whether the Quality (QualityChoice) is Uncertain.")]
		[SuppressMessage("BriviNex.VSI", @"CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_QualityChoice")]
		public bool IsUncertain
		{
			get { return (QualityChoiceBitField == DAQualityChoice.Uncertain); }
		}

		/// <summary>
		/// Gets and sets the Limit bit field.
		/// </summary>
		/// <value>
		/// The value occupying the lowest 2 bits of the quality.
		/// </value>
		/// <remarks>
		/// Note that 0 is a valid value, which is equal to <b>DALimitChoice.LimitOk</b>.
		/// </remarks>
		/// <seealso cref="NumericalValue"/>
		[DefaultValue(DALimitChoice.LimitOk)]
		[Description(@"Gets the Limit bit field.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[ValidValue(DALimitChoice.LimitConst)]
		[ValidValue(DALimitChoice.LimitHigh)]
		[ValidValue(DALimitChoice.LimitLow)]
		[ValidValue(DALimitChoice.LimitOk)]
		[XmlIgnore]
		public DALimitChoice LimitBitField
		{
			get { return (DALimitChoice)LimitBitFieldNumerical; }
			// The enum value is written as its integer into bits 0 and 1.
			set { LimitBitFieldNumerical = (int)value; }
		}

		/// <summary>
		/// Gets and sets the numerical value of the Limit bit field.
		/// </summary>
		/// <value>
		/// The value occupying the lowest 2 bits of the quality.
		/// </value>
		/// <seealso cref="NumericalValue"/>
		[XmlIgnore]
		internal int LimitBitFieldNumerical
		{
			get
			{
				// Bits 0 and 1 hold the limit. For 193 this gives 1.
				return (NumericalValue & 0x0003) >> 0;
			}
			set
			{
				// Only bits 0 and 1 are cleared before the new limit is merged in. The status and
				// quality bits stay unchanged.
				NumericalValue = (int)((NumericalValue & ~0x0003) | (value << 0));

				var propertyChanged = PropertyChanged;
				if (propertyChanged != null)
				{
					propertyChanged(this, new PropertyChangedEventArgs(@"LimitBitField"));
					propertyChanged(this, new PropertyChangedEventArgs(@"LimitBitFieldNumerical"));
				}
			}
		}

		/// <summary>
		/// Gets and sets the numerical (integer) value of the quality.
		/// </summary>
		/// <value>
		/// A 16-bit signed integer representing the current quality. The default value is 0.
		/// </value>
		/// <remarks>
		/// The default (and the most common) value which you can assign to the property is 192, representing Good quality.
		/// </remarks>
		[DataMember]
		[DefaultValue(DefaultNumericalValue)]
		[Description(@"The numerical (integer) value of the quality.")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public int NumericalValue
		{
			get
			{
				return (int)_internalValue;
			}
			set
			{
				// The integer passes through the implicit conversion to DAQuality, and so through
				// DAQualitiesUtilities.FromInt32, before it is stored. Any value the
				// NumericalValue setter takes is normalized the same way as in the int
				// constructor.
				_internalValue = (DAQualities)(DAQuality)value;

				var propertyChanged = PropertyChanged;
				if (propertyChanged != null)
					propertyChanged(this, new PropertyChangedEventArgs(@"NumericalValue"));
			}
		}

		/// <summary>
		/// Gets the quality bit field, also known as Major Quality.
		/// </summary>
		/// <value>
		/// One of <see cref="DAQualityChoice"/> constants.
		/// </value>
		/// <remarks>Could also be get using Visual Basic-specific expression <c>(Quality And &amp;HC0)</c>.</remarks>
		[DefaultValue(DAQualityChoice.Bad)]
		[Description(@"Gets the QualityChoice bit field.")]
		[SuppressMessage("BriviNex.VSI", @"CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_QualityChoice")]
		[XmlIgnore]
		public DAQualityChoice QualityChoiceBitField
		{
			get { return DAQualityChoiceUtilities.FromInt32(QualityChoiceBitFieldNumerical); }
		}

		/// <summary>
		/// Gets the numerical value of the quality bit field.
		/// </summary>
		/// <value>
		/// The value occupying the highest 2 bits of the quality bit field.
		/// </value>
		internal int QualityChoiceBitFieldNumerical
		{
			get
			{
				// Bits 6 and 7 hold the quality choice. For 192 this gives 3.
				return (NumericalValue & 0x00C0) >> 6;
			}
		}

		/// <summary>
		/// Gets and sets the Status bit field of the OPC DataAccess item's Quality.
		/// </summary>
		/// <value>
		/// One of <see cref="DAStatusChoice"/> constants.
		/// </value>
		/// <remarks>
		/// This property combines components of the Quality and Substatus fields, mainly for convenience.
		/// </remarks>
		[DefaultValue(DAStatusChoice.BadNonspecific)]
		[Description(@"Gets the Status bit field (Quality and Substatus).")]
		[SuppressMessage("BriviNex.VSI",  @"CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[ValidValue(DAStatusChoice.BadNonspecific)]
		[ValidValue(DAStatusChoice.GoodNonspecific)]
		[ValidValue(DAStatusChoice.LastKnown)]
		[ValidValue(DAStatusChoice.UncertainNonspecific)]
		[XmlIgnore]
		public DAStatusChoice StatusBitField
		{
			get { return DAStatusChoiceUtilities.FromInt32(StatusBitFieldNumerical); }
			// The enum value is written as its integer into bits 2 through 7.
			set { StatusBitFieldNumerical = (int)value; }
		}

		/// <summary>
		/// Gets and sets the numerical value of the Status bit field.
		/// </summary>
		/// <value>
		/// The value occupying bits 3 through 8.
		/// </value>
		[XmlIgnore]
		internal int StatusBitFieldNumerical
		{
			get
			{
				// The status spans the quality choice bits and the sub-status bits. For 192, (192
				// & 0xFC) >> 2 gives 48.
				return (NumericalValue & 0x00FC) >> 2;
			}
			set
			{
				// Only bits 2 through 7 (mask 0xFC) are replaced, so the limit bits (0 and 1) and
				// anything above bit 7 are left as they were. For example, a status of 48 on a
				// value of 1 gives 193.
				NumericalValue = NumericalValue & ~0x00FC | (value << 2);

				var propertyChanged = PropertyChanged;
				if (propertyChanged != null)
				{
					propertyChanged(this, new PropertyChangedEventArgs(@"StatusBitField"));
					propertyChanged(this, new PropertyChangedEventArgs(@"StatusBitFieldNumerical"));
				}
			}
		}

		internal StatusInfo StatusInfo
		{
			get
			{
				// Bad is checked before Uncertain, and any quality choice that is neither of these
				// is reported as Good.
				if (IsBad)
					return StatusInfo.Bad;
				if (IsUncertain)
					return StatusInfo.Uncertain;
				return StatusInfo.Good;
			}
		}
		#endregion
	}
}
