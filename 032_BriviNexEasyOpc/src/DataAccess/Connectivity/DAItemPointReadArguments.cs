/*
 * Holds the arguments of one OPC DA item point read: it keeps the inherited state and adds a
 * StatusInfo result. Timestamp, TimestampLocal and Value are redeclared with new so they carry
 * their own metadata, while their values are still stored in the base class. Equality and hashing
 * combine the base comparison with StatusInfo. The copy constructor, binary serialization
 * (GetObjectData with the private constructor) and XML serialization (WriteXmlElement with
 * ReadXmlElement) each handle the base state first and StatusInfo second. The private
 * Reset/ShouldSerialize methods are paired with properties by name, so component-model tools can
 * reset a value or tell whether it was changed.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Arguments of an OPC DA item point read operation (synchronous or asynchronous).
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [KnownType(typeof(StatusInfo))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointReadArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAItemPointReadArguments : DAItemPointArguments
    {
        // CONSTRUCTION

        /// <summary>
        /// Constructor.
        /// </summary>

        public DAItemPointReadArguments()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="itemPointReadArguments">The instance to copy from.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemPointReadArguments([NotNull] DAItemPointReadArguments itemPointReadArguments)
            : base(itemPointReadArguments)
        {
            // Copies all base state through the base copy constructor. This class's own StatusInfo
            // is copied in this body.
            ContractUtils.RequiresNotNull(itemPointReadArguments, nameof(itemPointReadArguments));
            // StatusInfo is written to XML as an enum and passed as a constant to DefaultValue, so
            // it is an enum value type and this assignment copies the value; nothing is shared
            // with the source.
            StatusInfo = itemPointReadArguments.StatusInfo;
        }

        /// <summary>
        /// Deserialization constructor for the ISerializable pattern. The runtime finds it by its
        /// (SerializationInfo, StreamingContext) signature through reflection, so it works even
        /// though it is private. The base constructor restores the inherited entries before this
        /// body runs.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAItemPointReadArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            // The key "StatusInfo" must match the key written in GetObjectData. If either one is
            // renamed, streams written earlier no longer deserialize, because GetValue throws when
            // the entry is missing. The boxed result is unboxed back to the enum.
            StatusInfo = (StatusInfo)info.GetValue("StatusInfo", typeof(StatusInfo));
        }


        #region 'Comparing' region

        /// <summary>
        /// Compares two instances of <see cref="DAItemPointReadArguments"/>.
        /// </summary>
        /// <returns>true if values of the two instances are equal, otherwise false.</returns>

        public static bool operator ==([CanBeNull] DAItemPointReadArguments left, [CanBeNull] DAItemPointReadArguments right)
        {
            // Resolves to the static object.Equals(object, object). It returns true when both
            // sides are the same reference, including both null, and false when only one side is
            // null. Otherwise it calls the overridden Equals(object) below, so the operator and
            // the Equals methods always agree.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two instances of <see cref="DAItemPointReadArguments"/>.
        /// </summary>
        /// <returns>false if values of the two instances are equal, otherwise true.</returns>

        public static bool operator !=([CanBeNull] DAItemPointReadArguments left, [CanBeNull] DAItemPointReadArguments right)
        {
            // Defined as the exact negation of ==, so a != b and a == b never both hold, including
            // when null is involved.
            return !(Equals(left, right));
        }

        #endregion


        #region Public instance properties
        // --------------------------------------------------------------------
        // --- Public instance properties - )-------
        // --------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        /// <value>The quality.</value>

        [NotNull]
        [Category("Input/Output")]
        [Description("Gets or sets the quality.")]
        [Display(AutoGenerateField = true, Order = 2903, ShortName = "Quality")]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [ColumnDisplay(MinimumWidth = 232)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAQuality Quality
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return default(DAQuality);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets or sets the timestamp. In UTC.
        /// </summary>
        /// <value>
        /// The timestamp.
        /// </value>

        [Category("Input/Output")]
        [Description("Gets or sets the timestamp. In UTC.")]
        [Display(AutoGenerateField = false, Order = 2901, ShortName = "Timestamp (UTC)")]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [PropertyBehavior(true)]
        [ColumnDisplay(MinimumWidth = 154)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        public new DateTime Timestamp
        {
            // Hides the base property only so it can carry different metadata. The value stays in
            // base storage, so code that holds a base-typed reference sees the same timestamp. The
            // attributes list UTC values as valid and local or unspecified kinds as invalid with
            // ArgumentException.
            get { return base.Timestamp; }
            set { base.Timestamp = value; }
        }

        /// <summary>
        /// Gets or sets the timestamp. In local time.
        /// </summary>
        /// <value>
        /// The local timestamp.
        /// </value>

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Input/Output")]
        [Description("Gets or sets the timestamp. In local time.")]
        [Display(AutoGenerateField = true, Order = 2902, ShortName = "Timestamp (Local)")]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [PropertyBehavior(false)]
        [ColumnDisplay(MinimumWidth = 154)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        public new DateTime TimestampLocal
        {
            // Forwards to base storage like Timestamp. XmlIgnore and
            // DesignerSerializationVisibility.Hidden mark this property to be skipped by the XML
            // serializer and by designer code serialization, so Timestamp is the form that gets
            // persisted there.
            get { return base.TimestampLocal; }
            set { base.TimestampLocal = value; }
        }

        /// <summary>
        /// Gets or sets a DAVtq (value, timestamp and quality).
        /// </summary>
        /// <value>The value, timestamp and quality.</value>

        [Category("Input/Output")]
        [Description("Gets or sets a DAVtq (value, timestamp and quality).")]
        [Display(AutoGenerateField = false, Order = 2904, ShortName = "Value/Timestamp/Quality")]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAVtq Vtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                return default(DAVtq);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [Category("Input/Output")]
        [Description("Gets or sets the data value.")]
        [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [CanBeNull]
        [ColumnDisplay(MinimumWidth = 120)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        public new object Value
        {
            // Forwards to the base Value. Null is an accepted and default value here, unlike
            // Quality and Vtq.
            get { return base.Value; }
            set { base.Value = value; }
        }

        // --------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] OperationModel.DAVtqResult vtqResult)
        {
            ContractUtils.RequiresNotNull(vtqResult, nameof(vtqResult));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] ValueResult valueResult)
        {
            ContractUtils.RequiresNotNull(valueResult, nameof(valueResult));
        }

        /// <summary>
        /// Gets or sets status information.
        /// </summary>
        /// <value>
        /// A <see cref="StatusInfo"/> instance.
        /// </value>

        [DataMember]
        [Category("Result")]
        [Description("Status information.")]
        [Display(AutoGenerateField = false, Order = 2905, ShortName = "Status Info")]
        [ValidValues(typeof(StatusInfo))]
        [PropertyBehavior(true)]
        [ArgumentDirections(ArgumentDirections.Output)]
        [DefaultValue(default(StatusInfo))]
        public StatusInfo StatusInfo { get; set; }


        #endregion


        /// <summary>
        /// Determines whether the specified <see cref="DAItemPointReadArguments"/> is equal to the current object.
        /// </summary>
        /// <param name="other">The instance to compare with the current object.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAItemPointReadArguments other)
        {
            // Uses ReferenceEquals rather than == because the overloaded == calls back into
            // Equals. Testing for null with == here would recurse through object.Equals into
            // Equals(object) and back into this method.
            if (ReferenceEquals(other, null))
                return false;

            // Two instances are equal only when the base comparison succeeds and the StatusInfo
            // enum values match. For example, two instances with identical base state but
            // StatusInfo values that differ compare unequal.
            return
                base.Equals(other) &&
                StatusInfo == other.StatusInfo;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="DAItemPointReadArguments"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare to the current <see cref="DAItemPointReadArguments"/>. Can be null.</param>
        public override bool Equals(object obj)
        {
            // The checks run in order: null gives false, the same reference gives true at once, a
            // different runtime type gives false, and only then does the typed comparison run.
            if (ReferenceEquals(obj, null))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires an exact type match. Because the class is sealed, this also makes the cast
            // below safe. For example, a base-typed DAItemPointArguments of some other class
            // compares unequal even when every shared field matches.
            if (obj.GetType() != GetType())
                return false;

            return Equals((DAItemPointReadArguments)obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs the base hash with the StatusInfo hash. When Equals returns true, both parts
            // are equal, so equal objects hash alike, provided the base hash agrees with the base
            // equality. The hash changes whenever StatusInfo or the base state changes, so do not
            // mutate an instance while it is a key in a hash-based collection.
            return
                base.GetHashCode() ^
                StatusInfo.GetHashCode();
        }

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object Clone()
        {
            // Returns the private DeepClone result typed as object, as the overridden Clone
            // signature requires.
            return DeepClone();
        }

        #region 'Serialization' region

        /// <summary>
        /// Writes the inherited entries first and then StatusInfo. The private deserialization
        /// constructor reads them back in the same split: the base constructor reads the base
        /// entries and that constructor's body reads StatusInfo.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key is shared with the deserialization constructor, and the enum is stored boxed
            // under it.
            info.AddValue("StatusInfo", StatusInfo);
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // XmlReader is forward-only, so the read order must mirror WriteXmlElement: the base
            // elements first, then the StatusInfo element. The same default(StatusInfo) is passed
            // here and when writing, so both sides agree on the fallback value.
            base.ReadXmlElement(reader);
            StatusInfo = reader.ReadElementContentAsEnumWithDefault<StatusInfo>("StatusInfo", XmlNs, default(StatusInfo));
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Writes the base elements before StatusInfo, in the same order that ReadXmlElement
            // consumes them.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("StatusInfo", XmlNs, StatusInfo, default(StatusInfo));
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #endregion


        #region Private methods
        // --------------------------------------------------------------------
        // --- Private methods - ( )----()
        // --------------------------------------------------------------------

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private DAItemPointReadArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemPointReadArguments>();
            return default(DAItemPointReadArguments);
        }

        /// <summary>
        /// The component model pairs ResetX and ShouldSerializeX with property X purely by name
        /// through reflection, so they work even though they are private. If a property is renamed,
        /// its two methods must be renamed with it, or reset and changed-value detection silently
        /// stop working for that property. The default values come from the base class.
        /// </summary>
        private void ResetQuality()
        {
            Quality = DefaultQuality;
        }

        /// <summary>
        /// Returns true only when Quality differs from DefaultQuality. Tools use this to decide
        /// whether the value counts as changed and should be persisted.
        /// </summary>
        private bool ShouldSerializeQuality()
        {
            return Quality != DefaultQuality;
        }

        /// <summary>
        /// Restores Timestamp to the base default. The value goes through the forwarding setter
        /// into base storage.
        /// </summary>
        private void ResetTimestamp()
        {
            Timestamp = DefaultTimestamp;
        }

        /// <summary>
        /// Returns true only when Timestamp differs from the base default, so a timestamp left at
        /// its default is treated as unchanged.
        /// </summary>
        private bool ShouldSerializeTimestamp()
        {
            return Timestamp != DefaultTimestamp;
        }

        /// <summary>
        /// Restores TimestampLocal through the forwarding setter. Because both timestamp properties
        /// write into base storage, this can affect what Timestamp returns.
        /// </summary>
        private void ResetTimestampLocal()
        {
            TimestampLocal = DefaultTimestampLocal;
        }

        /// <summary>
        /// TimestampLocal is hidden from designer code serialization, so this result matters mainly
        /// to tools such as property grids that mark changed values.
        /// </summary>
        private bool ShouldSerializeTimestampLocal()
        {
            return TimestampLocal != DefaultTimestampLocal;
        }

        /// <summary>
        /// Resets Vtq to the base default through its setter, which rejects null. The default must
        /// therefore be non-null for a reset to succeed.
        /// </summary>
        private void ResetVtq()
        {
            Vtq = DefaultVtq;
        }

        /// <summary>
        /// Returns true only when Vtq differs from DefaultVtq, using the DAVtq inequality operator.
        /// </summary>
        private bool ShouldSerializeVtq()
        {
            return Vtq != DefaultVtq;
        }

        #endregion
    }
}
