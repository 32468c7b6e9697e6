/*
 * Holds the value, timestamp and quality of one data item point on top of ResultArguments, keeping
 * them in a single private DAVtq that Value reads and writes through. The same DAVtq is carried
 * across every persistence path: the copy constructor clones it, binary serialization stores it
 * under the key "Vtq" and reads it back in the deserialization constructor, and XML serialization
 * writes and reads it as one element after the base class's elements. Each public property has a
 * static default plus private Reset and ShouldSerialize methods, following the component-model
 * naming convention that finds such methods by name. Equality operators and the Equals override
 * route through a type-checked protected Equals.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    #region ResultArguments

    /// <summary>
    /// Contains input/output arguments associated with a single data item point.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Design", "CX1001:SerializableMembers")]
    [DefaultProperty(nameof(Value))]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class DAItemPointArguments : ResultArguments
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <b>DAItemPointArguments</b> class.
        /// </summary>
        protected DAItemPointArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>DAItemPointArguments</b> object by copying another instance.
        /// </summary>
        /// <param name="itemPointArguments">An instance to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected DAItemPointArguments([NotNull] DAItemPointArguments itemPointArguments)
            : base(itemPointArguments)
        {
            // By this point the base constructor has already copied the inherited state; a new
            // DAVtq is then built from the source's, so the copy holds its own DAVtq object rather
            // than the same reference.
            ContractUtils.RequiresNotNull(itemPointArguments, nameof(itemPointArguments));
            _vtq = new DAVtq(itemPointArguments._vtq);
        }

        /// <summary>
        /// Initializes a new instance of the <b>DAItemPointArguments</b> class.
        /// </summary>
        /// <param name="info">A <b>SerializationInfo</b> object.</param>
        /// <param name="context">A <b>StreamingContext</b> object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemPointArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // C# runs field initializers before the base constructor, so _vtq already holds a
            // fresh DAVtq here.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // Reads the entry that GetObjectData writes under nameof(Vtq); if that entry is null,
            // the ?? keeps the initializer's DAVtq, so the non-null invariant still holds.
            _vtq = (DAVtq)info.GetValue(nameof(Vtq), typeof(DAVtq)) ?? _vtq;
        }

        #endregion

        #region Public Data Members

        /// <summary>
        /// The one backing store for value, timestamp and quality; the initializer gives every
        /// constructor a non-null starting object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAVtq _vtq = new DAVtq();

        /// <summary>
        /// The data value.
        /// </summary>
        [Display(AutoGenerateField = true, ShortName = "Value", Order = 2900)]
        [Description("The data value.")]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = 120)]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        [CanBeNull]
        public object Value
        {
            // Value passes straight through to the DAVtq, so reading Value after a write returns
            // what _vtq now holds.
            get { return _vtq.Value; }
            set { _vtq.Value = value; }
        }

        /// <summary>
        /// The timestamp. In UTC.
        /// </summary>
        [Display(AutoGenerateField = false, ShortName = "Timestamp (UTC)", Order = 2901)]
        [Description("The timestamp. In UTC.")]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = 154)]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (ArgumentException))]
        [PropertyBehavior(false)]
        public DateTime Timestamp
        {
            // Reads the UTC timestamp from the DAVtq.
            get { return _vtq.Timestamp; }
            // Checks the incoming time with DAUtilities.ValidateTimeWeak; the attributes list
            // local-kind DateTime values as invalid, expecting an ArgumentException.
            set { DAUtilities.ValidateTimeWeak(value, "value"); }
        }

        /// <summary>
        /// Mirrors DAVtq.DefaultTimestamp so Reset and ShouldSerialize compare against the same
        /// baseline the DAVtq uses.
        /// </summary>
        public static DateTime DefaultTimestamp
        {
            get { return DAVtq.DefaultTimestamp; }
        }

        /// <summary>
        /// Goes through the property setter, so the default passes the same validation as any
        /// assigned time.
        /// </summary>
        private void ResetTimestamp()
        {
            Timestamp = DefaultTimestamp;
        }

        /// <summary>
        /// True only when the timestamp differs from the default, so a default timestamp is left
        /// out.
        /// </summary>
        private bool ShouldSerializeTimestamp()
        {
            return Timestamp != DefaultTimestamp;
        }

        /// <summary>
        /// The timestamp. In local time.
        /// </summary>
        [Display(AutoGenerateField = true, ShortName = "Timestamp (Local)", Order = 2902)]
        [Description("The timestamp. In local time.")]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = 154)]
        [DataMember]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (ArgumentException))]
        [PropertyBehavior(false)]
        public DateTime TimestampLocal
        {
            // Reads the local-time form from the DAVtq; the XmlIgnore and hidden
            // designer-visibility attributes keep this property out of XML and designer code
            // serialization.
            get { return _vtq.TimestampLocal; }
            // The local counterpart of the UTC check: per the attributes, UTC-kind values are
            // listed as invalid with ArgumentException.
            set { DAUtilities.ValidateTimeWeakLocal(value, "value"); }
        }

        public static DateTime DefaultTimestampLocal
        {
            get { return DAVtq.DefaultTimestampLocal; }
        }

        /// <summary>
        /// Resets through the setter, so the local default is validated like any other assigned
        /// time.
        /// </summary>
        private void ResetTimestampLocal()
        {
            TimestampLocal = DefaultTimestampLocal;
        }

        /// <summary>
        /// Compares against the local default, which comes from DAVtq.DefaultTimestampLocal.
        /// </summary>
        private bool ShouldSerializeTimestampLocal()
        {
            return TimestampLocal != DefaultTimestampLocal;
        }

        /// <summary>
        /// The quality.
        /// </summary>
        [Display(AutoGenerateField = true, ShortName = "Quality", Order = 2903)]
        [Description("The quality.")]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = 232)]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public DAQuality Quality
        {
            // The contract promises callers a non-null DAQuality.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return default;
            }
            // A null quality is rejected by the contract check, matching the InvalidValue(null,
            // ArgumentNullException) attribute.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Baseline quality used by ResetQuality and ShouldSerializeQuality; its contract promises
        /// a non-null result.
        /// </summary>
        [NotNull]
        public static DAQuality DefaultQuality
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return default;
            }
        }

        /// <summary>
        /// Assigns through the setter, so the default also passes its null check.
        /// </summary>
        private void ResetQuality()
        {
            Quality = DefaultQuality;
        }

        /// <summary>
        /// Uses the != operator as resolved for DAQuality to decide whether the quality is
        /// persisted.
        /// </summary>
        private bool ShouldSerializeQuality()
        {
            return Quality != DefaultQuality;
        }

        /// <summary>
        /// A value, timestamp and quality.
        /// </summary>
        [Display(AutoGenerateField = false,ShortName = "Value/Timestamp/Quality", Order = 2904)]
        [Description("A value, timestamp and quality.")]
        [Category("Input/Output")]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [ArgumentDirections(ArgumentDirections.InOut)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public DAVtq Vtq
        {
            // The contract promises a non-null DAVtq to callers.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                return default;
            }
            // A null DAVtq is rejected here, matching the InvalidValue(null,
            // ArgumentNullException) attribute.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Baseline DAVtq shared by ResetVtq, ShouldSerializeVtq and both XML methods.
        /// </summary>
        [NotNull]
        public static DAVtq DefaultVtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                return default;
            }
        }

        /// <summary>
        /// Assigns through the setter, so the default is also subject to its null check.
        /// </summary>
        private void ResetVtq()
        {
            Vtq = DefaultVtq;
        }

        /// <summary>
        /// Uses the != operator as resolved for DAVtq; a Vtq equal to the default is not persisted.
        /// </summary>
        private bool ShouldSerializeVtq()
        {
            return Vtq != DefaultVtq;
        }

        #endregion

        #region Arithmetic Operators

        /// <summary>
        /// The static object.Equals gives true for two nulls and false when only one is null;
        /// otherwise it calls the Equals(object) override below.
        /// </summary>
        public static bool operator ==([CanBeNull] DAItemPointArguments left, [CanBeNull] DAItemPointArguments right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of ==, so the two operators never disagree.
        /// </summary>
        public static bool operator !=([CanBeNull] DAItemPointArguments left, [CanBeNull] DAItemPointArguments right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Object

        /// <summary>
        /// Requires the exact same runtime type, so an instance never equals one of a different
        /// derived class even when the fields would match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            DAItemPointArguments other = (DAItemPointArguments) obj;
            // Safe to cast here because of the type check; the protected overload then compares
            // the item-point state.
            return Equals(other);
        }

        /// <summary>
        /// Combines the inherited hash with the DAVtq's by XOR.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ Vtq.GetHashCode();
        }

        /// <summary>
        /// When the base holds an exception, the base text is shown instead of the data.
        /// </summary>
        public override string ToString()
        {
            if (base.Exception != null)
                return base.ToString();
            // Otherwise the DAVtq's text is used, with an empty string if that text is null.
            return Vtq.ToString() ?? "";
        }

        #endregion

        #region ISerializable Members

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base writes its entries first; the Vtq is then added under nameof(Vtq), the same
            // key the deserialization constructor reads, so renaming the property changes both
            // sides.
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(Vtq), Vtq);
        }

        #endregion

        #region Equality

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAItemPointArguments other)
        {
            // The Equals(object) override reaches this only after excluding null and mismatched
            // types.
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default;
        }

        #endregion

        #region XML Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // XmlReader is forward-only, so the base elements are read before the Vtq element,
            // mirroring the order WriteXmlElement uses.
            base.ReadXmlElement(reader);
            // Passes DefaultVtq as the fallback, paired with the same default given when writing.
            Vtq = reader.DeserializeWithDefault<DAVtq>(nameof(Vtq), XmlNs, DefaultVtq);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Passes DefaultVtq alongside the current Vtq, the same default ReadXmlElement
            // supplies when reading.
            writer.SerializeWithDefault(nameof(Vtq), XmlNs, Vtq, DefaultVtq);
        }

        /// <summary>
        /// Namespace used for the Vtq element on both read and write; its contract promises a
        /// non-null string.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Code Contracts invariant: _vtq is never null, which the field initializer and the ??
        /// fallback in the deserialization constructor uphold.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_vtq != null);
        }

        #endregion
    }

    #endregion
}
