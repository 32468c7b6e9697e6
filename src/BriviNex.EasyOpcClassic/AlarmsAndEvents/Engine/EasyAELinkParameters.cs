using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC item.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [DesignableAttribute]
    [DisplayName("Easy OPC-A&E Link Parameters")]
    [ComVisible(true), ComDefaultInterface(typeof(ComTypes._EasyAELinkParameters))]
    [Guid("3CEEB1FB-8359-44E3-8184-B009ABB479BE")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [InstancesAttribute(typeof(EasyAELinkParameters))]
    [InstancesAttribute("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAELinkParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    public sealed class EasyAELinkParameters: Parameters, ComTypes._EasyAELinkParameters, INotifyPropertyChanged
    {
        #region Default values of properties
        /// <summary>
        /// Represents the default value for the <see cref="BufferSize"/> property.
        /// </summary>
        public const int DefaultBufferSize = 500;

        /// <summary>
        /// Represents the default value for the <see cref="FastestNotificationRate"/> property.
        /// </summary>
        public const int DefaultFastestNotificationRate = 20;

        /// <summary>
        /// Represents the default value for the <see cref="LinkRetrialDelay"/> property.
        /// </summary>
        public const int DefaultLinkRetrialDelay = 60000;

        /// <summary>
        /// Represents the default value for the <see cref="SlowestNotificationRate"/> property.
        /// </summary>
        public const int DefaultSlowestNotificationRate = 86400000;
        #endregion

        #region Private Fields

        /// <summary>
        /// The default values are assigned here, so both the parameterless constructor and Default
        /// start from them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _bufferSize = DefaultBufferSize;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _fastestNotificationRate = DefaultFastestNotificationRate;

        /// <summary>
        /// The default of 60000 milliseconds equals one minute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _linkRetrialDelay = DefaultLinkRetrialDelay;

        /// <summary>
        /// The default of 86400000 milliseconds equals 24 hours.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _slowestNotificationRate = DefaultSlowestNotificationRate;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public EasyAELinkParameters()
        {
        }

        /// <overloads>
        /// Initializes a new instance of this class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of this class by copying from an existing object.
        /// </summary>
        /// <param name="linkParameters">
        /// The object from which the property values are copied.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>linkParameters</i> is <b>null</b>.
        /// </exception>
        public EasyAELinkParameters([NotNull] EasyAELinkParameters linkParameters)
            : this()
        {
            // Copies the fields directly rather than through the setters. The source values
            // already passed validation, and a new object has no subscribers to notify.
            Always.RequiresNotNull(linkParameters, nameof(linkParameters));
            _bufferSize = linkParameters._bufferSize;
            _fastestNotificationRate = linkParameters._fastestNotificationRate;
            _linkRetrialDelay = linkParameters._linkRetrialDelay;
            _slowestNotificationRate = linkParameters._slowestNotificationRate;
        }

        /// <summary>
        /// Initializes a new instance of this class with specified serialization information and streaming context.
        /// </summary>
        /// <param name="info">
        /// The object to read the properties and their values from.
        /// </param>
        /// <param name="context">
        /// The context of serialization.
        /// </param>
        private EasyAELinkParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Goes through the property setters, so a stored value that fails the range checks
            // throws here. No handler can be attached yet, because the event field is not
            // serialized, so no change notifications are seen.
            LinkRetrialDelay = info.GetInt32("LinkRetrialDelay");
            BufferSize = info.GetInt32("BufferSize");
            FastestNotificationRate = info.GetInt32("FastestNotificationRate");
            SlowestNotificationRate = info.GetInt32("SlowestNotificationRate");
        }

        #endregion
        #region Comparison Operators

        /// <summary>
        /// Indicates whether two objects are equal.
        /// </summary>
        /// <param name="first">
        /// The first object to compare.
        /// </param>
        /// <param name="second">
        /// The second object to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects are equal (or both nulls); <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAELinkParameters first,
            [CanBeNull] EasyAELinkParameters second)
        {
            // This covers the case where both arguments are null, which is reported as equal.
            if (ReferenceEquals(first, second))
                return true;
            // Casting to object keeps this null test from calling the overloaded == again, which
            // would recurse without end.
            if (((object)first == null) || ((object)second == null))
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Indicates whether two objects are not equal.
        /// </summary>
        /// <param name="first">
        /// The first object to compare.
        /// </param>
        /// <param name="second">
        /// The second object to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects are not equal; <b>false</b> if they are equal (or both nulls).
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAELinkParameters first,
            [CanBeNull] EasyAELinkParameters second)
        {
            // Defined in terms of ==, so the two operators can never disagree.
            return !(first == second);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the "default" value, as an object with default parameter values.
        /// </summary>
        /// <remarks>
        /// Corresponds to calling the default <see cref="EasyAELinkParameters()">constructor.</see>
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyAELinkParameters Default
        {
            // Returns a new object on each call, so a caller that changes the result does not
            // affect later callers.
            get { return new EasyAELinkParameters(); }
        }

        /// <summary>
        /// Gets or sets the value of link retrial delay.
        /// Number of milliseconds.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Tried to set an invalid object value.
        /// </exception>
        [DefaultValue(DefaultLinkRetrialDelay)]
        [Description("Link retrial delay. Number of milliseconds.")]
        [DataMember]
        [DisplayName("Link Retrial Delay")]
        [Editor(
            "BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, "
                + "Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, "
                + "Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
                )]
        [PropertyBehavior(true)]
        [InvalidValueAttribute(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [ValidValueAttribute(0)]
        [ValidValueAttribute(1)]
        [ValidValueAttribute(2222)]
        [ValidValueAttribute(33333333)]
        [ValidValueAttribute(2147483647)]
        public int LinkRetrialDelay
        {
            get { return _linkRetrialDelay; }
            set
            {
                // Zero is allowed, and every negative value throws before the field is touched.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);
                // Setting the current value again returns early, so PropertyChanged fires only on
                // a real change.
                if (value == _linkRetrialDelay)
                    return;
                _linkRetrialDelay = value;
                // CallerMemberName fills in "LinkRetrialDelay" as the property name.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the subscription buffer size.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Tried to set an invalid object value.
        /// </exception>
        [DefaultValue(DefaultBufferSize)]
        [Description("Subscription buffer size.")]
        [DataMember]
        [DisplayName("Buffer Size")]
        [PropertyBehavior(true)]
        [InvalidValueAttribute(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [ValidValueAttribute(0)]
        [ValidValueAttribute(1)]
        [ValidValueAttribute(2222)]
        [ValidValueAttribute(33333333)]
        [ValidValueAttribute(2147483647)]
        public int BufferSize
        {
            get { return _bufferSize; }
            set
            {
                // Zero is allowed, and every negative value throws, so a failed set leaves the old
                // size in place.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);
                if (value == _bufferSize)
                    return;
                _bufferSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value of the "fastest" notification rate, expressed by the minimum time period between
        /// the successive individual callback notifications sent by the OPC server.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Tried to set an invalid object value.
        /// </exception>
        [DefaultValue(DefaultFastestNotificationRate)]
        [Description("Fastest notification rate. Number of milliseconds.")]
        [DataMember]
        [DisplayName("Fastest Notification Rate")]
        [Editor(
            "BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, "
                + "Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, "
                + "Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
                )]
        [PropertyBehavior(true)]
        [InvalidValueAttribute(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [ValidValueAttribute(-1)]
        [ValidValueAttribute(1)]
        [ValidValueAttribute(2222)]
        [ValidValueAttribute(33333333)]
        [ValidValueAttribute(2147483647)]
        public int FastestNotificationRate
        {
            get { return _fastestNotificationRate; }
            set
            {
                // Validity is decided by TimeoutUtilities.IsNonzeroTimeout. The attributes on this
                // property list -1 as valid and 0 and -2147483648 as invalid, so -1 is an accepted
                // special value here, unlike for the delay and buffer size.
                Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                if (value == _fastestNotificationRate)
                    return;
                _fastestNotificationRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value of the "slowest" notification rate, expressed by the maximum
        /// time period between the successive individual callback notifications sent by the OPC server.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Tried to set an invalid object value.
        /// </exception>
        [DefaultValue(DefaultSlowestNotificationRate)]
        [Description("Slowest notification rate. Number of milliseconds.")]
        [DataMember]
        [DisplayName("Slowest Notification Rate")]
        [Editor(
            "BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, "
                + "Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, "
                + "Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
                )]
        [PropertyBehavior(true)]
        [InvalidValueAttribute(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValueAttribute(-2147483648, typeof(ArgumentOutOfRangeException))]
        [ValidValueAttribute(-1)]
        [ValidValueAttribute(1)]
        [ValidValueAttribute(2222)]
        [ValidValueAttribute(33333333)]
        [ValidValueAttribute(2147483647)]
        public int SlowestNotificationRate
        {
            get { return _slowestNotificationRate; }
            set
            {
                // This uses the same rule as FastestNotificationRate: 0 and -2147483648 are
                // rejected, and -1 is accepted. Nothing here compares the slowest rate with the
                // fastest rate.
                Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                if (value == _slowestNotificationRate)
                    return;
                _slowestNotificationRate = value;
                OnPropertyChanged();
            }
        }

        #endregion
        #region Instance Methods
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // This is the data contract namespace used for every element read and written in the
            // XML methods.
            get { return ObjectUtilities.DataContractStaticNamespace<EasyAELinkParameters>(this); }
        }

        /// <summary>
        /// Indicates whether this object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">
        /// The other object.
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects are equal; <b>false</b> if they are different or <i>other</i> is <b>null</b>.
        /// </returns>
        public bool Equals([CanBeNull] EasyAELinkParameters other)
        {
            // A null argument is never equal, even though the == operator treats two nulls as
            // equal.
            if (ReferenceEquals(other, null))
                return false;
            // Equality covers only these four values. State held by the base class is not
            // compared.
            return
                (other.BufferSize == BufferSize)
                && (other.FastestNotificationRate == FastestNotificationRate)
                && (other.LinkRetrialDelay == LinkRetrialDelay)
                && (other.SlowestNotificationRate == SlowestNotificationRate)
                ;
        }

        /// <summary>
        /// Indicates whether this object is equal to another object.
        /// </summary>
        /// <param name="obj">
        /// The other object.
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects are equal; <b>false</b> if they are different or <i>obj</i> is <b>null</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            // Requires the exact runtime type. Because the class is sealed, this amounts to
            // checking for the same class.
            if (GetType() != obj.GetType())
                return false;
            var parameters = (EasyAELinkParameters)obj;
            return Equals(parameters);
        }

        /// <summary>
        ///  Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode;
            // Combines the same four values that Equals compares, so equal objects always get
            // equal hash codes. The trailing zero does not change the result.
            hashCode =
                BufferSize.GetHashCode()
                ^ FastestNotificationRate.GetHashCode()
                ^ LinkRetrialDelay.GetHashCode()
                ^ SlowestNotificationRate.GetHashCode()
                ^ 0
                ;
            return hashCode;
        }

        /// <summary>
        /// Gets a copy of the object.
        /// </summary>
        /// <returns>
        /// A copy of the original object.
        /// </returns>
        public override object Clone()
        {
            // Copying through the copy constructor gives the clone the four values. It does not
            // carry over PropertyChanged subscribers.
            return DeepClone();
        }

        /// <summary>
        /// Returns a clone of this instance.
        /// </summary>
        [NotNull]
        private EasyAELinkParameters DeepClone()
        {
            return new EasyAELinkParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
        #region Runtime Notifications

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // A null-conditional call, so raising the event with no handlers attached does
            // nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The object to populate with data.
        /// </param>
        /// <param name="context">
        /// The context of serialization.
        /// </param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // The base class adds its entries first. Entries here are looked up by name, so their
            // order does not matter. The names must stay the same as those read in the
            // deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("LinkRetrialDelay", LinkRetrialDelay);
            info.AddValue("BufferSize", BufferSize);
            info.AddValue("FastestNotificationRate", FastestNotificationRate);
            info.AddValue("SlowestNotificationRate", SlowestNotificationRate);
        }
        #endregion

        #region Explicit Interface Implementation: ComTypes._EasyAELinkParameters

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyAELinkParameters.DisplayString
        {
            // For COM callers, the display string is whatever ToString returns.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyAELinkParameters.StandardName
        {
            // Forwards to the base interface member, so both COM interfaces share a single
            // StandardName value.
            get { return ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName = value; }
        }

        /// <summary>
        /// Exposes the runtime type through the COM interface, which declares its own GetType
        /// member.
        /// </summary>
        System.Type ComTypes._EasyAELinkParameters.GetType()
        {
            return GetType();
        }

        #endregion

        #region Expandable object support
        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader" /> from which the object is deserialized.
        /// </param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base class reads its elements first, so the reader is already past them when
            // these elements are reached.
            base.ReadXmlElement(reader);
            // Elements are read in the order BufferSize, FastestNotificationRate,
            // LinkRetrialDelay, SlowestNotificationRate. This must match the order in
            // WriteXmlElement, since the reader moves forward element by element. A missing
            // element falls back to its default, and the setters still validate what is read.
            BufferSize = reader.ReadElementContentAsIntWithDefault("BufferSize", XmlNs, DefaultBufferSize);
            FastestNotificationRate =
                reader.ReadElementContentAsIntWithDefault("FastestNotificationRate", XmlNs, DefaultFastestNotificationRate);
            LinkRetrialDelay = reader.ReadElementContentAsIntWithDefault("LinkRetrialDelay", XmlNs, DefaultLinkRetrialDelay);
            SlowestNotificationRate =
                reader.ReadElementContentAsIntWithDefault("SlowestNotificationRate", XmlNs, DefaultSlowestNotificationRate);
        }

        /// <summary>
        /// Write an XML element.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter" /> into which the object is serialized.
        /// </param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base class writes first, matching the order in which ReadXmlElement reads.
            base.WriteXmlElement(writer);
            // The write order here must stay the same as the read order in ReadXmlElement. Passing
            // the default lets the helper treat a value equal to it specially, which the reader
            // then restores from the same constant.
            writer.WriteElementStringAsIntWithDefault("BufferSize", XmlNs, BufferSize, DefaultBufferSize);
            writer.WriteElementStringAsIntWithDefault("FastestNotificationRate", XmlNs, FastestNotificationRate, DefaultFastestNotificationRate);
            writer.WriteElementStringAsIntWithDefault("LinkRetrialDelay", XmlNs, LinkRetrialDelay, DefaultLinkRetrialDelay);
            writer.WriteElementStringAsIntWithDefault("SlowestNotificationRate", XmlNs, SlowestNotificationRate, DefaultSlowestNotificationRate);
        }
        #endregion
    }
}
