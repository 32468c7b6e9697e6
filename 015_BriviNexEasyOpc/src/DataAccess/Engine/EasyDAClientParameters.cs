using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.Engine;
using Testing = BriviNex.BaseLib.Testing;
using Threading = BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.DataAccess.Engine;

/// <summary>
/// Parameters that influence operations that target a specific OPC server a whole.
/// </summary>
/// <remarks>
/// Note: This class has also public COM visible members at the top of the hierarchy. In COM, the type name is prefixed with "BriviNex.".
/// </remarks>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._EasyDAClientParameters))]
[ComVisible(true)]
[Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
[DesignableAttribute]
[DisplayName("Easy OPC-DA Client Parameters")]
[Guid("ECC576D8-A7EC-4485-B4E5-32F927442583")]
[Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Instances(typeof(EasyDAClientParameters))]
[MembersFrom(typeof(EasyOpc.Engine.ComTypes._EasyClientParameters))]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyDAClientParameters : EasyClientParameters,
    ComTypes._EasyDAClientParameters
{
    /// <summary>
    /// Every field starts at its Default constant, except this flag, which starts at false. False
    /// is also the value of DefaultElementNameCaseSensitive.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _elementNameCaseSensitive;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _browseNodesChunk = DefaultBrowseNodesChunk;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _requestQueueSize = DefaultRequestQueueSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _responseQueueSize = DefaultResponseQueueSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _topicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _topicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _topicRetrialPeriod = DefaultTopicRetrialPeriod;

    /// <summary>
    /// Default value for <see cref="BrowseNodesChunk"/>.
    /// </summary>
    public const int DefaultBrowseNodesChunk = 1000;

    /// <summary>
    /// Default value for <see cref="ElementNameCaseSensitive"/>.
    /// </summary>
    public const bool DefaultElementNameCaseSensitive = false;

    /// <summary>
    /// Default value for <see cref="LinkCallbackQueueSize"/>.
    /// </summary>
    public const int DefaultLinkCallbackQueueSize = 2000;

    /// <summary>
    /// Default value for <see cref="RequestQueueSize"/>.
    /// </summary>
    public const int DefaultRequestQueueSize = 10000;

    /// <summary>
    /// Default value for <see cref="ResponseQueueSize"/>.
    /// </summary>
    public const int DefaultResponseQueueSize = 50000;

    /// <summary>
    /// Default value for <see cref="TopicProcessingIntervalTimeout"/>.
    /// </summary>
    public const int DefaultTopicProcessingIntervalTimeout = 200;

    /// <summary>
    /// Default value for <see cref="TopicProcessingTotalTimeout"/>.
    /// </summary>
    public const int DefaultTopicProcessingTotalTimeout = 5000;

    /// <summary>
    /// Default value for <see cref="TopicRetrialPeriod"/>.
    /// </summary>
    public const int DefaultTopicRetrialPeriod = 10000;

    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyDAClientParameters()
    {
    }

    /// <summary>
    /// Base class constructor.
    /// </summary>
    /// <param name="clientParameters">
    /// Contains settings specific for the type of server on which the item is defined.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="clientParameters"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).</para>
    /// </exception>
    public EasyDAClientParameters([NotNull] EasyClientParameters clientParameters)
        : base(Always.PassThroughNonNull(clientParameters, nameof(clientParameters)))
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="clientParameters">
    /// Client parameters to copy.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="clientParameters"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).</para>
    /// </exception>
    public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters)
        : base((EasyClientParameters)Always.PassThroughNonNull(clientParameters, nameof(clientParameters)))
    {
        // Fields are assigned directly, bypassing the setters. No range check and no change
        // notification happen during copying. This relies on the source instance's values having
        // already passed its own setters.
        _browseNodesChunk = clientParameters.BrowseNodesChunk;
        _elementNameCaseSensitive = clientParameters.ElementNameCaseSensitive;
        _linkCallbackQueueSize = clientParameters.LinkCallbackQueueSize;
        _requestQueueSize = clientParameters.RequestQueueSize;
        _responseQueueSize = clientParameters.ResponseQueueSize;
        _topicProcessingIntervalTimeout = clientParameters.TopicProcessingIntervalTimeout;
        _topicProcessingTotalTimeout = clientParameters.TopicProcessingTotalTimeout;
        _topicRetrialPeriod = clientParameters.TopicRetrialPeriod;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).</para>
    /// </exception>
    private EasyDAClientParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Each value goes through its public setter, not the field, so a stream holding an
        // out-of-range value (for example a zero BrowseNodesChunk) throws
        // ArgumentOutOfRangeException here instead of producing an invalid object. Values are
        // looked up by name, so this order need not match the order in GetObjectData. Each name
        // must still match the key written there exactly.
        BrowseNodesChunk = info.GetInt32("BrowseNodesChunk");
        ElementNameCaseSensitive = info.GetBoolean("ElementNameCaseSensitive");
        LinkCallbackQueueSize = info.GetInt32("LinkCallbackQueueSize");
        RequestQueueSize = info.GetInt32("RequestQueueSize");
        ResponseQueueSize = info.GetInt32("ResponseQueueSize");
        TopicProcessingIntervalTimeout = info.GetInt32("TopicProcessingIntervalTimeout");
        TopicProcessingTotalTimeout = info.GetInt32("TopicProcessingTotalTimeout");
        TopicRetrialPeriod = info.GetInt32("TopicRetrialPeriod");
    }

    /// <summary>
    /// Gets a new instance of class <see cref="EasyDAClientParameters"/> with default values.
    /// </summary>
    /// <returns>
    /// Returns a new instance of class <see cref="EasyDAClientParameters"/> with default values.
    /// </returns>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyDAClientParameters Default => new();

    /// <summary>
    /// Determines whether two specified parameter objects are equal.
    /// </summary>
    /// <param name="clientParameters1">The first object to compare, or a <see langword="null"/> reference
    /// (<see langword="null"/> in Visual Basic).</param>
    /// <param name="clientParameters2">The second object to compare, or a <see langword="null"/> reference
    /// (<see langword="null"/> in Visual Basic).</param>
    public static bool operator ==(
        [CanBeNull] EasyDAClientParameters? clientParameters1,
        [CanBeNull] EasyDAClientParameters? clientParameters2
    ) =>
        clientParameters1 is null
            ? clientParameters2 is null
            : !(clientParameters2 is null) && clientParameters1.Equals(clientParameters2);

    /// <summary>
    /// Determines whether two specified parameter objects are not equal.
    /// </summary>
    /// <param name="clientParameters1">The first object to compare, or a <see langword="null"/> reference
    /// (<see langword="null"/> in Visual Basic).</param>
    /// <param name="clientParameters2">The second object to compare, or a <see langword="null"/> reference
    /// (<see langword="null"/> in Visual Basic).</param>
    public static bool operator !=(
        [CanBeNull] EasyDAClientParameters? clientParameters1,
        [CanBeNull] EasyDAClientParameters? clientParameters2
    ) =>
        !(clientParameters1 == clientParameters2);

    /// <summary>
    /// Topic processing interval timeout. Number of milliseconds.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter: 
    /// <para>— <paramref name="value"/> is neither <see cref="Timeout.Infinite"/> nor zero
    /// nor positive.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultTopicProcessingIntervalTimeout)]
    [Description("Topic processing interval timeout. Number of milliseconds.")]
    [DisplayName("Topic Processing Interval Timeout")]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(-1)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int TopicProcessingIntervalTimeout
    {
        get => _topicProcessingIntervalTimeout;
        set
        {
            // Timeout.Infinite (-1) and any positive number of milliseconds are accepted. Zero and
            // other negatives are rejected, as the InvalidValue and ValidValue attributes above
            // show.
            Always.Requires<ArgumentOutOfRangeException>(Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(value));

            // An unchanged value returns early, so PropertyChanged is raised only on a real
            // change. Re-reading the same XML or stream therefore notifies nothing.
            if (value == _topicProcessingIntervalTimeout)
                return;
            _topicProcessingIntervalTimeout = value;
            OnPropertyChanged(nameof(TopicProcessingIntervalTimeout));
        }
    }

    /// <summary>
    /// Topic processing total timeout. Number of milliseconds.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter: 
    /// <para>— <paramref name="value"/> is not positive.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultTopicProcessingTotalTimeout)]
    [Description("Topic processing total timeout. Number of milliseconds.")]
    [DisplayName("Topic Processing Total Timeout")]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int TopicProcessingTotalTimeout
    {
        get => _topicProcessingTotalTimeout;
        set
        {
            // This is stricter than the interval timeout: -1 is rejected here, so the total
            // timeout can never be infinite.
            Always.Requires<ArgumentOutOfRangeException>(value > 0);

            // Same as above: PropertyChanged is raised only when the stored value actually
            // differs.
            if (value == _topicProcessingTotalTimeout)
                return;
            _topicProcessingTotalTimeout = value;
            OnPropertyChanged(nameof(TopicProcessingTotalTimeout));
        }
    }

    /// <summary>
    /// Indicates whether the element names in the OPC server are case sensitive.
    /// </summary>
    /// <remarks>
    /// The default value is <see langword="false"/>.
    /// <para/>
    /// Note that a client is always allowed to call operations on server elements using a name with a different case.
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultElementNameCaseSensitive)]
    [Description("Indicates whether the element names in the OPC server are case sensitive.")]
    [DisplayName("Element Name Case Sensitive")]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(false)]
    [Testing.ValidValue(true)]
    public bool ElementNameCaseSensitive
    {
        get => _elementNameCaseSensitive;
        set
        {
            // The early return keeps listeners from being notified when the flag is set to its
            // current value.
            if (value == _elementNameCaseSensitive)
                return;
            _elementNameCaseSensitive = value;
            OnPropertyChanged(nameof(ElementNameCaseSensitive));
        }
    }

    /// <summary>
    /// Size of the internal queue that holds requests related to operations on OPC items.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter: 
    /// <para>— <paramref name="value"/> is smaller than 1.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultRequestQueueSize)]
    [Description("Size of the internal queue that holds requests related to operations on OPC items.")]
    [DisplayName("Request Queue Size")]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int RequestQueueSize
    {
        get => _requestQueueSize;
        set
        {
            // Queue sizes must be at least 1. Zero, -1 and Int32.MinValue all throw, and
            // Int32.MaxValue is accepted.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1);

            // PropertyChanged is raised only when the size actually changes.
            if (value == _requestQueueSize)
                return;
            _requestQueueSize = value;
            OnPropertyChanged(nameof(RequestQueueSize));
        }
    }

    /// <summary>
    /// Size of the internal queue that holds callback data from the OPC server.
    /// </summary>
    /// <remarks>
    /// Subscribing to OPC item updates is basically a <i>pull technology</i>; i.e. the client sets up things
    /// necessary for the subscription in a one-time operation, and then the server sends
    /// and the client takes update data for the OPC items from the internal queue whenever it is ready to process them.
    /// The OPC communication APIs have the callback feature, which attempts to achieve the <i>push technology</i>
    /// for the client on the top of the pull technology used; the callback is invoked behind the scenes
    /// by the client as it manages to receive new update data. The value of this property is the maximum size
    /// of the queue.
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter:
    /// <para>— <paramref name="value"/> is smaller than 1.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultLinkCallbackQueueSize)]
    [Description("Size of the internal queue that holds callback data from the OPC server.")]
    [DisplayName("Link Callback Queue Size")]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int LinkCallbackQueueSize
    {
        get => _linkCallbackQueueSize;
        set
        {
            // The minimum size is 1, and there is no upper bound other than Int32.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1);

            // PropertyChanged is raised only when the size actually changes.
            if (value == _linkCallbackQueueSize)
                return;
            _linkCallbackQueueSize = value;
            OnPropertyChanged(nameof(LinkCallbackQueueSize));
        }
    }

    /// <summary>
    /// Size of the internal queue that holds responses related to operations on OPC items.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter: 
    /// <para>— <paramref name="value"/> is smaller than 1.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultResponseQueueSize)]
    [Description("Size of the internal queue that holds responses related to operations on OPC items.")]
    [DisplayName("Response Queue Size")]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int ResponseQueueSize
    {
        get => _responseQueueSize;
        set
        {
            // The minimum size is 1, with the same rule as the other queue sizes.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1);

            // PropertyChanged is raised only when the size actually changes.
            if (value == _responseQueueSize)
                return;
            _responseQueueSize = value;
            OnPropertyChanged(nameof(ResponseQueueSize));
        }
    }

    /// <summary>
    /// Number of nodes requested in one call when browsing for OPC branches or leaves.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter: 
    /// <para>— <paramref name="value"/> is smaller than 1.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultBrowseNodesChunk)]
    [Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")]
    [DisplayName("Browse Nodes Chunk")]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int BrowseNodesChunk
    {
        get => _browseNodesChunk;
        set
        {
            // At least one node must be requested per browse call, and values below 1 throw.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1);

            // PropertyChanged is raised only when the chunk size actually changes.
            if (value == _browseNodesChunk)
                return;
            _browseNodesChunk = value;
            OnPropertyChanged(nameof(BrowseNodesChunk));
        }
    }

    /// <summary>
    /// Topic retrial period. Number of milliseconds.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>In the setter: 
    /// <para>— <paramref name="value"/> is neither <see cref="Timeout.Infinite"/> nor zero
    /// nor positive.</para></para>
    /// </exception>
    [DataMember]
    [DefaultValue(DefaultTopicRetrialPeriod)]
    [Description("Topic retrial period. Number of milliseconds.")]
    [DisplayName("Topic Retrial Period")]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValue(-1)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    public int TopicRetrialPeriod
    {
        get => _topicRetrialPeriod;
        set
        {
            // This uses the same rule as TopicProcessingIntervalTimeout: -1 means infinite, and
            // any positive value is accepted. Zero and other negatives throw.
            Always.Requires<ArgumentOutOfRangeException>(Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(value));

            if (value == _topicRetrialPeriod)
                return;
            _topicRetrialPeriod = value;
            OnPropertyChanged(nameof(TopicRetrialPeriod));
        }
    }

    /// <summary>
    /// Determines whether this object equals specified object.
    /// </summary>
    /// <param name="other">Object to which to compare.</param>
    /// <returns>
    /// Returns true if this object equals specified object.
    /// </returns>
    public bool Equals([CanBeNull] EasyDAClientParameters? other)
    {
        // A null argument is never equal. The base comparison then covers the inherited settings
        // before the eight settings of this class are compared.
        if (other is null)
            return false;

        // Every setting compared here must also be combined in GetHashCode, so that equal objects
        // always hash alike.
        return base.Equals(other) &&
            other.BrowseNodesChunk == BrowseNodesChunk &&
            other.ElementNameCaseSensitive == ElementNameCaseSensitive &&
            other.LinkCallbackQueueSize == LinkCallbackQueueSize &&
            other.RequestQueueSize == RequestQueueSize &&
            other.ResponseQueueSize == ResponseQueueSize &&
            other.TopicProcessingIntervalTimeout == TopicProcessingIntervalTimeout &&
            other.TopicProcessingTotalTimeout == TopicProcessingTotalTimeout &&
            other.TopicRetrialPeriod == TopicRetrialPeriod;
    }

    /// <summary>
    /// Determines whether this object equals specified object.
    /// </summary>
    /// <param name="obj">Object to which to compare.</param>
    /// <returns>
    /// Returns true if this object equals specified object.
    /// </returns>
    public override bool Equals(object? obj)
    {
        // The exact runtime type must match. The class is sealed, so this accepts only
        // EasyDAClientParameters and makes the cast below always succeed.
        if (obj is null || GetType() != obj.GetType())
            return false;

        return Equals((EasyDAClientParameters)obj);
    }

    /// <summary>
    /// Returns hash code for this object.
    /// </summary>
    /// <returns>
    /// Returns hash code for this object.
    /// </returns>
    public override int GetHashCode() =>
        base.GetHashCode()
        ^ BrowseNodesChunk.GetHashCode()
        ^ ElementNameCaseSensitive.GetHashCode()
        ^ LinkCallbackQueueSize.GetHashCode()
        ^ RequestQueueSize.GetHashCode()
        ^ ResponseQueueSize.GetHashCode()
        ^ TopicProcessingIntervalTimeout.GetHashCode()
        ^ TopicProcessingTotalTimeout.GetHashCode()
        ^ TopicRetrialPeriod.GetHashCode()
        ^ 0;

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>Object that copies this object.</returns>
    public override object Clone() => DeepClone();

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize this object.
    /// </summary>
    /// <param name="info">Serialization information to be populated with data.</param>
    /// <param name="context">Contextual serialization information.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).</para>
    /// </exception>
    public override void GetObjectData(
        SerializationInfo info,
        StreamingContext context
    )
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        // Keys written here must match the names read in the deserialization constructor. The
        // order of the AddValue calls does not matter, because SerializationInfo is keyed by name.
        info.AddValue("TopicProcessingIntervalTimeout", TopicProcessingIntervalTimeout);
        info.AddValue("TopicProcessingTotalTimeout", TopicProcessingTotalTimeout);
        info.AddValue("ElementNameCaseSensitive", ElementNameCaseSensitive);
        info.AddValue("RequestQueueSize", RequestQueueSize);
        info.AddValue("LinkCallbackQueueSize", LinkCallbackQueueSize);
        info.AddValue("ResponseQueueSize", ResponseQueueSize);
        info.AddValue("BrowseNodesChunk", BrowseNodesChunk);
        info.AddValue("TopicRetrialPeriod", TopicRetrialPeriod);
    }

    #region Explicit ComTypes._EasyDAClientParameters Members

    #region Public COM visible members at the top of the hierarchy

    /// <summary>
    /// This is an explicit COM member. It forwards to ToString, so COM clients see the same text as
    /// .NET callers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._EasyDAClientParameters.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._EasyDAClientParameters.StandardName
    {
        // The value is forwarded through the base interface's implementation. The cast to the
        // interface is needed because that member is implemented explicitly.
        get => ((BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    #endregion // Public COM visible members at the top of the hierarchy

    /// <summary>
    /// This is exposed to COM as a plain method. It returns the runtime type of this instance,
    /// which is always EasyDAClientParameters.
    /// </summary>
    Type ComTypes._EasyDAClientParameters.GetType() => base.GetType();

    #endregion // Explicit ComTypes._EasyDAClientParameters Members

    #region Reading XML

    /// <summary>
    /// Reads XML from an XML reader.
    /// </summary>
    /// <param name="reader">
    /// Reader connected to XML.
    /// </param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // The reader is read forward, so these elements are consumed in sequence. This order must
        // stay the same as in WriteXmlElement, and the base part must be read first because the
        // base writes first. An element that is absent yields the matching Default constant, which
        // then passes through the setter's range check.
        BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault("BrowseNodesChunk", XmlNs, DefaultBrowseNodesChunk);
        ElementNameCaseSensitive = reader.ReadElementContentAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs, DefaultElementNameCaseSensitive);
        LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault("LinkCallbackQueueSize", XmlNs, DefaultLinkCallbackQueueSize);
        RequestQueueSize = reader.ReadElementContentAsIntWithDefault("RequestQueueSize", XmlNs, DefaultRequestQueueSize);
        ResponseQueueSize = reader.ReadElementContentAsIntWithDefault("ResponseQueueSize", XmlNs, DefaultResponseQueueSize);
        TopicProcessingIntervalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs, DefaultTopicProcessingIntervalTimeout);
        TopicProcessingTotalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs, DefaultTopicProcessingTotalTimeout);
        TopicRetrialPeriod = reader.ReadElementContentAsIntWithDefault("TopicRetrialPeriod", XmlNs, DefaultTopicRetrialPeriod);
    }

    #endregion

    #region Writing XML

    /// <summary>
    /// Writes XML into an XML writer.
    /// </summary>
    /// <param name="writer">
    /// Writer connected to XML.
    /// </param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        // Keep this order in step with ReadXmlElement. Each element is written after the base
        // class elements, and each passes its Default constant next to the current value.
        writer.WriteElementStringAsIntWithDefault("BrowseNodesChunk", XmlNs, BrowseNodesChunk, DefaultBrowseNodesChunk);
        writer.WriteElementStringAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs, ElementNameCaseSensitive, DefaultElementNameCaseSensitive);
        writer.WriteElementStringAsIntWithDefault("LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize, DefaultLinkCallbackQueueSize);
        writer.WriteElementStringAsIntWithDefault("RequestQueueSize", XmlNs, RequestQueueSize, DefaultRequestQueueSize);
        writer.WriteElementStringAsIntWithDefault("ResponseQueueSize", XmlNs, ResponseQueueSize, DefaultResponseQueueSize);
        writer.WriteElementStringAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs, TopicProcessingIntervalTimeout, DefaultTopicProcessingIntervalTimeout);
        writer.WriteElementStringAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs, TopicProcessingTotalTimeout, DefaultTopicProcessingTotalTimeout);
        writer.WriteElementStringAsIntWithDefault("TopicRetrialPeriod", XmlNs, TopicRetrialPeriod, DefaultTopicRetrialPeriod);
    }

    /// <summary>
    /// The namespace is taken from this object's data contract. Reading and writing therefore use
    /// the same namespace for every element.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    /// <summary>
    /// Creates a deep copy of this object.
    /// </summary>
    /// <returns>Returns a deep copy of this object.</returns>
    [NotNull]
    private EasyDAClientParameters DeepClone() => new(this);

    // ReSharper disable once UnusedMember.Local
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

}
