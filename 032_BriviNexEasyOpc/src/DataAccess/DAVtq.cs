/*
 * Defines an OPC data-access record that pairs a data value with a UTC timestamp and a quality,
 * and can be built, compared, formatted, cloned and serialized. Every public constructor ends in
 * the three-argument constructor, which assigns through the property setters, so timestamp
 * validation and the overridable value check apply from the start. Equality goes from the
 * operators through the typed Equals to a shared logical comparer. Text output goes through one
 * static formatter. Binary, XML and COM access each read and write the same three members, and
 * each reader must stay in step with its writer.
 */
namespace BriviNex.EasyOpc.DataAccess
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;
    using System.Xml;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.ExceptionHandling;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.ObjectModel;
    using BriviNex.BaseLib.Compare;
    using BriviNex.BaseLib.Remoting;
    using BriviNex.BaseLib.Runtime.InteropServices;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.DataAccess.ComTypes;
    using BriviNex.EasyOpc.DataAccess.Formatting;

    /// <summary>
    ///   Holds data value, timestamp and quality, abbreviated sometimes as VTQ.
    ///   This is a common combination in OPC, e.g. returned when an OPC item is read.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAVtq))]
    [ComVisible(true)]
    [Guid("FAA7B8BC-82B6-4BC7-AB7B-C3671D622DE0")]
    [Description("Holds data value, timestamp and quality, abbreviated sometimes as VTQ. This is a common combination in OPC, e.g. returned when an OPC item is read.!")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(DAQuality))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DAVtq : Info, _DAVtq, IFormattable
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="DAVtq"/> class.
        /// </summary>
        /// <param name="value">
        ///   The data value.
        /// </param>
        /// <param name="timestamp">
        ///   The timestamp; must be in UTC.
        /// </param>
        /// <param name="quality">
        ///   The quality.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtq([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
        {
            // Rejects an unusable timestamp before any field is set, so a failed call leaves no
            // half-built object; the Timestamp setter below checks again when the value is stored.
            DAUtilities.ValidateTime(timestamp, "timestamp");

            ContractUtils.RequiresNotNull(quality, "quality");

            // Assigning through the properties rather than the fields runs the virtual CheckValue
            // and the timestamp check, which is why the analyzer warning about calling overridable
            // members from a constructor is suppressed.
            this.Value = value;
            this.Timestamp = timestamp;
            this.Quality = quality;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAVtq"/> class.
        /// </summary>
        /// <param name="value">
        ///   The data value.
        /// </param>
        /// <param name="timestamp">
        ///   The timestamp; must be in UTC.
        /// </param>
        public DAVtq([CanBeNull] object value, DateTime timestamp)
            : this(
                value,
                timestamp,
                DefaultQuality)
        {
            DAUtilities.ValidateTime(timestamp, "timestamp");
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAVtq"/> class.
        /// </summary>
        /// <param name="value">
        ///   The data value.
        /// </param>
        /// <param name="quality">
        ///   The quality.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtq([CanBeNull] object value, [NotNull] DAQuality quality)
            : this(
                value,
                DefaultTimestamp,
                quality)
        {
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAVtq"/> class.
        /// </summary>
        /// <param name="value">
        ///   The data value.
        /// </param>
        public DAVtq([CanBeNull] object value)
            : this(
                value,
                DefaultTimestamp)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAVtq"/> class.
        /// </summary>
        /// <param name="vtq">
        ///   The original <see cref="DAVtq"/> that the new one should be copied from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtq([NotNull] DAVtq vtq)
            : this(
                vtq.Value,
                vtq.Timestamp,
                vtq.Quality)
        {
            ContractUtils.RequiresNotNull(vtq, "vtq");
            Contract.Requires(vtq.Quality != null);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAVtq"/> class.
        /// </summary>
        public DAVtq()
            : this(null, DefaultTimestamp)
        {
        }

        #region Object Model

        // Deserialization constructor; the base part is restored first. The three entry names must
        // match those written in GetObjectData, or GetValue throws for a missing entry.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAVtq([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // Goes through the setters, so a derived CheckValue and the timestamp validation also
            // apply to deserialized data.
            this.Value = info.GetValue("Value", typeof(object));
            this.Timestamp = info.GetDateTime("Timestamp");
            // The cast assumes the stored entry is a DAQuality, which the KnownType attribute on
            // the class also declares for data-contract serialization.
            this.Quality = (DAQuality)info.GetValue("Quality", typeof(DAQuality));
        }

        /// <summary>
        ///   Gets the default value for <see cref="Quality"/> property.
        /// </summary>
        [NotNull]
        public static DAQuality DefaultQuality
        {
            // Returns DAQuality.Good, so any instance built without an explicit quality reports
            // that quality.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return DAQuality.Good;
            }
        }

        /// <summary>
        ///   Gets the UTC value equivalent to value of 0 (January 1, 1601).
        /// </summary>
        public static DateTime DefaultTimestamp
        {
            // A file time of 0 converts to 1601-01-01 00:00 with Kind Utc, which lets it pass the
            // UTC validation in the Timestamp setter.
            get { return DateTime.FromFileTimeUtc(0); }
        }

        /// <summary>
        ///   Gets the local time equivalent to <see cref="DefaultTimestamp"/>.
        /// </summary>
        public static DateTime DefaultTimestampLocal
        {
            // Converted on every read, so the result follows the machine's current time zone; in a
            // zone at UTC+2 it is 1601-01-01 02:00 local.
            get { return DefaultTimestamp.ToLocalTime(); }
        }

        /// <summary>
        ///   Gets the null <see cref="DAVtq"/>.
        /// </summary>
        [NotNull]
        public static DAVtq Null
        {
            // A new instance is built on every read instead of being cached, so a caller that
            // changes the returned object does not affect later callers.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                // The parameterless constructor gives a null value, DefaultTimestamp and
                // DefaultQuality.
                return new DAVtq();
            }
        }

        #endregion

        #region Operations

        /// <summary>
        ///   Returns <c>true</c> if <paramref name="left"/> has same value as <paramref name="right"/>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>Returns <c>true</c> if they are equal.</returns>
        // ReSharper disable MergeConditionalExpression
        public static bool operator ==([CanBeNull] DAVtq left, [CanBeNull] DAVtq right)
        {
            // Covers both the same instance and both operands being null, which count as equal.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one operand is null here, so the result is false without calling Equals on a
            // null reference.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // Because right is typed DAVtq, this binds to the protected Equals(DAVtq) overload and
            // goes straight to the logical comparer, skipping the runtime-type check in
            // Equals(object).
            return left.Equals(right);
        }

        /// <summary>
        ///   Returns <c>true</c> if <paramref name="left"/> does not have the same value as <paramref name="right"/>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>Returns <c>true</c> if they are different.</returns>
        public static bool operator !=([CanBeNull] DAVtq left, [CanBeNull] DAVtq right)
        {
            // Defined as the negation of ==, so the two operators cannot disagree.
            return !(left == right);
        }

        #endregion

        // Code Contracts invariant for static state: the shared formatter used by every ToString
        // overload must exist.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Formatter != null);
        }

        /// <summary>
        ///   Gets whether the <see cref="Value"/> contains valid data.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Returns whether the Value contains valid data.")]
        public bool HasValue
        {
            // Decided by the quality alone, not by whether Value is null. A null value with a
            // value-carrying quality gives true, and a non-null value with a quality that carries
            // no value gives false.
            get { return Quality.CarriesValue; }
        }

        /// <summary>
        ///   Gets or sets the quality.
        /// </summary>
        [DataMember]
        [Description("Gets or sets the quality.")]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DAQuality Quality { get; set; }

        /// <summary>
        ///   Gets or sets the timestamp. In UTC.
        /// </summary>
        [Description("Gets or sets the timestamp. In UTC.")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime Timestamp
        {
            // Returns the stored UTC instant; local-time callers go through TimestampLocal.
            get { return this._timestamp; }
            set
            {
                // Validates before storing, so a rejected value leaves the previous timestamp in
                // place.
                DAUtilities.ValidateTime(value, "value");
                this._timestamp = value;
            }
        }

        /// <summary>
        ///   Gets or sets the timestamp. In local time.
        /// </summary>
        [Description("Gets or sets the timestamp. In local time.")]
        [XmlIgnore]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime TimestampLocal
        {
            // Derived on each read from the UTC timestamp; no separate local value is kept.
            get { return this.Timestamp.ToLocalTime(); }
            set
            {
                // The value is checked as local time first, then converted to UTC and stored
                // through the Timestamp setter, which validates it again as UTC.
                DAUtilities.ValidateTimeLocal(value, "value");
                this.Timestamp = value.ToUniversalTime();
            }
        }

        /// <summary>
        ///   Gets or sets the data value.
        /// </summary>
        [DataMember]
        [Description("Gets or sets the data value.")]
        [ValidValue((string)null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [DefaultValue((string)null)]
        public object Value
        {
            // Stored as given; no copy is taken, so a mutable value object is shared with the
            // caller.
            get { return this._value; }
            set
            {
                // The hook runs before the field is written, so an override that throws leaves the
                // old value unchanged.
                this.CheckValue(value);
                this._value = value;
            }
        }

        /// <summary>
        ///   Gets the type of the <see cref="Value"/>, or <c>null</c> if there is no value.
        /// </summary>
        [Description("Returns the type of the Value, or null if there is no value.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")] // The property is not writable
        [DefaultValue((string)null)]
        public Type ValueType
        {
            // Worked out from the current value on each read, so it reports the runtime type of
            // the value, such as Int32 for a boxed int.
            get
            {
                // With no value there is no type to report, so null is returned instead of
                // throwing.
                if (this.Value != null)
                    return this.Value.GetType();
                return null;
            }
        }

        /// <summary>
        ///   Formats the display value.
        /// </summary>
        [Description("Formats the data value for display.")]
        public string DisplayValue()
        {
            // Formatting happens only when the quality carries a value. Otherwise the result is an
            // empty string, whatever Value holds.
            if (this.HasValue)
                return this.Value.FormatValue();
            return "";
        }


        #region "Equals"

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain DAVtq through this overload, even with matching members.
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            // After the type check the cast cannot fail, and the typed overload makes the actual
            // comparison.
            return Equals((DAVtq)obj);
        }

        /// <summary>
        ///   Determines whether the specified <see cref="DAVtq" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="DAVtq" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="DAVtq" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAVtq other)
        {
            // Code reaching here has already ruled out null, both in Equals(object) and in the ==
            // operator.
            ContractUtils.RequiresNotNull(other, "other");
            // The comparison rules belong to the comparer's shared Default instance, not to this
            // class, so any change to what counts as equal is made there.
            return DAVtqLogicalComparer.Default.Equals(this, other);
        }

        #endregion

        #region "GetHashCode"

        // Combines the hashes of all three members with XOR; a null value is passed to
        // ObjectUtilities.GetHashCode, not dereferenced here.
        public override int GetHashCode()
        {
            return ObjectUtilities.GetHashCode(Value) ^
                  Timestamp.GetHashCode() ^
                  Quality.GetHashCode();
        }

        #endregion

        #region "ToString"

        // The parameterless form passes a null format and a null provider to the shared formatter,
        // which then decides the layout.
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "BriviNex.EasyOpc.DataAccess.DAVtq.ToString(System.String)")]
        public override string ToString()
        {
            // Code Contracts postcondition that the returned text is never null.
            ContractUtils.EnsuresNotNullResult<string>();
            // Display value
            return DAVtq.Formatter.Format(null, this, null);
        }

        // Overload taking only a format string; the provider passed to the formatter stays null.
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Goes through the same static formatter as the other overloads, so all three share
            // one set of format rules.
            return Formatter.Format(format, this, null);
        }

        #endregion

        #region "ICloneable"

        /// <summary>Support cloneable interface.</summary>
        public override object Clone()
        {
            // Cloning always goes through DeepClone, so the copy is a separate DAVtq, not the same
            // reference.
            return DeepClone();
        }

        #endregion

        #region ToString(Format, Provider)

        // Implements IFormattable by handing format, instance and provider straight to the shared
        // formatter.
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            return Formatter.Format(format, this, formatProvider);
        }


        #region GetObjectData
        // Binary serialization writer. The base data is written first and the three entry names
        // must match those read by the protected deserialization constructor.
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // NoContract rather than ContractUtils is used for this argument check, unlike the
            // other public members.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("Value", this.Value);
            info.AddValue("Timestamp", this.Timestamp);
            info.AddValue("Quality", this.Quality);
        }
        #endregion

        #endregion


        // The COM-facing display text is the same as ToString with no format.
        string _DAVtq.DisplayString
        {
            get { return this.ToString(); }
        }

        // COM callers set the value through the Value property, so CheckValue applies to them too.
        void _DAVtq.SetValue(object value)
        {
            this.Value = value;
        }

        // COM-facing UTC timestamp. Values pass through OADateRoundtrip on the way out and back,
        // and the Utc kind given to Take matches the UTC check in the Timestamp setter.
        DateTime _DAVtq.Timestamp
        {
            get { return OADateRoundtrip.Give(this.Timestamp); }
            set { this.Timestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        // Same round trip for local time; the Local kind given to Take matches the check done by
        // the TimestampLocal setter.
        DateTime _DAVtq.TimestampLocal
        {
            get { return OADateRoundtrip.Give(this.TimestampLocal); }
            set { this.TimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        // Gives COM clients the runtime type, the same result as object.GetType.
        Type _DAVtq.GetType()
        {
            return base.GetType();
        }


        #region Template Code
        #region XML

        // XML reader. Elements are read in the same order WriteXmlElement writes them: Timestamp,
        // Quality, Value.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Base data comes first, matching the writer, because the XmlReader moves forward
            // only.
            base.ReadXmlElement(reader);
            // A missing Timestamp element yields DefaultTimestamp, and the result still goes
            // through the validating setter.
            this.Timestamp = reader.ReadElementContentAsDateTimeWithDefault("Timestamp", this.XmlNs, DefaultTimestamp);
            // A missing Quality element yields DefaultQuality, the same default the writer is
            // given, so the pair stays consistent.
            this.Quality = reader.DeserializeWithDefault<DAQuality>("Quality", this.XmlNs, DefaultQuality);
            // Value comes last and has no default; its type is resolved by the dynamic
            // deserializer, not fixed as DAQuality or DateTime.
            this.Value = reader.DynamicDeserialize<object>("Value", this.XmlNs);
        }


        // XML writer. The order and the default values must match ReadXmlElement exactly, or
        // reading the output back fails or gives different members.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // RoundtripKind keeps the Kind of the timestamp in the text, so the UTC kind survives
            // and the value passes UTC validation when read back.
            writer.WriteElementStringAsDateTimeWithDefault("Timestamp", this.XmlNs, this.Timestamp, XmlDateTimeSerializationMode.RoundtripKind, DefaultTimestamp);
            writer.SerializeWithDefault("Quality", this.XmlNs, this.Quality, DefaultQuality);
            writer.DynamicSerialize("Value", this.XmlNs, this.Value);
        }

        // Namespace for every element written or read here, taken from the shared Settings
        // instance so reader and writer agree.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return Settings.Instance.XmlNs;
            }
        }

        #endregion XML

        // Starts from a default instance and fills it with this object's state through CopyTo, so
        // the copy shares no fields written here.
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private DAVtq DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAVtq>();
            var value = new DAVtq();
            this.CopyTo(value);
            return value;
        }

        #endregion Template Code

        #region "Validation"

        // Hook for derived classes to reject a value by throwing; the base version accepts any
        // value, including null.
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }
        #endregion "Validation"

        #region Class invariant

        // Code Contracts invariant for each instance: the stored timestamp must always satisfy
        // DAUtilities.IsValidTime, which both setters enforce.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(DAUtilities.IsValidTime(this._timestamp));
        }

        #endregion Class invariant

        #region "Resetters"

        // Called by name through the designer Reset convention, not from this file; it restores
        // Good quality.
        private void ResetQuality()
        {
            this.Quality = DefaultQuality;
        }

        // Follows the ShouldSerialize naming convention; the quality is kept only when it differs
        // from Good, using DAQuality's own equality.
        private bool ShouldSerializeQuality()
        {
            return !Equals(this.Quality, DefaultQuality);
        }

        // Resets to the 1601 UTC default through the validating setter.
        private void ResetTimestamp()
        {
            this.Timestamp = DefaultTimestamp;
        }

        // A timestamp equal to the 1601 default is not persisted by callers that follow this
        // convention.
        private bool ShouldSerializeTimestamp()
        {
            return !Equals(this.Timestamp, DefaultTimestamp);
        }

        // Resets through the local setter, which converts back to UTC, so the stored result equals
        // DefaultTimestamp.
        private void ResetTimestampLocal()
        {
            this.TimestampLocal = DefaultTimestampLocal;
        }

        // Both sides are converted with the current time zone, so the comparison has the same
        // outcome as comparing the UTC values.
        private bool ShouldSerializeTimestampLocal()
        {
            return !Equals(this.TimestampLocal, DefaultTimestampLocal);
        }

        #endregion
        #region "Class variables"

        // Backing field for Value; written only after CheckValue accepts the new value.
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _value;

        // One formatter is shared by all instances and every thread, so it must not keep per-call
        // state.
        [NotNull]
        private static readonly DAVtqFormatter Formatter = new DAVtqFormatter();

        // Backing field for Timestamp; each constructor assigns it through the validating setter
        // before the object is used.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _timestamp;
        #endregion
    }
}
