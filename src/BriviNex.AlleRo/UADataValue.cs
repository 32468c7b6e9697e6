using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Formatting;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A class that stores the value, together with status code and timestamps.
    /// </summary>
    [Description("A class that stores the value, together with status code and timestamps.")]
    [Designable]
    [DisplayName("OPC-UA Data Value")]
    [Guid("F0AA1082-1B20-4661-865B-A5BDC32D2C29")]
    // Testing
    [Instances("BriviNex.EasyOpcFactory.UA.UADataValueInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UADataValue))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // ReSharper disable once RedundantExtendsListEntry
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADataValue))]
    [Serializable]
    public class UADataValue : Info, _UADataValue, IFormattable
    {
        // One formatter instance is shared by every data value; ToString(format, provider) passes
        // this instance to it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly UADataValueFormatter Formatter = new UADataValueFormatter();

        /// <summary>
        /// Default DateTime format string, suitable for most OPC-UA-related usages.
        /// </summary>
        private const string DefaultDateTimeFormatString = "{0:yyyy'-'MM'-'dd' 'HH':'mm':'ss.fff}";

        // Starts at DefaultServerTimestamp, which HasServerTimestamp and the ShouldSerialize
        // methods treat as "no server timestamp".
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _serverTimestamp = DefaultServerTimestamp;

        // Counted in the units described on ServerPicoseconds, always within 0 to 99999. Zero
        // together with the default timestamp means no server timestamp.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverPicoseconds;

        // Starts at DefaultSourceTimestamp, which HasSourceTimestamp and the ShouldSerialize
        // methods treat as "no source timestamp".
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _sourceTimestamp = DefaultSourceTimestamp;

        // Counted in the units described on SourcePicoseconds, always within 0 to 99999.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _sourcePicoseconds;

        // Must never be null. HasValue, HasGoodStatus, HasBadStatus, HasUncertainStatus,
        // StatusInfo and GetHashCode all dereference it without a check.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAStatusCode _statusCode;

        // May be null. A derived class can restrict what is accepted by overriding ValidateValue.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _value;

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public UADataValue()
        {
            // The only place besides the deserialization constructor that writes the field
            // directly. Every other path goes through the null-checking StatusCode setter.
            _statusCode = DefaultStatusCode;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        [Throws(typeof(ArgumentException))]
        public UADataValue([CanBeNull] object value)
            : this()
        {
            // ValidateValue is virtual and runs here during construction, so an override runs
            // before the derived class's own constructor body.
            ValidateValue(value);
            Value = value;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public UADataValue([NotNull] UADataValue dataValue)
            : this(
                Always.PassThroughNonNull(dataValue, nameof(dataValue)).Value,
                Always.PassThroughNonNull(dataValue, nameof(dataValue)).StatusCode,
                Always.PassThroughNonNull(dataValue, nameof(dataValue)).SourceTimestamp,
                Always.PassThroughNonNull(dataValue, nameof(dataValue)).SourcePicoseconds,
                Always.PassThroughNonNull(dataValue, nameof(dataValue)).ServerTimestamp,
                Always.PassThroughNonNull(dataValue, nameof(dataValue)).ServerPicoseconds)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="sourceTimestamp">The source timestamp.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public UADataValue([CanBeNull] object value, DateTime sourceTimestamp)
            : this(value, DefaultStatusCode, sourceTimestamp)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public UADataValue([CanBeNull] object value, [NotNull] UAStatusCode statusCode)
            : this()
        {
            // Both arguments are checked before anything is stored.
            Always.RequiresNotNull(statusCode, nameof(statusCode));
            ValidateValue(value);
            Value = value;
            StatusCode = statusCode;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="sourceTimestamp">The source timestamp.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public UADataValue([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp)
            : this(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)))
        {
            // The timestamp must pass ValidateTime, which expects UTC, before it is stored. Local
            // values go through SourceTimestampLocal instead.
            UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
            SourceTimestamp = sourceTimestamp;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="sourceTimestamp">The source timestamp.</param>
        /// <param name="serverTimestamp">The server timestamp.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public UADataValue(
            [CanBeNull] object value,
            [NotNull] UAStatusCode statusCode,
            DateTime sourceTimestamp,
            DateTime serverTimestamp)
            : this(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)), sourceTimestamp)
        {
            // The source timestamp is checked again here after the chained constructor has already
            // stored it. Both timestamps are checked before ServerTimestamp is set.
            UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
            UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
            ServerTimestamp = serverTimestamp;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="sourceTimestamp">The source timestamp.</param>
        /// <param name="sourcePicoseconds">The source picosecond intervals.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataValue(
            [CanBeNull] object value,
            [NotNull] UAStatusCode statusCode,
            DateTime sourceTimestamp,
            [ValueLimits(0, 99999)] int sourcePicoseconds)
            : this(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)))
        {
            // Both the timestamp and the picoseconds are checked before either is stored. The
            // properties repeat the same checks.
            UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
            // The picoseconds range is 0 to 99999. Counted in 10 picosecond units as the property
            // documentation states, 99999 is 999,990 ps, just under one microsecond.
            Always.Requires<ArgumentOutOfRangeException>(
                (sourcePicoseconds >= 0) && (sourcePicoseconds <= 99999), nameof(sourcePicoseconds));
            SourcePicoseconds = sourcePicoseconds;
            SourceTimestamp = sourceTimestamp;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="sourceTimestamp">The source timestamp.</param>
        /// <param name="sourcePicoseconds">The source picosecond intervals.</param>
        /// <param name="serverTimestamp">The server timestamp.</param>
        /// <param name="serverPicoseconds">The server picosecond intervals.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataValue(
            [CanBeNull] object value,
            [NotNull] UAStatusCode statusCode,
            DateTime sourceTimestamp,
            [ValueLimits(0, 99999)] int sourcePicoseconds,
            DateTime serverTimestamp,
            [ValueLimits(0, 99999)] int serverPicoseconds)
            : this(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)), sourceTimestamp, sourcePicoseconds)
        {
            // The source arguments were already checked and stored by the chained constructor. The
            // server arguments are checked here before either server field is set.
            UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
            Always.Requires<ArgumentOutOfRangeException>(
                (sourcePicoseconds >= 0) && (sourcePicoseconds <= 99999), nameof(sourcePicoseconds));

            UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
            Always.Requires<ArgumentOutOfRangeException>(
                (serverPicoseconds >= 0) && (serverPicoseconds <= 99999), nameof(serverPicoseconds));

            ServerPicoseconds = serverPicoseconds;
            ServerTimestamp = serverTimestamp;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UADataValue([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each key comes from nameof, and GetObjectData writes the same names. Renaming a
            // property changes its key and breaks reading previously serialized data.
            Value = info.GetRoundtripObject(nameof(Value));
            SourceTimestamp = info.GetRoundtripDateTime(nameof(SourceTimestamp));
            SourcePicoseconds = info.GetInt32(nameof(SourcePicoseconds));
            ServerTimestamp = info.GetRoundtripDateTime(nameof(ServerTimestamp));
            ServerPicoseconds = info.GetInt32(nameof(ServerPicoseconds));
            // The status code is written straight to the field, skipping the StatusCode setter.
            // GetObjectNotNull is relied on here to keep the field non-null.
            _statusCode = info.GetObjectNotNull<UAStatusCode>(nameof(StatusCode));
        }

        /// <summary>
        /// Default server timestamp.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static DateTime DefaultServerTimestamp
        {
            // Default timestamps are the UTC minimum value, which marks "no timestamp" rather than
            // a real time.
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Default server timestamp, in local time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static DateTime DefaultServerTimestampLocal
        {
            // Uses the limit-preserving conversion so the minimum value stays at its limit instead
            // of shifting by the local offset.
            get { return DefaultServerTimestamp.ToLocalTimePreservingLimits(); }
        }

        /// <summary>
        /// Default source timestamp.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static DateTime DefaultSourceTimestamp
        {
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Default source timestamp, in local time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static DateTime DefaultSourceTimestampLocal
        {
            get { return DefaultSourceTimestamp.ToLocalTimePreservingLimits(); }
        }

        /// <summary>
        /// Default status code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAStatusCode DefaultStatusCode
        {
            // Each call returns a new instance. Comparisons against it, such as the one in
            // ShouldSerializeStatusCode, need UAStatusCode to compare by value.
            [ThrowsNothing]
            get { return new UAStatusCode(); }
        }

        /// <summary>
        /// A <see cref="UADataValue"/> instance that represents a null data value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADataValue Null
        {
            // Each call returns a new instance, so a caller that modifies the result does not
            // affect other users of Null.
            [ThrowsNothing]
            get { return new UADataValue(); }
        }

        /// <summary>
        /// Tests for equality of two <see cref="UADataValue"/> instances.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UADataValue dataValue1, [CanBeNull] UADataValue dataValue2)
        {
            // The same reference, including two nulls, is equal.
            if (ReferenceEquals(dataValue1, dataValue2))
                return true;
            // The operands are cast to object so this check does not call this operator again and
            // recurse.
            if (((object)dataValue1 == null) || ((object)dataValue2 == null))
                return false;
            // Delegates to Equals(object), which also requires both operands to have the same
            // runtime type.
            return dataValue1.Equals(dataValue2);
        }

        /// <summary>
        /// Tests for inequality of two <see cref="UADataValue"/> instances.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UADataValue dataValue1, [CanBeNull] UADataValue dataValue2)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(dataValue1 == dataValue2);
        }

        /// <summary>
        /// Object invariant (in terms of Code Contracts)
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// A <see cref="bool"/> value that tells whether the status code associated with the value is bad.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the status code is bad.")]
        [DisplayName("Has Bad Status")]
        [ColumnDisplay(RefinementRank = 2)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public bool HasBadStatus
        {
            // The three status properties take their answer from UAStatusCode.
            get { return StatusCode.IsBad; }
        }

        /// <summary>
        /// A <see cref="bool"/> value that tells whether the status code associated with the value is good.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the status code is good.")]
        [DisplayName("Has Good Status")]
        [ColumnDisplay(RefinementRank = 2)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public bool HasGoodStatus
        {
            get { return StatusCode.IsGood; }
        }

        /// <summary>
        /// A <see cref="bool"/> value that tells whether the server timestamp is non-default.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether there is a (non-default) server timestamp in the data value.")]
        [DisplayName("Has Server Timestamp")]
        [ColumnDisplay(RefinementRank = 2)]
        [ThrowsNothing]
        public bool HasServerTimestamp
        {
            // A timestamp counts as present if it differs from the default, or if only its
            // picoseconds are non-zero.
            get { return ShouldSerializeServerTimestamp() || (_serverPicoseconds != 0); }
        }

        /// <summary>
        /// A <see cref="bool"/> value that tells whether the source timestamp is non-default.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether there is a (non-default) source timestamp in the data value.")]
        [DisplayName("Has Source Timestamp")]
        [ColumnDisplay(RefinementRank = 2)]
        [ThrowsNothing]
        public bool HasSourceTimestamp
        {
            // Same rule as HasServerTimestamp, applied to the source fields.
            get { return ShouldSerializeSourceTimestamp() || (_sourcePicoseconds != 0); }
        }

        /// <summary>
        /// A <see cref="bool"/> value that tells whether the status code associated with the value is uncertain.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the status code is uncertain.")]
        [DisplayName("Has Uncertain Status")]
        [ColumnDisplay(RefinementRank = 2)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public bool HasUncertainStatus
        {
            get { return StatusCode.IsUncertain; }
        }

        /// <summary>
        /// A <see cref="bool"/> value that tells whether the data value contains effective value.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether there is a valid value in the data value (depends on the status code).")]
        [DisplayName("Has Value")]
        [ColumnDisplay(RefinementRank = 2)]
        [ThrowsNothing]
        public bool HasValue
        {
            // A value is considered present unless the status is bad, so uncertain values still
            // count. The value itself may be null while HasValue is true.
            get { return !StatusCode.IsBad; }
        }

        /// <summary>
        /// A number of "10 picoseconds" intervals to add to the server timestamp, in an additional resolution.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Valid values are in range 0 to 99999.
        /// </para>
        /// </remarks>
        [Category("Advanced")]
        [DefaultValue(0)]
        [Description("Specifies the number of picoseconds intervals which shall be added to the server timestamp.")]
        [DisplayName("Server Picoseconds")]
        [ColumnDisplay(RefinementRank = 2)]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValueLimits(0, 99999)]
        public int ServerPicoseconds
        {
            get { return _serverPicoseconds; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Out-of-range input throws and leaves the previous value unchanged.
                Always.Requires<ArgumentOutOfRangeException>((value >= 0) && (value <= 99999), nameof(value));
                _serverPicoseconds = value;
            }
        }

        /// <summary>
        /// The server timestamp of the value, in UTC.
        /// </summary>
        [Description("The server timestamp associated with the value. In UTC.")]
        [DisplayName("Server Timestamp")]
        [ColumnDisplay(RefinementRank = 2)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [IsValueEvident(true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DisplayFormat(DataFormatString = DefaultDateTimeFormatString, NullDisplayText = "")]
        public DateTime ServerTimestamp
        {
            [ThrowsNothing]
            get { return _serverTimestamp; }
            [Throws(typeof(ArgumentException))]
            set
            {
                // Only values that pass ValidateTime are accepted. Local or unspecified kinds are
                // rejected, as the InvalidValues attributes on this property also state.
                UAUtilities.ValidateTime(value, nameof(value));
                _serverTimestamp = value;
            }
        }

        /// <summary>
        /// The server timestamp of the value, in UTC.
        /// Represented as a double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The server timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Server Timestamp Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ColumnDisplay(RefinementRank = 2)]
        public double ServerTimestampDouble
        {
            // A view over ServerTimestamp as an OLE Automation date. It is not stored and not
            // serialized, as the Ignore attributes show.
            get { return ServerTimestamp.ToOADate(); }
            [Throws(typeof(ArgumentException))]
            set { ServerTimestamp = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        }

        /// <summary>
        /// The server timestamp of the value, in local time.
        /// </summary>
        [Description("The server timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 5, ShortName = "Server\nTimestamp\nLocal")]
        [DisplayFormat(DataFormatString = DefaultDateTimeFormatString, NullDisplayText = @"")]
        [DisplayName("Server Timestamp Local")]
        [IgnoreDataMember]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public DateTime ServerTimestampLocal
        {
            [ThrowsNothing]
            get { return _serverTimestamp.ToLocalTimePreservingLimits(); }
            [Throws(typeof(ArgumentException))]
            set
            {
                // The value is validated as local time first. It is then converted to UTC, and the
                // UTC setter validates it again.
                UAUtilities.ValidateTimeLocal(value, nameof(value));
                ServerTimestamp = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// The server timestamp of the value, in local time.
        /// Represented as a double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The server timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Server Timestamp Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ColumnDisplay(RefinementRank = 2)]
        public double ServerTimestampLocalDouble
        {
            // Read through ServerTimestampLocal, so the OA date reflects the current local time
            // zone.
            get { return ServerTimestampLocal.ToOADate(); }
            [Throws(typeof(ArgumentException))]
            set { ServerTimestampLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        }

        /// <summary>
        /// A number of "10 picoseconds" intervals to add to the source timestamp, in an additional resolution.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Valid values are in range 0 to 99999.
        /// </para>
        /// </remarks>
        [Category("Advanced")]
        [DefaultValue(0)]
        [Description("Specifies the number of picoseconds intervals which shall be added to the source timestamp.")]
        [DisplayName("Source Picoseconds")]
        [ColumnDisplay(RefinementRank = 2)]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [ValueLimits(0, 99999)]
        public int SourcePicoseconds
        {
            [ThrowsNothing]
            get { return _sourcePicoseconds; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Out-of-range input throws and leaves the previous value unchanged.
                Always.Requires<ArgumentOutOfRangeException>((value >= 0) && (value <= 99999), nameof(value));
                _sourcePicoseconds = value;
            }
        }

        /// <summary>
        /// The source timestamp of the value, in UTC.
        /// </summary>
        [Description("The source timestamp associated with the value. In UTC.")]
        [DisplayName("Source Timestamp")]
        [ColumnDisplay(RefinementRank = 2)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [IsValueEvident(true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DisplayFormat(DataFormatString = DefaultDateTimeFormatString, NullDisplayText = "")]
        public DateTime SourceTimestamp
        {
            [ThrowsNothing]
            get { return _sourceTimestamp; }
            [Throws(typeof(ArgumentException))]
            set
            {
                // Only values that pass ValidateTime are accepted. Local and unspecified kinds are
                // rejected.
                UAUtilities.ValidateTime(value, nameof(value));
                _sourceTimestamp = value;
            }
        }

        /// <summary>
        /// The source timestamp of the value, in UTC.
        /// Represented as a double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The source timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Source Timestamp Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ColumnDisplay(RefinementRank = 2)]
        public double SourceTimestampDouble
        {
            // A view over SourceTimestamp as an OLE Automation date, not stored separately.
            get { return SourceTimestamp.ToOADate(); }
            // The converted value still goes through the UTC validation in the SourceTimestamp
            // setter.
            set { SourceTimestamp = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        }

        /// <summary>
        /// The source timestamp of the value, in local time.
        /// </summary>
        [Description("The source timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 4, ShortName = "Source\nTimestamp\nLocal")]
        [DisplayFormat(DataFormatString = DefaultDateTimeFormatString, NullDisplayText = @"")]
        [DisplayName("Source Timestamp Local")]
        [IgnoreDataMember]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public DateTime SourceTimestampLocal
        {
            [ThrowsNothing]
            get { return _sourceTimestamp.ToLocalTimePreservingLimits(); }
            [Throws(typeof(ArgumentException))]
            set
            {
                // The value is validated as local time, converted to UTC, and then validated again
                // by the UTC setter.
                UAUtilities.ValidateTimeLocal(value, nameof(value));
                SourceTimestamp = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// The source timestamp of the value, in local time.
        /// Represented as a double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The source timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Source Timestamp Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ColumnDisplay(RefinementRank = 2)]
        public double SourceTimestampLocalDouble
        {
            // Read through SourceTimestampLocal, so the result depends on the local time zone.
            get { return SourceTimestampLocal.ToOADate(); }
            [Throws(typeof(ArgumentException))]
            set { SourceTimestampLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        }

        /// <summary>
        /// The status code for assessing the quality of the value.
        /// </summary>
        [Description("The status code associated with the value (default value is \"Good\").")]
        [DisplayName("Status Code")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Display(AutoGenerateField = true, Order = 6, ShortName = "Status\nCode")]
        [ValidValues(typeof(UAStatusCode))]
        [ColumnDisplay(Categorized = true)]
        public UAStatusCode StatusCode
        {
            [ThrowsNothing]
            get { return _statusCode; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null throws and leaves the previous status unchanged.
                Always.RequiresNotNull(value, nameof(value));
                _statusCode = value;
            }
        }

        /// <summary>
        /// Status information.
        /// </summary>
        [Description("Status information.")]
        [DefaultValue(BriviNex.BaseLib.Data.StatusInfo.Unknown)]
        [DisplayName("Status Info")]
        [Display(AutoGenerateField = false, Order = 52, ShortName = "Status Info")]
        [ColumnDisplay(RefinementRank = 1)]
        [XmlIgnore]
        [ThrowsNothing]
        public StatusInfo StatusInfo
        {
            // Derived from StatusCode, so it has no setter and is marked XmlIgnore.
            get { return StatusCode.StatusInfo; }
        }

        /// <summary>
        /// The value of the data value.
        /// </summary>
        /// <seealso cref="SetValue"/>
        [Description("The value of the data value.")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverterWpf))]
        [ValidValue((string)null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Display(AutoGenerateField = true, Order = 13, ShortName = @"Value")]
        [DefaultValue((string)null)]
        public object Value
        {
            [ThrowsNothing]
            get { return _value; }
            [Throws(typeof(ArgumentException))]
            set
            {
                // A derived class's ValidateValue can reject a value. A rejected value throws
                // before the field is overwritten.
                ValidateValue(value);
                _value = value;
            }
        }

        /// <summary>
        /// Returns the type of the Value, or null if there is no value.
        /// </summary>
        [DefaultValue((string)null)]
        [Description("Returns the type of the Value, or null if there is no value.")]
        [DisplayName("Value Type")]
        [Display(AutoGenerateField = false, Order = 11, ShortName = "Value Type")]
        [ColumnDisplay(Categorized = true, RefinementRank = 2)]
        [ThrowsNothing]
        public Type ValueType
        {
            // Null when Value is null.
            get { return Value?.GetType(); }
        }

        /// <summary>
        /// Returns the type name of the Value, or an empty string if there is no value.
        /// </summary>
        [DefaultValue("")]
        [Description("Returns the type name of the Value, or an empty string if there is no value.")]
        [DisplayName("Value Type Name")]
        [Display(AutoGenerateField = true, Order = 12, ShortName = "Value\nType\nName")]
        [ColumnDisplay(Categorized = true)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public string ValueTypeName
        {
            // An empty string, never null, when Value is null.
            get { return ValueType?.Name ?? ""; }
        }

        /// <summary>
        /// Returns a value of the data value, formatted for display purposes.
        /// </summary>
        [Description("Returns a value of the data value, formatted for display purposes.")]
        [ThrowsNothing]
        public string DisplayValue()
        {
            // Returns an empty string when the status is bad, whatever Value holds.
            return HasValue ? StringUtilities.FormatObject(Value) : "";
        }

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            UADataValue other = (UADataValue)obj;
            return Equals(other);
        }

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Picoseconds and the base-class state are left out of the hash. Instances that are
            // equal still produce equal hashes, because equality compares a superset of these
            // fields.
            return ObjectUtilities.ValueHashCode(Value)
                ^ ServerTimestamp.GetHashCode()
                ^ SourceTimestamp.GetHashCode()
                ^ StatusCode.GetHashCode();
        }

        /// <summary>
        /// Sets the specified value to the <see cref="Value"/> property.
        /// </summary>
        /// <param name="value">Value to be set into the <see cref="Value"/> property.</param>
        /// <remarks>
        /// This method is useful for assigning values to the <see cref="Value"/> property using scripting.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ThrowsNothing]
        public void SetValue(object value)
        {
            // Goes through the Value setter, so ValidateValue still applies.
            Value = value;
        }

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // A null format leaves the layout to UADataValueFormatter.
            return ToString((string)null);
        }

        /// <summary>
        /// Returns a string representation of this object, using the specified format.
        /// </summary>
        /// <param name="format">Format string.</param>
        [ThrowsNothing]
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone goes through the copy constructor, so every property setter and validation
            // runs again on the copy.
            return DeepClone();
        }

        /// <summary>
        /// Formats the value of this instance using the specified format.
        /// </summary>
        /// <param name="format">Format string.</param>
        /// <param name="formatProvider">Format provider. If null, defaults to current culture.</param>
        [ThrowsNothing]
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return Formatter.Format(format, this, formatProvider);
        }

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Each key matches what the deserialization constructor reads. Keep the names and both
            // lists in step.
            Always.RequiresNotNull(info, nameof(info));

            // Pass on to base class
            base.GetObjectData(info, context);

            // Store our properties
            info.AddRoundtripValue(nameof(Value), Value);
            info.AddRoundtripValue(nameof(SourceTimestamp), SourceTimestamp);
            info.AddRoundtripValue(nameof(SourcePicoseconds), SourcePicoseconds);
            info.AddRoundtripValue(nameof(ServerTimestamp), ServerTimestamp);
            info.AddRoundtripValue(nameof(ServerPicoseconds), ServerPicoseconds);
            info.AddRoundtripValue(nameof(StatusCode), StatusCode);
        }

        #region '_UADataValue' Members

        // Explicit implementation for COM clients. It returns the runtime type of the instance
        // through base.GetType.
        Type _UADataValue.GetType()
        {
            return base.GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADataValue.DisplayString
        {
            // The COM display string is the same text that ToString() returns.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _UADataValue.ServerTimestamp
        {
            // COM reads the value converted for OLE date round-tripping.
            get { return OADateRoundtrip.Give(ServerTimestamp); }
            // Incoming COM values are tagged UTC here before the UTC setter validates them.
            set { ServerTimestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _UADataValue.ServerTimestampLocal
        {
            get { return OADateRoundtrip.Give(ServerTimestampLocal); }
            // Incoming COM values are tagged Local, so they pass the local-time validation.
            set { ServerTimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _UADataValue.SourceTimestamp
        {
            get { return OADateRoundtrip.Give(SourceTimestamp); }
            // Incoming COM values are tagged UTC before they are validated.
            set { SourceTimestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _UADataValue.SourceTimestampLocal
        {
            get { return OADateRoundtrip.Give(SourceTimestampLocal); }
            // Incoming COM values are tagged Local before they are validated.
            set { SourceTimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        #endregion

        /// <summary>
        /// Validates the subclass-specific value -- derived class needs to override.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        protected virtual void ValidateValue([CanBeNull] object value)
        {
        }

        /// <summary>
        /// Tells whether this instance is equal to the other one.
        /// Used to advantage in operator ==, Equals and GetHashCode.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UADataValue other)
        {
            // Compares base state, value, both timestamps, both picosecond fields and the status
            // code. All must match.
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals((Info)other)
                && ObjectUtilities.ValueEquals(other.Value, Value)
                && (other.ServerTimestamp == ServerTimestamp)
                && (other.ServerPicoseconds == ServerPicoseconds)
                && (other.SourceTimestamp == SourceTimestamp)
                && (other.SourcePicoseconds == SourcePicoseconds)
                && (other.StatusCode == StatusCode);
        }

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(System.Xml.XmlException))]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them: server timestamp,
            // server picoseconds, source timestamp, source picoseconds, status code, then value.
            // Reordering either method alone breaks round-tripping.
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            // Missing elements fall back to their defaults, which matches the writer skipping
            // values equal to their defaults.
            ServerTimestamp = reader.ReadElementContentAsDateTimeRoundtripWithDefault(
                nameof(ServerTimestamp), XmlNs, DefaultServerTimestamp);
            ServerPicoseconds = reader.ReadElementContentAsIntWithDefault(
                nameof(ServerPicoseconds), XmlNs, 0);
            SourceTimestamp = reader.ReadElementContentAsDateTimeRoundtripWithDefault(
                nameof(SourceTimestamp), XmlNs, DefaultSourceTimestamp);
            SourcePicoseconds = reader.ReadElementContentAsIntWithDefault(
                nameof(SourcePicoseconds), XmlNs, 0);
            StatusCode = reader.DeserializeWithDefault(nameof(StatusCode), XmlNs, DefaultStatusCode);
            // Value is read last and polymorphically, so its runtime type comes from the XML.
            Value = reader.PolymorphicDeserialize<object>(nameof(Value), XmlNs);
        }

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Must keep the same element order as ReadXmlElement.
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // A value equal to its default is passed along with that default, so the writer can
            // leave it out and the reader restores it.
            writer.WriteElementStringAsDateTimeRoundtripWithDefault(
                nameof(ServerTimestamp), XmlNs, ServerTimestamp, DefaultServerTimestamp);
            writer.WriteElementStringAsIntWithDefault(
                nameof(ServerPicoseconds), XmlNs, ServerPicoseconds, 0);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault(
                nameof(SourceTimestamp), XmlNs, SourceTimestamp, DefaultSourceTimestamp);
            writer.WriteElementStringAsIntWithDefault(
                nameof(SourcePicoseconds), XmlNs, SourcePicoseconds, 0);
            writer.SerializeWithDefault(nameof(StatusCode), XmlNs, StatusCode, DefaultStatusCode);
            // Written polymorphically so the runtime type of Value survives the round trip.
            writer.PolymorphicSerialize(nameof(Value), XmlNs, Value);
        }

        /// <summary>
        /// Resets the <see cref="ServerTimestamp"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetServerTimestamp()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="ServerTimestamp"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeServerTimestamp()
        {
            // Compares against the minimum-UTC default. HasServerTimestamp builds on this result.
            return ServerTimestamp != DefaultServerTimestamp;
        }

        /// <summary>
        /// Resets the <see cref="ServerTimestampDouble"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetServerTimestampDouble()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="ServerTimestampDouble"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeServerTimestampDouble()
        {
            // The Double view is stored in the same field, so it shares the same test.
            return ServerTimestamp != DefaultServerTimestamp;
        }

        /// <summary>
        /// Resets the <see cref="ServerTimestampLocal"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetServerTimestampLocal()
        {
            // Goes through the local setter, which converts the local default back to the UTC
            // minimum.
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="ServerTimestampLocal"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeServerTimestampLocal()
        {
            // Compares the local views, which relies on the limit-preserving conversion mapping
            // the default consistently.
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Resets the <see cref="ServerTimestampLocalDouble"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetServerTimestampLocalDouble()
        {
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="ServerTimestampLocalDouble"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeServerTimestampLocalDouble()
        {
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Resets the <see cref="SourceTimestamp"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetSourceTimestamp()
        {
            SourceTimestamp = DefaultSourceTimestamp;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="SourceTimestamp"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeSourceTimestamp()
        {
            // Compares against the minimum-UTC default. HasSourceTimestamp builds on this result.
            return SourceTimestamp != DefaultSourceTimestamp;
        }

        /// <summary>
        /// Resets the <see cref="SourceTimestampDouble"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetSourceTimestampDouble()
        {
            SourceTimestamp = DefaultSourceTimestamp;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="SourceTimestampDouble"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeSourceTimestampDouble()
        {
            return SourceTimestamp != DefaultSourceTimestamp;
        }

        /// <summary>
        /// Resets the <see cref="SourceTimestampLocal"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetSourceTimestampLocal()
        {
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="SourceTimestampLocal"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeSourceTimestampLocal()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// Resets the <see cref="SourceTimestampLocalDouble"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetSourceTimestampLocalDouble()
        {
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="SourceTimestampLocalDouble"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeSourceTimestampLocalDouble()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// Resets the <see cref="StatusCode"/> property to the default value.
        /// </summary>
        [ThrowsNothing]
        protected void ResetStatusCode()
        {
            StatusCode = DefaultStatusCode;
        }

        /// <summary>
        /// Determines whether the XML serializer should serialize the
        /// <see cref="StatusCode"/> property.
        /// </summary>
        [ThrowsNothing]
        protected bool ShouldSerializeStatusCode()
        {
            // DefaultStatusCode is a new instance on each call, so this relies on UAStatusCode's
            // != comparing by value.
            return StatusCode != DefaultStatusCode;
        }

        /// <summary>
        /// A method that allows for the <see cref="HasServerTimestamp"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowHasServerTimestamp()
        {
            // Shown only when false, so the flag appears when a server timestamp is missing.
            return !HasServerTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="HasValue"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowHasValue()
        {
            // Shown only when false, when the status is bad.
            return !HasValue;
        }

        /// <summary>
        /// A method that allows for the <see cref="ServerPicoseconds"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowServerPicoseconds()
        {
            // Picoseconds are shown only when a server timestamp is present.
            return HasServerTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="ServerTimestamp"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowServerTimestamp()
        {
            return HasServerTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="ServerTimestampLocal"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowServerTimestampLocal()
        {
            return HasServerTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="HasSourceTimestamp"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowHasSourceTimestamp()
        {
            // Shown only when false, so the flag appears when a source timestamp is missing.
            return !HasSourceTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="SourcePicoseconds"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowSourcePicoseconds()
        {
            // Picoseconds are shown only when a source timestamp is present.
            return HasSourceTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="SourceTimestamp"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowSourceTimestamp()
        {
            return HasSourceTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="SourceTimestampLocal"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowSourceTimestampLocal()
        {
            return HasSourceTimestamp;
        }

        /// <summary>
        /// A method that allows for the <see cref="Value"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowValue()
        {
            // Shown only for a present value whose type code is Object, not for primitive-like
            // values.
            return HasValue && (ValueTypeCode == TypeCode.Object);
        }

        /// <summary>
        /// A method that allows for the <see cref="ValueType"/> property to declare
        /// its display permission dynamically.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        protected bool ShouldShowValueType()
        {
            // Hidden when Value is null or its type lives directly in the System namespace.
            // ValueType?.Namespace is null for a null value, so this also returns true when
            // HasValue is true and Value is null.
            return HasValue && (ValueType?.Namespace != "System");
        }

        /// <summary>
        /// The type code of the <see cref="Value"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        internal TypeCode ValueTypeCode
        {
            // Derived from Value on each read.
            get { return TypeCodeUtilities.FromValue(Value); }
        }

        /// <summary>
        /// The XML namespace used for serializing the members of this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Fixed by the UADataValue type argument for base and derived instances alike.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UADataValue>(this); }
        }

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UADataValue DeepClone()
        {
            // Built with the copy constructor, so the copy is a UADataValue even when this
            // instance is a derived type.
            return new UADataValue(this);
        }

        /// <summary>
        /// Object invariant (in terms of Code Contracts)
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
