using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <summary>
    /// Provides data for the log entry event handlers.
    /// </summary>
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)] // With no unsigned types
    [ComDefaultInterface(typeof(_LogEntryEventArgs))]
    [ComVisible(true)]
    [Designable]
    [Description("Provides data for the log entry event handlers.")]
    [Guid("4118583E-4270-4C8D-9B05-D314CCE8BD41")]
    [Instances("BriviNex.BaseLibFactory.Diagnostics.LogEntryEventArgsInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(LogEntryType))]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class LogEntryEventArgs : EventArgs, _LogEntryEventArgs, ISerializable
    {
        #region Public Constants

        /// <summary>
        /// The default value of EntryType property.
        /// </summary>
        public const LogEntryType DefaultEntryType = LogEntryType.Information;

        /// <summary>
        /// The default value of Message property.
        /// </summary>
        public const string DefaultMessage = "";

        /// <summary>
        /// The default value of Source property.
        /// </summary>
        public const string DefaultSource = "Void";
        #endregion

        #region Private Constants
        private const string InvalidEventSourceMessage = "The event source string is invalid. It is either empty, or a null reference.";

        #endregion

        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _message;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _source;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _timestamp;
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class with default data.
        /// </summary>
        public LogEntryEventArgs()
            : this(DefaultSource, DefaultMessage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class by duplicating existing one.
        /// </summary>
        /// <param name="logEntryEventArgs">Pre-initialized object to be duplicated.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public LogEntryEventArgs([NotNull] LogEntryEventArgs logEntryEventArgs)
            : this(
                logEntryEventArgs.Source,
                logEntryEventArgs.Message,
                logEntryEventArgs.EntryType,
                logEntryEventArgs.EventId,
                logEntryEventArgs.Category,
                (byte[]?)(logEntryEventArgs.RawData == null ? null : logEntryEventArgs.RawData.Clone())
                )
        {
            // The argument list above already reads logEntryEventArgs.Source and the other members
            // before this body runs, so a null argument fails there with a NullReferenceException.
            // These checks state the precondition for the contract tooling. Only the six values in
            // the argument list pass to the chained constructor; Timestamp is copied at the end.
            ContractUtils.RequiresNotNull(logEntryEventArgs, nameof(logEntryEventArgs));
            Contract.Requires(logEntryEventArgs.Source != null);
            Contract.Requires(!string.IsNullOrEmpty(logEntryEventArgs.Source));
            Contract.Requires(logEntryEventArgs.Message != null);
            Timestamp = logEntryEventArgs.Timestamp;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class with specified source and message.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        [Obsolete("It is recommended that you always specify the eventId argument.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LogEntryEventArgs([NotNull] string source, [NotNull] string message)
            : this(source, message, LogEntryType.Information)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            // IsValidEventSource rejects a null or empty source with an ArgumentException, the
            // same rule the Source setter and the object invariant apply.
            Contract.Requires<ArgumentException>(IsValidEventSource(source), InvalidEventSourceMessage);
            ContractUtils.RequiresNotNull(message, nameof(message));
            // This overload chains down with no raw data, and every overload below it passes null
            // for rawData, so RawData is guaranteed null on exit.
            Contract.Ensures(RawData == null);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class
        /// with specified source, message, and entry type.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        /// <param name="entryType">One of the enumeration constants specifying the type of an event.</param>
        [Obsolete("It is recommended that you always specify the eventId argument.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LogEntryEventArgs([NotNull] string source, [NotNull] string message, LogEntryType entryType)
            : this(source, message, entryType, 0)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            Contract.Requires<ArgumentException>(IsValidEventSource(source), InvalidEventSourceMessage);
            ContractUtils.RequiresNotNull(message, nameof(message));
            // The event ID passed down is 0 and the category later becomes 0, so the result
            // matches the defaults of EventId and Category.
            Contract.Ensures(RawData == null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class
        /// with specified source, message, entry type, and event ID.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        /// <param name="entryType">One of the enumeration constants specifying the type of an event.</param>
        /// <param name="eventId">The event identifier.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LogEntryEventArgs([NotNull] string source, [NotNull] string message, LogEntryType entryType,
            int eventId)
            : this(source, message, entryType, eventId, 0)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            Contract.Requires<ArgumentException>(IsValidEventSource(source), InvalidEventSourceMessage);
            ContractUtils.RequiresNotNull(message, nameof(message));
            // Category is passed down as 0, which matches its DefaultValue attribute.
            Contract.Ensures(RawData == null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class
        /// with specified source, message, entry type, event ID, and category.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        /// <param name="entryType">One of the enumeration constants specifying the type of an event.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="category">A category number that can be used by the event source to group events.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LogEntryEventArgs([NotNull] string source, [NotNull] string message, LogEntryType entryType,
            int eventId, short category)
            : this(source, message, entryType, eventId, category, null)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            Contract.Requires<ArgumentException>(IsValidEventSource(source), InvalidEventSourceMessage);
            ContractUtils.RequiresNotNull(message, nameof(message));
            // The chain ends here by passing a null rawData, so no byte array is allocated for
            // entries built without binary data.
            Contract.Ensures(RawData == null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class
        /// with specified source, message, entry type, event ID, category, and raw data.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="message">The message.</param>
        /// <param name="entryType">One of the enumeration constants specifying the type of an event.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="category">A category number that can be used by the event source to group events.</param>
        /// <param name="rawData">An array of bytes that holds the raw data associated with the entry.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LogEntryEventArgs([NotNull] string source, [NotNull] string message, LogEntryType entryType,
            int eventId, short category, [CanBeNull] byte[]? rawData)
        {
            // This is the only overload that does not chain to another, so every public
            // construction path meets these preconditions at least once.
            ContractUtils.RequiresNotNull(source, nameof(source));
            Contract.Requires<ArgumentException>(IsValidEventSource(source), InvalidEventSourceMessage);
            ContractUtils.RequiresNotNull(message, nameof(message));

            Source = source;
            _message = message;
            EntryType = entryType;
            EventId = eventId;
            Category = category;
            RawData = rawData;
            // An entry is stamped when it is made.
            _timestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgs"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected LogEntryEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // The instance first receives the parameterless defaults through this(), so Source and
            // Message are non-null even before any serialized values are applied.
            ContractUtils.RequiresNotNull(info, nameof(info));

            // The same keys as in GetObjectData.
            Timestamp = DateTime.SpecifyKind(info.GetDateTime("Timestamp"), DateTimeKind.Utc);
            Source = info.GetString("Source");
            Message = info.GetString("Message");
            EntryType = (LogEntryType)info.GetValue("EntryType", typeof(LogEntryType));
            EventId = info.GetInt32("EventId");
            Category = info.GetInt16("Category");
            RawData = (byte[]?)info.GetValue("RawData", typeof(byte[]));
        }

        #endregion

        #region Comparison Operators
        /// <summary>
        /// Determines whether specified <see cref="LogEntryEventArgs"/>  instances are considered equal.
        /// </summary>
        /// <param name="left">First object.</param>
        /// <param name="right">Second object.</param>
        /// <returns>
        /// True if the objects are considered equal, false if they are not.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] LogEntryEventArgs? left,
            [CanBeNull] LogEntryEventArgs? right)
        {
            // The static object.Equals returns true when both are null, false when only one is
            // null, and otherwise calls the virtual Equals. Two null operands therefore compare
            // equal without a dereference.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether specified <see cref="LogEntryEventArgs"/>  instances are considered not equal.
        /// </summary>
        /// <param name="left">First object.</param>
        /// <param name="right">Second object.</param>
        /// <returns>
        /// True if the objects are considered not equal, false if they are not.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] LogEntryEventArgs? left,
            [CanBeNull] LogEntryEventArgs? right)
        {
            // Defined as the exact negation of ==, so the two operators can never disagree.
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the application-specific subcategory associated with the message.
        /// </summary>
        [DefaultValue((short)0)]
        [Description("The application-specific subcategory associated with the message.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(short))]
        public short Category { get; set; }

        /// <summary>
        /// Gets or sets the type of a log entry.
        /// </summary>
        [DefaultValue(LogEntryType.Information)]
        [Description("Specifies the type of a log entry.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public LogEntryType EntryType { get; set; }

        /// <summary>
        /// Gets or sets the application-specific identifier for the event.
        /// </summary>
        [DefaultValue(0)]
        [Description("The application-specific identifier for the event.")]
        [PropertyBehavior(true)]
        [ValidValue(-2)]
        [ValidValue(0)]
        [ValidValue(2)]
        [ValidValues(typeof(int))]
        public int EventId { get; set; }

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        [DefaultValue(DefaultMessage)]
        [Description("The message text.")]
        [InvalidValue((string?)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Message
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _message;
            }
            set
            {
                // A null message is rejected with ArgumentNullException; the empty string is
                // allowed and is the default.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _message = value;
            }
        }

        /// <summary>
        /// Gets or sets an array of bytes that holds the binary data associated with the entry.
        /// </summary>
        
        
        [CanBeNull]
        [DefaultValue((string?)null)]
        [Description("An array of bytes that holds the binary data associated with the entry.")]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public byte[]? RawData { get; set; }

        /// <summary>
        /// Gets or sets the name of the event source.
        /// </summary>
        [DefaultValue(DefaultSource)]
        [Description("The name of the event source.")]
        [InvalidValue((string?)null, typeof(ArgumentNullException))]
        [InvalidValue("", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [ValidValue("TestSource")]
        public string Source
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _source;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // The null test only keeps this clause from calling IsValidEventSource on null;
                // the line above already rejects null. An empty string is rejected with
                // ArgumentException.
                Contract.Requires<ArgumentException>((value == null) || IsValidEventSource(value));
                this._source = value;
            }
        }

        /// <summary>
        /// Gets or sets date and time of the log entry message. In UTC.
        /// </summary>
        [Description("Date and time of the log entry message. In UTC.")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(PreciseInvariantDateTimeConverter))]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                // Local kinds are rejected. ToUniversalTime returns a Utc value unchanged but
                // treats an Unspecified value as local time. For example, an Unspecified 12:00 on
                // a machine at UTC+2 is stored as 10:00 UTC. The stored value therefore always has
                // Kind Utc.
                Contract.Requires<ArgumentException>(value.Kind != DateTimeKind.Local, @"Time must not be local.");
                _timestamp = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Gets or sets date and time of the log entry message. In local time.
        /// </summary>
        [Description("Date and time of the log entry message. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(PreciseInvariantDateTimeConverter))]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [XmlIgnore]
        public DateTime TimestampLocal
        {
            // This is a conversion of the UTC value on every read, so the result depends on the
            // time zone of the machine that reads it.
            get { return Timestamp.ToLocalTime(); }
            set
            {
                // Utc values are rejected here. Local and Unspecified values are both treated as
                // local time when converted, and the stored value goes through the Timestamp
                // setter, so it keeps the UTC invariant.
                Contract.Requires<ArgumentException>(value.Kind != DateTimeKind.Utc, @"Time must not be in UTC.");
                Timestamp = value.ToUniversalTime();
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>
        /// True if the specified Object is equal to the current Object; otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNull] object? obj)
        {
            // The checks run in order: null, then identity, then exact runtime type. The cast
            // below therefore cannot fail.
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so a subclass instance never equals a base instance
            // even when all their fields match. This keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;

            return Equals((LogEntryEventArgs)obj);
        }

        /// <summary>
        /// Returns a hash code for the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
// ReSharper disable NonReadonlyFieldInGetHashCode
                int result = Category.GetHashCode();
                // Each step multiplies by the prime 397 before XOR, so the same values held by
                // different properties give different hashes. Every property is mutable, so the
                // hash changes if an entry is modified while it is stored in a hash-based
                // collection.
                result = (result * 397) ^ (int)EntryType;
                result = (result * 397) ^ EventId;
                result = (result * 397) ^ Message.GetHashCode();
                // The bytes are hashed by their elements rather than by array reference, so two
                // separate arrays with the same contents give the same hash. A null array
                // contributes 0.
                result = (result * 397) ^ (RawData == null ? 0 : RawData.HashCodeOfElements());
                result = (result * 397) ^ Source.GetHashCode();
                // Timestamp is always Utc by the invariant, so equal instants hash the same
                // regardless of how they were set.
                result = (result * 397) ^ Timestamp.GetHashCode();
                return result;
// ReSharper restore NonReadonlyFieldInGetHashCode
            }
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture keeps the text the same on every machine. For example, a
            // default instance gives "Information(0): " because the default message is empty. COM
            // clients receive this text as DisplayString.
            return string.Format(CultureInfo.InvariantCulture, "{0}({1}): {2}", EntryType, EventId, Message);
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // These key names are the contract with whatever reads the data back. Renaming a key
            // breaks round-tripping of data that was already serialized. Timestamp is written as
            // the stored UTC value.
            info.AddValue("Timestamp", Timestamp);
            info.AddValue("Source", Source);
            info.AddValue("Message", Message);
            info.AddValue("EntryType", EntryType);
            info.AddValue("EventId", EventId);
            info.AddValue("Category", Category);
            info.AddValue("RawData", RawData);
        }
        #endregion

        #region Explicit Interface Implementations
        #region _LogEntryEventArgs Members
        // COM clients get each byte boxed in an object array, a form that clients limited to
        // variants can index. A null array stays null rather than becoming empty. A new array is
        // built on every read.
        object? _LogEntryEventArgs.RawData
        {
            get
            {
                var rawData = RawData;
                if (rawData != null)
                    return rawData.Cast<object>().ToArray();

                return null;
            }
            set { SetRawData(value); }
        }

        DateTime _LogEntryEventArgs.Timestamp
        {
            // The COM interface is in UTC as well; TimestampLocal gives the local time.
            get { return Timestamp; }
            set { Timestamp = value; }
        }

        // The enum is exposed as its underlying integer so COM clients do not need the enum type.
        int _LogEntryEventArgs.EntryType
        {
            get { return (int)EntryType; }
            set { EntryType = (LogEntryType)value; }
        }

        string _LogEntryEventArgs.DisplayString
        {
            get { return ToString(); }
        }

        // Exposes the runtime type through the COM interface, where the inherited GetType is not
        // reachable.
        Type _LogEntryEventArgs.GetType()
        {
            return this.GetType();
        }
        #endregion

        #endregion

        #region ObjectInvariant
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Message and Source are never null, and Source also passes IsValidEventSource. The
            // setters and every constructor path enforce these rules.
            Contract.Invariant(_message != null);
            Contract.Invariant(_source != null);
            Contract.Invariant(IsValidEventSource(_source));
            // The Timestamp setter maintains this, because ToUniversalTime always yields a Utc
            // kind.
            Contract.Invariant(_timestamp.Kind == DateTimeKind.Utc);
        }
        #endregion

        #region Members Completing the Class

        /// <summary>
        /// The default value of the <see cref="Timestamp"/> property (the minimum date and time, in UTC).
        /// </summary>
        public static DateTime DefaultTimestamp => new DateTime(0, DateTimeKind.Utc);

        /// <summary>
        /// The default value of the <see cref="TimestampLocal"/> property.
        /// </summary>
        public static DateTime DefaultTimestampLocal => DefaultTimestamp.ToLocalTime();

        /// <summary>
        /// Date and time of the log entry message. In UTC, as double-precision floating-point number that contains an
        /// OLE Automation date.
        /// </summary>
        [Description("Date and time of the log entry message. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public double TimestampDouble
        {
            get { return Timestamp.ToOADate(); }
            // An OLE Automation date carries no kind; this one is in UTC.
            set { Timestamp = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        }

        /// <summary>
        /// Date and time of the log entry message. In local time, as double-precision floating-point number that
        /// contains an OLE Automation date.
        /// </summary>
        [Description("Date and time of the log entry message. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public double TimestampLocalDouble
        {
            get { return TimestampLocal.ToOADate(); }
            set { TimestampLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance (including the <see cref="Timestamp"/>).
        /// </summary>
        [NotNull]
        public object Clone()
        {
            var clone = (LogEntryEventArgs)MemberwiseClone();
            // The copy gets its own array, so that changing its bytes does not change this entry.
            clone.RawData = (byte[]?)RawData?.Clone();
            return clone;
        }

        /// <summary>
        /// Sets the binary data associated with the entry, from an array of bytes, or from an array of objects
        /// convertible to bytes (as COM clients pass them).
        /// </summary>
        /// <param name="rawData">The binary data, or <c>null</c>.</param>
        public void SetRawData([CanBeNull] object? rawData)
        {
            if (rawData is null)
                RawData = null;
            else if (rawData is byte[] bytes)
                RawData = bytes;
            else if (rawData is Array array)
                RawData = array.Cast<object>().Select(element => Convert.ToByte(element, CultureInfo.InvariantCulture)).ToArray();
            else
                throw new ArgumentException("The raw data must be an array of bytes.", nameof(rawData));
        }

        /// <summary>
        /// Determines whether the other entry has the same data as this one.
        /// </summary>
        protected bool Equals([NotNull] LogEntryEventArgs other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return (Category == other.Category)
                && (EntryType == other.EntryType)
                && (EventId == other.EventId)
                && (Message == other.Message)
                && ((RawData == null) ? (other.RawData == null) : ((other.RawData != null) && RawData.SequenceEqual(other.RawData)))
                && (Source == other.Source)
                && (Timestamp == other.Timestamp);
        }

        /// <summary>
        /// Determines whether the string can be an event source: it must not be null or empty.
        /// </summary>
        private static bool IsValidEventSource([CanBeNull] string source)
        {
            return !string.IsNullOrEmpty(source);
        }

        #endregion

        #region Test Support Methods
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private void ResetTimestamp()
        {
            // The designer and the serializer infrastructure find the Reset and ShouldSerialize
            // pairs by name through reflection, so these methods may stay private but must keep
            // these exact names.
            Timestamp = DefaultTimestamp;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeTimestamp()
        {
            // The timestamp is written only when it differs from the default, so the default
            // round-trips by being omitted.
            return Timestamp != DefaultTimestamp;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private void ResetTimestampLocal()
        {
            TimestampLocal = DefaultTimestampLocal;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeTimestampLocal()
        {
            // The comparison is made in local time, so its outcome follows the same conversion
            // that the TimestampLocal getter uses.
            return TimestampLocal != DefaultTimestampLocal;
        }
        #endregion
    }
}
