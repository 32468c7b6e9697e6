using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.ComTypes;


namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains subscription parameters (such as the publishing interval).
    /// </summary>
    [Serializable]
    [Guid("923C6BDE-C564-4544-85A6-5F5C7B3D0B0A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_UASubscriptionParameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "_UASubscriptionParameters is a defaults interface, thanks to ComDefaultInterface attribute.")]
    [ComVisible(true)]
    [Designable]
    [Description("Contains subscription parameters (such as the publishing interval).")]
    [Instances(typeof (UASubscriptionParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.UASubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public sealed class UASubscriptionParameters : Parameters, _UASubscriptionParameters, IEquatable<UASubscriptionParameters>, INotifyPropertyChanged
    {
        /// <summary>
        /// Default value for <see cref="PublishingInterval"/>.
        /// </summary>
        public const int DefaultPublishingInterval = 1000;


        /// <summary>
        /// Default value for <see cref="Priority"/>.
        /// </summary>
        public const byte DefaultPriority = 255;


        /// <summary>
        /// Default instance of this class.
        /// </summary>
        [NotNull]
        public static UASubscriptionParameters Default
        {
            get
            {
                // Each call returns a new instance with a 1000 ms publishing interval and priority
                // 255.
                ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
                return new UASubscriptionParameters();
            }
        }


        /// <summary>
        /// Backing field for <see cref="Priority"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _priority;


        /// <summary>
        /// Backing field for <see cref="PublishingInterval"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _publishingInterval;


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public UASubscriptionParameters()
            : this(DefaultPublishingInterval)
        {
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="publishingInterval"><see cref="PublishingInterval"/> value for the new instance.</param>
        public UASubscriptionParameters(int publishingInterval)
            : this(publishingInterval, DefaultPriority)
        {
            // This check runs after the chained constructor has already applied the same
            // precondition.
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval));
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="publishingInterval"><see cref="PublishingInterval"/> value for the new instance.</param>
        /// <param name="priority"><see cref="Priority"/> value for the new instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASubscriptionParameters(int publishingInterval, byte priority)
        {
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval));
            // Both assignments raise PropertyChanged only when the value changes; no handler can
            // be attached yet during construction.
            PublishingInterval = publishingInterval;
            // Any byte value is accepted as a priority, so this assignment has no range check.
            Priority = priority;
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="subscriptionParameters">Parameters to be used for initialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract makes sure that subscriptionParameters != null.")]
        public UASubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParameters)
            : this(subscriptionParameters.PublishingInterval, subscriptionParameters.Priority)
        {
            // ReSharper disable once NotNullMemberIsNotInitialized
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        // NOTE: Named like this as the names of the two parameters are expected by some tools, such as ReSharper.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract makes sure that info != null.")]
        private UASubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // Reads the values stored by GetObjectData under the same names. The interval is
            // range-checked by its setter.
            PublishingInterval = info.GetInt32(nameof(PublishingInterval));
            Priority = info.GetByte(nameof(Priority));
        }


        /// <summary>
        /// The publishing interval (in milliseconds).
        /// Defines the cyclic rate that the Subscription is requested to return Notifications to the Client.
        /// Zero value has a special meaning.
        /// </summary>
        [DefaultValue(DefaultPublishingInterval)]
        [Description("The publishing interval (in milliseconds). Defines the cyclic rate that the Subscription is requested to return Notifications to the Client. Zero value has a special meaning.")]
        [DisplayName("Publishing Interval")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(1000)]
        [ValidValue(int.MaxValue)]
        public int PublishingInterval
        {
            get { return _publishingInterval; }
            set
            {
                if (!UAUtilities.IsValidPublishingInterval(value)) throw new ArgumentOutOfRangeException(nameof(value));
                // Notification fires only when the value actually changes.
                var oldValue = PublishingInterval;
                _publishingInterval = value;
                // nameof is passed explicitly because this OnPropertyChanged overload requires a
                // non-null name.
                if (PublishingInterval != oldValue) OnPropertyChanged(nameof(PublishingInterval));
            }
        }


        /// <summary>
        /// Indicates the relative priority of the Subscription.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Subscription to be processed first in case of contention for resources in the Server.
        /// If multiple Subscriptions have the same value, then the Server may resolve the result in a Server specific way.
        /// </para>
        /// <para>
        /// The OPC-UA does not specify how the Server service utilizes this parameter.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultPriority)]
        [Description("Indicates the relative priority of the Subscription.")]
        [DisplayName("Priority")]
        [PropertyBehavior(true)]
        [ValidValue((byte) 100)]
        [ValidValues(typeof (byte))]
        public byte Priority
        {
            get { return _priority; }
            set
            {
                var oldValue = Priority;
                _priority = value;
                // nameof is passed explicitly for the same reason, because this OnPropertyChanged
                // requires a non-null name.
                if (Priority != oldValue) OnPropertyChanged(nameof(Priority));
            }
        }


        /// <summary>
        /// Compares with another instance of this class.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If you need to compare with arbitrary object retaining the .NET protocol, convert the second object explicitly,
        /// and then apply <see cref="object.operator =="/>.
        /// </para>
        /// </remarks>
        public override bool Equals(object obj)
        {
            // The class is sealed, so a type test with as is enough to make this an exact-type
            // comparison.
            var other = obj as UASubscriptionParameters;
            if (other == null) return false;
            return Equals(other);
        }


        /// <summary>
        /// Compares with another instance of this class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract.Ensures makes sure that result != null.")]
        public bool Equals([CanBeNull] UASubscriptionParameters other)
        {
            if (other == null) return false;
            // Both fields must match; instances that differ only in priority are not equal.
            return
                PublishingInterval == other.PublishingInterval &&
                Priority == other.Priority;
        }


        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UASubscriptionParameters subscriptionParameters1,
            [CanBeNull] UASubscriptionParameters subscriptionParameters2)
        {
            if (ReferenceEquals(subscriptionParameters1, subscriptionParameters2)) return true;
            if (ReferenceEquals(subscriptionParameters1, null) || ReferenceEquals(subscriptionParameters2, null)) return false;
            // Both sides are non-null here, so this calls the IEquatable overload.
            return subscriptionParameters1.Equals(subscriptionParameters2);
        }


        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UASubscriptionParameters subscriptionParameters1,
            [CanBeNull] UASubscriptionParameters subscriptionParameters2)
        {
            return !(subscriptionParameters1 == subscriptionParameters2);
        }


        /// <summary>
        /// The overridden implementation.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the two fields, so swapped contributions can collide; for example, interval
            // 255 with priority 0 hashes the same as interval 0 with priority 255. Collisions are
            // allowed, and equal instances always share a hash.
            return
                PublishingInterval.GetHashCode() ^
                Priority.GetHashCode() ^
                0;
        }


        /// <summary>
        /// Implicit conversion operator from <c>Int32</c>.
        /// </summary>
        [NotNull]
        public static implicit operator UASubscriptionParameters(int publishingInterval)
        {
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval));
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            // Priority is set to DefaultPriority.
            return new UASubscriptionParameters(publishingInterval);
        }


        /// <summary>
        /// Factory method for <see cref="UASubscriptionParameters"/> from a <see cref="System.Int32" />.
        /// </summary>
        /// <param name="publishingInterval">The publishing interval (in milliseconds).</param>
        /// <returns>
        /// An <see cref="UASubscriptionParameters"/> instance initialized with parameters entered;
        /// never <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
            Justification = "Library contains only one Common Language Specification (CLS) compliant implementation of predefined type " + nameof(System.Int32) + ".")]
        public static UASubscriptionParameters FromInt32(int publishingInterval)
        {
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval));
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            return new UASubscriptionParameters(publishingInterval);
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        private UASubscriptionParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            // The copy constructor carries over both the interval and the priority. Base class
            // state is not copied.
            var result = new UASubscriptionParameters(this);
            return result;
        }


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // The format places the interval at index 1 and the priority at index 0. Priority is
            // shown only when it differs from 255; for example, 500 ms with priority 100 gives
            // "500 ms, Priority=100".
            return string.Format(
                CultureInfo.CurrentCulture,
                Priority != DefaultPriority ? "{1} ms, Priority={0}" : "{1} ms",
                Priority, PublishingInterval);
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Notification event.
        /// </summary>
        /// <remarks>
        ///  Once we use the <c>[field: NonSerialized]</c> attribute, there is no better solution available; see
        ///  https://stackoverflow.com/questions/12983074/warning-cs0414-the-private-field-is-assigned-but-its-value-is-never-used
        /// </remarks>
        #pragma warning disable IDE0051 // Remove unused private members
        #pragma warning disable 69
        [field: NonSerialized]
        [Browsable(false)]
        // ReSharper disable once EventNeverSubscribedTo.Global
        public event PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 69
        #pragma warning restore IDE0051 // Remove unused private members

        #endregion
        /// <summary>
        /// Notifies about the change of value of property <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged([NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
            // Copying the event into a local value before the call guards against a handler being
            // removed between the null check and the invocation.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }





        #region Overriding: Parameters


        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data required to serialize the target object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to populate with serialized data.</param>
        /// <param name="context">The destination for this serialization (see <see cref="StreamingContext"/>).</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Violation caused by a missing CA1062 in the base method.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0",
            Justification = "VBScript does not support Serialization.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1",
            Justification = "VBScript does not support Serialization.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Argument 'info' is never null.")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // These names must match the names read in the private serialization constructor.
            info.AddValue(nameof(PublishingInterval), PublishingInterval);
            info.AddValue(nameof(Priority), Priority);
        }


        /// <summary>
        /// Deserializes (reads) contents of an XML element that corresponds to this object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Program will refuse to compile if reader == null.")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The reading order matches the writing order in WriteXmlElement, and a missing
            // element falls back to its default.
            PublishingInterval = reader.ReadElementContentAsIntWithDefault(nameof(PublishingInterval), XmlNs, DefaultPublishingInterval);
            Priority = reader.ReadElementContentAsByteWithDefault(nameof(Priority), XmlNs, DefaultPriority);
        }


        /// <summary>
        /// Serializes (writes) contents of this object into enclosing XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Program will refuse to compile if writer == null.")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Elements that equal their defaults are omitted, and the reader restores those
            // defaults.
            writer.WriteElementStringAsIntWithDefault(nameof(PublishingInterval), XmlNs, PublishingInterval,
                DefaultPublishingInterval);
            writer.WriteElementStringAsByteWithDefault(nameof(Priority), XmlNs, Priority,
                DefaultPriority);
        }


        #endregion
        #region Overriding: Parameters (XML Serialization)


        /// <summary>
        /// Namespace to use as defaults for XML serialization and deserialization.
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
        #region Interface: _UASubscriptionParameters

        string _UASubscriptionParameters.DisplayString
        {
            get { return ToString(); }
        }


        string _UASubscriptionParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.StandardName;
            }
            // Assigns through the base class's COM interface implementation.
            set { ((_Parameters)this).StandardName = value; }
        }


        Type _UASubscriptionParameters.GetType()
        {
            return GetType();
        }


        #endregion
    }
}
