using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Represents the collection of arguments of a write operation of an <see cref="EasyDAClient" />.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointWriteArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAItemPointWriteArguments : DAItemPointArguments
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPointWriteArguments" /> class.
        /// </summary>
        public DAItemPointWriteArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPointWriteArguments" /> class.
        /// </summary>
        /// <param name="itemPointWriteArguments">The Write Arguments object to copy the values from.</param>
        public DAItemPointWriteArguments([NotNull] DAItemPointWriteArguments itemPointWriteArguments)
            : base(itemPointWriteArguments)
        {
            // The base copy constructor has already run by this point, so this check reports a
            // null argument only after base(...) has received it.
            ContractUtils.RequiresNotNull(itemPointWriteArguments, "itemPointWriteArguments");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPointWriteArguments" /> class.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        DAItemPointWriteArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This runs after base(info, context) has read the stream, so this check does not
            // protect the base constructor.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Equality operators
        /// <summary>
        /// Determines whether the first <see cref="DAItemPointWriteArguments" /> has same values as the second one.
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAItemPointWriteArguments first, [CanBeNull] DAItemPointWriteArguments second)
        {
            // Identical references, including two nulls, are equal without calling Equals, so null
            // == null is true here.
            if (ReferenceEquals(first, second))
                return true;
            // The casts to object make these null checks use reference comparison; without them
            // this operator would call itself and recurse until the stack overflows.
            if ((object)first == null || (object)second == null)
                return false;
            // Both operands are non-null here, so the typed Equals can run without a null check on
            // first.
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether the first <see cref="DAItemPointWriteArguments" /> has any different values than the second one.
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>
        /// <b>true</b> if the objects are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] DAItemPointWriteArguments first, [CanBeNull] DAItemPointWriteArguments second)
        {
            // Defined through == so that the two operators always give opposite answers, including
            // when either side is null.
            return !(first == second);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data value.
        /// </summary>
        [Category("Input/Output")]
        [Description("Gets or sets the data value.")]
        [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [ColumnDisplay(MinimumWidth = 120)]
        [ArgumentDirections(ArgumentDirections.In)]
        [CanBeNull]
        [DefaultValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        public new object Value
        {
            // The property is redeclared only to attach write-specific metadata, such as the input
            // direction and the allowed null value; storage and behaviour stay in the base class.
            get { return base.Value; }
            set { base.Value = value; }
        }

        /// <summary>
        /// Gets or sets a DAVtq (value, timestamp and quality).
        /// </summary>
        [Category("Input/Output")]
        [Description("Gets or sets a DAVtq (value, timestamp and quality).")]
        [RefreshProperties(RefreshProperties.All)]
        [Display(AutoGenerateField = false, Order = 2904, ShortName = "Value/Timestamp/Quality")]
        [ArgumentDirections(ArgumentDirections.Out)]
        [NotNull]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        public new DAVtq Vtq
        {
            // The getter promises a non-null result to contract checkers; the base class must
            // never hold a null DAVtq.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                return base.Vtq;
            }
            // Null is rejected here before it reaches the base setter, which matches
            // InvalidValue(null, ArgumentNullException) on the property.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                base.Vtq = value;
            }
        }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        [Category("Input/Output")]
        [Description("Gets or sets the quality.")]
        [RefreshProperties(RefreshProperties.All)]
        [Display(AutoGenerateField = true, Order = 2903, ShortName = "Quality")]
        [ColumnDisplay(MinimumWidth = 232)]
        [ArgumentDirections(ArgumentDirections.In)]
        [NotNull]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new DAQuality Quality
        {
            // The getter promises a non-null quality, so callers can dereference it without
            // checking.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return base.Quality;
            }
            // Null is rejected here before it reaches the base setter, which matches
            // InvalidValue(null, ArgumentNullException) on the property.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                base.Quality = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp. In UTC.
        /// </summary>
        [Category("Input/Output")]
        [Description("Gets or sets the timestamp. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [Display(AutoGenerateField = false, Order = 2901, ShortName = "Timestamp (UTC)")]
        [ColumnDisplay(MinimumWidth = 154)]
        [ArgumentDirections(ArgumentDirections.In)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        public new DateTime Timestamp
        {
            // The attributes declare that only UTC and boundary values are valid here, while Local
            // and Unspecified kinds are expected to throw ArgumentException; any such check
            // happens in the base setter.
            get { return base.Timestamp; }
            set { base.Timestamp = value; }
        }

        /// <summary>
        /// Gets or sets the timestamp. In local time.
        /// </summary>
        [Category("Input/Output")]
        [Description("Gets or sets the timestamp. In local time.")]
        [RefreshProperties(RefreshProperties.All)]
        [Display(AutoGenerateField = true, Order = 2902, ShortName = "Timestamp (Local)")]
        [ColumnDisplay(MinimumWidth = 154)]
        [ArgumentDirections(ArgumentDirections.In)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DateTime TimestampLocal
        {
            // This is the local-time view of the same point in time; it is hidden from XML and
            // designer serialization, so only the UTC Timestamp is persisted.
            get { return base.TimestampLocal; }
            set { base.TimestampLocal = value; }
        }
        #endregion

        #region Overriding of ICloneable

        /// <summary>
        /// Creates a new object that is a deep copy of the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the copy keeps the runtime type
            // DAItemPointWriteArguments.
            return DeepClone();
        }
        #endregion

        #region Overriding of ResultArguments

        /// <summary>
        /// When overridden in a derived class, populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" />
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.
        /// This parameter is reserved and should be ignored by the application code.</param>
        /// <remarks>
        /// Serialization is rarely needed in the .NET World (which supports marshalling). Implement it only if strictly necessary.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This class adds no fields of its own, so it only validates info and delegates all
            // serialized data to the base class.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }
        #endregion

        #region Equality
        /// <summary>
        /// Determines whether the specified <see cref="DAItemPointWriteArguments" /> has same values as the current one.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAItemPointWriteArguments other)
        {
            // The cast to object avoids the overloaded ==, which calls this method and would
            // recurse.
            if ((object)other == null)
                return false;
            // The base values are compared first; Vtq is then compared as well and cannot be null
            // because its getter ensures a non-null result.
            return
                base.Equals(other)
                &&
                Vtq.Equals(other.Vtq);
        }
        #endregion

        #region Overriding of Object

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so an instance of the base type never equals a
            // write-arguments instance even with equal values.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return Equals((DAItemPointWriteArguments)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Vtq is left out of the hash; objects that are equal still hash equally, because
            // equality also requires base equality.
            return base.GetHashCode();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Creates a deep copy of the current instance.
        /// </summary>
        /// <returns>A deep copy of the current instance.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        DAItemPointWriteArguments DeepClone()
        {
            // The result is always a new, non-null instance built from this one.
            ContractUtils.EnsuresNotNullResult<DAItemPointWriteArguments>();
            var result = new DAItemPointWriteArguments(this);
            return result;
        }

        /// <summary>
        /// The designer calls this by naming convention to restore the default quality; it goes
        /// through the setter, so DefaultQuality must not be null.
        /// </summary>
        void ResetQuality()
        {
            Quality = DefaultQuality;
        }

        /// <summary>
        /// The designer and serializers call this by naming convention; it returns false while the
        /// quality still equals DefaultQuality, so the value is not written. The != here uses
        /// whatever operator DAQuality defines.
        /// </summary>
        bool ShouldSerializeQuality()
        {
            return
                Quality != DefaultQuality;
        }

        /// <summary>
        /// The designer calls this by naming convention to restore the default UTC timestamp.
        /// </summary>
        void ResetTimestamp()
        {
            Timestamp = DefaultTimestamp;
        }

        /// <summary>
        /// The timestamp is persisted only when it differs from DefaultTimestamp.
        /// </summary>
        bool ShouldSerializeTimestamp()
        {
            return
                Timestamp != DefaultTimestamp;
        }

        /// <summary>
        /// Setting the local timestamp also changes the UTC view of the same value in the base
        /// class.
        /// </summary>
        void ResetTimestampLocal()
        {
            TimestampLocal = DefaultTimestampLocal;
        }

        /// <summary>
        /// This controls designer persistence only; XML output of TimestampLocal is already
        /// suppressed by XmlIgnore.
        /// </summary>
        bool ShouldSerializeTimestampLocal()
        {
            return
                TimestampLocal != DefaultTimestampLocal;
        }

        /// <summary>
        /// The designer calls this by naming convention to restore the default DAVtq; the setter
        /// rejects null, so DefaultVtq must not be null.
        /// </summary>
        void ResetVtq()
        {
            Vtq = DefaultVtq;
        }

        /// <summary>
        /// DAVtq is persisted only when it differs from DefaultVtq, using the != defined for DAVtq.
        /// </summary>
        bool ShouldSerializeVtq()
        {
            return
                Vtq != DefaultVtq;
        }
        #endregion
    }
}
