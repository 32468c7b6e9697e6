/*
 * Holds the per-server tuning settings that data-access client operations read: the sizes of the
 * request, response and link callback queues, the browse chunk size, topic processing timeouts and
 * retrial period, buckets per decade for percent deadband and update rate, and whether element
 * names are case sensitive. Every field starts at its matching Default constant. Each setter
 * returns early on an unchanged value and otherwise stores it and raises OnPropertyChanged with
 * the property's name, with some setters rejecting out-of-range values first. Copying, cloning,
 * equality, hashing and XML reading and writing each handle the inherited EasyClientParameters
 * part first and then the ten fields of this class in a fixed order. The class is also exposed to
 * COM through the _EasyDAClientParameters interface, whose explicit members forward to ToString,
 * GetType or the inherited _Parameters and _EasyClientParameters members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]

    [Serializable]
    [Guid("ECC576D8-A7EC-4485-B4E5-32F927442583")]
    [ComDefaultInterface(typeof (_EasyDAClientParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [CLSCompliant(true)]

    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [MembersFrom(typeof(_EasyClientParameters))]
    [TypeConverter(typeof (ExpandableObjectConverter))]

    [Designable]

    [Instances(typeof(EasyDAClientParameters))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientParametersInstances, BriviNex.EasyOpcFactory, " +
        VersionInformation.AssemblyFullVersion + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        VersionInformation.AssemblyFullVersion + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    public sealed class EasyDAClientParameters : EasyClientParameters, _EasyDAClientParameters
    {
        #region Default Values

        /// <summary>
        /// Default value for the <see cref="BrowseNodesChunk"/>.
        /// </summary>
        public const int DefaultBrowseNodesChunk = 1000;

        /// <summary>
        /// Default value for the <see cref="ElementNameCaseSensitive"/>.
        /// </summary>
        public const bool DefaultElementNameCaseSensitive = false;

        /// <summary>
        /// Default value for the <see cref="LinkCallbackQueueSize"/>.
        /// </summary>
        public const int DefaultLinkCallbackQueueSize = 2000;

        /// <summary>
        /// Default value for the <see cref="PercentDeadbandBucketsPerDecade"/>.
        /// </summary>
        public const float DefaultPercentDeadbandBucketsPerDecade = 6.0f;

        /// <summary>
        /// Default value for the <see cref="RequestQueueSize"/>.
        /// </summary>
        public const int DefaultRequestQueueSize = 10000;

        /// <summary>
        /// Default value for the <see cref="ResponseQueueSize"/>.
        /// </summary>
        public const int DefaultResponseQueueSize = 50000;

        /// <summary>
        /// Default value for the <see cref="TopicProcessingIntervalTimeout"/>.
        /// </summary>
        public const int DefaultTopicProcessingIntervalTimeout = 200;

        /// <summary>
        /// Default value for the <see cref="TopicProcessingTotalTimeout"/>.
        /// </summary>
        public const int DefaultTopicProcessingTotalTimeout = 5000;

        /// <summary>
        /// Default value for the <see cref="TopicRetrialPeriod"/>.
        /// </summary>
        public const int DefaultTopicRetrialPeriod = 10000;

        /// <summary>
        /// Default value for the <see cref="UpdateRateBucketsPerDecade"/>.
        /// </summary>
        public const float DefaultUpdateRateBucketsPerDecade = 6.0f;

        #endregion Default Values

        // Default values of mutable properties

        /// <summary>
        /// Default <see cref="BrowseNodesChunk"/> value unless specified or restored otherwise.
        /// </summary>
        private int _browseNodesChunk = DefaultBrowseNodesChunk;

        /// <summary>
        /// The <see cref="ElementNameCaseSensitive"/> property backing storage.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _elementNameCaseSensitive;

        /// <summary>
        /// Default <see cref="LinkCallbackQueueSize"/> value unless specified or restored otherwise.
        /// </summary>
        private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;

        /// <summary>
        /// Default <see cref="PercentDeadbandBucketsPerDecade"/> value unless specified or restored otherwise.
        /// </summary>
        private float _percentDeadbandBucketsPerDecade = DefaultPercentDeadbandBucketsPerDecade;

        /// <summary>
        /// Default <see cref="RequestQueueSize"/> value unless specified or restored otherwise.
        /// </summary>
        private int _requestQueueSize = DefaultRequestQueueSize;

        /// <summary>
        /// Default <see cref="ResponseQueueSize"/> value unless specified or restored otherwise.
        /// </summary>
        private int _responseQueueSize = DefaultResponseQueueSize;

        /// <summary>
        /// Default <see cref="TopicProcessingIntervalTimeout"/> value unless specified or restored otherwise.
        /// </summary>
        private int _topicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout;

        /// <summary>
        /// Default <see cref="TopicProcessingTotalTimeout"/> value unless specified or restored otherwise.
        /// </summary>
        private int _topicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout;

        /// <summary>
        /// Default <see cref="TopicRetrialPeriod"/> value unless specified or restored otherwise.
        /// </summary>
        private int _topicRetrialPeriod = DefaultTopicRetrialPeriod;

        /// <summary>
        /// Default <see cref="UpdateRateBucketsPerDecade"/> value unless specified or restored otherwise.
        /// </summary>
        private float _updateRateBucketsPerDecade = DefaultUpdateRateBucketsPerDecade;

        /// <summary>
        /// Constructs the instance with the default parameters.
        /// </summary>
        public EasyDAClientParameters()
        {
        }

        // copy constructors

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientParameters([NotNull] EasyClientParameters clientParameters)
            : base(clientParameters)
        {
            // The constructor initializer base(clientParameters) has already run by the time this
            // check executes, because C# runs the chained constructor before the body, so the base
            // copy constructor sees the argument first.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
            // Marks the end of the precondition block for the Code Contracts tools, so everything
            // above it is treated as a requirement on the caller.
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters)
            : this((EasyClientParameters) clientParameters)
        {
            // The chained this((EasyClientParameters)) call has already copied the inherited part
            // and run its own null check; this body then adds the fields declared in this class.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
            Contract.EndContractBlock();
            // Fields are assigned directly rather than through the public setters, so copying
            // raises no OnPropertyChanged notifications. Every one of the ten fields must be
            // listed here, or a copy (and therefore Clone) silently falls back to that field's
            // default.
            _browseNodesChunk = clientParameters._browseNodesChunk;
            _elementNameCaseSensitive = clientParameters._elementNameCaseSensitive;
            _linkCallbackQueueSize = clientParameters._linkCallbackQueueSize;
            _percentDeadbandBucketsPerDecade = clientParameters._percentDeadbandBucketsPerDecade;
            _requestQueueSize = clientParameters._requestQueueSize;
            _responseQueueSize = clientParameters._responseQueueSize;
            _topicProcessingIntervalTimeout = clientParameters._topicProcessingIntervalTimeout;
            _topicProcessingTotalTimeout = clientParameters._topicProcessingTotalTimeout;
            _topicRetrialPeriod = clientParameters._topicRetrialPeriod;
            _updateRateBucketsPerDecade = clientParameters._updateRateBucketsPerDecade;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAClientParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base serialization constructor runs before this check, as the constructor
            // initializer always executes before the body.
            ContractUtils.RequiresNotNull(info, "info");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Returns an instance of this class, with all members having their default values.
        /// </summary>
        [NotNull]
        public static EasyDAClientParameters Default
        {
            get
            {
                // The postcondition promises callers a non-null result.
                Contract.Ensures(Contract.Result<EasyDAClientParameters>() != null);
                // A new instance is built on every access, so a caller who changes the returned
                // object never alters what later callers of Default receive.
                return new EasyDAClientParameters();
            }
        }

        /// <summary>
        /// Value equality operator, so two distinct instances holding the same settings compare
        /// equal with == as well as with Equals.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyDAClientParameters clientParameters1,
            [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Same reference, including both operands being null, is equal without looking at any
            // field.
            if (ReferenceEquals(clientParameters1, clientParameters2))
                return true;
            // Exactly one operand is null at this point, since both null was caught above, so the
            // result is false. Using ReferenceEquals instead of == here avoids calling this
            // operator again and recursing.
            if (ReferenceEquals(clientParameters1, null) || ReferenceEquals(clientParameters2, null))
                return false;
            // Both operands are non-null; the comparison of the base part and every field happens
            // in the typed Equals overload.
            return clientParameters1.Equals(clientParameters2);
        }

        public static bool operator !=([CanBeNull] EasyDAClientParameters clientParameters1,
            [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Defined as the negation of == so the two operators can never disagree.
            return !(clientParameters1 == clientParameters2);
        }

        // Invariant

        /// <summary>
        /// Describes the values of various parameters that need to be satisfied at any time after the construction of
        /// this instance. Does not return.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts object invariant: after construction and after each public member,
            // every count and bucket value must be positive. The defaults of 1000, 2000, 10000 and
            // 50000 for the counts and 6.0 for both bucket values all satisfy these checks.
            Contract.Invariant(_browseNodesChunk >= 1);
            Contract.Invariant(_linkCallbackQueueSize >= 1);
            Contract.Invariant(_percentDeadbandBucketsPerDecade > 0.0f);
            Contract.Invariant(_requestQueueSize >= 1);
            Contract.Invariant(_responseQueueSize >= 1);
            // The interval timeout is judged by TimeoutUtilities.IsValidTimeout rather than by a
            // plain positive check, unlike the total timeout on the next line.
            Contract.Invariant(TimeoutUtilities.IsValidTimeout(_topicProcessingIntervalTimeout));
            Contract.Invariant(_topicProcessingTotalTimeout > 0);
            // The retrial period is judged by TimeoutUtilities.IsNonzeroTimeout, a different
            // helper from the one used for the interval timeout.
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_topicRetrialPeriod));
            Contract.Invariant(_updateRateBucketsPerDecade > 0.0f);
        }

        /// <summary>
        /// Topic processing interval timeout. Number of milliseconds.
        /// </summary>
        /// <value>The default value is <see cref="DefaultTopicProcessingIntervalTimeout"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is either 0 or is smaller than both -1 and 1.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultTopicProcessingIntervalTimeout)]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, " +
            VersionInformation.AssemblyFullVersion + ", Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (UITypeEditor))]
        [Description("Topic processing interval timeout. Number of milliseconds.")]
        [DisplayName("Topic Processing Interval Timeout")]

        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        public int TopicProcessingIntervalTimeout
        {
            get { return _topicProcessingIntervalTimeout; }

            set
            {
                // Assigning the current value returns before anything changes, so no
                // OnPropertyChanged is raised for a no-op assignment.
                if (value == _topicProcessingIntervalTimeout)
                    return;
                _topicProcessingIntervalTimeout = value;
                // The notified name must match the property name exactly, because listeners
                // identify the changed property by this string.
                OnPropertyChanged("TopicProcessingIntervalTimeout");
            }
        }

        /// <summary>
        /// Topic processing total timeout. Number of milliseconds.
        /// </summary>
        /// <value>The default value is <see cref="DefaultTopicProcessingTotalTimeout"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is zero or negative.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultTopicProcessingTotalTimeout)]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, " +
            VersionInformation.AssemblyFullVersion + ", Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (UITypeEditor))]
        [Description("Topic processing total timeout. Number of milliseconds.")]
        [DisplayName("Topic Processing Total Timeout")]

        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        public int TopicProcessingTotalTimeout
        {
            get { return _topicProcessingTotalTimeout; }

            set
            {
                // Validation runs before the equality check, so 0 or any negative number throws
                // ArgumentOutOfRangeException, while 1 up to Int32.MaxValue are accepted.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value");
                // Example: with the default of 5000 stored, assigning 5000 returns here and raises
                // no event, while assigning 6000 stores the value and notifies.
                if (value == _topicProcessingTotalTimeout)
                    return;
                _topicProcessingTotalTimeout = value;
                OnPropertyChanged("TopicProcessingTotalTimeout");
            }
        }

        /// <summary>
        /// Number of buckets per decade of percent deadband.
        /// </summary>
        /// <value>The default value is <see cref="DefaultPercentDeadbandBucketsPerDecade"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is zero, negative, not-a-number or infinity.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultPercentDeadbandBucketsPerDecade)]
        [Description("Number of buckets per decade of percent deadband.")]
        [DisplayName("Percent Deadband Buckets Per Decade")]

        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(float.Epsilon)]
        [ValidValue(100.0f)]
        [ValidValue(222222.0f)]
        [ValidValue(float.MaxValue)]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        public float PercentDeadbandBucketsPerDecade
        {
            get { return _percentDeadbandBucketsPerDecade; }

            set
            {
                // Writing !(value > 0.0f) instead of value <= 0.0f also rejects NaN, because every
                // comparison with NaN is false. Example: NaN > 0 is false, so the negation is true
                // and the setter throws. Negative infinity already fails > 0, so IsInfinity is
                // what catches positive infinity. float.Epsilon passes both tests and is accepted.
                if (!(value > 0.0f) || float.IsInfinity(value))
                    throw new ArgumentOutOfRangeException("value");
                // Exact float comparison: only a bit-for-bit equal value, such as assigning 6.0
                // again over the default, skips the notification.
                if (value == _percentDeadbandBucketsPerDecade)
                    return;
                _percentDeadbandBucketsPerDecade = value;
                OnPropertyChanged("PercentDeadbandBucketsPerDecade");
            }
        }

        /// <summary>
        /// Number of buckets per decade of update rate.
        /// </summary>
        /// <value>The default value is <see cref="DefaultUpdateRateBucketsPerDecade"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is zero, negative, not-a-number or infinity.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultUpdateRateBucketsPerDecade)]
        [Description("Number of buckets per decade of update rate.")]
        [DisplayName("Update Rate Buckets Per Decade")]

        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(float.Epsilon)]
        [ValidValue(100.0f)]
        [ValidValue(222222.0f)]
        [ValidValue(float.MaxValue)]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        public float UpdateRateBucketsPerDecade
        {
            get { return _updateRateBucketsPerDecade; }

            set
            {
                // Same test as for PercentDeadbandBucketsPerDecade: the negated comparison rejects
                // zero, negatives and NaN, and IsInfinity rejects positive infinity. Example:
                // -float.Epsilon > 0 is false, so it throws.
                if (!(value > 0.0f) || float.IsInfinity(value))
                    throw new ArgumentOutOfRangeException("value");
                // Exact float comparison; an unchanged value returns without notifying.
                if (value == _updateRateBucketsPerDecade)
                    return;
                _updateRateBucketsPerDecade = value;
                OnPropertyChanged("UpdateRateBucketsPerDecade");
            }
        }

        /// <summary>
        /// Indicates whether the element names in the OPC server are case sensitive.
        /// </summary>
        /// <value>The default value is <see cref="DefaultElementNameCaseSensitive"/>.</value>

        [DataMember]
        [DefaultValue(DefaultElementNameCaseSensitive)]
        [Description("Indicates whether the element names in the OPC server are case sensitive.")]
        [DisplayName("Element Name Case Sensitive")]

        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ElementNameCaseSensitive
        {
            get { return _elementNameCaseSensitive; }

            set
            {
                // The field has no initializer, so it starts at the bool default of false, which
                // is the value of DefaultElementNameCaseSensitive.
                if (value == _elementNameCaseSensitive)
                    return;
                _elementNameCaseSensitive = value;
                OnPropertyChanged("ElementNameCaseSensitive");
            }
        }

        /// <summary>
        /// Size of the internal queue that holds requests related to operations on OPC items.
        /// </summary>
        /// <value>The default value is <see cref="DefaultRequestQueueSize"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is zero or negative.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultRequestQueueSize)]
        [Description("Size of the internal queue that holds requests related to operations on OPC items.")]
        [DisplayName("Request Queue Size")]

        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        public int RequestQueueSize
        {
            get { return _requestQueueSize; }

            set
            {
                // Rejects 0 and all negative values before the change check. Example: -1 throws,
                // while 1 is the smallest accepted size.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _requestQueueSize)
                    return;
                // The new size is stored only after the value has passed the check and differs
                // from the current one.
                _requestQueueSize = value;
                OnPropertyChanged("RequestQueueSize");
            }
        }

        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        /// <value>The default value is <see cref="DefaultLinkCallbackQueueSize"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is zero or negative.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultLinkCallbackQueueSize)]
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        [DisplayName("Link Callback Queue Size")]

        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        public int LinkCallbackQueueSize
        {
            get { return _linkCallbackQueueSize; }

            set
            {
                // Assigning the current size returns without raising OnPropertyChanged.
                if (value == _linkCallbackQueueSize)
                    return;
                _linkCallbackQueueSize = value;
                OnPropertyChanged("LinkCallbackQueueSize");
            }
        }

        /// <summary>
        /// Size of the internal queue that holds responses related to operations on OPC items.
        /// </summary>
        /// <value>The default value is <see cref="DefaultResponseQueueSize"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is zero or negative.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultResponseQueueSize)]
        [Description("Size of the internal queue that holds responses related to operations on OPC items.")]
        [DisplayName("Response Queue Size")]

        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        public int ResponseQueueSize
        {
            get { return _responseQueueSize; }

            set
            {
                // Assigning the current size returns without raising OnPropertyChanged.
                if (value == _responseQueueSize)
                    return;
                _responseQueueSize = value;
                OnPropertyChanged("ResponseQueueSize");
            }
        }

        /// <summary>
        /// Number of nodes requested in one call when browsing for OPC branches or leaves.
        /// </summary>
        /// <value>The default value is <see cref="DefaultBrowseNodesChunk"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is either zero or negative.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultBrowseNodesChunk)]
        [Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")]
        [DisplayName("Browse Nodes Chunk")]

        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        public int BrowseNodesChunk
        {
            get { return _browseNodesChunk; }

            set
            {
                // A chunk must hold at least one node, so 0 and negatives throw before the value
                // is compared or stored.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _browseNodesChunk)
                    return;
                // The stored chunk size is the number of nodes requested in each browse call,
                // taken from this object.
                _browseNodesChunk = value;
                OnPropertyChanged("BrowseNodesChunk");
            }
        }

        /// <summary>
        /// Topic retrial period. Number of milliseconds.
        /// </summary>
        /// <value>The default value is <see cref="DefaultTopicRetrialPeriod"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>The assigned value is either 0 or is smaller than -1.</para>
        /// </exception>

        [DataMember]
        [DefaultValue(DefaultTopicRetrialPeriod)]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, " +
            VersionInformation.AssemblyFullVersion + ", Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (UITypeEditor))]
        [Description("Topic retrial period. Number of milliseconds.")]
        [DisplayName("Topic Retrial Period")]

        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        public int TopicRetrialPeriod
        {
            get { return _topicRetrialPeriod; }

            set
            {
                // Assigning the current period returns without raising OnPropertyChanged.
                if (value == _topicRetrialPeriod)
                    return;
                _topicRetrialPeriod = value;
                OnPropertyChanged("TopicRetrialPeriod");
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientParameters target)
        {
            // Checks only that target is not null; the body contains nothing after this check and
            // the contract block end.
            ContractUtils.RequiresNotNull(target, "target");
            Contract.EndContractBlock();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool Equals([CanBeNull] EasyDAClientParameters other)
        {
            // Here == resolves to the operator defined above, which uses ReferenceEquals, so this
            // null test cannot recurse back into Equals. Trace: other non-null, null gives a first
            // ReferenceEquals of false, then the second test is true, so the operator returns
            // false.
            if (other == null)
                return false;
            // The base part is compared first and short-circuits the rest. Every field is then
            // compared through its public getter, and the float properties use exact equality. Any
            // field added to the class must be added here and in GetHashCode together, so that
            // equal objects keep equal hashes.
            return
                base.Equals(other) && other.BrowseNodesChunk == BrowseNodesChunk &&
                other.ElementNameCaseSensitive == ElementNameCaseSensitive &&
                other.LinkCallbackQueueSize == LinkCallbackQueueSize &&
                other.PercentDeadbandBucketsPerDecade == PercentDeadbandBucketsPerDecade &&
                other.RequestQueueSize == RequestQueueSize && other.ResponseQueueSize == ResponseQueueSize &&
                other.TopicProcessingIntervalTimeout == TopicProcessingIntervalTimeout &&
                other.TopicProcessingTotalTimeout == TopicProcessingTotalTimeout &&
                other.TopicRetrialPeriod == TopicRetrialPeriod &&
                other.UpdateRateBucketsPerDecade == UpdateRateBucketsPerDecade;
        }

        public override bool Equals(object obj)
        {
            // Requiring the exact runtime type means a plain EasyClientParameters holding the same
            // inherited values is never equal to an instance of this class. Because the class is
            // sealed, a matching type guarantees that the cast below succeeds.
            if (obj == null || GetType() != obj.GetType())
                return false;
            // Delegates to the typed overload so both Equals paths apply the same field-by-field
            // comparison.
            return Equals((EasyDAClientParameters) obj);
        }

        public override int GetHashCode()
        {
            // XORs the base hash with the hash of every field compared in Equals, so equal
            // instances produce equal hashes. Because XOR is order-independent, swapping values
            // between int fields does not change the result. Example: RequestQueueSize 10 with
            // ResponseQueueSize 20 hashes the same as 20 with 10. The trailing ^ 0 changes
            // nothing; it only lets every field line end the same way.
            return base.GetHashCode() ^
                BrowseNodesChunk.GetHashCode() ^
                ElementNameCaseSensitive.GetHashCode() ^
                LinkCallbackQueueSize.GetHashCode() ^
                PercentDeadbandBucketsPerDecade.GetHashCode() ^
                RequestQueueSize.GetHashCode() ^
                ResponseQueueSize.GetHashCode() ^
                TopicProcessingIntervalTimeout.GetHashCode() ^
                TopicProcessingTotalTimeout.GetHashCode() ^
                TopicRetrialPeriod.GetHashCode() ^
                UpdateRateBucketsPerDecade.GetHashCode() ^
                0;
        }

        public override object Clone()
        {
            // Cloning goes through DeepClone, which uses the copy constructor, so the clone gets
            // the inherited part and all ten fields of this class.
            return DeepClone();
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Throws if info is null; the method body contains nothing after this check.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        ///     A "friendly" representation of the entity, to be used in user interface.
        /// </summary>
        /// <returns>
        ///     A string representing the entity.
        /// </returns>
        string _EasyDAClientParameters.DisplayString
        {
            // The COM-visible display string is whatever ToString returns for this instance.
            get { return ToString(); }
        }

        string _EasyDAClientParameters.StandardName
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                // Reads through the _Parameters interface view of this object, so COM clients of
                // _EasyDAClientParameters see the inherited StandardName. The postcondition
                // promises a non-null string.
                return ((_Parameters)this).StandardName;
            }

            // Writes through the same _Parameters view, so both interfaces share one stored name.
            set { ((_Parameters)this).StandardName = value; }
        }

        [Description("Indicates execution contexts in which the OPC server object is to be run.")]
        int _EasyDAClientParameters.ExecutionContext
        {
            // Forwards to the inherited _EasyClientParameters implementation, so reading and
            // writing through either interface acts on the same value.
            get { return ((_EasyClientParameters)this).ExecutionContext; }
            set { ((_EasyClientParameters)this).ExecutionContext = value; }
        }

        Type _EasyDAClientParameters.GetType()
        {
            // Calls object.GetType; an explicit interface member is not reachable by an
            // unqualified call inside the class, so this does not recurse. It returns the runtime
            // type, EasyDAClientParameters.
            return GetType();
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            // The inherited elements are read before this class's own, matching the order in which
            // WriteXmlElement writes them.
            base.ReadXmlElement(reader);

            // Values are assigned through the public setters, so an out-of-range value in the XML,
            // such as a BrowseNodesChunk of 0, throws ArgumentOutOfRangeException during reading,
            // and each changed value raises OnPropertyChanged. The read order here matches the
            // write order in WriteXmlElement element for element; when adding a property, add it
            // at the same position in both methods.
            BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault("BrowseNodesChunk", XmlNs,
                DefaultBrowseNodesChunk);
            ElementNameCaseSensitive = reader.ReadElementContentAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs,
                DefaultElementNameCaseSensitive);
            // The float elements use the float variant of the helper with their Default constant
            // as the fallback, and the value then goes through the same positive and finite check
            // as a direct assignment.
            PercentDeadbandBucketsPerDecade = reader.ReadElementContentAsFloatWithDefault(
                "PercentDeadbandBucketsPerDecade", XmlNs, DefaultPercentDeadbandBucketsPerDecade);
            LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault("LinkCallbackQueueSize", XmlNs,
                DefaultLinkCallbackQueueSize);
            RequestQueueSize = reader.ReadElementContentAsIntWithDefault("RequestQueueSize", XmlNs,
                DefaultRequestQueueSize);
            ResponseQueueSize = reader.ReadElementContentAsIntWithDefault("ResponseQueueSize", XmlNs,
                DefaultResponseQueueSize);
            // Goes through the TopicProcessingIntervalTimeout setter like a direct assignment; an
            // unchanged value raises no notification.
            TopicProcessingIntervalTimeout = reader.ReadElementContentAsIntWithDefault(
                "TopicProcessingIntervalTimeout", XmlNs, DefaultTopicProcessingIntervalTimeout);
            // A zero or negative TopicProcessingTotalTimeout in the XML is rejected by the setter
            // with ArgumentOutOfRangeException.
            TopicProcessingTotalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingTotalTimeout",
                XmlNs, DefaultTopicProcessingTotalTimeout);
            TopicRetrialPeriod = reader.ReadElementContentAsIntWithDefault("TopicRetrialPeriod", XmlNs,
                DefaultTopicRetrialPeriod);
            // Last element read, matching its last position in WriteXmlElement.
            UpdateRateBucketsPerDecade = reader.ReadElementContentAsFloatWithDefault("UpdateRateBucketsPerDecade",
                XmlNs, DefaultUpdateRateBucketsPerDecade);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base writes its own elements first, so this class's elements always follow them,
            // in the order ReadXmlElement expects.
            base.WriteXmlElement(writer);

            // Each call passes the element name, the namespace, the current value and the matching
            // Default constant. The same name and default pairs appear in ReadXmlElement, so a
            // value that is written can be read back under the same name.
            writer.WriteElementStringAsIntWithDefault("BrowseNodesChunk", XmlNs, BrowseNodesChunk,
                DefaultBrowseNodesChunk);
            writer.WriteElementStringAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs, ElementNameCaseSensitive,
                DefaultElementNameCaseSensitive);
            // The float helper is used for the bucket values; the int and bool helpers are used
            // for the other fields.
            writer.WriteElementStringAsFloatWithDefault("PercentDeadbandBucketsPerDecade", XmlNs,
                PercentDeadbandBucketsPerDecade, DefaultPercentDeadbandBucketsPerDecade);
            writer.WriteElementStringAsIntWithDefault("LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize,
                DefaultLinkCallbackQueueSize);
            writer.WriteElementStringAsIntWithDefault("RequestQueueSize", XmlNs, RequestQueueSize,
                DefaultRequestQueueSize);
            writer.WriteElementStringAsIntWithDefault("ResponseQueueSize", XmlNs, ResponseQueueSize,
                DefaultResponseQueueSize);
            // Both topic timeouts are written as plain millisecond integers.
            writer.WriteElementStringAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs,
                TopicProcessingIntervalTimeout, DefaultTopicProcessingIntervalTimeout);
            writer.WriteElementStringAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs,
                TopicProcessingTotalTimeout, DefaultTopicProcessingTotalTimeout);
            writer.WriteElementStringAsIntWithDefault("TopicRetrialPeriod", XmlNs, TopicRetrialPeriod,
                DefaultTopicRetrialPeriod);
            // Last element written; keep it last, or change ReadXmlElement to match.
            writer.WriteElementStringAsFloatWithDefault("UpdateRateBucketsPerDecade", XmlNs,
                UpdateRateBucketsPerDecade, DefaultUpdateRateBucketsPerDecade);
        }

        /// <summary>
        /// Gets XML namespace to be used in XML serialization.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                // Every element this class reads or writes is qualified with this namespace.
                // Because reading matches on name and namespace together, changing the value makes
                // XML written earlier unreadable for these elements.
                Contract.Ensures(Contract.Result<string>() != null);
                return "http://www.brivinex.com/EasyOpc/EasyDAClientParameters/1.0";
            }
        }

        [NotNull]
        private EasyDAClientParameters DeepClone()
        {
            // The postcondition promises a non-null clone.
            Contract.Ensures(Contract.Result<EasyDAClientParameters>() != null);
            // The typed copy constructor copies the inherited part through the base copy
            // constructor and then all ten fields of this class, so the clone compares equal to
            // the original under Equals.
            return new EasyDAClientParameters(this);
        }
    }
}
