namespace BriviNex.EasyOpc.UA
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Runtime.InteropServices;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.ComTypes;
    using BriviNex.EasyOpc.UA.Formatting;

    #endregion

    /// <summary>
    /// A class that stores the value of an attribute, together with status code and timestamps.
    /// </summary>
    [Description("A class that stores the value of an attribute, together with status code and timestamps.")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C6820823-AFDF-4368-A8E8-D85075ECF5CA")]
    [ComDefaultInterface(typeof(_UAAttributeData))]
    [ComVisible(true)]
    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Instances("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, "
    + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAAttributeData))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UAAttributeData : Info, _UAAttributeData, IFormattable
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor for XML serialization.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeData()
        {
            // Every constructor chains to this one, so StatusCode is never left unset, even when
            // it is deserialized from XML.
            StatusCode = DefaultStatusCode;
        }

        /// <summary>
        /// Constructs from a value.
        /// </summary>
        /// <param name="value">The value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeData([CanBeNull] object value) : this()
        {
            // CheckValue is virtual, so a derived class can reject values. This constructor runs
            // it here and then again in the Value setter.
            CheckValue(value);
            Value = value;
        }

        /// <summary>
        /// Constructs from another <see cref="UAAttributeData" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributeData([NotNull] UAAttributeData attributeData)
            : this(attributeData.Value, attributeData.StatusCode, attributeData.SourceTimestamp, attributeData.ServerTimestamp)
        {
            // The chained this(...) call reads the fields of attributeData before this body runs.
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            // The copy is built from the four stored fields. Value is passed on as the same
            // reference, not copied.
            Contract.Requires<ArgumentException>(
                attributeData.StatusCode != null,
                "The StatusCode must be specified in the UAAttributeData."
            );
        }

        /// <summary>
        /// Constructs from a value and a status code.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode)
            : this()
        {
            ContractUtils.RequiresNotNull(statusCode, "statusCode");
            Value = value;
            StatusCode = statusCode;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal UAAttributeData([NotNull] UAStatusCode statusCode)
            : this()
        {
            ContractUtils.RequiresNotNull(statusCode, "statusCode");
            StatusCode = statusCode;
        }

        /// <summary>
        /// Constructs from a value, a status code, and a source timestamp.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="sourceTimestamp">The source timestamp (in UTC).</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp)
            : this(value, statusCode)
        {
            // This check and the time validation repeat what the chained constructors do, so that
            // each public overload states its own preconditions.
            ContractUtils.RequiresNotNull(statusCode, "statusCode");
            UAUtilities.ValidateTime(sourceTimestamp, "sourceTimestamp");
            SourceTimestamp = sourceTimestamp;
        }

        /// <summary>
        /// Constructs from a value, a status code, a source timestamp, and a server timestamp.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="sourceTimestamp">The source timestamp (in UTC).</param>
        /// <param name="serverTimestamp">The server timestamp (in UTC).</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp,
            DateTime serverTimestamp) : this(value, statusCode, sourceTimestamp)
        {
            ContractUtils.RequiresNotNull(statusCode, "statusCode");
            UAUtilities.ValidateTime(sourceTimestamp, "sourceTimestamp");
            UAUtilities.ValidateTime(serverTimestamp, "serverTimestamp");
            ServerTimestamp = serverTimestamp;
        }

        /// <summary>
        /// Constructs from serialization info.
        /// </summary>
        /// <param name="info">The serialization info structure.</param>
        /// <param name="context">The serialization streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeData([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The keys read here must match the ones written in GetObjectData. Renaming one on
            // either side breaks streams that already exist.
            Value = info.GetValue("Value", typeof(object));
            // Assigning through the properties runs ValidateTime again, so a stream holding a
            // non-UTC time throws here.
            SourceTimestamp = info.GetDateTime("SourceTimestamp");
            ServerTimestamp = info.GetDateTime("ServerTimestamp");
            StatusCode = (UAStatusCode)info.GetValue("StatusCode", typeof(UAStatusCode));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the default server timestamp.
        /// </summary>
        /// <remarks>
        /// This timestamp is currently equal to the lowest representable value in the
        /// <see cref="DateTime"/> structure (i.e. zero).
        /// </remarks>
        public static DateTime DefaultServerTimestamp
        {
            // Zero ticks with DateTimeKind.Utc is 0001-01-01 00:00 UTC. Its kind is Utc, so it
            // passes the same checks as real timestamps. It also marks a timestamp that was never
            // set, both in ShouldSerialize and in the XML defaults.
            get { return new DateTime(0, DateTimeKind.Utc); }
        }

        /// <summary>
        /// Gets the default server timestamp in local time.
        /// </summary>
        public static DateTime DefaultServerTimestampLocal
        {
            // The local form is worked out on each read, so it follows the machine's current time
            // zone.
            get { return DefaultServerTimestamp.ToLocalTime(); }
        }

        /// <summary>
        /// Gets the default source timestamp.
        /// </summary>
        /// <remarks>
        /// This timestamp is currently equal to the lowest representable value in the
        /// <see cref="DateTime"/> structure (i.e. zero).
        /// </remarks>
        public static DateTime DefaultSourceTimestamp
        {
            // This uses the same zero-tick UTC value as DefaultServerTimestamp, so both timestamps
            // share one "not set" marker.
            get { return new DateTime(0, DateTimeKind.Utc); }
        }

        /// <summary>
        /// Gets the default source timestamp in local time.
        /// </summary>
        public static DateTime DefaultSourceTimestampLocal
        {
            get { return DefaultSourceTimestamp.ToLocalTime(); }
        }

        #endregion

        #region Operators

        /// <exclude/>
        public static bool operator ==([CanBeNull] UAAttributeData attributeData1, [CanBeNull] UAAttributeData attributeData2)
        {
            // Although this is static, null checks are necessary.
            if ((object)attributeData1 == (object)attributeData2)
            {
                // Casting to object makes these comparisons by reference, so this operator does
                // not call itself.
                return true;
            }

            if (((object)attributeData1 == null) || ((object)attributeData2 == null))
            {
                return false;
            }

            // Both sides are non-null here, so the comparison is handed to the instance Equals.
            return attributeData1.Equals(attributeData2);
        }

        /// <exclude/>
        public static bool operator !=([CanBeNull] UAAttributeData attributeData1, [CanBeNull] UAAttributeData attributeData2)
        {
            // Although this is static, null checks are necessary.
            return !(attributeData1 == attributeData2);
        }

        #endregion

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Formatter != null);
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Gets a value indicating whether the <see cref="StatusCode" /> is <c>BAD</c>.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the status code is bad.")]
        [DefaultValue(false)]
        public bool HasBadStatus
        {
            get { return StatusCode.IsBad; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="StatusCode" /> is <c>GOOD</c>.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the status code is good.")]
        [DefaultValue(true)]
        public bool HasGoodStatus
        {
            get { return StatusCode.IsGood; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="StatusCode" /> is IsUncertain.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the status code is uncertain.")]
        [DefaultValue(false)]
        public bool HasUncertainStatus
        {
            get { return StatusCode.IsUncertain; }
        }

        /// <summary>
        /// Gets a value indicating whether there is a valid <see cref="Value" />.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether there is a valid value in the attribute data (depends on the status code).")]
        [DefaultValue(true)]
        public bool HasValue
        {
            // A value counts as present whenever the status is not bad, so an uncertain status
            // still has a value.
            get { return !StatusCode.IsBad; }
        }

        /// <summary>
        /// The server timestamp associated with the <see cref="Value" />. In UTC.
        /// </summary>
        /// <remarks>
        /// If the server timestamp is not specified, it defaults to an invalid time set
        /// by the <see cref="DefaultServerTimestamp" /> property.
        /// </remarks>
        [Description("The server timestamp associated with the value. In UTC.")]
        [PropertyBehavior(permitSetAccessor: true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, "
            + "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, "
            + "PublicKeyToken=6faddca41dacb409", typeof (ArgumentException))]
        public DateTime ServerTimestamp
        {
            set { UAUtilities.ValidateTime(value, "value"); _serverTimestamp = value; }
            get { return _serverTimestamp; }
        }

        /// <summary>
        /// The server timestamp associated with the <see cref="Value" /> in local time.
        /// </summary>
        /// <remarks>
        /// If the server timestamp is not specified, it defaults to an invalid time set
        /// by the <see cref="DefaultServerTimestampLocal" /> property.
        /// </remarks>
        [XmlIgnore]
        [Description("The server timestamp associated with the value. In local time.")]
        [PropertyBehavior(permitSetAccessor: false)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, "
            + "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, "
            + "PublicKeyToken=6faddca41dacb409", typeof (ArgumentException))]
        public DateTime ServerTimestampLocal
        {
            // The value is validated as local time first and then converted to UTC. The UTC setter
            // validates it again, so the stored field always holds a value that passed
            // ValidateTime.
            set { UAUtilities.ValidateTimeLocal(value, "value"); ServerTimestamp = value.ToUniversalTime(); }
            // The field stays in UTC and the local view is worked out on every read, so a change
            // of time zone changes what this returns.
            get { return ServerTimestamp.ToLocalTime(); }
        }

        /// <summary>
        /// The source timestamp associated with the <see cref="Value" />. In UTC.
        /// </summary>
        /// <remarks>
        /// If the source timestamp is not specified, it defaults to an invalid time set
        /// by the <see cref="DefaultSourceTimestamp" /> property.
        /// </remarks>
        [Description("The source timestamp associated with the value. In UTC.")]
        [PropertyBehavior(permitSetAccessor: true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, "
            + "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, "
            + "PublicKeyToken=6faddca41dacb409", typeof (ArgumentException))]
        public DateTime SourceTimestamp
        {
            set { UAUtilities.ValidateTime(value, "value"); _sourceTimestamp = value; }
            get { return _sourceTimestamp; }
        }

        /// <summary>
        /// The source timestamp associated with the <see cref="Value" /> in local time.
        /// </summary>
        /// <remarks>
        /// If the source timestamp is not specified, it defaults to an invalid time set
        /// by the <see cref="DefaultSourceTimestampLocal" /> property.
        /// </remarks>
        [XmlIgnore]
        [Description("The source timestamp associated with the value. In local time.")]
        [PropertyBehavior(permitSetAccessor: false)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, "
            + "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, "
            + "PublicKeyToken=6faddca41dacb409", typeof (ArgumentException))]
        public DateTime SourceTimestampLocal
        {
            // This follows the same order as ServerTimestampLocal: it checks the value as local
            // time, converts it to UTC, then the UTC setter checks it again.
            set { UAUtilities.ValidateTimeLocal(value, "value"); SourceTimestamp = value.ToUniversalTime(); }
            get { return SourceTimestamp.ToLocalTime(); }
        }

        /// <summary>
        /// The status code associated with the <see cref="Value" />.
        /// </summary>
        [Description("The status code associated with the value.")]
        [PropertyBehavior(permitSetAccessor: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UAStatusCode))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UAStatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the value of the attribute data.
        /// </summary>
        /// <remarks>
        /// This will typically be a <c>double</c>, <c>int</c>, <c>string</c>, or <see cref="DateTime" />. If the value
        /// is not provided (default), this value is <c>null</c>.
        /// </remarks>
        [DefaultValue(null)]
        [Description("The value of attribute data.")]
        [PropertyBehavior(permitSetAccessor: true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, "
            + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The setter checks the value first, so a derived type's CheckValue sees every
                // assignment, including those from COM SetValue and from deserialization.
                CheckValue(value);
                _value = value;
            }
        }

        /// <summary>
        /// Gets the type of the <see cref="Value" />, or null.
        /// </summary>
        [DefaultValue(null)]
        [Description("Returns the type of the Value, or null if there is no value.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Type ValueType
        {
            // There is no type for a null value, so this returns null for it.
            get { return Value != null ? Value.GetType() : null; }
        }
        
        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Returns a <see cref="Value" />, formatted for display purposes.
        /// </summary>
        [Description("Returns a value of the attribute data, formatted for display purposes.")]
        public string DisplayValue()
        {
            // With a bad status the text is empty even when Value holds something.
            return HasValue ? StringUtilities.FormatObject(Value) : "";
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines if the given object is equal to the current object.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>True if the objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // Equality needs the exact runtime type, so a derived instance never equals a base
            // instance even when the fields match.
            if (obj == null)
                return false;

            if (GetType() != obj.GetType())
                return false;

            UAAttributeData other = (UAAttributeData)obj;
            return Equals(other);
        }

        /// <summary>
        /// Computes hash code for the the current object.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // A null Value adds 0, so two instances with null values and equal other fields hash
            // the same. XOR combines the parts in any order.
            int hashCode = Value != null ? Value.GetHashCode() : 0;
            return hashCode ^ ServerTimestamp.GetHashCode() ^ SourceTimestamp.GetHashCode() ^ StatusCode.GetHashCode();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The <see cref="ICloneable.Clone"/> method.
        /// </summary>
        public override object Clone()
        {
            // Clone always makes a deep copy, unlike the copy constructor, which shares the Value
            // reference.
            return DeepClone();
        }

        #endregion

        #region IFormattable Members

        /// <summary>
        /// Returns a string that represents the current object, with optionally specified format and format provider.
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <param name="formatProvider">The format provider to use.</param>
        /// <returns>A string that represents the current object.</returns>
        /// <exclude/>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // Every format request goes to the one shared formatter, which the class invariant
            // keeps non-null.
            return Formatter.Format(format, this, formatProvider);
        }

        #endregion

        #region ISerializable Members

        /// <exclude/>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            PublicNoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // Value goes into the stream as an object, so whatever it holds must itself be
            // serializable for binary serialization to succeed.
            info.AddValue("Value", Value);
            info.AddValue("SourceTimestamp", SourceTimestamp);
            info.AddValue("ServerTimestamp", ServerTimestamp);
            info.AddValue("StatusCode", StatusCode);
        }

        #endregion

        #region _UAAttributeData Members

        /// <exclude/>
        string _UAAttributeData.DisplayString
        {
            // COM scripting clients cannot call overloads, so the display text is offered as a
            // property.
            get { return ToString(); }
        }

        /// <exclude/>
        DateTime _UAAttributeData.ServerTimestamp
        {
            // COM clients exchange dates as OLE Automation values, so each getter passes the
            // timestamp through OADateRoundtrip.Give and each setter through Take with the
            // expected kind. Both then reach the same validation as the managed properties.
            get { return OADateRoundtrip.Give(ServerTimestamp); }
            // Take is given DateTimeKind.Utc here so that the value can pass the UTC check in
            // ServerTimestamp. A date from COM arrives without a kind of its own.
            set { ServerTimestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        /// <exclude/>
        DateTime _UAAttributeData.ServerTimestampLocal
        {
            get { return OADateRoundtrip.Give(ServerTimestampLocal); }
            // Take is given DateTimeKind.Local here because ServerTimestampLocal validates the
            // value as local time before it converts it to UTC.
            set { ServerTimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        /// <exclude/>
        void _UAAttributeData.SetValue(object value)
        {
            Value = value;
        }

        /// <exclude/>
        DateTime _UAAttributeData.SourceTimestamp
        {
            get { return OADateRoundtrip.Give(SourceTimestamp); }
            set { SourceTimestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        /// <exclude/>
        DateTime _UAAttributeData.SourceTimestampLocal
        {
            get { return OADateRoundtrip.Give(SourceTimestampLocal); }
            set { SourceTimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        /// <exclude/>
        Type _UAAttributeData.GetType()
        {
            // The COM interface declares its own GetType, and base.GetType() makes it return the
            // runtime type.
            return base.GetType();
        }

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Checks the passed value intended for <see cref="Value" />.
        /// </summary>
        /// <remarks>
        /// If the passed value is inappropriate, this method should throw an exception.
        /// </remarks>
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }

        /// <summary>
        /// Reads a XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element is read first, then the elements in the same order WriteXmlElement
            // writes them. XmlReader moves forward only, so both methods must keep this order.
            base.ReadXmlElement(reader);
            // ReSharper disable InconsistentNaming
            ServerTimestamp = reader.ReadElementContentAsDateTimeWithDefault("ServerTimestamp", XmlNs, DefaultServerTimestamp);
            SourceTimestamp = reader.ReadElementContentAsDateTimeWithDefault("SourceTimestamp", XmlNs, DefaultSourceTimestamp);
            StatusCode = reader.DeserializeWithDefault("StatusCode", XmlNs, DefaultStatusCode);
            // Value is read without knowing its type in advance. DynamicDeserialize gets the type
            // from the element.
            Value = reader.DynamicDeserialize<object>("Value", XmlNs);
            // ReSharper restore InconsistentNaming
        }

        /// <summary>
        /// Writes a XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // ReSharper disable InconsistentNaming
            writer.WriteElementStringAsDateTimeWithDefault("ServerTimestamp", XmlNs, ServerTimestamp, XmlDateTimeSerializationMode.RoundtripKind, DefaultServerTimestamp);
            // RoundtripKind keeps the Utc kind in the text, so reading it back passes
            // ValidateTime.
            writer.WriteElementStringAsDateTimeWithDefault("SourceTimestamp", XmlNs, SourceTimestamp, XmlDateTimeSerializationMode.RoundtripKind, DefaultSourceTimestamp);
            writer.SerializeWithDefault("StatusCode", XmlNs, StatusCode, DefaultStatusCode);
            // Value is written last and its runtime type decides how it is serialized.
            writer.DynamicSerialize("Value", XmlNs, Value);
            // ReSharper restore InconsistentNaming
        }

        #endregion

        #region Private Instance Fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _serverTimestamp = DefaultServerTimestamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _sourceTimestamp = DefaultSourceTimestamp;

        #endregion

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants hold because every path into the fields goes through ValidateTime
            // or starts from the defaults.
            Contract.Invariant(UAUtilities.IsValidTime(_serverTimestamp));
            Contract.Invariant(UAUtilities.IsValidTime(_sourceTimestamp));
        }

        #endregion

        #region Implementation of binary serialization

        private void ResetServerTimestamp()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        // These Reset and ShouldSerialize pairs are found by name through component-model
        // reflection and are not called directly. Each default compared here must equal the one
        // used by the XML defaults.
        private bool ShouldSerializeServerTimestamp()
        {
            return (ServerTimestamp != DefaultServerTimestamp);
        }

        private void ResetServerTimestampLocal()
        {
            // Going through the local setter converts the value back to UTC, so this ends up
            // storing DefaultServerTimestamp.
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        private bool ShouldSerializeServerTimestampLocal()
        {
            return (ServerTimestampLocal != DefaultServerTimestampLocal);
        }

        private void ResetSourceTimestamp()
        {
            SourceTimestamp = DefaultSourceTimestamp;
        }

        private bool ShouldSerializeSourceTimestamp()
        {
            return (SourceTimestamp != DefaultSourceTimestamp);
        }

        private void ResetSourceTimestampLocal()
        {
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        private bool ShouldSerializeSourceTimestampLocal()
        {
            return (SourceTimestampLocal != DefaultSourceTimestampLocal);
        }

        private void ResetStatusCode()
        {
            StatusCode = DefaultStatusCode;
        }

        private bool ShouldSerializeStatusCode()
        {
            return (StatusCode != DefaultStatusCode);
        }

        #endregion

        [NotNull]
        private static readonly UAAttributeDataFormatter Formatter = new UAAttributeDataFormatter();
    }
}
