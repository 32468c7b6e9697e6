using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Implementation = BriviNex.EasyOpc.DataAccess.Implementation;
using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.Formatting;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;


namespace BriviNex.EasyOpc.DataAccess
{
	#region DAQuality structure

	/// <summary>
	/// Represents the quality state for an item's data value.
	/// </summary>
	/// <remarks>
	/// <para>
	/// OPC Data Access quality and its "extended" version (exposed through numerical value and the property
	/// <see cref="InternalValue"/>) each inform about the correctness of the data:
	/// it promotes reading of the value only if the quality is good;
	/// it suggests caution when reading if the quality is uncertain,
	/// or it prohibits use of the value at all if the quality is bad.
	/// </para>
	/// <para>
	/// More details about quality are specified in the OPC Data Access specification.
	/// </para>
	/// </remarks>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._DAQuality))]
	#region Attributes - EasyOPC ComTypes
	[ComVisible(true)]
	#endregion
	[Description("Represents the quality state for an item's data value.")]
	[DesignableAttribute]
	[DisplayName("OPC-DA Quality")]
	[Guid("71BD12A4-51C0-4CE2-9ADA-B046D638DE9D")]
	#region Attributes - UnitTestLib support
	[Instances("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, "
		+ "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, "
		+ "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	#endregion
	[TypeConverter(typeof(Implementation.DAQualityTypeConverter))]
	#pragma warning disable 612, 618
	public sealed class DAQuality : Info, ComTypes._DAQuality, IFormattable, INotifyPropertyChanged, IStandardNamed
	#pragma warning restore 612, 618
	{
		#region Constants

		/// <summary>
		/// The default value of the <see cref="InternalValue"/> property.
		/// </summary>
		public const DAQualities DefaultInternalValue = DAQualities.BadNonspecific;

		/// <summary>
		/// The default value of the <see cref="NumericalValue"/> property.
		/// </summary>
		public const int DefaultNumericalValue = 0;
		#endregion

		#region Constructors

		#region Constructors - Default
		/// <summary>
		/// Constructor.
		/// </summary>
		public DAQuality()
			: this(DefaultInternalValue)
		{
		}
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="quality">Object to perform copying from.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="quality"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAQuality([NotNull] DAQuality quality)
			: this((int) Always.PassThroughNonNull(quality, nameof(quality)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="internalValue">Internal value to be set.</param>
		public DAQuality(DAQualities internalValue)
		{
			// The value is stored without a range check. Only the int paths validate the 0 to 0xff
			// range.
			_internalValue = internalValue;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="qualityChoice">Quality choice to be set.</param>
		public DAQuality(DAQualityChoice qualityChoice)
		{
			// The field must hold a value before the bit-field setters run, because each setter
			// reads NumericalValue and replaces only its own bits. The bits that are not set here
			// are therefore taken from BadNonspecific.
			_internalValue = DAQualities.BadNonspecific;
			this.SetQualityAndSubStatus(qualityChoice);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="statusChoice">Status choice to be set.</param>
		/// <param name="limitChoice">Limit choice to be set.</param>
		public DAQuality(DAStatusChoice statusChoice, DALimitChoice limitChoice)
		{
			// This starting value provides the bits that neither setter below replaces. The status
			// and limit setters touch disjoint bits, so their order does not matter.
			_internalValue = DAQualities.BadNonspecific;
			this.StatusBitField = statusChoice;
			this.LimitBitField = limitChoice;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="statusChoice">Status choice to be set.</param>
		public DAQuality(DAStatusChoice statusChoice)
			: this(statusChoice, DALimitChoice.LimitOk)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="numericalValue">Numerical value to be set.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="numericalValue"/> is outside the valid range of values (between 0 and 0xff).
		/// </exception>
		public DAQuality(int numericalValue)
			: this(DAQualitiesUtilities.FromInt32(numericalValue))
		{
		}
		#endregion

		#region Constructors - Serialization
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> object.</param>
		/// <param name="context"><see cref="StreamingContext"/> object.</param>
		private DAQuality([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The value is restored through the property setter, so a stored number outside the
			// valid range fails here. The event has no subscribers at this point, because its
			// backing field is NonSerialized.
			this.NumericalValue = info.GetInt32("NumericalValue");
		}
		#endregion

		#region Public properties

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static DAQuality Default
		{
			// A new instance is returned on each access, so changing one Default cannot affect
			// another.
			get { return new DAQuality(); }
		}
		#endregion

		#region Public methods

		#region Methods - Operators
		/// <summary>
		/// Determines whether two objects are equal.
		/// </summary>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		/// <returns>True if the objects are equal</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static bool operator ==([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
		{
			// The casts to object force reference comparison, so this operator does not call
			// itself again. Two nulls count as equal here.
			if ((object) left == (object) right)
				return true;
			// Exactly one side is null at this point, so the two are unequal, and Equals is never
			// reached with a null argument.
			if (((object) left == null) || ((object) right == null))
				return false;
			return left.Equals(right);
		}

		/// <summary>
		/// Determines whether the objects are not equal.
		/// </summary>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		/// <returns>True if the objects are not equal.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static bool operator !=([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Implicit conversion from DAQuality to Int32.
		/// </summary>
		/// <param name="quality">The DAQuality object instance.</param>
		/// <returns>
		/// The value of the NumericalValue property of <paramref name="quality"/>.
		/// If <paramref name="quality"/> is <b>null</b> (<b>Nothing</b> in Visual Basic), the result is undefined.
		/// </returns>
		#pragma warning disable CA2225
		public static implicit operator int([CanBeNull] DAQuality quality)
		{
			return ToInt32(quality);
		}
		#pragma warning restore CA2225

		/// <summary>
		/// Implicit conversion from Int32 to DAQuality.
		/// </summary>
		/// <param name="quality">The quality Int32 value.</param>
		/// <returns>A new "mapped" object of type DAQuality.</returns>
		[NotNull]
		#pragma warning disable CA2225
		public static implicit operator DAQuality(int quality)
		{
			return FromInt32(quality);
		}
		#pragma warning restore CA2225

		/// <summary>
		/// Implicit conversion from DAQualities to DAQuality.
		/// </summary>
		/// <param name="internalValue">The DAQualities value.</param>
		/// <returns>A new object of type DAQuality, constructed with <paramref name="internalValue"/>.</returns>
		[NotNull]
		#pragma warning disable CA2225
		public static implicit operator DAQuality(DAQualities internalValue)
		{
			return FromDAQualities(internalValue);
		}
		#pragma warning restore CA2225

		/// <summary>
		/// Implicit conversion from DAQuality to DAQualities.
		/// </summary>
		/// <param name="quality">The DAQuality object instance.</param>
		/// <returns>
		/// The value of the InternalValue property of <paramref name="quality"/>.
		/// If <paramref name="quality"/> is <b>null</b> (<b>Nothing</b> in Visual Basic), the result is undefined.
		/// </returns>
		#pragma warning disable CA2225
		public static implicit operator DAQualities([CanBeNull] DAQuality quality)
		{
			return ToDAQualities(quality);
		}
		#pragma warning restore CA2225
		#endregion

		/// <summary>
		/// Converts an instance of type DAQualities to an instance of type <see cref="DAQuality"/>.
		/// </summary>
		/// <param name="internalValue">The value to convert.</param>
		/// <returns>A <see cref="DAQuality"/> initialized with <paramref name="internalValue"/>.</returns>
		/// <remarks>
		/// <para>
		/// Implements the implicit conversion operator from DAQualities to DAQuality.
		/// Given that there are no other functional differences between DAQualities and DAQuality,
		/// this method is meant to be used when this implicit conversion cannot be used,
		/// like in Visual Basic for example.
		/// </para>
		/// </remarks>
		[NotNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static DAQuality FromDAQualities(DAQualities internalValue)
		{
			return new DAQuality(internalValue);
		}

		/// <summary>
		/// Converts an instance of type Int32 to an instance of type <see cref="DAQuality"/>.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A <see cref="DAQuality"/> initialized with <paramref name="value"/>.</returns>
		/// <remarks>
		/// <para>
		/// Implements the implicit conversion operator from Int32 to DAQuality.
		/// This method is meant to be used when this implicit conversion cannot be used,
		/// like in Visual Basic for example.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="value"/> is outside the valid range of values for this class (between 0 and 0xff).
		/// </exception>
		[NotNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static DAQuality FromInt32(int value)
		{
			return new DAQuality(value);
		}

		/// <summary>
		/// Converts the specified DAQuality object instance to a DAQualities value.
		/// </summary>
		/// <param name="quality">The DAQuality object instance to convert.</param>
		/// <returns>
		/// The value of the InternalValue property of <paramref name="quality"/>.
		/// </returns>
		/// <remarks>
		/// <para>
		/// Implements the implicit conversion operator from DAQuality into DAQualities.
		/// Given that there are no other functional differences between DAQualities and DAQuality,
		/// this method is meant to be used when this implicit conversion cannot be used,
		/// like in Visual Basic for example.
		/// </para>
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static DAQualities ToDAQualities([CanBeNull] DAQuality quality)
		{
			// A null instance converts to BadNonspecific rather than throwing, so both implicit
			// conversions out of DAQuality give that value for null.
			return quality != null ? quality.InternalValue : DAQualities.BadNonspecific;
		}

		/// <summary>
		/// Converts the specified DAQuality object instance to an Int32 value.
		/// </summary>
		/// <param name="quality">The DAQuality object instance to convert.</param>
		/// <returns>The value of the NumericalValue property of <paramref name="quality"/>.</returns>
		/// <remarks>
		/// <para>
		/// Implements the implicit conversion operator from DAQuality into Int32.
		/// This method is meant to be used when this implicit conversion cannot be used,
		/// like in Visual Basic for example.
		/// </para>
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static int ToInt32([CanBeNull] DAQuality quality)
		{
			return (int) ToDAQualities(quality);
		}
		#endregion

		/// <summary>
		/// Returns the <see cref="INamedValues"/> object with names of the standard values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		#region Implementation
		private static INamedValues StandardNamedValues
		{
			// The name table is built on first use and then shared by all instances.
			get { return InitializeStandardNamedValues.Value; }
		}
		#endregion

		#region Invariants
		#pragma warning disable 169
		[UsedImplicitly]
		#pragma warning restore 169
		private static void ClassInvariant()
		{
		}
		#endregion

		/// <summary>
		/// Finds and returns the symbolic name of the given quality value in the standard name space.
		/// </summary>
		/// <param name="quality">Quality value to find the symbolic name for.</param>
		/// <param name="standardName">Standard symbolic name associated with the quality,
		/// or <b>null</b> is returned.</param>
		/// <returns>
		/// <b>true</b> if the symbolic name was found.
		/// <b>false</b> if no symbolic name is known for the value in the given name space.
		/// </returns>
		#region Implementation
		[ContractAnnotation("=> true, standardName:notnull; => false, standardName:null")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		private static bool FindStandardName(DAQualities quality, [CanBeNull] out string standardName)
		{
			return StandardNamedValues.FindName(quality, out standardName);
		}

		/// <summary>
		/// Finds and returns the quality value associated with the given standard symbolic name.
		/// </summary>
		/// <param name="name">Symbolic name to convert back to the quality value.</param>
		/// <param name="quality">Quality value associated with the symbolic name in the standard name space,
		/// or <see cref="DAQualities.BadNonspecific"/> is returned.</param>
		/// <returns>
		/// <b>true</b> if the name has been found and a quality calue was obtained in the standard name space.
		/// <b>false</b> if no such symbolic name is known in the given name space.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		private static bool FindStandardQuality([NotNull] string name, out DAQualities quality)
		{
			object internalValue;
			// On failure the out value is set to BadNonspecific, so callers never see an undefined
			// quality.
			if (!StandardNamedValues.FindValue(name, out internalValue))
			{
				quality = DAQualities.BadNonspecific;
				return false;
			}
			// The table is built from DAQualities, so the boxed value unboxes directly to that
			// type.
			quality = (DAQualities) internalValue;
			return true;
		}
		#endregion

		#region Properties, alphabetically

		/// <summary>
		/// Determines whether a valid data value is carried with this quality.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(false)]
		[Description("Determines whether a valid data value is carried with this quality.")]
		[DisplayName("Carries Value")]
		public bool CarriesValue
		{
			// A bad quality normally means there is no usable value. LastKnown is the one bad
			// status that still carries a value, presumably the last one known.
			get { return (!this.IsBad || (this.StatusBitField == DAStatusChoice.LastKnown)); }
		}

		/// <summary>
		/// The numerical (integer) value of the quality.
		/// The same as the <see cref="NumericalValue"/> property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Normally, you would rather use the <see cref="NumericalValue"/> property, unless you really
		/// specifically query the value of the internal bit field.
		/// </para>
		/// </remarks>
		[DefaultValue(DefaultInternalValue)]
		[Description("The numerical (integer) value of the quality.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Internal Value")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[XmlIgnore]
		// ReSharper disable once MemberCanBePrivate.Global
		public DAQualities InternalValue
		{
			get { return _internalValue; }
			set
			{
				_internalValue = value;
				// This notifies only InternalValue, although NumericalValue and the bit fields
				// derived from it change too.
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InternalValue"));
			}
		}

		/// <summary>
		/// Determines whether the Quality (QualityChoice) is Bad.
		/// If <b>true</b>, it should not be used without further checks.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(true)]
		[Description("Determines whether the Quality (QualityChoice) is Bad.")]
		[DisplayName("Is Bad")]
		public bool IsBad
		{
			get { return this.QualityChoiceBitField == DAQualityChoice.Bad; }
		}

		/// <summary>
		/// Determines whether the Quality (QualityChoice) is Good.
		/// If <b>true</b>, it fine to use it.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(false)]
		[Description("Determines whether the Quality (QualityChoice) is Good.")]
		[DisplayName("Is Good")]
		public bool IsGood
		{
			get { return this.QualityChoiceBitField == DAQualityChoice.Good; }
		}

		/// <summary>
		/// Determines whether the Quality (QualityChoice) is Uncertain.
		/// If <b>true</b>, you may consider double-checking and issuing a warning to the user.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(false)]
		[Description("Determines whether the Quality (QualityChoice) is Uncertain.")]
		[DisplayName("Is Uncertain")]
		public bool IsUncertain
		{
			get { return this.QualityChoiceBitField == DAQualityChoice.Uncertain; }
		}

		/// <summary>
		/// Gets the Limit bit field.
		/// </summary>
		[DefaultValue(DALimitChoice.LimitOk)]
		[Description("Gets the Limit bit field.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Limit Bit-field")]
		[PropertyBehavior(true)]
		[ValidValue(DALimitChoice.LimitConst)]
		[ValidValue(DALimitChoice.LimitHigh)]
		[ValidValue(DALimitChoice.LimitLow)]
		[ValidValue(DALimitChoice.LimitOk)]
		[XmlIgnore]
		// ReSharper disable once MemberCanBePrivate.Global
		public DALimitChoice LimitBitField
		{
			get { return (DALimitChoice) this.LimitBitFieldNumerical; }
			set { this.LimitBitFieldNumerical = (int) value; }
		}

		/// <summary>
		/// The numerical (integer) value of the quality.
		/// (Same as the <see cref="InternalValue"/> property.)
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultNumericalValue)]
		[Description("The numerical (integer) value of the quality.")]
		[DisplayName("Numerical Value")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public int NumericalValue
		{
			get { return (int) _internalValue; }
			// The int goes through the implicit int-to-DAQuality conversion, which goes through
			// the DAQuality(int) constructor and its range check, and then back to DAQualities. A
			// value outside 0 to 0xff therefore throws here instead of being stored.
			set { _internalValue = (DAQuality) value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NumericalValue")); }
		}

		/// <summary>
		/// Gets the QualityChoice bit field.
		/// </summary>
		[DefaultValue(DAQualityChoice.Bad)]
		[Description("Gets the QualityChoice bit field.")]
		[DisplayName("Quality Choice Bit-field")]
		[XmlIgnore]
		// ReSharper disable once MemberCanBePrivate.Global
		// ReSharper disable once UnusedMember.Global
		public DAQualityChoice QualityChoiceBitField
		{
			// The two bits are cast without a check. Any value from 0 to 3 may come out, including
			// ones that none of the Is properties match.
			get { return DAQualityChoiceUtilities.FromInt32(this.QualityChoiceBitFieldNumerical); }
		}

		/// <summary>
		/// Gets the Status bit field (Quality and Substatus).
		/// </summary>
		[DefaultValue(DAStatusChoice.BadNonspecific)]
		[Description("Gets the Status bit field (Quality and Substatus).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Status Bit-field")]
		[PropertyBehavior(true)]
		[ValidValue(DAStatusChoice.BadNonspecific)]
		[ValidValue(DAStatusChoice.GoodNonspecific)]
		[ValidValue(DAStatusChoice.LastKnown)]
		[ValidValue(DAStatusChoice.UncertainNonspecific)]
		[XmlIgnore]
		// ReSharper disable once MemberCanBePrivate.Global
		public DAStatusChoice StatusBitField
		{
			get { return DAStatusChoiceUtilities.FromInt32(this.StatusBitFieldNumerical); }
			set { this.StatusBitFieldNumerical = (int) value; }
		}

		#endregion

		#region Object methods

		/// <summary>
		/// Determines whether two objects are equal.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if the objects are equal.</returns>
		public override bool Equals(object obj)
		{
			// The exact runtime type must match. The class is sealed, so this only rejects objects
			// of other types.
			if ((obj == null) || (GetType() != obj.GetType()))
				return false; // object cannot be of other class
			DAQuality other = (DAQuality) obj;
			return this.Equals(other);
		}

		/// <summary>
		/// Gets the hash code for the object, suitable for use in hashing algorithms and data structures like a hash
		/// table.
		/// </summary>
		/// <returns>The hash code for the object.</returns>
		public override int GetHashCode()
		{
			// The hash is taken from the same field that Equals compares, so equal qualities hash
			// alike.
			return _internalValue.GetHashCode();
		}
		#endregion

		#region Other methods

		/// <summary>
		/// Sets the OPC DA quality and substatus fields of the quality.
		/// </summary>
		/// <param name="qualityChoice">The quality choice to set (Bad, Good, Uncertain).</param>
		/// <param name="subStatus">The substatus value to set.</param>
		#region Implementation
		#pragma warning disable CA1062
		#endregion
		#region Implementation
		public void SetQualityAndSubStatus(DAQualityChoice qualityChoice, short subStatus)
		#pragma warning restore CA1062
		#endregion
		{
			// Contract
			Always.Requires((((int) qualityChoice) >= 0x0) && (((int) qualityChoice) <= 0x3),
				nameof(qualityChoice));
			// The substatus must fit in four bits, because it is packed directly under the quality
			// in the status field.
			Always.Requires<ArgumentOutOfRangeException>((subStatus >= 0x0) && (subStatus <= 0xF),
				nameof(subStatus));
			// This builds the 6-bit status field with the quality above the four substatus bits.
			// For example, quality 3 and substatus 0 give (3 << 4) | 0 = 0x30, which the status
			// setter then stores as 0xC0 in the full value.
			int newStatusBitFieldNumerical = (((ushort) ((int) qualityChoice)) << 4) | ((ushort) subStatus);
			// This goes through StatusBitField, so the limit bits already in the value stay as
			// they were.
			this.StatusBitField = DAStatusChoiceUtilities.FromInt32(newStatusBitFieldNumerical);
			var handler = PropertyChanged;
			if (handler != null)
			{
				// Subscribers are told about both the quality and the status, since one write
				// changes both. The handler is copied first so that an unsubscribe during the call
				// cannot leave it null.
				handler(this, new PropertyChangedEventArgs("QualityChoice"));
				handler(this, new PropertyChangedEventArgs("StatusBitField"));
			}
		}

		/// <summary>
		/// Sets the OPC DA quality field of the quality, leaving substatus unmodified (zero).
		/// </summary>
		/// <param name="qualityChoice">The quality choice to set (Bad, Good, Uncertain).</param>
		#region Implementation
		#pragma warning disable CA1062
		#endregion
		#region Implementation
		public void SetQualityAndSubStatus(DAQualityChoice qualityChoice)
		#pragma warning restore CA1062
		#endregion
		{
			// Substatus zero is the nonspecific substatus for the chosen quality.
			this.SetQualityAndSubStatus(qualityChoice, 0);
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents this instance.</returns>
		[NotNull]
		public override string ToString()
		{
			return this.ToString(null);
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents this instance using the specified format.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents this instance.</returns>
		public string ToString(string format)
		{
			return this.ToString(format, null);
		}
		#endregion

		#region Cloning
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
		[NotNull]
		public override object Clone()
		{
			return DeepClone();
		}
		#endregion

		#region Explicit interface implementation - System.IFormattable

		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents this instance.</returns>
		#region Implementation
		#pragma warning disable CA1062
		#endregion
		#region Implementation
		public string ToString(string format, IFormatProvider formatProvider)
		#pragma warning restore CA1062
		#endregion
		{
			// All text forms go through one shared formatter. A null format and a null provider
			// are passed on as they are.
			return Formatter.Format(format, this, formatProvider);
		}
		#endregion

		#region Explicit interface implementation - INotifyPropertyChanged

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		[Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Explicit interface implementation - ISerializable
		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> object to populate with data</param>
		/// <param name="context">The destination for this serialization (see<see cref="StreamingContext"/>).</param>
		#region Implementation
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose",
			Justification = "Implementing the official .NET serialization pattern.")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		#endregion
		{
			// Contract
			Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);

			// The key must match the one read by the serialization constructor.
			info.AddValue("NumericalValue", this.NumericalValue);
		}
		#endregion

		#region Explicit interface implementation - ComTypes._DAQuality

		#region Explicit interface implementation - ComTypes._DAQuality properties
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		System.String ComTypes._DAQuality.DisplayString
		{
			// COM clients get the same text as ToString().
			get { return ToString(); }
		}

		/// <summary>
		/// Gets the standard symbolic name of the value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		#region Implementation
		#region Attributes
		[InvalidValue((string) null, typeof(ArgumentNullException))]
		[InvalidValue("unk", typeof(ArgumentException))]
		[PropertyBehavior(false)]
		[ValidValue("")]
		[ValidValue("Null")]
		[ValidValue("None")]
		[ValidValue("Value")]
		#endregion
		System.String ComTypes._DAQuality.StandardName
		#endregion
		{
			get { return this.StandardName; }
			// A null arriving through COM becomes an empty string. An empty string is a no-op in
			// the setter, so null does not throw on this path.
			set { this.StandardName = value ?? ""; }
		}
		#endregion

		#region Explicit interface implementation - ComTypes._DAQuality methods
		System.Type ComTypes._DAQuality.GetType()
		{
			return GetType();
		}
		#endregion
		#endregion
		#region Properties - BaseLib
		/// <summary>
		/// A symbolic name of the current DAQuality if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		[Category("(Cataloguing)")]
		#region Attributes - Operation
		[DefaultValue("BadNonspecific")]
		[Description("A symbolic name of the current DAQuality if it has a standard name. Empty otherwise.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Standard Name")]
		[IgnoreDataMember]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		#endregion
		#region Attributes - UnitTestLib support
		[InvalidValue((string) null, typeof(ArgumentNullException))]
		[InvalidValue("unk", typeof(ArgumentException))]
		[ValidValue("")]
		[ValidValue("BadNonspecific")]
		[ValidValue("GoodNonspecific")]
		[ValidValue("LastKnown")]
		[ValidValue("UncertainNonspecific")]
		#endregion
		#region Attributes - ComponentModel
		[XmlIgnore]
		#endregion
		// ReSharper disable once MemberCanBePrivate.Global
		public string StandardName
		{
			get
			{
				string standardName;
				// The instance converts implicitly to DAQualities for the lookup. A value with no
				// standard name reads as an empty string, never null.
				return FindStandardName(this, out standardName) ? standardName : "";
			}
			set
			{
				// Contract
				Always.RequiresNotNull(value, nameof(value));

				// An empty name is ignored and leaves the value unchanged, so writing back an
				// empty StandardName that was read from an unnamed value is harmless.
				if (string.IsNullOrEmpty(value))
					return;
				string oldStandardName = this.StandardName;
				// An unchanged name returns early, without reassigning the value or raising change
				// notifications.
				if (value == oldStandardName)
					return;

				DAQualities quality;
				if (!FindStandardQuality(value, out quality))
				{
					// An unknown name throws and leaves the current value untouched.
					throw new ArgumentException(
						string.Format(CultureInfo.CurrentCulture,
							"The string \"{0}\" is not a name of any standard DAQuality.",
							value), nameof(value));
				}
				// The assignment goes through InternalValue so that subscribers get a change
				// notification.
				this.InternalValue = quality;
			}
		}
		#endregion

		#region Private fields
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DAQualities _internalValue;
		#endregion

		#region Internal properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int QualityChoiceBitFieldNumerical
		{
			// The quality occupies the top two bits, 6 and 7. For example, 0xC0 gives (0xC0 &
			// 0xC0) >> 6 = 3.
			get { return (this.NumericalValue & 0xC0) >> 6; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlIgnore]
		internal int StatusBitFieldNumerical
		{
			get
			{
				// The status field is bits 2 to 7: the quality in the top two bits of the field
				// and the substatus in the lower four. It is returned shifted down, so 0xC0 reads
				// as 0x30.
				return (this.NumericalValue & 0xFC) >> 2;
			}

			set
			{
				// Only bits 2 to 7 are replaced, so the limit bits in 0 and 1 survive a status
				// change. For example, status 0x30 with limit 3 gives (x & ~0xFC) | 0xC0 = 0xC3.
				this.NumericalValue = (this.NumericalValue & ~0xFC) | (value << 2);
				var handler = PropertyChanged;
				if (handler != null)
				{
					// Both the enum view and the numerical view of the status change together, so
					// both names are raised.
					handler(this, new PropertyChangedEventArgs("StatusBitField"));
					handler(this, new PropertyChangedEventArgs("StatusBitFieldNumerical"));
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlIgnore]
		internal int LimitBitFieldNumerical
		{
			get { return this.NumericalValue & 0x03; }
			set
			{
				// The arithmetic is done as unsigned so that the ~0x03U mask keeps bits 2 and up,
				// status and quality included, while the limit is written into bits 0 and 1.
				this.NumericalValue = (int) (((uint) this.NumericalValue & ~0x03U) | (uint) value);
				var handler = PropertyChanged;
				if (handler != null)
				{
					// Both the enum view and the numerical view of the limit change together.
					handler(this, new PropertyChangedEventArgs("LimitBitField"));
					handler(this, new PropertyChangedEventArgs("LimitBitFieldNumerical"));
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal BriviNex.BaseLib.Data.StatusInfo StatusInfo
		{
			get
			{
				// Bad is tested before Uncertain, and anything that is neither one is reported as
				// Good.
				if (IsBad)
					return BriviNex.BaseLib.Data.StatusInfo.Bad;
				if (IsUncertain)
					return BriviNex.BaseLib.Data.StatusInfo.Uncertain;
				return BriviNex.BaseLib.Data.StatusInfo.Good;
			}
		}
		#endregion

		#region Private methods

		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// An absent NumericalValue element falls back to DefaultNumericalValue instead of
			// failing. The value goes through the setter and its range check.
			this.NumericalValue = XmlReaderExtension.ReadElementContentAsIntWithDefault(
				reader, "NumericalValue", this.XmlNs, DefaultNumericalValue);
		}

		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The default is passed so the writer and the reader above agree on how the default
			// value is handled.
			XmlWriterExtension.WriteElementStringAsIntWithDefault(
				writer, "NumericalValue", this.XmlNs, this.NumericalValue, DefaultNumericalValue);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			get { return ObjectUtilities.DataContractStaticNamespace<DAQuality>(this); }
		}

		#region DeepClone (priority 0)
		/// <summary>
		/// Deep-copies the current instance.
		/// </summary>
		/// <returns>A deep copy of the current instance.</returns>
		[NotNull]
		private DAQuality DeepClone()
		{
			// The copy is made through the copy constructor, which copies the single stored value.
			// A quality has no other state to deep-copy.
			return new DAQuality(this);
		}
		#endregion

		#region Equals (priority 0)
		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>True if the specified object is equal to the current object.</returns>
		/// <remarks>
		/// <para>
		/// This method is used by <b>Equals(object)</b> and <b>operator==()</b> to do the actual comparison.
		/// </para>
		/// </remarks>
		#region Implementation
		#pragma warning disable CA1062
		#endregion
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private bool Equals([NotNull] DAQuality other)
		#pragma warning restore CA1062
		{
			return _internalValue == other._internalValue;
		}
		#endregion

		#region Invariants
		#pragma warning disable 169
		[UsedImplicitly]
		#pragma warning restore 169
		private void ObjectInvariant()
		{
		}
		#endregion
		#endregion

		#region Static field: Formatter
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly DAQualityFormatter Formatter = new DAQualityFormatter();
		#endregion

		#region Static field: InitializeStandardNamedValues
		/// <summary>
		/// The standard names are exactly the member names of the DAQualities enumeration. A name
		/// is a standard one only if a member with that name exists.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly Initialize<INamedValues> InitializeStandardNamedValues =
			new Initialize<INamedValues>(
				() =>
					new EnumNamedValues(typeof(DAQualities)));
		#endregion
	}
	#endregion

	#region DAQualityChoiceUtilities
	/// <summary>
	/// Provides utility methods for conversion between <see cref="DAQualityChoice"/> and other types.
	/// </summary>
	[ComVisible(false)]
	public static class DAQualityChoiceUtilities
	{
		/// <summary>
		/// Converts an instance of type Int32 to an instance of type <see cref="DAQualityChoice"/>.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A <see cref="DAQualityChoice"/> initialized with <paramref name="value"/>.</returns>
		public static DAQualityChoice FromInt32(int value)
		{
			// There is no range check. Callers pass the two quality bits, 0 to 3.
			return (DAQualityChoice) value;
		}
	}
	#endregion

	#region DAStatusChoiceUtilities
	/// <summary>
	/// Provides utility methods for conversion between <see cref="DAStatusChoice"/> and other
	/// types.
	/// </summary>
	[ComVisible(false)]
	public static class DAStatusChoiceUtilities
	{
		/// <summary>
		/// Converts an instance of type Int32 to an instance of type <see cref="DAStatusChoice"/>.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A <see cref="DAStatusChoice"/> initialized with <paramref name="value"/>.</returns>
		public static DAStatusChoice FromInt32(int value)
		{
			// There is no range check. Callers pass the six status bits, 0 to 0x3F.
			return (DAStatusChoice) value;
		}
	}
	#endregion
}
