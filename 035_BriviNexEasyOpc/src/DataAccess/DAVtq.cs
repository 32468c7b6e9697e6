/*
 * DAVtq bundles a data value, a UTC timestamp and a quality object into one mutable, comparable
 * record. Every constructor chains to the three-argument one, which assigns through the property
 * setters, so Value passes the virtual CheckValue hook and Timestamp passes
 * DAUtilities.ValidateTime. Equality compares all three parts, and the operators reach Equals only
 * after reference and null checks. The same three members travel through binary serialization, XML
 * element reading and writing, a shared static formatter and the COM interface _DAVtq. The COM
 * timestamps are converted through OADateRoundtrip before they reach the normal setters.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Osal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Formatting;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Holds data value, timestamp and quality, abbreviated sometimes as VTQ.
    ///  This is a common combination in OPC, e.g. returned when an OPC item is read.!
    /// </summary>
#pragma warning disable 618
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAVtq))]
    [ComVisible(true)]
    [Guid("FAA7B8BC-82B6-4BC7-AB7B-C3671D622DE0")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description(
        "Holds data value, timestamp and quality, abbreviated sometimes as VTQ. " +
        "This is a common combination in OPC, e.g. returned when an OPC item is read.!")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning restore 618
    [KnownType(typeof(DAQuality))]
    public class DAVtq : Info, _DAVtq, ICloneable, IFormattable
    {
        // One formatter instance is shared by all instances and threads, and every ToString
        // overload ends in it; ClassInvariant asserts that it is never null.
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly DAVtqFormatter Formatter = new DAVtqFormatter();

        // Backing field for Value; the setter runs CheckValue before writing here, so a rejecting
        // override leaves the previous value in place.
        [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _value;
        // Backing field for Timestamp, written only by the Timestamp setter or copied as-is by
        // MemberwiseClone in Clone; ObjectInvariant requires it to pass DAUtilities.IsValidTime.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _timestamp;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtq([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
        {
            // Validating here, before any assignment, reports a bad argument under the parameter
            // name "timestamp"; the Timestamp setter would report it as "value".
            DAUtilities.ValidateTime(timestamp, "timestamp");
            // Quality is an auto-property with no check in its setter, so this line is what keeps
            // construction from storing a null quality.
            ContractUtils.RequiresNotNull(quality, "quality");
            // These setters are virtual-dispatched from the constructor: a derived CheckValue
            // override runs before the derived constructor body, so it must not rely on derived
            // fields being initialized.
            Value = value;
            Timestamp = timestamp;
            Quality = quality;
        }

        // Fills in DefaultQuality; the timestamp check below runs after the chained constructor
        // has already validated and stored it.
        public DAVtq([CanBeNull] object value, DateTime timestamp)
            : this(value, timestamp, DefaultQuality)
        {
            DAUtilities.ValidateTime(timestamp, "timestamp");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtq([CanBeNull] object value, [NotNull] DAQuality quality)
            : this(value, DefaultTimestamp, quality)
        {
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        // Chains 101 to 88 to 78, ending with DefaultTimestamp and DefaultQuality.
        public DAVtq([CanBeNull] object value)
            : this(value, DefaultTimestamp)
        {
        }

        // Copies references: the new instance shares the source's Value and Quality objects rather
        // than cloning them, while the DateTime is a value copy.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtq([NotNull] DAVtq vtq)
            : this(vtq.Value, vtq.Timestamp, vtq.Quality)
        {
            ContractUtils.RequiresNotNull(vtq, "vtq");
            Contract.Requires(vtq.Quality != null);
        }

        // Produces the same state as the Null property: null value, DefaultTimestamp and
        // DefaultQuality.
        public DAVtq()
            : this(null, DefaultTimestamp)
        {
        }

        // Deserialization constructor paired with GetObjectData; the keys "Value", "Timestamp" and
        // "Quality" must match the ones written there.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAVtq([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // Assigning through the properties means CheckValue and timestamp validation run on
            // deserialized data too.
            Value = info.GetValue("Value", typeof(object));
            Timestamp = info.GetDateTime("Timestamp");
            Quality = (DAQuality) info.GetValue("Quality", typeof(DAQuality));
        }
        /// <summary>
        /// Returns default quality.
        /// </summary>
        [NotNull]
        public static DAQuality DefaultQuality
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                // Returns whatever DAQuality.Default yields; ShouldSerializeQuality and
                // ResetQuality compare against this same value.
                return DAQuality.Default;
            }
        }

        /// <summary>
        /// Returns default timestamp (in UTC).
        /// </summary>
        public static DateTime DefaultTimestamp
        {
            get
            {
                // File time zero is the start of the Windows file-time epoch, returned with Kind
                // Utc; it marks "no timestamp" throughout this class and in XML defaults.
                return DateTime.FromFileTimeUtc(0);
            }
        }

        /// <summary>
        /// Returns default (local) timestamp.
        /// </summary>
        public static DateTime DefaultTimestampLocal
        {
            get
            {
                // Computed on each call from the machine's current time zone, so the result
                // differs between machines in different zones.
                return DefaultTimestamp.ToLocalTime();
            }
        }

        /// <summary>
        /// Returns a VTQ with no data.
        /// </summary>
        [NotNull]
        public static DAVtq Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                // A new instance on each get, so a caller that mutates the result does not affect
                // later callers.
                return new DAVtq();
            }
        }

        public static bool operator ==([CanBeNull] DAVtq left, [CanBeNull] DAVtq right)
        {
            // Covers both operands being null as well as the same instance.
            if (ReferenceEquals(left, right))
                return true;

            // The casts to object force reference comparison; comparing the DAVtq operands with ==
            // here would call this operator again.
            if ((object) left == null || (object) right == null)
                return false;

            // Reaches Equals(object), which also requires both operands to have the same runtime
            // type.
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] DAVtq left, [CanBeNull] DAVtq right)
        {
            return !(left == right);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Formatter != null);
        }

        /// <summary>
        /// Returns whether the <see cref="Value"/> contains valid data.
        /// </summary>
        [Category("Classification")]
        [Description("Returns whether the Value contains valid data.")]
        [DefaultValue(false)]
        public bool HasValue
        {
            get
            {
                // Depends only on the quality, not on Value: a non-null Value with a quality whose
                // CarriesValue is false still reports false.
                return Quality.CarriesValue;
            }
        }

        [DataMember]
        [Description("Gets or sets the quality.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, "+
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAQuality Quality { get; set; }

        [DataMember]
        [Description("Gets or sets the timestamp. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        public DateTime Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                // Every write of the timestamp passes this check, including TimestampLocal, the
                // COM setters, the Reset method and both deserializers; only Clone copies the
                // field without it.
                DAUtilities.ValidateTime(value, "value");
                _timestamp = value;
            }
        }

        [Description("Gets or sets the timestamp. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime TimestampLocal
        {
            get
            {
                // The local view is not stored; it is recomputed from the UTC field on each read.
                return Timestamp.ToLocalTime();
            }
            set
            {
                // The value is checked as a local time first, then converted to UTC and checked
                // again by the Timestamp setter. For example, in a UTC+2 zone, setting 10:00 local
                // stores 08:00 UTC.
                DAUtilities.ValidateTimeLocal(value, "value");
                Timestamp = value.ToUniversalTime();
            }
        }

        [DataMember]
        [Description("Gets or sets the data value.")]
        [DefaultValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Runs before the field is written, so an override can reject a value by throwing.
                CheckValue(value);
                _value = value;
            }
        }

        /// <summary>
        /// Returns the type of the <see cref="Value"/>, or <c>null</c> if there is no value.
        /// </summary>
        /// <seealso cref="Value"/>
        [Description("Returns the type of the Value, or null if there is no value.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Type ValueType
        {
            get
            {
                // Reports the runtime type even when HasValue is false; it is null only when Value
                // itself is null.
                if (Value != null)
                    return Value.GetType();
                return null;
            }
        }

        /// <summary>
        /// Formats the <see cref="Value"/> for display.
        /// </summary>
        /// <returns>The formatted value; or an empty string if there is no value.</returns>
        [Description("Formats the data value for display.")]
        public string DisplayValue()
        {
            // Gated by quality rather than by Value, so a stored value hidden by its quality
            // displays as an empty string.
            if (!HasValue)
                return "";
            return StringUtilities.FormatValue(Value);
        }

        public override bool Equals(object obj)
        {
            // Exact runtime-type match: a DAVtq never equals an instance of a derived class, even
            // if all three parts match.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (DAVtq) obj;
            // Because other is typed DAVtq, this call resolves to the protected Equals(DAVtq)
            // overload, not back to this method.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // XORs hashes of the same three parts that Equals compares, so instances that compare
            // equal produce equal hashes as long as the helper agrees with
            // ObjectUtilities.AreEqual.
            return ObjectUtilities.GetHashCode(Value) ^ Timestamp.GetHashCode() ^ Quality.GetHashCode();
        }

        object ICloneable.Clone()
        {
            // Delegates to the private Clone, which is a shallow memberwise copy.
            return Clone();
        }

        // IFormattable

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
            MessageId = "BriviNex.EasyOpc.DataAccess.DAVtq.ToString(System.String)")]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // A null format and a null provider leave the choice of layout and culture to
            // DAVtqFormatter.
            return ToString(null, null);
        }

        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ToString(format, null);
        }

        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // All ToString overloads and the COM DisplayString end here, so changing display
            // output means changing the formatter.
            return Formatter.Format(format, this, formatProvider);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical] // Satisfies FxCop
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data is written first, and then the three keys that the deserialization
            // constructor reads back by name.
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
            info.AddValue("Timestamp", Timestamp);
            info.AddValue("Quality", Quality);
        }

        #region _DAVtq overrides

        string _DAVtq.DisplayString
        {
            get
            {
                // COM clients see the same text as ToString() with no format or provider.
                return ToString();
            }
        }

        void _DAVtq.SetValue(object value)
        {
            // Routed through the property so that CheckValue applies to values set from COM.
            Value = value;
        }

        DateTime _DAVtq.Timestamp
        {
            get
            {
                // COM getters and setters convert through OADateRoundtrip; the setter tags the
                // incoming value as UTC before it reaches the validating Timestamp setter.
                return OADateRoundtrip.Give(Timestamp);
            }
            set
            {
                Timestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc);
            }
        }

        DateTime _DAVtq.TimestampLocal
        {
            get
            {
                return OADateRoundtrip.Give(TimestampLocal);
            }
            set
            {
                // The incoming value is tagged Local, so it follows the same local-then-UTC
                // validation path as the managed TimestampLocal setter.
                TimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
            }
        }

        Type _DAVtq.GetType()
        {
            // Implements the interface member by returning the runtime type from Object.GetType.
            return GetType();
        }

        #endregion

        // A hook for derived classes to reject a value by throwing; it is called before _value is
        // written, including from inside the constructors.
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAVtq other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Timestamps compare with DateTime.Equals, which looks at ticks and ignores Kind.
            // Quality uses the static object.Equals, which treats two nulls as equal and one null
            // as unequal.
            bool result =
                BriviNex.BaseLib.Utilities.ObjectUtilities.AreEqual(Value, other.Value)
                && Timestamp.Equals(other.Timestamp)
                && Equals(Quality, other.Quality);
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Elements are read in the order Timestamp, Quality, Value, which must stay in step
            // with WriteXmlElement.
            base.ReadXmlElement(reader);
            // The reader and the writer pass the same DefaultTimestamp and DefaultQuality to their
            // WithDefault helpers; those defaults must stay identical on both sides for the values
            // to round-trip.
            Timestamp = reader.ReadElementContentAsDateTimeWithDefault("Timestamp", XmlNs, DefaultTimestamp);
            Quality = reader.DeserializeWithDefault<DAQuality>("Quality", XmlNs, DefaultQuality);
            Value = reader.NetDeserialize<object>("Value", XmlNs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // RoundtripKind keeps the DateTimeKind in the text, so the UTC kind survives to the
            // validating Timestamp setter when the element is read back.
            writer.WriteElementStringAsDateTimeWithDefault("Timestamp", XmlNs, Timestamp,
                XmlDateTimeSerializationMode.RoundtripKind, DefaultTimestamp);
            writer.SerializeWithDefault("Quality", XmlNs, Quality, DefaultQuality);
            writer.NetSerialize("Value", XmlNs, Value);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every element read or written by this class uses this one namespace, so reader
                // and writer must agree on it.
                return @"http://www.vendor.example/BriviNex/EasyOpc/290";
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private DAVtq Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAVtq>();
            // MemberwiseClone copies the fields directly, bypassing the setters; the clone shares
            // the Value and Quality objects with the original.
            return (DAVtq) MemberwiseClone();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked on the raw field, which the setter and the constructors keep valid.
            Contract.Invariant(DAUtilities.IsValidTime(_timestamp));
        }

        // ResetX and ShouldSerializeX follow the System.ComponentModel naming convention, which
        // designers and property grids use to reset a property and to decide whether it differs
        // from its default.
        private void ResetQuality()
        {
            Quality = DefaultQuality;
        }

        private bool ShouldSerializeQuality()
        {
            return Quality != DefaultQuality;
        }

        private void ResetTimestamp()
        {
            Timestamp = DefaultTimestamp;
        }

        private bool ShouldSerializeTimestamp()
        {
            // Compares against DefaultTimestamp, the file-time-zero UTC value.
            return Timestamp != DefaultTimestamp;
        }

        private void ResetTimestampLocal()
        {
            TimestampLocal = DefaultTimestampLocal;
        }

        private bool ShouldSerializeTimestampLocal()
        {
            // Both sides are converted with the current time zone, so the comparison lines up with
            // the UTC check in ShouldSerializeTimestamp.
            return TimestampLocal != DefaultTimestampLocal;
        }
    }
}
