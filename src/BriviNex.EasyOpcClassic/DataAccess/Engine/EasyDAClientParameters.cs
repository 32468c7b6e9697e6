using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine;

/// <summary>
/// Contains parameters that influence operations that target a specific OPC server a whole.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._EasyDAClientParameters))]
[Guid("ECC576D8-A7EC-4485-B4E5-32F927442583")]
[MembersFrom(typeof(BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters))]
[DisplayName(@"Easy OPC-DA Client Parameters")]
[Description(@"Contains parameters that influence operations that target a specific OPC server a whole.")]
[Instances(@"BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyDAClientParameters))]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public sealed class EasyDAClientParameters : EasyClientParameters, ComTypes._EasyDAClientParameters
{
    /// <summary>
    /// Default value for the <br/><see cref="TopicProcessingIntervalTimeout"/> property.
    /// Number of milliseconds is indicated.
    /// </summary>
    public const int DefaultTopicProcessingIntervalTimeout = 200;

    /// <summary>
    /// Default value for the <br/><see cref="TopicProcessingTotalTimeout"/> property.
    /// Number of milliseconds is indicated.
    /// </summary>
    public const int DefaultTopicProcessingTotalTimeout = 5000;

    /// <summary>
    /// Default value for the <br/><see cref="ElementNameCaseSensitive"/> property.
    /// </summary>
    public const bool DefaultElementNameCaseSensitive = false;

    /// <summary>
    /// Default value for the <br/><see cref="RequestQueueSize"/> property.
    /// </summary>
    public const int DefaultRequestQueueSize = 10000;

    /// <summary>
    /// Default value for the <br/><see cref="LinkCallbackQueueSize"/> property.
    /// </summary>
    public const int DefaultLinkCallbackQueueSize = 2000;

    /// <summary>
    /// Default value for the <br/><see cref="ResponseQueueSize"/> property.
    /// </summary>
    public const int DefaultResponseQueueSize = 50000;

    /// <summary>
    /// Default value for the <br/><see cref="BrowseNodesChunk"/> property.
    /// </summary>
    public const int DefaultBrowseNodesChunk = 1000;

    /// <summary>
    /// Default value for the <br/><see cref="TopicRetrialPeriod"/> property.
    /// Number of milliseconds is indicated.
    /// </summary>
    public const int DefaultTopicRetrialPeriod = 10000;

    /// <summary>
    /// Value of the <see cref="ElementNameCaseSensitive"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _elementNameCaseSensitive;

    /// <summary>
    /// Value of the <see cref="BrowseNodesChunk"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _browseNodesChunk = DefaultBrowseNodesChunk;

    /// <summary>
    /// Value of the <see cref="LinkCallbackQueueSize"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;

    /// <summary>
    /// Value of the <see cref="RequestQueueSize"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _requestQueueSize = DefaultRequestQueueSize;

    /// <summary>
    /// Value of the <see cref="ResponseQueueSize"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _responseQueueSize = DefaultResponseQueueSize;

    /// <summary>
    /// Value of the <see cref="TopicProcessingIntervalTimeout"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _topicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout;

    /// <summary>
    /// Value of the <see cref="TopicProcessingTotalTimeout"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _topicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout;

    /// <summary>
    /// Value of the <see cref="TopicRetrialPeriod"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _topicRetrialPeriod = DefaultTopicRetrialPeriod;

    /// <summary>
    /// Creates a new instance of the <see cref="EasyDAClientParameters"/> class.
    /// </summary>
    [ThrowsNothing]
    public EasyDAClientParameters()
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="EasyDAClientParameters"/> class
    /// as a copy of another instance.
    /// </summary>
    /// <param name="clientParameters">
    /// Instance to copy this parameters from.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAClientParameters([NotNull] EasyClientParameters clientParameters)
        : base(Always.PassThroughNonNull(clientParameters, nameof(clientParameters)))
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="EasyDAClientParameters"/> class
    /// as a copy of another instance.
    /// </summary>
    /// <param name="clientParameters">
    /// Instance to copy this parameters from.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters)
        : base(Always.PassThroughNonNull(clientParameters, nameof(clientParameters)))
    {
        // The copy constructor writes the backing fields directly instead of going through the
        // setters. No PropertyChanged events are raised and no range checks run, which is fine
        // because the source instance's values already passed its own setters. Every field added
        // to this class must also be copied here, or copies and clones will silently fall back to
        // the default.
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
    /// Deserializes this parameters.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private EasyDAClientParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Deserialization goes through the public setters, so the stored values are range-checked
        // again. A stream holding, for example, RequestQueueSize = 0 throws
        // ArgumentOutOfRangeException instead of producing an invalid instance. The key strings
        // must match the ones written in GetObjectData. Lookup is by name, so the order of these
        // reads does not have to match the write order.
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
    /// Gets a default value of this parameters.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static EasyDAClientParameters Default
    {
        // Each access builds a new instance with all defaults. Callers can modify the returned
        // object without affecting anyone else's default.
        [ThrowsNothing]
        get => new EasyDAClientParameters();
    }

    /// <summary>
    /// Comparison operator testing equality of values
    /// of two <see cref="EasyDAClientParameters"/> instances.
    /// </summary>
    /// <param name="clientParameters1">The first <see cref="EasyDAClientParameters"/> instance to compare.</param>
    /// <param name="clientParameters2">The second <see cref="EasyDAClientParameters"/> instance to compare.</param>
    /// <returns>
    /// True if the two <see cref="EasyDAClientParameters"/> instances are the same; false otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
    {
        // Two nulls, or the same instance twice, count as equal here. A single null is handled
        // before Equals is called, so Equals is never reached with a null argument from this
        // operator.
        if (ReferenceEquals(clientParameters1, clientParameters2))
            return true;
        if ((clientParameters1 is null) || (clientParameters2 is null))
            return false;
        return clientParameters1.Equals(clientParameters2);
    }

    /// <summary>
    /// Comparison operator testing inequality of values
    /// of two <see cref="EasyDAClientParameters"/> instances.
    /// </summary>
    /// <param name="clientParameters1">The first <see cref="EasyDAClientParameters"/> instance to compare.</param>
    /// <param name="clientParameters2">The second <see cref="EasyDAClientParameters"/> instance to compare.</param>
    /// <returns>
    /// True if the two <see cref="EasyDAClientParameters"/> instances are not the same;
    /// false otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
    {
        // Inequality is defined as the negation of ==, so both operators always agree, including
        // for null operands.
        return !(clientParameters1 == clientParameters2);
    }

    /// <summary>
    /// The duration of time in which the operations on the OPC items will be finished;
    /// expressed in number of milliseconds to wait for update from the OPC server in the connection interval.
    /// </summary>
    /// <value>
    /// Number of milliseconds to wait for update from the OPC server in the connection interval.
    /// Default value is <see cref="DefaultTopicProcessingIntervalTimeout"/>.
    /// Valid value is any positive number, -1, or 0xFFFFFFFF.
    /// </value>
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [ValidValue(-1)]
    [InvalidValue(0, typeof(ArgumentException))]
    [InvalidValue(-2147483648, typeof(ArgumentException))]
    [DefaultValue(DefaultTopicProcessingIntervalTimeout)]
    [PropertyBehavior(true)]
    [DisplayName(@"Topic Processing Interval Timeout")]
    [Description(@"Topic processing interval timeout. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ValueLimits(-1, int.MaxValue)]
    public int TopicProcessingIntervalTimeout
    {
        [ThrowsNothing]
        get => _topicProcessingIntervalTimeout;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero is rejected by this check. The property attributes list -1 as valid and 0 and
            // int.MinValue as invalid, so -1 is accepted here, unlike with the total timeout.
            TimeoutUtilities.ValidateNonzeroTimeout(value, nameof(value));
            // Do nothing if value does not change.
            if (value == _topicProcessingIntervalTimeout)
                return;
            // Change the value.
            _topicProcessingIntervalTimeout = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(TopicProcessingIntervalTimeout));
        }
    } // TopicProcessingIntervalTimeout

    /// <summary>
    /// The total duration of time after which the operations on the OPC items will be finished;
    /// expressed in number of milliseconds to wait for update from the OPC server.
    /// For some clients, such as OPC-DA 1.0a clients, this may not apply.
    /// </summary>
    /// <value>
    /// Number of milliseconds to wait for update from the OPC server.
    /// Valid value is any positive number.
    /// </value>
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [DefaultValue(DefaultTopicProcessingTotalTimeout)]
    [PropertyBehavior(true)]
    [DisplayName(@"Topic Processing Total Timeout")]
    [Description(@"Topic processing total timeout. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ValueLimits(1, int.MaxValue)]
    public int TopicProcessingTotalTimeout
    {
        [ThrowsNothing]
        get => _topicProcessingTotalTimeout;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Strictly positive values only. Unlike the interval timeout and the retrial period,
            // -1 is not accepted here.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
            // Do nothing if value does not change.
            if (value == _topicProcessingTotalTimeout)
                return;
            // Change the value.
            _topicProcessingTotalTimeout = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(TopicProcessingTotalTimeout));
        }
    } // TopicProcessingTotalTimeout

    /// <summary>
    /// Indicates whether the element names in the OPC server are case sensitive.
    /// </summary>
    /// <value>
    /// True when the element names are case sensitive, false when they are not.
    /// </value>
    [DataMember]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(DefaultElementNameCaseSensitive)]
    [ThrowsNothing]
    [PropertyBehavior(true)]
    [DisplayName(@"Element Name Case Sensitive")]
    [Description(@"Indicates whether the element names in the OPC server are case sensitive.")]
    public bool ElementNameCaseSensitive
    {
        get => _elementNameCaseSensitive;
        // Any bool is accepted, so this setter never throws. A change event is raised only when
        // the value actually changes.
        set
        {
            // Do nothing if value does not change.
            if (value == _elementNameCaseSensitive)
                return;
            // Change the value.
            _elementNameCaseSensitive = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(ElementNameCaseSensitive));
        }
    } // ElementNameCaseSensitive

    /// <summary>
    /// Size of the internal queue that holds requests related to operations on OPC items.
    /// </summary>
    /// <value>
    /// Size of the queue. Default is <see cref="DefaultRequestQueueSize"/>.
    /// Valid value is any positive number.
    /// </value>
    /// <remarks>
    /// <note>
    /// Default size of this queue should in most cases be appropriate, so it is not recommended to modify it.
    /// The primary indicator of too small a value here is that client-side requests fail to be processed,
    /// although the server appears to have enough capacity.
    /// Increasing this value does not solve issues when you have aggressively short timeout intervals
    /// or when your application is sluggish.
    /// </note>
    /// </remarks>
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [DefaultValue(DefaultRequestQueueSize)]
    [PropertyBehavior(true)]
    [DisplayName(@"Request Queue Size")]
    [Description(@"Size of the internal queue that holds requests related to operations on OPC items.")]
    [ValueLimits(1, int.MaxValue)]
    public int RequestQueueSize
    {
        [ThrowsNothing]
        get => _requestQueueSize;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // A queue size must be at least 1. The valid range runs from 1 to int.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
            // Do nothing if value does not change.
            if (value == _requestQueueSize)
                return;
            // Change the value.
            _requestQueueSize = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(RequestQueueSize));
        }
    } // RequestQueueSize

    /// <summary>
    /// Size of the internal queue that holds callback data from the OPC server.
    /// </summary>
    /// <value>
    /// Size of the queue. Default value is <see cref="DefaultLinkCallbackQueueSize"/>.
    /// Valid value is any positive number.
    /// </value>
    /// <remarks>
    /// <para>
    /// The queue sizes can be set independently on the global level for all operations as well as
    /// on the level of individual operations. If any of these values is specified for an individual
    /// operation, then it overrides the value specified at the global level.
    /// </para>
    /// </remarks>
    /// <seealso cref="ResponseQueueSize"/>
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [DefaultValue(DefaultLinkCallbackQueueSize)]
    [PropertyBehavior(true)]
    [DisplayName(@"Link Callback Queue Size")]
    [Description(@"Size of the internal queue that holds callback data from the OPC server.")]
    [ValueLimits(1, int.MaxValue)]
    public int LinkCallbackQueueSize
    {
        [ThrowsNothing]
        get => _linkCallbackQueueSize;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same rule as the other queue sizes: at least 1, otherwise
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
            // Do nothing if value does not change.
            if (value == _linkCallbackQueueSize)
                return;
            // Change the value.
            _linkCallbackQueueSize = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(LinkCallbackQueueSize));
        }
    } // LinkCallbackQueueSize

    /// <summary>
    /// Size of the internal queue that holds responses related to operations on OPC items.
    /// </summary>
    /// <value>
    /// Size of the queue. Default value is <see cref="DefaultResponseQueueSize"/>.
    /// Valid value is any positive number.
    /// </value>
    /// <remarks>
    /// <para>
    /// The queue sizes can be set independently on the global level for all operations as well as
    /// on the level of individual operations. If any of these values is specified for an individual
    /// operation, then it overrides the value specified at the global level.
    /// </para>
    /// </remarks>
    /// <seealso cref="LinkCallbackQueueSize"/>
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [DefaultValue(DefaultResponseQueueSize)]
    [PropertyBehavior(true)]
    [DisplayName(@"Response Queue Size")]
    [Description(@"Size of the internal queue that holds responses related to operations on OPC items.")]
    [ValueLimits(1, int.MaxValue)]
    public int ResponseQueueSize
    {
        [ThrowsNothing]
        get => _responseQueueSize;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same rule as the other queue sizes: at least 1, otherwise
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
            // Do nothing if value does not change.
            if (value == _responseQueueSize)
                return;
            // Change the value.
            _responseQueueSize = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(ResponseQueueSize));
        }
    } // ResponseQueueSize

    /// <summary>
    /// Number of nodes requested in one call when browsing for OPC branches or leaves.
    /// </summary>
    /// <value>
    /// Number of nodes per call chunk.
    /// Default is <see cref="DefaultBrowseNodesChunk"/>.
    /// Valid value is any positive number.
    /// </value>
    /// <remarks>
    /// <para>
    /// Typically, when an engine operation request enumerates the OPC branches or leaves,
    /// the whole set of such nodes is requested from the remote OPC server and returned as a result as soon as possible.
    /// However, if the number of nodes in the target is large, and the OPC server supports the OPC DA 3.0
    /// <c>IEnumOPCItemAttributeChunks</c> interface, then the nodes are requested in individual chunks.
    /// This property specifies the number of nodes in one chunk.
    /// </para>
    /// </remarks>
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [DefaultValue(DefaultBrowseNodesChunk)]
    [PropertyBehavior(true)]
    [DisplayName(@"Browse Nodes Chunk")]
    [Description(@"Number of nodes requested in one call when browsing for OPC branches or leaves.")]
    [ValueLimits(1, int.MaxValue)]
    public int BrowseNodesChunk
    {
        [ThrowsNothing]
        get => _browseNodesChunk;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // A chunk must request at least one node, otherwise ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
            // Do nothing if value does not change.
            if (value == _browseNodesChunk)
                return;
            // Change the value.
            _browseNodesChunk = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(BrowseNodesChunk));
        }
    } // BrowseNodesChunk

    /// <summary>
    /// Topic retrial period.
    /// Number of milliseconds is indicated.
    /// </summary>
    /// <value>
    /// Number of milliseconds of the retrial period.
    /// Default value is <see cref="DefaultTopicRetrialPeriod"/>.
    /// Valid value is any positive number or -1.
    /// </value>
    [DataMember]
    [ValidValue(-1)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(0x7FFFFFFF)]
    [InvalidValue(0, typeof(ArgumentException))]
    [InvalidValue(-2147483648, typeof(ArgumentException))]
    [DefaultValue(DefaultTopicRetrialPeriod)]
    [PropertyBehavior(true)]
    [DisplayName(@"Topic Retrial Period")]
    [Description(@"Topic retrial period. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public int TopicRetrialPeriod
    {
        [ThrowsNothing]
        get => _topicRetrialPeriod;
        [Throws(typeof(ArgumentException))]
        set
        {
            // The same check is used as for TopicProcessingIntervalTimeout, so 0 is rejected. The
            // attributes list -1 as a valid value.
            TimeoutUtilities.ValidateNonzeroTimeout(value, nameof(value));
            // Do nothing if value does not change.
            if (value == _topicRetrialPeriod)
                return;
            // Change the value.
            _topicRetrialPeriod = value;
            // Raise OnPropertyChanged event.
            OnPropertyChanged(nameof(TopicRetrialPeriod));
        }
    } // TopicRetrialPeriod

    /// <summary>
    /// Indicates whether a specified object is equal to this object, in value.
    /// </summary>
    /// <param name="other">
    /// Object to compare this object with.
    /// </param>
    /// <returns>
    /// True if the parameters contain the same values; false otherwise.
    /// </returns>
    [ThrowsNothing]
    public bool Equals([CanBeNull] EasyDAClientParameters other)
    {
        // The inherited settings are compared first through base.Equals. Then every setting of
        // this class is compared, and the list must stay in step with GetHashCode, the copy
        // constructor and both serializers.
        return (other is not null)
            && base.Equals(other)
            && (other.BrowseNodesChunk == BrowseNodesChunk)
            && (other.ElementNameCaseSensitive == ElementNameCaseSensitive)
            && (other.LinkCallbackQueueSize == LinkCallbackQueueSize)
            && (other.RequestQueueSize == RequestQueueSize)
            && (other.ResponseQueueSize == ResponseQueueSize)
            && (other.TopicProcessingIntervalTimeout == TopicProcessingIntervalTimeout)
            && (other.TopicProcessingTotalTimeout == TopicProcessingTotalTimeout)
            && (other.TopicRetrialPeriod == TopicRetrialPeriod);
    }

    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // The exact runtime type is compared, so a base EasyClientParameters holding the same
        // inherited values is never equal to this type. A null argument returns false.
        if ((obj is null) || (GetType() != obj.GetType()))
            return false;
        return Equals((EasyDAClientParameters)obj);
    }

    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Equal instances compare the same fields, so they always produce equal hashes. Because
        // XOR is symmetric, values swapped between two int properties cancel out. For example,
        // RequestQueueSize 5 with ResponseQueueSize 7 hashes the same as 7 with 5. Such pairs only
        // collide; they do not break equality. The bool field hashes to 1 or 0.
        return base.GetHashCode()
            ^ BrowseNodesChunk.GetHashCode()
            ^ ElementNameCaseSensitive.GetHashCode()
            ^ LinkCallbackQueueSize.GetHashCode()
            ^ RequestQueueSize.GetHashCode()
            ^ ResponseQueueSize.GetHashCode()
            ^ TopicProcessingIntervalTimeout.GetHashCode()
            ^ TopicProcessingTotalTimeout.GetHashCode()
            ^ TopicRetrialPeriod.GetHashCode()
            ^ 0;
    }

    [ThrowsNothing]
    public override object Clone()
    {
        // Cloning uses the copy constructor. All settings held by this class are value types, so
        // the clone shares no mutable state with this instance.
        return DeepClone();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The base class data is added first, followed by this class's values. The key names are
        // the contract with the deserialization constructor, and renaming one breaks reading of
        // existing streams.
        Always.RequiresNotNull(info, nameof(info));

        // The inherited settings go into the same SerializationInfo, and the base deserialization
        // constructor reads them back.
        base.GetObjectData(info, context);
        info.AddValue("TopicProcessingIntervalTimeout", TopicProcessingIntervalTimeout);
        info.AddValue("TopicProcessingTotalTimeout", TopicProcessingTotalTimeout);
        info.AddValue("ElementNameCaseSensitive", ElementNameCaseSensitive);
        info.AddValue("RequestQueueSize", RequestQueueSize);
        info.AddValue("LinkCallbackQueueSize", LinkCallbackQueueSize);
        info.AddValue("ResponseQueueSize", ResponseQueueSize);
        info.AddValue("BrowseNodesChunk", BrowseNodesChunk);
        info.AddValue("TopicRetrialPeriod", TopicRetrialPeriod);
    }

    /// <summary>
    /// The COM display string is the same text that ToString returns.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._EasyDAClientParameters.DisplayString => ToString();

    /// <summary>
    /// The COM-only view of StandardName is excluded from data contract serialization, so the value
    /// is not stored twice.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._EasyDAClientParameters.StandardName
    {
        [ThrowsNothing]
        get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
        [Throws(typeof(ArgumentException))]
        set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    ComInstantiationParameters ComTypes._EasyDAClientParameters.GetEffectiveComInstantiationParameters(object comConfiguration)
    {
        // COM passes the configuration as an untyped object. After the null check, the cast throws
        // InvalidCastException for any object that is not a ComConfiguration.
        Always.RequiresNotNull(comConfiguration, nameof(comConfiguration));
        return GetEffectiveComInstantiationParameters((ComConfiguration)comConfiguration);
    }

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // XmlReader is forward-only, so these reads must stay in the same order as the writes in
        // WriteXmlElement. Reordering one side breaks round-tripping. Each element falls back to
        // its Default constant, so documents written before a setting existed still load. Values
        // are assigned through the setters, so a value outside the valid range in the XML throws.
        BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault(@"BrowseNodesChunk", XmlNs,
            DefaultBrowseNodesChunk);
        ElementNameCaseSensitive = reader.ReadElementContentAsBooleanWithDefault("ElementNameCaseSensitive",
            XmlNs, false);
        LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault(@"LinkCallbackQueueSize", XmlNs,
            DefaultLinkCallbackQueueSize);
        RequestQueueSize = reader.ReadElementContentAsIntWithDefault(@"RequestQueueSize", XmlNs,
            DefaultRequestQueueSize);
        ResponseQueueSize = reader.ReadElementContentAsIntWithDefault(@"ResponseQueueSize", XmlNs,
            DefaultResponseQueueSize);
        TopicProcessingIntervalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs,
            DefaultTopicProcessingIntervalTimeout);
        TopicProcessingTotalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs,
            DefaultTopicProcessingTotalTimeout);
        TopicRetrialPeriod = reader.ReadElementContentAsIntWithDefault("TopicRetrialPeriod", XmlNs,
            DefaultTopicRetrialPeriod);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // The base class elements are written first, and then this class's elements in a fixed
        // order that ReadXmlElement expects. Each element is written together with its default
        // value, and the reader uses the same default values.
        writer.WriteElementStringAsIntWithDefault(@"BrowseNodesChunk", XmlNs, BrowseNodesChunk,
            DefaultBrowseNodesChunk);
        writer.WriteElementStringAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs, ElementNameCaseSensitive,
            false);
        writer.WriteElementStringAsIntWithDefault(@"LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize,
            DefaultLinkCallbackQueueSize);
        writer.WriteElementStringAsIntWithDefault(@"RequestQueueSize", XmlNs, RequestQueueSize,
            DefaultRequestQueueSize);
        writer.WriteElementStringAsIntWithDefault(@"ResponseQueueSize", XmlNs, ResponseQueueSize,
            DefaultResponseQueueSize);
        writer.WriteElementStringAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs, TopicProcessingIntervalTimeout,
            DefaultTopicProcessingIntervalTimeout);
        writer.WriteElementStringAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs, TopicProcessingTotalTimeout,
            DefaultTopicProcessingTotalTimeout);
        writer.WriteElementStringAsIntWithDefault("TopicRetrialPeriod", XmlNs, TopicRetrialPeriod,
            DefaultTopicRetrialPeriod);
    }

    #region Private

    /// <summary>
    /// XML namespace used by this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace<EasyDAClientParameters>(this);
    } // XmlNs

    /// <summary>
    /// Returns a deep clone of this instance.
    /// </summary>
    /// <returns>Deep clone of this instance.</returns>
    [NotNull]
    [ThrowsNothing]
    private EasyDAClientParameters DeepClone()
    {
        // This goes through the EasyDAClientParameters overload of the copy constructor, so both
        // the inherited settings and this class's own settings are copied.
        return new EasyDAClientParameters(this);
    }
    #endregion

    #region ObjectInvariant

    /// <summary>
    /// The invariant holds nothing to check, because every setter already enforces its own range.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion

    /// <summary>
    /// COM clients cannot reach Object.GetType, so this explicit member returns the runtime type
    /// through the COM interface.
    /// </summary>
    Type ComTypes._EasyDAClientParameters.GetType()
    {
        return GetType();
    }
}
