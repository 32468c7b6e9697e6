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
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Engine.ComTypes;
using BriviNex.BaseLib.Runtime.InteropServices;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientParameters

    /// <summary>
    /// Parameters for the <see cref="EasyAEClient"/> operations.
    /// </summary>
    /// <seealso cref="EasyClientParameters" />
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEClientParameters))]
    [Guid("7D1BC998-198E-4F1C-90D0-CE06C3063486")]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [DisplayName("Easy OPC-A&E Client Parameters")]
    [Designable]
    #region Tests
    [MembersFrom(typeof(_EasyClientParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")] // Mono Cecil does not find "DefaultValue" in base classes so it would complain.
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEClientParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyAEClientParameters))]
    #endregion
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyAEClientParameters : EasyClientParameters, _EasyAEClientParameters
    {
        /// <summary>
        /// Default value of the <see cref="BrowseNodesChunk"/> property.
        /// </summary>
        /// <remarks>This value represents the default for the <see cref="EasyAEClient.BrowseNodes"/> method.</remarks>
        public const int DefaultBrowseNodesChunk = 1000;

        /// <summary>
        /// Default value of the <see cref="LinkCallbackQueueSize"/> property.
        /// </summary>
        /// <remarks>This value represents the default for the the <see cref="EasyAEClient.LinkerConnect"/> method.</remarks>
        public const int DefaultLinkCallbackQueueSize = 2000;

        /// <summary>
        /// Default value of the <see cref="LinkRetrialPeriod"/> property.
        /// </summary>
        /// <remarks>This value represents the default for the the <see cref="EasyAEClient.LinkerConnect"/> method.</remarks>
        public const int DefaultLinkRetrialPeriod = 10000;

        /// <summary>
        /// Default value of the <see cref="RequestQueueSize"/> property.
        /// </summary>
        /// <remarks>This value represents the default for the the <see cref="EasyAEClient.QueueEvents"/> method.
        /// </remarks>
        public const int DefaultRequestQueueSize = 10000;

        /// <summary>
        /// Default value of the <see cref="ResponseQueueSize"/> property.
        /// </summary>
        /// <remarks>This value represents the default for the the <see cref="EasyAEClient.QueueEvents"/> method.
        /// </remarks>
        public const int DefaultResponseQueueSize = 50000;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _browseNodesChunk = DefaultBrowseNodesChunk;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _linkRetrialPeriod = DefaultLinkRetrialPeriod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _requestQueueSize = DefaultRequestQueueSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _responseQueueSize = DefaultResponseQueueSize;

        /// <summary>
        /// Default value &ndash; all properties set to respective defaults.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyAEClientParameters Default
        {
            // A new instance is returned on every access, so callers may modify the result without
            // affecting other users of Default.
            get { return new EasyAEClientParameters(); }
        }

        /// <summary>
        /// Initializes a new instance of the class with default values.
        /// </summary>
        public EasyAEClientParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with values copied from specified object.
        /// </summary>
        /// <param name="clientParameters">The parameters to copy values from. Cannot be <see langword="null" />
        /// in .NET.</param>
        public EasyAEClientParameters([NotNull] EasyClientParameters clientParameters)
            : base(Always.PassThroughNonNull(clientParameters, nameof(clientParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with values copied from specified object.
        /// </summary>
        /// <param name="clientParameters">The parameters to copy values from. Cannot be <see langword="null" />
        /// in .NET.</param>
        public EasyAEClientParameters([NotNull] EasyAEClientParameters clientParameters)
            : base(Always.PassThroughNonNull(clientParameters, nameof(clientParameters)))
        {
            // The fields are assigned directly rather than through the setters. The source already
            // holds validated values, and a fresh object has no listeners to notify.
            _browseNodesChunk = clientParameters.BrowseNodesChunk;
            _linkCallbackQueueSize = clientParameters.LinkCallbackQueueSize;
            _linkRetrialPeriod = clientParameters.LinkRetrialPeriod;
            _requestQueueSize = clientParameters.RequestQueueSize;
            _responseQueueSize = clientParameters.ResponseQueueSize;
        }

        /// <summary>
        /// Deserialization goes through the property setters rather than the fields, so a stream
        /// holding a value below the allowed range throws ArgumentOutOfRangeException instead of
        /// producing an object that the setters would never allow. The order of the reads does not
        /// matter, because each reads its own named entry.
        /// </summary>
        private EasyAEClientParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each name read here must match the name written in GetObjectData exactly. Renaming
            // either side breaks round-tripping of previously serialized data.
            RequestQueueSize = info.GetInt32("RequestQueueSize");
            LinkCallbackQueueSize = info.GetInt32("LinkCallbackQueueSize");
            ResponseQueueSize = info.GetInt32("ResponseQueueSize");
            BrowseNodesChunk = info.GetInt32("BrowseNodesChunk");
            LinkRetrialPeriod = info.GetInt32("LinkRetrialPeriod");
        }

        /// <summary>
        /// Determines whether two parameter objects are equal.
        /// </summary>
        /// <param name="clientParameters1">The first object. Can be <see langword="null" />.</param>
        /// <param name="clientParameters2">The second object. Can be <see langword="null" />.</param>
        /// <returns><see langword="true" /> if both objects are equal; otherwise, <see langword="false" />.</returns>
        public static bool operator ==([CanBeNull] EasyAEClientParameters clientParameters1, [CanBeNull] EasyAEClientParameters clientParameters2)
        {
            // The casts to object force reference comparison. Using == on the typed operands would
            // recurse back into this operator.
            if ((object)clientParameters1 == (object)clientParameters2)
                return true;
            // Once identical references have been ruled out, exactly one null operand means the
            // two are unequal. Two nulls were already handled as equal above.
            if ((object)clientParameters1 == null || (object)clientParameters2 == null)
                return false;
            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Determines whether two parameter objects are not equal.
        /// </summary>
        /// <param name="clientParameters1">The first object. Can be <see langword="null" />.</param>
        /// <param name="clientParameters2">The second object. Can be <see langword="null" />.</param>
        /// <returns><see langword="true" /> if the objects differ; otherwise, <see langword="false" />.</returns>
        public static bool operator !=([CanBeNull] EasyAEClientParameters clientParameters1, [CanBeNull] EasyAEClientParameters clientParameters2)
        {
            // This is defined in terms of == so that the two operators can never disagree.
            return !(clientParameters1 == clientParameters2);
        }

        /// <summary>
        /// Gets or sets the maximum number of requests in a global queue.
        /// </summary>
        /// <value>The maximum number of requests in a global queue. Default value is 10000.</value>
        /// <exception cref="ArgumentOutOfRangeException">Specified value is less than one.</exception>
        [DataMember]
        [DefaultValue(DefaultRequestQueueSize)]
        [Description("The maximum number of requests in a global queue.")]
        [DisplayName("Request Queue Size")]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int RequestQueueSize
        {
            get { return _requestQueueSize; }
            set
            {
                // Queue sizes must be at least 1. For example, 0 or -1 throws
                // ArgumentOutOfRangeException and leaves the current value unchanged.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1);
                // Assigning an equal value is a no-op and raises no PropertyChanged event. Only
                // real changes are announced.
                if (value == _requestQueueSize)
                    return;
                _requestQueueSize = value;
                OnPropertyChanged(nameof(RequestQueueSize));
            }
        }

        /// <summary>
        /// Gets or sets the size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        /// <value>The size of the internal queue that holds callback data from the OPC server. Default value is 2000.
        /// </value>
        /// <remarks>This queue holds callbacks if the <see cref="EasyAEClient"/> object is not prepared to
        /// handle them immediately, for example if it is not yet monitoring or if the
        /// <see cref="EasyAEClient.RefreshMonitoringEvents"/> method is not in progress. If the
        /// number of callbacks pending while the queue is full exceeds the value specified in the
        /// <b>LinkCallbackQueueSize</b> property, the event that overflows the queue replaces the last event in the queue
        /// (the <b>LinkCallbackQueueSize</b>-th event). Each event occupied one slot in the queue, including the one
        /// that could not fit the queue (since queue size cannot be less than one). The general rule is: the first
        /// <b>LinkCallbackQueueSize</b> events in the callback sequence will be kept in the queue, and if any other
        /// events come while the remaining part of the callbacks are yet to be processed by the client, the (last)
        /// queue slot is continuously replaced by the event that could not fit. Therefore, the queue holds at most
        /// the <b>LinkCallbackQueueSize</b> first callbacks that came in from the server and that were not yet
        /// processed by the client, plus optionally (i.e. if any callback overflow the queue) the very last event
        /// that came in from the server. If multiple subsequent events cause the queue to overflow, only the very last
        /// event is preserved in the queue.</remarks>
        /// <exception cref="ArgumentOutOfRangeException">Specified value is less than one.</exception>
        [DataMember]
        [DefaultValue(DefaultLinkCallbackQueueSize)]
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        [DisplayName("Link Callback Queue Size")]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int LinkCallbackQueueSize
        {
            get { return _linkCallbackQueueSize; }
            set
            {
                // The minimum is 1 because the overflow rule replaces the last queue slot. That
                // rule requires at least one slot to exist.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value == _linkCallbackQueueSize)
                    return;
                _linkCallbackQueueSize = value;
                OnPropertyChanged(nameof(LinkCallbackQueueSize));
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of responses in a global queue.
        /// </summary>
        /// <value>The maximum number of responses in a global queue. Default value is 50000.</value>
        /// <exception cref="ArgumentOutOfRangeException">Specified value is less than one.</exception>
        [DataMember]
        [DefaultValue(DefaultResponseQueueSize)]
        [Description("The maximum number of responses in a global queue.")]
        [DisplayName("Response Queue Size")]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int ResponseQueueSize
        {
            get { return _responseQueueSize; }
            set
            {
                // At least 1 is required. Values up to Int32.MaxValue are accepted.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value == _responseQueueSize)
                    return;
                _responseQueueSize = value;
                OnPropertyChanged(nameof(ResponseQueueSize));
            }
        }

        /// <summary>
        /// Gets or sets the number of nodes requested in one call when browsing for OPC areas or sources.
        /// </summary>
        /// <value>The number of nodes requested in one call when browsing for OPC areas or sources. Default value is
        /// 1000.</value>
        /// <exception cref="ArgumentOutOfRangeException">Specified value is less than one.</exception>
        [DataMember]
        [DefaultValue(DefaultBrowseNodesChunk)]
        [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
        [DisplayName("Browse Nodes Chunk")]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int BrowseNodesChunk
        {
            get { return _browseNodesChunk; }
            set
            {
                // At least one node must be requested per browse call.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value == _browseNodesChunk)
                    return;
                _browseNodesChunk = value;
                OnPropertyChanged(nameof(BrowseNodesChunk));
            }
        }

        /// <summary>
        /// Gets or sets the link retrial period.
        /// </summary>
        /// <value>The link retrial period, in milliseconds. Default value is 10000.</value>
        /// <exception cref="ArgumentOutOfRangeException">Specified value is negative.</exception>
        [DataMember]
        [DefaultValue(DefaultLinkRetrialPeriod)]
        [Description("Link retrial period. Number of milliseconds.")]
        [DisplayName("Link Retrial Period")]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        public int LinkRetrialPeriod
        {
            get { return _linkRetrialPeriod; }
            set
            {
                // Unlike the queue sizes, 0 is allowed here. Only negative periods, in
                // milliseconds, are rejected.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);
                if (value == _linkRetrialPeriod)
                    return;
                _linkRetrialPeriod = value;
                OnPropertyChanged(nameof(LinkRetrialPeriod));
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="Object" /> is equal to this instance; otherwise,
        /// <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, not just be assignable, so this is symmetric with
            // any other type's Equals.
            if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
                return false;
            return Equals((EasyAEClientParameters)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()

        {
            // The hash XORs the base hash with every field that this class compares. Equal field
            // values give equal contributions, and the trailing 0 leaves the result unchanged.
            return
                base.GetHashCode()
                ^
                BrowseNodesChunk.GetHashCode()
                ^
                LinkCallbackQueueSize.GetHashCode()
                ^
                LinkRetrialPeriod.GetHashCode()
                ^
                RequestQueueSize.GetHashCode()
                ^
                ResponseQueueSize.GetHashCode()
                ^
                0;
        }

        /// <summary>
        /// Creates a new <see cref="Object" /> that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own entries first. The names added here must not collide
            // with names the base already uses in the same SerializationInfo.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These entry names form part of the binary serialization format. The deserialization
            // constructor reads them back by the same strings.
            info.AddValue("RequestQueueSize", RequestQueueSize);
            info.AddValue("LinkCallbackQueueSize", LinkCallbackQueueSize);
            info.AddValue("ResponseQueueSize", ResponseQueueSize);
            info.AddValue("BrowseNodesChunk", BrowseNodesChunk);
            info.AddValue("LinkRetrialPeriod", LinkRetrialPeriod);
        }

        /// <summary>
        /// This is the COM-facing display text, taken from ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEClientParameters.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// This forwards to the _Parameters implementation so that both interfaces share one
        /// StandardName value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEClientParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Reads XML by default serialization.
        /// </summary>
        /// <param name="reader">The reader. Cannot be <see langword="null" /> in .NET.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first because the XmlReader is positioned sequentially.
            // The elements below must be read in the same order that WriteXmlElement emits them:
            // BrowseNodesChunk, LinkCallbackQueueSize, LinkRetrialPeriod, RequestQueueSize,
            // ResponseQueueSize.
            base.ReadXmlElement(reader);
            // A missing element yields the listed default. Assigning through the setter keeps the
            // range check, so a stored 0 still throws.
            BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault("BrowseNodesChunk", XmlNs, DefaultBrowseNodesChunk);
            LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault("LinkCallbackQueueSize", XmlNs, DefaultLinkCallbackQueueSize);
            LinkRetrialPeriod = reader.ReadElementContentAsIntWithDefault("LinkRetrialPeriod", XmlNs, DefaultLinkRetrialPeriod);
            RequestQueueSize = reader.ReadElementContentAsIntWithDefault("RequestQueueSize", XmlNs, DefaultRequestQueueSize);
            ResponseQueueSize = reader.ReadElementContentAsIntWithDefault("ResponseQueueSize", XmlNs, DefaultResponseQueueSize);
        }

        /// <summary>
        /// Writes XML by default serialization.
        /// </summary>
        /// <param name="writer">The writer. Cannot be <see langword="null" /> in .NET.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The write order here must match the read order in ReadXmlElement. Each value is
            // passed together with its default so the writer helper can handle defaulted values in
            // a consistent way.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsIntWithDefault("BrowseNodesChunk", XmlNs, BrowseNodesChunk, DefaultBrowseNodesChunk);
            writer.WriteElementStringAsIntWithDefault("LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize, DefaultLinkCallbackQueueSize);
            writer.WriteElementStringAsIntWithDefault("LinkRetrialPeriod", XmlNs, LinkRetrialPeriod, DefaultLinkRetrialPeriod);
            writer.WriteElementStringAsIntWithDefault("RequestQueueSize", XmlNs, RequestQueueSize, DefaultRequestQueueSize);
            writer.WriteElementStringAsIntWithDefault("ResponseQueueSize", XmlNs, ResponseQueueSize, DefaultResponseQueueSize);
        }

        /// <summary>
        /// The namespace is derived from this object's data contract, so the reader and writer
        /// always agree on it without a hard-coded string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        private EasyAEClientParameters DeepClone()
        {
            // Cloning reuses the typed copy constructor. Any new field must be copied there as
            // well, or clones will silently revert it to its default.
            return new EasyAEClientParameters(this);
        }

        /// <summary>
        /// The caller guarantees that other is non-null and of this exact type.
        /// </summary>
        private bool Equals([NotNull] EasyAEClientParameters other)
        {
            return
                base.Equals((EasyClientParameters)other)
                &&
                (other.BrowseNodesChunk == BrowseNodesChunk)
                &&
                (other.LinkCallbackQueueSize == LinkCallbackQueueSize)
                &&
                (other.LinkRetrialPeriod == LinkRetrialPeriod)
                &&
                (other.RequestQueueSize == RequestQueueSize)
                &&
                (other.ResponseQueueSize == ResponseQueueSize);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Note: custom invariants are usually placed into separate partial classes or otherwise protected
            // from getting overridden when this source file gets re-generated.
        }

        /// <summary>
        /// This exposes the runtime type through the COM interface, where object.GetType is not
        /// reachable.
        /// </summary>
        Type _EasyAEClientParameters.GetType()
        {
            return base.GetType();
        }

        ComInstantiationParameters _EasyAEClientParameters.GetEffectiveComInstantiationParameters(object comConfiguration)
        {
            Always.RequiresNotNull(comConfiguration, nameof(comConfiguration));
            return GetEffectiveComInstantiationParameters((ComConfiguration)comConfiguration);
        }
    }

    #endregion // Class EasyAEClientParameters

    #region Class EasyAEEngineParameters

    /// <summary>
    /// Parameters that are perpetually shared among all instances of the OPC Alarms&amp;Events client object.
    /// </summary>
    /// <seealso cref="EasyEngineParameters" />
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEEngineParameters))]
    [Guid("89829C81-6CEA-4D98-A9DF-7AB8E0D723CA")]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
    [DisplayName("Easy OPC-A&E Engine Parameters")]
    [Designable]
    #region Tests
    [MembersFrom(typeof(_EasyEngineParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")] // Mono Cecil does not find "DefaultValue" in base classes so it would complain.
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyAEEngineParameters))]
    #endregion
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyAEEngineParameters : EasyEngineParameters, _EasyAEEngineParameters
    {
        /// <summary>
        /// Default value of the MaxClientAge property.
        /// </summary>
        /// <remarks>This value represents the default for the <see cref="EasyClient.Connect()"/> method.
        /// </remarks>
        public const int DefaultMaxClientAge = 5 * 1000;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maxClientAge = DefaultMaxClientAge;

        /// <summary>
        /// Default value &ndash; all properties set to respective defaults.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyAEEngineParameters Default
        {
            get { return new EasyAEEngineParameters(); }
        }

        /// <summary>
        /// Initializes a new instance of the class with default values.
        /// </summary>
        public EasyAEEngineParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with values copied from specified object.
        /// </summary>
        /// <param name="engineParameters">The parameters to copy values from. Cannot be <see langword="null" />
        /// in .NET.</param>
        public EasyAEEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(Always.PassThroughNonNull(engineParameters, nameof(engineParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with values copied from specified object.
        /// </summary>
        /// <param name="engineParameters">The parameters to copy values from. Cannot be <see langword="null" />
        /// in .NET.</param>
        public EasyAEEngineParameters([NotNull] EasyAEEngineParameters engineParameters)
            : base(Always.PassThroughNonNull(engineParameters, nameof(engineParameters)))
        {
            // This copies the validated value directly. Base members are copied by the base
            // constructor.
            _maxClientAge = engineParameters.MaxClientAge;
        }

        /// <summary>
        /// This uses the setter, so a serialized MaxClientAge that is not a valid timeout throws
        /// ArgumentException.
        /// </summary>
        private EasyAEEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            MaxClientAge = info.GetInt32("MaxClientAge");
        }

        /// <summary>
        /// Determines whether two parameter objects are equal.
        /// </summary>
        /// <param name="engineParameters1">The first object. Can be <see langword="null" />.</param>
        /// <param name="engineParameters2">The second object. Can be <see langword="null" />.</param>
        /// <returns><see langword="true" /> if both objects are equal; otherwise, <see langword="false" />.</returns>
        public static bool operator ==([CanBeNull] EasyAEEngineParameters engineParameters1, [CanBeNull] EasyAEEngineParameters engineParameters2)
        {
            // The object casts avoid recursing into this operator. Identical references, including
            // two nulls, are equal.
            if ((object)engineParameters1 == (object)engineParameters2)
                return true;
            if ((object)engineParameters1 == null || (object)engineParameters2 == null)
                return false;
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Determines whether two parameter objects are not equal.
        /// </summary>
        /// <param name="engineParameters1">The first object. Can be <see langword="null" />.</param>
        /// <param name="engineParameters2">The second object. Can be <see langword="null" />.</param>
        /// <returns><see langword="true" /> if the objects differ; otherwise, <see langword="false" />.</returns>
        public static bool operator !=([CanBeNull] EasyAEEngineParameters engineParameters1, [CanBeNull] EasyAEEngineParameters engineParameters2)
        {
            return !(engineParameters1 == engineParameters2);
        }

        /// <summary>
        /// Gets or sets the maximum client age.
        /// </summary>
        /// <value>The maximum client age. Default value is 5000.</value>
        /// <exception cref="ArgumentException">Specified value is invalid. Use the <see cref="BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout"/>
        /// method to test validity of the parameter value. Specified value is a negative number other than
        /// <see cref="Infinite"/>.</exception>
        /// <remarks>If there are no calls tied to a client object, the .NET Remoting infrastructure removes the
        /// client object after the <see cref="MaxClientAge"/> period.</remarks>
        [DataMember]
        [DefaultValue(DefaultMaxClientAge)]
        [Description("Maximum client age. Number of milliseconds.")]
        [DisplayName("Max Client Age")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        public int MaxClientAge
        {
            get { return _maxClientAge; }
            set
            {
                // Validity is decided by TimeoutUtilities.IsValidTimeout. The listed test values
                // accept -1 and any non-negative number, and reject values such as -4444 and
                // Int32.MinValue.
                Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value));
                // An unchanged value raises no PropertyChanged event.
                if (value == _maxClientAge)
                    return;
                _maxClientAge = value;
                OnPropertyChanged(nameof(MaxClientAge));
            }
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">The other parameters. Can be <see langword="null" />.</param>
        /// <returns>
        ///   <see langword="true" /> if <paramref name="other" /> and this instance are the same type and represent the
        /// same value; otherwise, <see langword="false" />.</returns>
        public bool Equals([CanBeNull] EasyAEEngineParameters other)
        {
            // A null argument is unequal, never an exception.
            if ((object)other == null)
                return false;
            // Base members are compared first, and MaxClientAge only when those match.
            return base.Equals((EasyEngineParameters)other) && other.MaxClientAge == MaxClientAge;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="Object" /> is equal to this instance; otherwise,
        /// <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so this instance only equals another
            // EasyAEEngineParameters.
            if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
                return false;
            return Equals((EasyAEEngineParameters)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash combines the base hash with MaxClientAge, matching the members that Equals
            // compares.
            return
                base.GetHashCode()
                ^
                MaxClientAge.GetHashCode()
                ^
                0;
        }

        /// <summary>
        /// Creates a new <see cref="Object" /> that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base entries are written first, then MaxClientAge. The name must match the string
            // read in the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("MaxClientAge", MaxClientAge);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEEngineParameters.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEEngineParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Reads XML by default serialization.
        /// </summary>
        /// <param name="reader">The reader. Cannot be <see langword="null" /> in .NET.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements precede MaxClientAge in the stream. This must mirror the order in
            // WriteXmlElement.
            base.ReadXmlElement(reader);
            // A missing element falls back to 5000 ms. The setter rejects invalid timeouts.
            MaxClientAge = reader.ReadElementContentAsIntWithDefault("MaxClientAge", XmlNs, DefaultMaxClientAge);
        }

        /// <summary>
        /// Writes XML by default serialization.
        /// </summary>
        /// <param name="writer">The writer. Cannot be <see langword="null" /> in .NET.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The default is passed alongside the value so the helper treats a defaulted value the
            // same way the reader expects.
            writer.WriteElementStringAsIntWithDefault("MaxClientAge", XmlNs, MaxClientAge, DefaultMaxClientAge);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        private EasyAEEngineParameters DeepClone()
        {
            // Cloning goes through the copy constructor, which copies both base members and
            // MaxClientAge.
            return new EasyAEEngineParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Note: custom invariants are usually placed into separate partial classes or otherwise protected
            // from getting overridden when this source file gets re-generated.
        }

        /// <summary>
        /// This exposes the runtime type through the COM interface.
        /// </summary>
        Type _EasyAEEngineParameters.GetType()
        {
            return base.GetType();
        }
    }

    #endregion // Class EasyAEEngineParameters
}
