using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Formatting;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    ///   Represents OPC-DA data value quality state.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This class can also be used in Classic COM applications, and is marked as such.
    ///     However, you may also want to use <see cref="DAQualities"/> enum type that only carries
    ///     the integer value of the quality, but holds no additional methods.
    ///   </para>
    /// </remarks>
    [Serializable, System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(_DAQuality))]
    [System.Runtime.InteropServices.Guid("71BD12A4-51C0-4CE2-9ADA-B046D638DE9D")]
    [System.ComponentModel.DisplayName("OPC-DA Quality")]
    [System.ComponentModel.Description("Represents the quality state for an item's data value.")]
    [Designable]
    [TypeConverter(typeof(DAQualityTypeConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, " +
               "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DAQuality : Info, _DAQuality, IFormattable, INotifyPropertyChanged, IStandardNamed
    {
        #region Public CLR Interface

        #region Identification

        /// <summary>
        /// A symbolic name of the current value if it has a standard name. Empty otherwise.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///   The value being set is <see langword="null"/>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///   The value being set is not a standard name.
        /// </exception>
        [Category("(Cataloguing)")]
        [DefaultValue("BadNonspecific")]
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Standard Name")]
        [IgnoreDataMember]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [ValidValue("")]
        [ValidValue("BadNonspecific")]
        [ValidValue("GoodNonspecific")]
        [ValidValue("LastKnown")]
        [ValidValue("UncertainNonspecific")]
        [PropertyBehavior(false)]
        public string StandardName
        {
            [ThrowsNothing]
            get
            {
                // FindStandardName receives this object through the implicit conversion to
                // DAQualities, so the lookup uses the whole value including the limit bits; a
                // standard status with a non-zero limit therefore has no name and yields an empty
                // string.
                string standardName;
                return FindStandardName(this, out standardName) ? standardName : string.Empty;
            }
            [Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here, but an empty string is accepted and ignored, so assigning
                // the empty name that the getter returns for unnamed values leaves the quality
                // unchanged.
                Always.RequiresNotNull(value, "value");
                if (string.IsNullOrEmpty(value))
                    return;
                string oldValue = StandardName;
                // Assigning the current name is a no-op and raises no PropertyChanged event.
                if (value == oldValue)
                    return;
                DAQualities quality;
                // A name that matches no DAQualities member throws before anything changes, so a
                // failed assignment never alters the value.
                if (!FindStandardQuality(value, out quality))
                    throw new ArgumentException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            "The string \"{0}\" is not a name of any standard DAQuality.", value),
                        nameof(value)).SetErrorId("BriviNex.{9F2DD549}");
                // Going through InternalValue rather than the field raises PropertyChanged for
                // InternalValue only; no separate event is raised for StandardName.
                InternalValue = quality;
            }
        }

        #endregion // Identification

        #region Value

        /// <summary>
        /// Gets or sets the internal value of the quality.
        /// </summary>
        /// <value>
        /// The internal value of the quality.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">
        ///  The value is not a valid internal value of <see cref="DAQualities"/>.
        /// </exception>
        /// <remarks>
        ///  <para>
        ///    This property gets or sets the entire internal value including all bit-fields.
        ///    To manipulate individual parts of the <see cref="DAQuality"/> object, use the rest of properties.
        ///  </para>
        /// </remarks>
        [DefaultValue(DefaultInternalValue)]
        [Description("The numerical (integer) value of the quality.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Internal Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ValueLimits(
            DAQualities.BadNonspecific,
            (DAQualities) 65535)]
        public DAQualities InternalValue
        {
            [ThrowsNothing]
            get { return _internalValue; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // No range check runs here, so any DAQualities value is stored as given.
                _internalValue = value;
                // Only InternalValue is reported; listeners bound to derived properties such as
                // IsGood receive no event of their own.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InternalValue)));
            }
        }

        /// <summary>
        /// Gets or sets the numerical value of the quality.
        /// </summary>
        /// <value>
        /// The internal value of the quality.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">
        ///  The value is not a valid internal value of <see cref="DAQualities"/>.
        /// </exception>
        /// <remarks>
        ///  <para>
        ///    The numerical value is simply another representation of <see cref="InternalValue"/>, which is the
        ///    underlying storage for the value (bits).
        ///  </para>
        ///  <para>
        ///    This property gets or sets the entire internal value including all bit-fields.
        ///    To manipulate individual parts of the <see cref="DAQuality"/> object, use the rest of properties.
        ///  </para>
        /// </remarks>
        [DataMember]
        [DefaultValue(DefaultNumericalValue)]
        [Description("The numerical (integer) value of the quality.")]
        [DisplayName("Numerical Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValueLimits(0, 65535)]
        public int NumericalValue
        {
            [ThrowsNothing]
            get { return (int) _internalValue; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // All bit fields live in this single field; the status, limit and quality
                // properties are computed from it on every read.
                _internalValue = (DAQuality) value;
                // Only NumericalValue is reported here; the bit-field setters raise their own
                // events after calling this setter.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumericalValue)));
            }
        }

        /// <summary>
        ///  Gets the <see cref="DAStatusChoice"/> bit field part of the quality value.
        /// </summary>
        [DefaultValue(DAStatusChoice.BadNonspecific)]
        [Description("Gets the Status bit field (Quality and Substatus).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Status Bit-field")]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValueLimits(
            DAStatusChoice.BadNonspecific,
            (DAStatusChoice) 63)]
        [ValidValue(DAStatusChoice.BadNonspecific)]
        [ValidValue(DAStatusChoice.GoodNonspecific)]
        [ValidValue(DAStatusChoice.LastKnown)]
        [ValidValue(DAStatusChoice.UncertainNonspecific)]
        public DAStatusChoice StatusBitField
        {
            // Status occupies bits 2 to 7 of the numerical value, which is the quality field in
            // its top two bits and the substatus in its lower four.
            [ThrowsNothing]
            get { return DAStatusChoiceUtilities.FromInt32(this.StatusBitFieldNumerical); }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set { StatusBitFieldNumerical = (int) value; }
        }

        /// <summary>
        ///  Gets the <see cref="DAQualityChoice"/> bit field of the quality value.
        /// </summary>
        [DefaultValue(DAQualityChoice.Bad)]
        [Description("Gets the QualityChoice bit field.")]
        [DisplayName("Quality Choice Bit-field")]
        [XmlIgnore]
        [ThrowsNothing]
        public DAQualityChoice QualityChoiceBitField
        {
            // The result is always in 0 to 3 because only two bits are extracted.
            get { return DAQualityChoiceUtilities.FromInt32(this.QualityChoiceBitFieldNumerical); }
        }

        /// <summary>
        ///  Gets the <see cref="DALimitChoice"/> bit field of the quality value.
        /// </summary>
        [DefaultValue(DALimitChoice.LimitOk)]
        [Description("Gets the Limit bit field.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Limit Bit-field")]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValueLimits(
            DALimitChoice.LimitOk,
            DALimitChoice.LimitConst)]
        [ValidValue(DALimitChoice.LimitConst)]
        [ValidValue(DALimitChoice.LimitHigh)]
        [ValidValue(DALimitChoice.LimitLow)]
        [ValidValue(DALimitChoice.LimitOk)]
        public DALimitChoice LimitBitField
        {
            [ThrowsNothing]
            get { return (DALimitChoice) LimitBitFieldNumerical; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set { LimitBitFieldNumerical = (int) value; }
        }

        /// <summary>
        ///  Gets a value indicating whether the quality indicates a bad data value.
        /// </summary>
        [DefaultValue(true)]
        [Description(
            "Determines whether the Quality (QualityChoice) is Bad."
            )]
        [DisplayName("Is Bad")]
        [ThrowsNothing]
        [Category("Classification")]
        public bool IsBad
        {
            get { return QualityChoiceBitField == DAQualityChoice.Bad; }
        }

        /// <summary>
        ///  Gets a value indicating whether the quality indicates an uncertain data value.
        /// </summary>
        [DefaultValue(false)]
        [Description(
            "Determines whether the Quality (QualityChoice) is Uncertain."
            )]
        [DisplayName("Is Uncertain")]
        [ThrowsNothing]
        [Category("Classification")]
        public bool IsUncertain
        {
            get { return QualityChoiceBitField == DAQualityChoice.Uncertain; }
        }

        /// <summary>
        ///  Gets a value indicating whether the quality indicates a good data value.
        /// </summary>
        [DefaultValue(false)]
        [Description(
            "Determines whether the Quality (QualityChoice) is Good."
            )]
        [DisplayName("Is Good")]
        [ThrowsNothing]
        [Category("Classification")]
        public bool IsGood
        {
            get { return QualityChoiceBitField == DAQualityChoice.Good; }
        }

        /// <summary>
        ///  Gets a value indicating whether a valid data value is carried with this quality.
        /// </summary>
        [DefaultValue(false)]
        [Description(
            "Determines whether a valid data value is carried with this quality."
            )]
        [DisplayName("Carries Value")]
        [ThrowsNothing]
        [Category("Classification")]
        public bool CarriesValue
        {
            // A bad quality still carries a value when its status is LastKnown; every good or
            // uncertain quality carries one.
            get { return !IsBad || (this.StatusBitField == DAStatusChoice.LastKnown); }
        }

        #endregion // Value

        #endregion // Public CLR Interface

        #region Internal CLR Interface

        /// <summary>
        ///  Gets the <see cref="StatusInfo"/> value associated with this quality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal StatusInfo StatusInfo
        {
            [ThrowsNothing]
            get
            {
                // Bad is checked first, and anything that is neither bad nor uncertain counts as
                // Good, including the quality field value that matches none of the three named
                // choices.
                if (this.IsBad)
                    return StatusInfo.Bad;
                if (this.IsUncertain)
                    return StatusInfo.Uncertain;
                return StatusInfo.Good;
            }
        }

        /// <summary>
        ///  Gets or sets the status bit field of the quality value as <see cref="int"/>.
        /// </summary>
        /// <value>
        /// The status bit field of the quality value.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlIgnore]
        [ValueLimits(0, 63)]
        internal int StatusBitFieldNumerical
        {
            [ThrowsNothing]
            get { return ((NumericalValue & 252) >> 2); }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The old status bits are cleared, and the limit bits and any bits above 7 are
                // kept. The value is not masked, so a status above 63 spills into bits 8 and up;
                // for example 64 << 2 = 256.
                NumericalValue =
                    (NumericalValue & ~252) |
                    (value << 2);
                // These events are raised after NumericalValue has changed, so handlers see the
                // new value.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusBitField)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusBitFieldNumerical)));
            }
        }

        /// <summary>
        ///  Gets or sets the <see cref="DALimitChoice"/> bit field of the quality value as <see cref="int"/>.
        /// </summary>
        /// <value>
        /// The <see cref="DALimitChoice"/> bit field part of the quality value.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlIgnore]
        [ValueLimits(0, 3)]
        internal int LimitBitFieldNumerical
        {
            [ThrowsNothing]
            get { return (NumericalValue & 3); }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The value is not masked, so passing more than 3 sets status bits too; for
                // example 4 sets bit 2.
                NumericalValue = (NumericalValue & ~3) | value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LimitBitField)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LimitBitFieldNumerical)));
            }
        }

        /// <summary>
        ///  Gets the <see cref="DAQualityChoice"/> as <see cref="int"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        internal int QualityChoiceBitFieldNumerical
        {
            // Mask 192 is binary 11000000, the top two bits of the low byte; for example 0xC0
            // (192) >> 6 = 3.
            get { return ((NumericalValue & 192) >> 6); }
        }

        #endregion // Internal CLR Interface

        #region Constructors and Factory Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DAQuality"/> class.
        /// </summary>
        [ThrowsNothing]
        public DAQuality()
            : this(DAQualities.BadNonspecific)
        {
        }

        /// <summary>
        ///  Copy constructor.
        /// </summary>
        /// <param name="quality">
        ///  The quality to copy.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///   <paramref name="quality" /> is <see langword="null" />.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public DAQuality([NotNull] DAQuality quality)
            : this((int) Always.PassThroughNonNull(quality, nameof(quality)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAQuality"/> class.
        /// from a numeric (integer) value.
        /// </summary>
        /// <param name="numericalValue">
        /// The numeric value to use.
        /// </param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///   Invalid value of a sub-field is specified in <paramref name="numericalValue" />.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAQuality([ValueLimits(0, 65535)] int numericalValue)
            : this(DAQualitiesUtilities.FromInt32(numericalValue))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAQuality"/> class
        /// with an internal value.
        /// </summary>
        /// <param name="internalValue">
        /// The internal value to use.
        /// </param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///   Invalid value of a sub-field is specified in <paramref name="internalValue" />.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAQuality([ValueLimits(
            DAQualities.BadNonspecific,
            (DAQualities) 65535)
        ] DAQualities internalValue)
        {
            // No validation is done and no event is raised, since no handler can be attached yet.
            _internalValue = internalValue;
        }

        /// <summary>
        ///   Explicit constructor that assigns the quality part of the object.
        /// </summary>
        /// <param name="qualityChoice">
        ///   The quality part of value to assign.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        ///   Invalid value of <see cref="DAQualityChoice"/> is specified in <paramref name="qualityChoice" />.
        /// </exception>
        [Throws(typeof(InvalidEnumArgumentException))]
        public DAQuality(DAQualityChoice qualityChoice)
        {
            // Starting from BadNonspecific leaves the limit bits at zero, so only the status bits
            // are set by the following call.
            _internalValue = DAQualities.BadNonspecific;
            SetQualityAndSubStatus(qualityChoice);
        }

        /// <summary>
        ///  Explicit constructor that assigns all defining sub-parts of the object.
        /// </summary>
        /// <param name="statusChoice">
        ///  The status part of the quality.
        /// </param>
        /// <param name="limitChoice">
        ///  The limit part of the quality.
        /// </param>
        /// <exception cref="System.ArgumentException">
        ///  The specified combination of sub-parts is invalid.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///   Invalid value of any sub-field is specified in <paramref name="statusChoice" /> or <paramref name="limitChoice" />.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAQuality(
            [ValueLimits(
                DAStatusChoice.BadNonspecific,
                (DAStatusChoice) 63)]
            DAStatusChoice statusChoice,
            [ValueLimits(
                DALimitChoice.LimitOk,
                DALimitChoice.LimitConst)]
            DALimitChoice limitChoice)
        {
            // The status is assigned before the limit, and each setter keeps the bits it does not
            // own, so both fields end up combined.
            _internalValue = DAQualities.BadNonspecific;
            this.StatusBitField = statusChoice;
            this.LimitBitField = limitChoice;
        }

        /// <summary>
        ///  Explicit constructor that assigns partially defining sub-parts of the object.
        /// </summary>
        /// <param name="statusChoice">
        ///  The status part of the quality.
        /// </param>
        /// <exception cref="System.ArgumentException">
        ///  LimitNone limit specified, but this combination of status and limit is not valid and no other limit
        ///  information is supplied.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///   Invalid value of any sub-field is specified in <paramref name="statusChoice" />.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        public DAQuality(DAStatusChoice statusChoice)
            : this(statusChoice, DALimitChoice.LimitOk)
        {
        }

        /// <summary>
        ///   Deserialization constructor.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///   <paramref name="info" /> is <see langword="null" />.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        ///   A deserialization error occurred.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private DAQuality([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The setter raises PropertyChanged, but the event field is not serialized, so no
            // handler exists yet when this runs.
            this.NumericalValue = info.GetInt32("NumericalValue");
        }

        #endregion // Constructors and Factory Methods

        #region XML serialization

        /// <summary>
        /// Reads the XML element into this object.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> to read from. Note that the reader must be positioned at this object.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="reader"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="System.Xml.XmlException">
        ///  An XML parsing error occurred.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read first; it must match the order in WriteXmlElement.
            base.ReadXmlElement(reader);

            // An absent element falls back to DefaultNumericalValue (0), which is BadNonspecific
            // with the limit field LimitOk.
            this.NumericalValue = reader.ReadElementContentAsIntWithDefault(
                nameof(NumericalValue), this.XmlNs, DefaultNumericalValue);
        }

        /// <summary>
        /// Writes the XML element that represents this object.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> to write to.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///   <paramref name="writer" /> is <see langword="null" />.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        ///   The output stream is closed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The default value is passed along with the current value, presumably so a value of 0
            // may be omitted; the reader then restores 0 by the same default.
            writer.WriteElementStringAsIntWithDefault(
                nameof(NumericalValue), this.XmlNs, NumericalValue, DefaultNumericalValue);
        }

        /// <summary>
        /// Gets the namespace for XML serialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion // XML serialization

        #region Formatting

        /// <summary>
        ///  Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">
        ///  The format to use.
        /// </param>
        /// <param name="formatProvider">
        ///  The provider to use to format the value.
        /// </param>
        /// <returns>
        ///  The value of the current instance in the specified format.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return Formatter.Format(format, this, formatProvider);
        }

        #endregion // Formatting

        #region ToString overrides

        /// <summary>
        ///   Converts this instance to a human readable string.
        /// </summary>
        /// <returns>
        ///   A string composed of components of this instance.
        /// </returns>
        [ThrowsNothing]
        [NotNull]
        public override string ToString()
        {
            return this.ToString(null);
        }

        /// <summary>
        ///   Converts this instance to a human readable string using the given format.
        /// </summary>
        /// <param name="format">
        ///  The format to use.
        /// </param>
        /// <returns>
        ///   A string composed of components of this instance.
        /// </returns>
        [ThrowsNothing]
        public string ToString(string format)
        {
            return this.ToString(format, null);
        }

        #endregion // ToString overrides

        #region Comparison

        /// <summary>
        ///  Determines whether the specified <see cref="Object" />
        ///  is equal to the current <see cref="Object" />.
        /// </summary>
        /// <param name="obj">
        ///   The <see cref="Object" />
        ///   to compare with the current <see cref="Object" />.
        /// </param>
        /// <returns>
        ///  <see langword="true" /> if specified <paramref name="obj" />
        ///  is equal to the current <see cref="Object" />; otherwise, <see langword="false" />.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // An exact type check is used; since the class is sealed, it differs from an is-check
            // only for objects of other types.
            if (this.GetType() != obj.GetType())
                return false;
            DAQuality other = (DAQuality) obj;
            return this.Equals(other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />
        ///  is equal to the <see cref="DAQuality">this</see>.
        /// </summary>
        /// <param name="other">
        ///   The <see cref="Object" />
        ///   to compare with the current <see cref="Object" />.
        /// </param>
        /// <returns>
        ///  <see langword="true" /> if specified <paramref name="other" />
        ///  is equal to the current <see cref="Object" />; otherwise, <see langword="false" />.
        /// </returns>
        [ThrowsNothing]
        private bool Equals([NotNull] DAQuality other)
        {
            // Equality compares the whole value, including the limit bits, so two qualities with
            // the same status but different limits are not equal.
            return (this._internalValue == other._internalValue);
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>
        ///  A hash code for the current instance.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Determines whether two <see cref="DAQuality"/> objects are equal.
        /// </summary>
        /// <param name="left">
        /// The first object to compare.
        /// </param>
        /// <param name="right">
        /// The second object to compare.
        /// </param>
        /// <returns>
        ///  <see langword="true" /> if the objects are equal; otherwise, <see langword="false" />.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
        {
            // The casts to object force reference comparison; using == on DAQuality here would
            // call this operator again and recurse.
            if ((object) left == (object) right)
                return true;
            if ((object) left == null || (object) right == null)
                return false;
            // Both operands are non-null at this point, as the private Equals requires.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two <see cref="DAQuality"/> objects are not equal.
        /// </summary>
        /// <param name="left">
        /// The first object to compare.
        /// </param>
        /// <param name="right">
        /// The second object to compare.
        /// </param>
        /// <returns>
        ///  <see langword="true" /> if the objects are not equal; otherwise, <see langword="false" />.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
        {
            // Negation keeps the two operators consistent, including the null cases.
            return !(left == right);
        }

        #endregion // Comparison

        #region Cloning

        /// <summary>
        /// Deep copy (clone).
        /// </summary>
        /// <returns>
        ///  The new deep copy.
        /// </returns>
        [ThrowsNothing]
        [NotNull]
        private DAQuality DeepClone()
        {
            // The copy constructor converts this object to int and back; since only the value is
            // copied, PropertyChanged subscribers are not carried over to the clone.
            return new DAQuality(this);
        }

        /// <summary>
        /// Creates a deep copy (clone).
        /// </summary>
        /// <returns>
        ///  The new deep copy.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion // Cloning

        #region Conversion

        /// <summary>
        /// Converts an int value to a <see cref="DAQuality"/> value.
        /// </summary>
        /// <param name="value">
        /// The int value.
        /// </param>
        /// <returns>
        /// The <see cref="DAQuality"/> value.
        /// </returns>
        [NotNull]
        public static DAQuality FromInt32(int value)
        {
            // A new instance is returned on every call, so callers can mutate it without affecting
            // anyone else.
            return new DAQuality(value);
        }

        /// <summary>
        /// Converts a <see cref="DAQualities"/> value to a <see cref="DAQuality"/> value.
        /// </summary>
        /// <param name="internalValue">
        /// The <see cref="DAQualities"/> value.
        /// </param>
        /// <returns>
        /// The <see cref="DAQuality"/> value.
        /// </returns>
        [NotNull]
        public static DAQuality FromDAQualities(DAQualities internalValue)
        {
            return new DAQuality(internalValue);
        }

        /// <summary>
        /// Converts a <see cref="DAQuality"/> value to an <see cref="int"/> value.
        /// </summary>
        /// <param name="quality">
        /// The <see cref="DAQuality"/> value.
        /// </param>
        /// <returns>
        /// The <see cref="int"/> value corresponding to <paramref name="quality"/>.
        /// </returns>
        [ThrowsNothing]
        public static int ToInt32([CanBeNull] DAQuality quality)
        {
            // A null quality converts to 0, the BadNonspecific value, and never throws.
            return (int) ToDAQualities(quality);
        }

        /// <summary>
        /// Converts a <see cref="DAQuality"/> value to a <see cref="DAQualities"/> value.
        /// </summary>
        /// <param name="quality">
        /// The <see cref="DAQuality"/> value.
        /// </param>
        /// <returns>
        /// The <see cref="DAQualities"/> value corresponding to <paramref name="quality"/>.
        /// </returns>
        [ThrowsNothing]
        public static DAQualities ToDAQualities([CanBeNull] DAQuality quality)
        {
            // we need to cast to object so that == does not call itself recursively, resulting in StackOverflow
            return (object) quality != null ? quality.InternalValue : DAQualities.BadNonspecific;
        }

        /// <summary>
        /// Creates a new <see cref="DAQuality"/> object from an <see cref="int"/> value.
        /// </summary>
        /// <param name="quality">
        /// The <see cref="int"/> value.
        /// </param>
        [NotNull]
        public static implicit operator DAQuality(int quality)
        {
            // Any int converts implicitly, including out-of-range ones, because no check is made
            // on the path to the constructor.
            return DAQuality.FromInt32(quality);
        }

        /// <summary>
        /// Creates a new <see cref="DAQuality"/> object from a <see cref="DAQualities"/> value.
        /// </summary>
        /// <param name="internalValue">
        /// The <see cref="DAQualities"/> value.
        /// </param>
        [NotNull]
        public static implicit operator DAQuality(DAQualities internalValue)
        {
            return DAQuality.FromDAQualities(internalValue);
        }

        /// <summary>
        /// Creates a new <see cref="int"/> value from a <see cref="DAQuality"/> object.
        /// </summary>
        /// <param name="quality">
        /// The <see cref="DAQuality"/> object.
        /// </param>
        [ThrowsNothing]
        public static implicit operator int([CanBeNull] DAQuality quality)
        {
            // Because of this implicit conversion, a null DAQuality silently becomes 0 in int
            // contexts.
            return DAQuality.ToInt32(quality);
        }

        /// <summary>
        /// Creates a new <see cref="DAQualities"/> value from a <see cref="DAQuality"/> object.
        /// </summary>
        /// <param name="quality">
        /// The <see cref="DAQuality"/> object.
        /// </param>
        [ThrowsNothing]
        public static implicit operator DAQualities([CanBeNull] DAQuality quality)
        {
            return DAQuality.ToDAQualities(quality);
        }

        #endregion // Conversion

        #region Standard Named Values

        /// <summary>
        /// Gets the <see cref="INamedValues"/> object for standard named values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static INamedValues StandardNamedValues
        {
            [ThrowsNothing]
            get { return InitializeStandardNamedValues.Value; }
        }

        /// <summary>
        ///   Provides the value for the <see cref="DAQuality.StandardNamedValues"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<INamedValues>
            InitializeStandardNamedValues = new Initialize<INamedValues>(() =>
                new EnumNamedValues(typeof(DAQualities)));

        /// <summary>
        /// Tries to find the standard name of quality.
        /// </summary>
        /// <param name="quality">
        ///  The quality to find the standard name of.
        /// </param>
        /// <param name="standardName">
        ///  When successful, the standard name of quality; otherwise an unspecified value.
        /// </param>
        /// <returns>
        /// <c>true</c> if the call was successful, <c>false</c> otherwise.
        /// </returns>
        [ThrowsNothing]
        private static bool FindStandardName(DAQualities quality, [CanBeNull] out string standardName)
        {
            // Only exact DAQualities member values have names; a composite value with extra limit
            // bits fails the lookup.
            return StandardNamedValues.FindName(quality, out standardName);
        }

        /// <summary>
        /// Tries to find a standard quality from its name.
        /// </summary>
        /// <param name="name">
        ///  The name of the quality to find.
        /// </param>
        /// <param name="quality">
        /// When successful, the quality found by the name; otherwise an unspecified value.
        /// </param>
        /// <returns>
        /// <c>true</c> if the call was successful, <c>false</c> otherwise.
        /// </returns>
        [ThrowsNothing]
        private static bool FindStandardQuality([NotNull] string name, out DAQualities quality)
        {
            object valueObject;
            if (!StandardNamedValues.FindValue(name, out valueObject))
            {
                // A defined fallback is assigned even though callers must ignore it on failure.
                quality = DAQualities.BadNonspecific;
                return false;
            }

            // The unboxing cast assumes the table returns boxed DAQualities values, since it was
            // built from that enum type.
            quality = (DAQualities) valueObject;
            return true;
        }

        #endregion // Standard Named Values

        #region Helpers

        /// <summary>
        /// Updates both numerical and explicit quality value from given <see cref="DAQualityChoice"/>.
        /// </summary>
        /// <param name="qualityChoice">
        /// The status part of the quality.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        ///   Invalid value of <see cref="DAQualityChoice"/> is specified in <paramref name="qualityChoice" />.
        /// </exception>
        [Throws(typeof(InvalidEnumArgumentException))]
        public void SetQualityAndSubStatus(DAQualityChoice qualityChoice)
        {
            // A substatus of 0 selects the nonspecific substatus of the given quality.
            SetQualityAndSubStatus(qualityChoice, 0);
        }

        /// <summary>
        /// Updates both numerical and explicit quality value from given <see cref="DAQualityChoice"/>.
        /// </summary>
        /// <param name="qualityChoice">
        /// The quality part of the quality.
        /// </param>
        /// <param name="subStatus">
        /// The substatus part of the quality.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        ///   Invalid value of <see cref="DAQualityChoice"/> is specified in <paramref name="qualityChoice" />.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///   The item <paramref name="subStatus" /> is out of range.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public void SetQualityAndSubStatus(
            DAQualityChoice qualityChoice,
            [ValueLimits((short) 0, (short) 15)]
            short subStatus
        )
        {
            // Both checks run before anything is written, so invalid input leaves the value
            // unchanged.
            Always.Requires<InvalidEnumArgumentException>(
                ((int) qualityChoice >= 0) && ((int) qualityChoice <= 3), nameof(qualityChoice));
            Always.Requires<ArgumentOutOfRangeException>(
                (subStatus >= 0) && (subStatus <= 15), nameof(subStatus));
            // The quality goes into bits 4 and 5 of the six-bit status, with the substatus in bits
            // 0 to 3; for example Good (3) with substatus 0 gives 3 << 4 = 48, which becomes 192
            // once shifted into the numerical value.
            int qualityNumerical = ((ushort) qualityChoice << 4) | ((ushort) subStatus);
            // Going through StatusBitField keeps the limit bits unchanged.
            this.StatusBitField = DAStatusChoiceUtilities.FromInt32(qualityNumerical);

            // The handler is copied to a local variable so that an unsubscribe between the null
            // check and the calls cannot cause a null invocation.
            var propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                // The event name "QualityChoice" does not match any property declared in this
                // class.
                propertyChangedEventHandler(this, new PropertyChangedEventArgs("QualityChoice"));
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(nameof(StatusBitField)));
            }
        }

        #endregion // Helpers

        #region ClassInvariant

        /// <summary>
        ///   Guards the class invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        ///   Guards the object invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Default value for <see cref="InternalValue"/> property.
        /// </summary>
        public const DAQualities DefaultInternalValue = DAQualities.BadNonspecific;

        /// <summary>
        /// Default value for <see cref="NumericalValue"/> property.
        /// </summary>
        public const int DefaultNumericalValue = 0;

        /// <summary>
        /// Default instance of <see cref="DAQuality"/>.
        /// </summary>
        [NotNull]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAQuality Default
        {
            [ThrowsNothing]
            get { return new DAQuality(); }
        }

        /// <summary>
        /// Internal value of the quality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAQualities _internalValue;

        /// <summary>
        /// Formatter instance.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly DAQualityFormatter Formatter = new DAQualityFormatter();

        #endregion // Private Variables

        #region Explicit Interface Definitions

        #region _DAQuality

        /// <summary>
        /// The explicit implementation exposes the runtime type through the COM interface; inside
        /// the class, this.GetType() calls object.GetType, not this method, so it does not recurse.
        /// </summary>
        System.Type _DAQuality.GetType()
        {
            return this.GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _DAQuality.DisplayString
        {
            get { return this.ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(false)]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [ValidValue("")]
        [ValidValue("Null")]
        [ValidValue("None")]
        [ValidValue("Value")]
        string _DAQuality.StandardName
        {
            [ThrowsNothing]
            get { return this.StandardName; }
            [Throws(typeof(ArgumentException))]
            set { this.StandardName = value ?? ""; }
        }

        #endregion // _DAQuality

        #endregion // Explicit Interface Definitions

        #region Public Events

        /// <summary>
        /// Occurs when a property value has been changed.
        /// </summary>
        [field: System.NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // Public Events

        #region Serialization

        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="info" /> is <see langword="null" />.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class data is written first, and the deserialization constructor reads it
            // in the same order through the base constructor.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key "NumericalValue" must match the name read in the deserialization
            // constructor.
            info.AddValue("NumericalValue", NumericalValue);
        }

        #endregion // Serialization
    }
}
