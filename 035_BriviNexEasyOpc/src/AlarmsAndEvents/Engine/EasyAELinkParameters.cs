/*
 * Holds four integer settings for an Alarms&Events link (link retrial delay, subscription buffer
 * size, fastest notification rate and slowest notification rate) on top of the base Parameters
 * values, and moves them between instances, binary serialization and XML. Each property setter
 * validates its value and ignores an assignment that changes nothing; otherwise it stores the
 * value and raises PropertyChanged through OnPropertyChanged. Copying (the copy constructor and
 * CopyTo) and XML reading go through those setters, while the serialization constructor writes the
 * fields directly. Equality compares the base state and then the four values, and GetHashCode
 * mixes only the four values. Each persistence pair, GetObjectData with the serialization
 * constructor and WriteXmlElement with ReadXmlElement, must use the same names to round-trip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Parameters of an <strong>Alarms&amp;Events</strong> link.
    /// </summary>
    [BriviNex.BaseLib.Annotations.DesignableAttribute]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib._Parameters))]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [ComDefaultInterface(typeof(_EasyAELinkParameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAELinkParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true), ClassInterface(ClassInterfaceType.None), Guid("3CEEB1FB-8359-44E3-8184-B009ABB479BE"), ComVisible(true)]
    [Serializable]
    [InstancesAttribute(typeof(EasyAELinkParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyAELinkParameters : BriviNex.BaseLib.Parameters, _EasyAELinkParameters, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// The default value for the <see cref="BufferSize"/> property (500).
        /// </summary>
        public const int DefaultBufferSize = 500;

        /// <summary>
        /// The default value for the <see cref="FastestNotificationRate"/> property (20).
        /// </summary>
        public const int DefaultFastestNotificationRate = 20;

        /// <summary>
        /// The default value for the <see cref="LinkRetrialDelay"/> property (60000).
        /// </summary>
        public const int DefaultLinkRetrialDelay = 60000;

        /// <summary>
        /// The default value for the <see cref="SlowestNotificationRate"/> property (86400000).
        /// </summary>
        public const int DefaultSlowestNotificationRate = 60 * 60 * 1000 * 24;

        /// <summary>
        /// Field initializers run before any constructor body, so every instance starts at the
        /// Default constants. The serialization constructor then overwrites all four fields
        /// directly, and the copy constructor overwrites them through the setters.
        /// </summary>
        private int _bufferSize = DefaultBufferSize;
        private int _fastestNotificationRate = DefaultFastestNotificationRate;
        private int _linkRetrialDelay = DefaultLinkRetrialDelay;
        /// <summary>
        /// The default is 60 * 60 * 1000 * 24 = 86,400,000 milliseconds, which is one day. The
        /// product fits well inside int's range of about 2.1 billion.
        /// </summary>
        private int _slowestNotificationRate = DefaultSlowestNotificationRate;

        #region Class methods

        #region Creation and Destruction

        /// <override></override>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAELinkParameters()
            : base()
        {
        }

        /// <override></override>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAELinkParameters([NotNull] EasyAELinkParameters linkParameters)
            : this()
        {
            // The source is checked before CopyTo is called on it, so a null argument fails here
            // rather than inside CopyTo.
            ContractUtils.RequiresNotNull(linkParameters, "linkParameters");
            // CopyTo assigns through this instance's setters, so every value is validated again.
            // Values equal to the defaults already set by this() raise no PropertyChanged, and a
            // just-built instance has no subscribers yet in any case.
            linkParameters.CopyTo(this);
        }

        #endregion

        #region [Protected] construction

        /// <override></override>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyAELinkParameters(
            [NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // Fields are set directly here, bypassing setter validation and PropertyChanged. The
            // four key strings must match the ones GetObjectData adds, or GetInt32 cannot find the
            // entry and deserialization fails.
            _linkRetrialDelay = info.GetInt32("LinkRetrialDelay");
            _bufferSize = info.GetInt32("BufferSize");
            _fastestNotificationRate = info.GetInt32("FastestNotificationRate");
            _slowestNotificationRate = info.GetInt32("SlowestNotificationRate");
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets the "default" parameter instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Use this property to obtain a fresh instance of <see cref="EasyAELinkParameters"/>
        /// initialized to default values.
        /// </para>
        /// </remarks>
        [NotNull]
        public static EasyAELinkParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();

                // A new object is built on every read, so a caller that changes the returned
                // instance does not affect the defaults seen by later callers.
                return new EasyAELinkParameters();
            }
        }

        #region [Public] Comparison

        /// <override></override>
        public static bool operator ==(
            [CanBeNull] EasyAELinkParameters linkParameters,
            [CanBeNull] EasyAELinkParameters attributeData2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(linkParameters, attributeData2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (linkParameters is null || attributeData2 is null)
            {
                return false;
            }

            // Return true if the fields match.
            return linkParameters.Equals(attributeData2);
        }

        /// <summary>
        /// Indicates whether two <see cref="EasyAELinkParameters"/> values are not equal.
        /// </summary>
        /// <param name="linkParameters">The first value to compare.</param>
        /// <param name="attributeData2">The second value to compare.</param>
        /// <returns>
        /// true if <paramref name="linkParameters"/> is not equal to <paramref name="attributeData2"/>; otherwise, false.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] EasyAELinkParameters linkParameters,
            [CanBeNull] EasyAELinkParameters attributeData2)
        {
            // Defined as the negation of ==, so null handling and field comparison stay identical
            // between the two operators.
            return !(linkParameters == attributeData2);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the Link retrial delay.
        /// </summary>
        /// <value>
        /// The Link retrial delay.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultLinkRetrialDelay)]
        [Description("Link retrial delay. Number of milliseconds.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValue(0)]
        [BriviNex.BaseLib.Testing.ValidValue(1)]
        [BriviNex.BaseLib.Testing.ValidValue(2222)]
        [BriviNex.BaseLib.Testing.ValidValue(33333333)]
        [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(-1, typeof(ArgumentOutOfRangeException))]
        [Editor(
            "BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(System.Drawing.Design.UITypeEditor))]
        public int LinkRetrialDelay
        {
            get
            {
                return _linkRetrialDelay;
            }
            set
            {
                // Zero is accepted and only negative values are rejected; for example, -1 throws
                // ArgumentOutOfRangeException before the field is touched.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                // No change?
                if (value == _linkRetrialDelay)
                {
                    // Returning early keeps a repeated assignment of the same value from raising
                    // PropertyChanged.
                    return;
                }

                _linkRetrialDelay = value;
                // CallerMemberName supplies "LinkRetrialDelay" as the property name. The event is
                // raised only after the field has changed, so handlers read the new value.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets and sets the buffer size.
        /// </summary>
        /// <value>
        /// The buffer size.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultBufferSize)]
        [Description("Subscription buffer size.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValue(0)]
        [BriviNex.BaseLib.Testing.ValidValue(1)]
        [BriviNex.BaseLib.Testing.ValidValue(2222)]
        [BriviNex.BaseLib.Testing.ValidValue(33333333)]
        [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(-1, typeof(ArgumentOutOfRangeException))]
        public int BufferSize
        {
            get
            {
                return _bufferSize;
            }
            set
            {
                // Same rule as LinkRetrialDelay: 0 and int.MaxValue pass, and any negative value
                // throws and leaves the current size unchanged.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                // No change?
                if (value == _bufferSize)
                {
                    return;
                }

                _bufferSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets and sets the fastest notification rate.
        /// </summary>
        /// <value>
        /// The fastest notification rate.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultFastestNotificationRate)]
        [Description("Fastest notification rate. Number of milliseconds.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValue(-1)]
        [BriviNex.BaseLib.Testing.ValidValue(1)]
        [BriviNex.BaseLib.Testing.ValidValue(2222)]
        [BriviNex.BaseLib.Testing.ValidValue(33333333)]
        [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(0, typeof(ArgumentOutOfRangeException))]
        [Editor(
            "BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(System.Drawing.Design.UITypeEditor))]
        public int FastestNotificationRate
        {
            get
            {
                return _fastestNotificationRate;
            }
            set
            {
                // Acceptance is decided entirely by TimeoutUtilities.IsNonzeroTimeout. The
                // ValidValue and InvalidValue attributes above list -1 as valid and 0 and
                // int.MinValue as invalid, and ObjectInvariant applies the same test to the field.
                if (!BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(value))
                    throw new ArgumentOutOfRangeException("value");
                // No change?
                if (value == _fastestNotificationRate)
                {
                    return;
                }

                _fastestNotificationRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets and sets the slowest notification rate.
        /// </summary>
        /// <value>
        /// The slowest notification rate.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultSlowestNotificationRate)]
        [Description("Slowest notification rate. Number of milliseconds.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValue(-1)]
        [BriviNex.BaseLib.Testing.ValidValue(1)]
        [BriviNex.BaseLib.Testing.ValidValue(2222)]
        [BriviNex.BaseLib.Testing.ValidValue(33333333)]
        [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(0, typeof(ArgumentOutOfRangeException))]
        [Editor(
            "BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(System.Drawing.Design.UITypeEditor))]
        public int SlowestNotificationRate
        {
            get
            {
                return _slowestNotificationRate;
            }
            set
            {
                // Validated by the same IsNonzeroTimeout test as FastestNotificationRate, each
                // rate on its own; this setter does not compare the two rates.
                if (!BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(value))
                    throw new ArgumentOutOfRangeException("value");
                // No change?
                if (value == _slowestNotificationRate)
                {
                    return;
                }

                _slowestNotificationRate = value;
                OnPropertyChanged();
            }
        }

        /// <override></override>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]  // Do not serialize event handlers linked to the event.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Explicit interface implementations

        /// <summary>
        /// COM clients reach DisplayString through this interface. The cast to the base _Parameters
        /// interface routes the call to the base implementation, so both views return the same
        /// text.
        /// </summary>
        string _EasyAELinkParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return ((BriviNex.BaseLib._Parameters)this).DisplayString;
            }
        }

        /// <summary>
        /// Both accessors forward to the base _Parameters implementation, so the class and its COM
        /// interface read and write one shared StandardName value.
        /// </summary>
        string _EasyAELinkParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return ((BriviNex.BaseLib._Parameters)this).StandardName;
            }
            set
            {
                ((BriviNex.BaseLib._Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// object.GetType returns the runtime type, so a COM caller gets the actual derived type
        /// when the instance is a subclass.
        /// </summary>
        Type _EasyAELinkParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Methods

        /// <override></override>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        public override void GetObjectData(
            [NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The null check happens before base.GetObjectData, which receives the same info
            // object and adds the base values before the four own values.
            NoContract.RequiresNotNull(info, "info");

            // Put the base class's info into the SerializationInfo object.
            base.GetObjectData(info, context);

            // Add the derived class's own information
            info.AddValue("LinkRetrialDelay", LinkRetrialDelay);
            // Values are read through the getters. These key strings are the contract with the
            // serialization constructor, which reads them back by exactly these names.
            info.AddValue("BufferSize", BufferSize);
            info.AddValue("FastestNotificationRate", FastestNotificationRate);
            info.AddValue("SlowestNotificationRate", SlowestNotificationRate);
        }

        /// <override></override>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAELinkParameters target)
        {
            // The target is validated first. base.CopyTo then copies the inherited values before
            // the four own values are assigned.
            ContractUtils.RequiresNotNull(target, "target");

            // base
            base.CopyTo(target);

            // own
            target.BufferSize = BufferSize;
            // Assignments go through the target's setters, so the target raises PropertyChanged
            // once for each value that actually differs. The events come in the order BufferSize,
            // FastestNotificationRate, LinkRetrialDelay, SlowestNotificationRate.
            target.FastestNotificationRate = FastestNotificationRate;
            target.LinkRetrialDelay = LinkRetrialDelay;
            target.SlowestNotificationRate = SlowestNotificationRate;
        }

        /// <override></override>
        public override bool Equals(object obj)
        {
            // The exact runtime types must match, so a subclass instance never equals a plain
            // EasyAELinkParameters through this method, even with the same values.
            if (obj is null || GetType() != obj.GetType())
            {
                return false;
            }
            EasyAELinkParameters other = (EasyAELinkParameters)obj;
            // Calls the typed overload. Operator == reaches that overload directly through
            // overload resolution, so the operator compares values without this type check.
            return Equals(other);
        }

        /// <summary>
        /// Determines whether two <see cref="EasyAELinkParameters"/> objects have the same value.
        /// </summary>
        /// <param name="other">The OPC value to compare to.</param>
        /// <returns>
        /// true if the parameters of this instance and <paramref name="other"/>
        /// have the same value; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] EasyAELinkParameters other)
        {
            // Base state is compared first, then the four own values; the first difference found
            // returns false.
            ContractUtils.RequiresNotNull(other, "other");

            // Compare base classes
            if (!base.Equals(other))
            {
                return false;
            }

            // Compare members
            if (BufferSize != other.BufferSize)
            {
                return false;
            }
            if (FastestNotificationRate != other.FastestNotificationRate)
            {
                return false;
            }
            if (LinkRetrialDelay != other.LinkRetrialDelay)
            {
                return false;
            }
            if (SlowestNotificationRate != other.SlowestNotificationRate)
            {
                return false;
            }
            // All equal => true
            return true;
        }

        /// <override></override>
        public override int GetHashCode()
        {
            // The hash XORs the four values, since an int's hash is the value itself; the trailing
            // ^ 0 changes nothing. With the defaults, 500 ^ 20 = 480, 480 ^ 60000 = 60288 and
            // 60288 ^ 86400000 = 86423424. Base values are left out, which stays consistent with
            // Equals because instances equal there also have equal own values. Swapped values,
            // such as BufferSize 20 with FastestNotificationRate 500, hash the same as the
            // defaults.
            return
                BufferSize.GetHashCode() ^
                FastestNotificationRate.GetHashCode() ^
                LinkRetrialDelay.GetHashCode() ^
                SlowestNotificationRate.GetHashCode() ^
                0;
        }

        [NotNull]
        private EasyAELinkParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();

            // MemberwiseClone makes a shallow copy of every field, including the PropertyChanged
            // delegate field, so the copy starts with the same subscribers as the original. Base
            // fields are copied the same way.
            return (EasyAELinkParameters)this.MemberwiseClone();
        }
        object System.ICloneable.Clone()
        {
            // ICloneable is implemented explicitly and the typed Clone is private, so code outside
            // the class clones only through the interface and gets back an object.
            return Clone();
        }

        #region Event-invoking methods

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            // Copying the delegate into a local means another thread removing the last handler
            // between the check and the call cannot leave a null to invoke.
            var temp = PropertyChanged;
            if (temp is object)
            {
                // Handlers receive this instance as sender, with the caller's member name as the
                // property name, for example "BufferSize" when called from that setter.
                temp(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <override></override>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // base.ReadXmlElement runs first, so the base elements are consumed before the four
            // own elements. Those are read in the same order WriteXmlElement writes them.
            NoContract.RequiresNotNull(reader, "reader");

            // base
            base.ReadXmlElement(reader);

            // properties
            BufferSize = reader.ReadElementContentAsIntWithDefault("BufferSize", XmlNs, DefaultBufferSize);
            // Each value goes through its setter, so out-of-range content such as a negative
            // BufferSize throws ArgumentOutOfRangeException. The matching Default constant is
            // passed to the reader helper as the fallback value.
            FastestNotificationRate = reader.ReadElementContentAsIntWithDefault("FastestNotificationRate", XmlNs, DefaultFastestNotificationRate);
            LinkRetrialDelay = reader.ReadElementContentAsIntWithDefault("LinkRetrialDelay", XmlNs, DefaultLinkRetrialDelay);
            SlowestNotificationRate = reader.ReadElementContentAsIntWithDefault("SlowestNotificationRate", XmlNs, DefaultSlowestNotificationRate);
        }

        /// <override></override>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Base elements are written first, then the four values in the order ReadXmlElement
            // expects.
            NoContract.RequiresNotNull(writer, "writer");

            // base
            base.WriteXmlElement(writer);

            // properties
            writer.WriteElementStringAsIntWithDefault("BufferSize", XmlNs, BufferSize, DefaultBufferSize);
            // Each call passes the current value together with its Default constant, the same
            // constant ReadXmlElement hands to the reader helper for that element.
            writer.WriteElementStringAsIntWithDefault("FastestNotificationRate", XmlNs, FastestNotificationRate, DefaultFastestNotificationRate);
            writer.WriteElementStringAsIntWithDefault("LinkRetrialDelay", XmlNs, LinkRetrialDelay, DefaultLinkRetrialDelay);
            writer.WriteElementStringAsIntWithDefault("SlowestNotificationRate", XmlNs, SlowestNotificationRate, DefaultSlowestNotificationRate);
        }

        #endregion

        #region Auxiliary properties

        /// <summary>
        /// ReadXmlElement and WriteXmlElement both use this property for all four element names, so
        /// reading and writing always agree on the namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return "";
            }
        }

        #endregion

        #region ObjectInvariant

        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // These Code Contracts invariants restate the setter checks on the fields. The
            // serialization constructor assigns the fields without going through those setters.
            System.Diagnostics.Contracts.Contract.Invariant(_bufferSize >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(_fastestNotificationRate));
            System.Diagnostics.Contracts.Contract.Invariant(_linkRetrialDelay >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(_slowestNotificationRate));
        }

        #endregion
    }
}
