using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAELinkParameters

    /// <summary>
    /// Parameters defining linking to an OPC AE server.
    /// </summary>
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [Designable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAELinkParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAELinkParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAELinkParameters))]
    [MembersFrom(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    [Guid("3CEEB1FB-8359-44E3-8184-B009ABB479BE")]
    public sealed class EasyAELinkParameters : Parameters, _EasyAELinkParameters, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Default value of the <see cref="BufferSize" /> property.
        /// </summary>
        public const int DefaultBufferSize = 500;

        /// <summary>
        /// Default value of the <see cref="FastestNotificationRate" /> property.
        /// </summary>
        public const int DefaultFastestNotificationRate = 20;

        /// <summary>
        /// Default value of the <see cref="LinkRetrialDelay" /> property.
        /// </summary>
        public const int DefaultLinkRetrialDelay = 60000;

        /// <summary>
        /// Default value of the <see cref="SlowestNotificationRate" /> property.
        /// </summary>
        public const int DefaultSlowestNotificationRate = 86400000;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor (to be used for object creation using the <c>new</c> keyword).
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAELinkParameters()
        {
        }

        /// <summary>
        /// Copy constructor (to be used for object creation using the <c>new</c> keyword).
        /// </summary>
        /// <param name="linkParameters">Original link parameters to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAELinkParameters([NotNull] EasyAELinkParameters linkParameters) : this()
        {
            // Reuses CopyTo, so only the four properties declared here are copied over the
            // defaults set by this(). State held by the base Parameters class is not copied.
            ContractUtils.RequiresNotNull(linkParameters, "linkParameters");
            linkParameters.CopyTo(this);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyAELinkParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // These key names must stay identical to the ones written in GetObjectData, or
            // existing serialized streams will no longer load. The base constructor has already
            // restored the base-class state by now. The setters raise PropertyChanged, but the
            // event field is NonSerialized and still null here, so nobody is notified.
            LinkRetrialDelay = (int)info.GetValue("LinkRetrialDelay", typeof(int));
            BufferSize = (int)info.GetValue("BufferSize", typeof(int));
            FastestNotificationRate = (int)info.GetValue("FastestNotificationRate", typeof(int));
            SlowestNotificationRate = (int)info.GetValue("SlowestNotificationRate", typeof(int));
        }

        #endregion

        #region Standard Values

        /// <summary>
        /// Gets an instance having default values of all properties.
        /// </summary>
        [NotNull]
        public static EasyAELinkParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();
                // A new instance is returned on every access, so a caller that mutates the result
                // does not change the defaults seen by others.
                return new EasyAELinkParameters();
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="first">First instance to compare.</param>
        /// <param name="second">Second instance to compare.</param>
        public static bool operator ==([CanBeNull] EasyAELinkParameters first, [CanBeNull] EasyAELinkParameters second)
        {
            // This covers both the same-instance case and two nulls, so null == null is true.
            if (ReferenceEquals(first, second))
                return true;
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            // ReSharper disable once HeuristicUnreachableCode
            if (first is null || second is null)
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="first">First instance to compare.</param>
        /// <param name="second">Second instance to compare.</param>
        public static bool operator !=([CanBeNull] EasyAELinkParameters first, [CanBeNull] EasyAELinkParameters second)
        {
            // Defined through ==, so the two operators can never disagree.
            return !(first == second);
        }

        #endregion

        /// <summary>
        /// Field initializers apply the defaults before any constructor body runs. Both the copy
        /// constructor and the deserialization constructor then overwrite them.
        /// </summary>
        private int _linkRetrialDelay = DefaultLinkRetrialDelay;
        private int _bufferSize = DefaultBufferSize;
        private int _fastestNotificationRate = DefaultFastestNotificationRate;
        private int _slowestNotificationRate = DefaultSlowestNotificationRate;

        #region Public Properties

        /// <summary>
        /// Link retrial delay. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultLinkRetrialDelay)]
        [Description("Link retrial delay. Number of milliseconds.")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [PropertyBehavior(true)]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int LinkRetrialDelay
        {
            get { return _linkRetrialDelay; }
            set
            {
                // Returning early on an unchanged value means PropertyChanged is raised only on a
                // real change. For example, CopyTo onto an equal target raises no events.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _linkRetrialDelay)
                    return;
                _linkRetrialDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Subscription buffer size.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultBufferSize)]
        [Description("Subscription buffer size.")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [PropertyBehavior(true)]
        public int BufferSize
        {
            get { return _bufferSize; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _bufferSize)
                    return;
                _bufferSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fastest notification rate. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultFastestNotificationRate)]
        [Description("Fastest notification rate. Number of milliseconds.")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [PropertyBehavior(true)]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int FastestNotificationRate
        {
            get { return _fastestNotificationRate; }
            set
            {
                if (!TimeoutUtilities.IsNonzeroTimeout(value))
                    throw new ArgumentOutOfRangeException("value");
                if (value == _fastestNotificationRate)
                    return;
                _fastestNotificationRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Slowest notification rate. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultSlowestNotificationRate)]
        [Description("Slowest notification rate. Number of milliseconds.")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [PropertyBehavior(true)]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int SlowestNotificationRate
        {
            get { return _slowestNotificationRate; }
            set
            {
                if (!TimeoutUtilities.IsNonzeroTimeout(value))
                    throw new ArgumentOutOfRangeException("value");
                if (value == _slowestNotificationRate)
                    return;
                _slowestNotificationRate = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Copies property values to another instance of parameters.
        /// </summary>
        /// <param name="target">Instance to copy the property values to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAELinkParameters target)
        {
            // CopyTo assigns through the setters, so the target raises PropertyChanged for each
            // property whose value actually changes.
            ContractUtils.RequiresNotNull(target, "target");

            target.LinkRetrialDelay = LinkRetrialDelay;
            target.BufferSize = BufferSize;
            target.FastestNotificationRate = FastestNotificationRate;
            target.SlowestNotificationRate = SlowestNotificationRate;
        }

        #region Equality

        /// <summary>
        /// Compares this instance to another instance for equality.
        /// </summary>
        /// <param name="other">Other instance to compare to.</param>
        /// <returns>
        ///   <b>True</b> if the other instance's property values are the same; <b>False</b> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyAELinkParameters other)
        {
            // Is not polymorphic! Does not call base.Equals().

            if (other is null)
                return false;

            // Only these four properties are compared, so two instances that differ only in
            // base-class state, such as StandardName, count as equal.
            return
                (other.BufferSize == BufferSize)
                && (other.FastestNotificationRate == FastestNotificationRate)
                && (other.LinkRetrialDelay == LinkRetrialDelay)
                && (other.SlowestNotificationRate == SlowestNotificationRate)
                    ;
        }

        /// <summary>
        /// Compares this instance to another instance for equality.
        /// </summary>
        /// <param name="obj">Other instance to compare to.</param>
        /// <returns>
        ///   <b>True</b> if the other instance's property values are the same; <b>False</b> otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type. Because the class is sealed, this amounts to a
            // plain type test.
            if (obj is null || GetType() != obj.GetType())
                return false;
            EasyAELinkParameters other = (EasyAELinkParameters)obj;
            return this.Equals(other);
        }

        /// <summary>
        /// Returns a hash code for the instance
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes exactly the fields that Equals compares, which keeps equal instances hashing
            // alike.
            return BufferSize.GetHashCode()
                    ^ FastestNotificationRate.GetHashCode()
                    ^ LinkRetrialDelay.GetHashCode()
                    ^ SlowestNotificationRate.GetHashCode()
                    ^ (0).GetHashCode()
                ;
        }

        #endregion

        #region IClonable Members

        /// <summary>
        /// Creates and returns a new instance of the object having components
        /// initialized to be exact copies of the corresponding components of this instance.
        /// </summary>
        /// <returns>New instance of the object.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Sets the specified <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about this instance.
        /// </summary>
        /// <param name="info">The object to be populated with serialization information.</param>
        /// <param name="context">The destination context of the serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base state is written first, which mirrors the deserialization constructor
            // calling base(info, context) before reading these keys.
            base.GetObjectData(info, context);
            info.AddValue("LinkRetrialDelay", LinkRetrialDelay);
            info.AddValue("BufferSize", BufferSize);
            info.AddValue("FastestNotificationRate", FastestNotificationRate);
            info.AddValue("SlowestNotificationRate", SlowestNotificationRate);
        }

        #endregion

        #region _EasyAELinkParameters Members

        string _EasyAELinkParameters.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        string _EasyAELinkParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Goes through the _Parameters interface so COM callers reach the base class
                // implementation of StandardName.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        Type _EasyAELinkParameters.GetType()
        {
            // Exposes the runtime type through the COM interface.
            return GetType();
        }

        #endregion

        #region XML Serialization

        /// <summary>
        /// Reads XML element contents.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader" /> instance satisfying the requirements of XmlSerializable.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            // The reader is read forward only, so these reads must keep the same order as the
            // writes in WriteXmlElement: BufferSize, FastestNotificationRate, LinkRetrialDelay,
            // SlowestNotificationRate. The base content comes first on both sides.
            BufferSize = reader.ReadElementContentAsIntWithDefault("BufferSize", XmlNs, DefaultBufferSize);
            FastestNotificationRate = reader.ReadElementContentAsIntWithDefault("FastestNotificationRate", XmlNs, DefaultFastestNotificationRate);
            LinkRetrialDelay = reader.ReadElementContentAsIntWithDefault("LinkRetrialDelay", XmlNs, DefaultLinkRetrialDelay);
            SlowestNotificationRate = reader.ReadElementContentAsIntWithDefault("SlowestNotificationRate", XmlNs, DefaultSlowestNotificationRate);
        }

        /// <summary>
        /// Writes XML element contents.
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter" /> instance satisfying the requirements of IXmlSerializable.</param>
        /// <remarks>
        /// You can write XML data directly within inheriting classes by calling the methods of the <paramref name="writer"/>
        /// instance.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // Keep this order in step with ReadXmlElement. Reordering or renaming an element
            // breaks reading of XML written earlier.
            writer.WriteElementStringAsIntWithDefault("BufferSize", XmlNs, BufferSize, DefaultBufferSize);
            writer.WriteElementStringAsIntWithDefault("FastestNotificationRate", XmlNs, FastestNotificationRate, DefaultFastestNotificationRate);
            writer.WriteElementStringAsIntWithDefault("LinkRetrialDelay", XmlNs, LinkRetrialDelay, DefaultLinkRetrialDelay);
            writer.WriteElementStringAsIntWithDefault("SlowestNotificationRate", XmlNs, SlowestNotificationRate, DefaultSlowestNotificationRate);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The element namespace comes from the schema, so reads and writes always use the
                // namespace the schema declares.
                return ((IXmlSerializable)this).GetSchema().TargetNamespace;
            }
        }

        #endregion

        [NotNull]
        private EasyAELinkParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();
            // MemberwiseClone also copies the PropertyChanged delegate, so the clone notifies the
            // same subscribers as this instance. All fields declared here are ints, so the copy
            // shares no mutable state of its own.
            return (EasyAELinkParameters)MemberwiseClone();
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            // The handler is read into a local first, so an unsubscribe after the null check
            // cannot leave a null delegate to call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants match the property attributes. BufferSize and LinkRetrialDelay
            // accept 0 and up. The two notification rates reject 0 but accept -1 and positive
            // values.
            Contract.Invariant(_bufferSize >= 0);
            // The validity of a rate is left to TimeoutUtilities.IsNonzeroTimeout, the same test
            // used for both rates.
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_fastestNotificationRate));
            Contract.Invariant(_linkRetrialDelay >= 0);
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_slowestNotificationRate));
        }
    }

    #endregion
}
