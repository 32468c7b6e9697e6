/*
 * Holds the Data Access tuning values on top of the settings inherited from EasyClientParameters:
 * queue sizes, browse chunk size, topic timeouts and retrial period, bucket densities and
 * element-name case sensitivity. Each value lives in a private field initialized to a public
 * Default constant. Property setters store a changed value and raise a change notification, while
 * CopyTo, the copy constructor and Clone move the fields directly. Equality, hashing and XML
 * reading and writing each defer to the base class first and then handle the same ten fields, so
 * adding a setting means touching all of them together. The class is also exposed to COM through
 * an explicitly implemented interface that forwards to base-class members.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Runtime.Serialization;
using Serialization = System.Runtime.Serialization;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.Engine;
using Contracts = System.Diagnostics.Contracts;
using CodeAnalysis = System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.Permissions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Design;

#region Type aliases
// ReSharper disable BuiltInTypeReferenceStyle
using int32 = System.Int32;
using int64 = System.Int64;
using float32 = System.Single;
using float64 = System.Double;
// ReSharper restore BuiltInTypeReferenceStyle
#endregion

namespace BriviNex.EasyOpc.DataAccess.Engine
{

    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// May also contain parameters that influence operations in a more global fashion.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyDAClientParameters))]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [Designable]
    [Guid("ECC576D8-A7EC-4485-B4E5-32F927442583")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientParameters))]
    [CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [MembersFrom(typeof(_EasyClientParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]

    public class EasyDAClientParameters : EasyClientParameters, _EasyDAClientParameters, ICloneable
    {

        //--------------------------------------------------------------------
        // Public constants
        //--------------------------------------------------------------------

        /// <summary>
        /// Default value of the <see cref="BrowseNodesChunk"/> property.
        /// </summary>
        public const int32 DefaultBrowseNodesChunk = 100;

        /// <summary>
        /// Default value of the <see cref="ElementNameCaseSensitive"/> property.
        /// </summary>
        public const bool DefaultElementNameCaseSensitive = false;

        /// <summary>
        /// Default value of the <see cref="LinkCallbackQueueSize"/> property.
        /// </summary>
        public const int32 DefaultLinkCallbackQueueSize = 2000;

        /// <summary>
        /// Default value of the <see cref="PercentDeadbandBucketsPerDecade"/> property.
        /// </summary>
        public const float32 DefaultPercentDeadbandBucketsPerDecade = 6.0f;

        /// <summary>
        /// Default value of the <see cref="RequestQueueSize"/> property.
        /// </summary>
        public const int32 DefaultRequestQueueSize = 10000;

        /// <summary>
        /// Default value of the <see cref="ResponseQueueSize"/> property.
        /// </summary>
        public const int32 DefaultResponseQueueSize = 50000;

        /// <summary>
        /// Default value of the <see cref="TopicProcessingIntervalTimeout"/> property.
        /// </summary>
        public const int32 DefaultTopicProcessingIntervalTimeout = 200;

        /// <summary>
        /// Default value of the <see cref="TopicProcessingTotalTimeout"/> property.
        /// </summary>
        public const int32 DefaultTopicProcessingTotalTimeout = 5000;

        /// <summary>
        /// Default value of the <see cref="TopicRetrialPeriod"/> property.
        /// </summary>
        public const int32 DefaultTopicRetrialPeriod = 10000;

        /// <summary>
        /// Default value of the <see cref="UpdateRateBucketsPerDecade"/> property.
        /// </summary>
        public const float32 DefaultUpdateRateBucketsPerDecade = 6.0f;


        //--------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class with default values.
        /// </summary>
        public EasyDAClientParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the class from the given client parameters.
        /// </summary>
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientParameters([NotNull] EasyClientParameters clientParameters)
            : base(clientParameters)
        {
            // This check runs only after base(clientParameters) has already received the argument.
            // Only base-class settings come from the argument; the ten fields declared here keep
            // their initializer defaults.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
        }

        /// <summary>
        /// Initializes a new instance of the class from the given Data Access client parameters.
        /// </summary>
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters)
            : this((EasyClientParameters)clientParameters)
        {
            // The chained constructor has already copied base-class settings from the same
            // argument. This check still comes before CopyTo, which dereferences it.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
            // Overwrites the default-initialized fields with the source's ten Data Access values.
            // The fields are assigned directly, so no change notification is raised during
            // construction.
            clientParameters.CopyTo(this);
        }

        /// <summary>
        /// Initializes a new instance of the class with serialized data.
        /// </summary>
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAClientParameters([NotNull] Serialization::SerializationInfo info, Serialization::StreamingContext context)
            : base(info, context)
        {
            // In C# field initializers run before the base constructor, so the ten fields here
            // already hold their Default constants when base(info, context) restores the inherited
            // state.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion


        //--------------------------------------------------------------------
        // Public static properties
        //--------------------------------------------------------------------
        #region Public static properties

        /// <summary>
        /// Gets an instance of class configured with defaults.
        /// </summary>
        [NotNull]
        public static EasyDAClientParameters Default
        {
            get
            {
                // A fresh instance is built on every access, so callers may modify the result
                // without affecting any other caller.
                ContractUtils.EnsuresNotNullResult<EasyDAClientParameters>();
                // The initializer repeats the values the field initializers already set. Each
                // setter sees an unchanged value and returns early, so no notification is raised,
                // and the object holds the same values as one built with the parameterless
                // constructor.
                return new EasyDAClientParameters
                {
                    PercentDeadbandBucketsPerDecade = DefaultPercentDeadbandBucketsPerDecade,
                    RequestQueueSize = DefaultRequestQueueSize,
                    LinkCallbackQueueSize = DefaultLinkCallbackQueueSize,
                    ResponseQueueSize = DefaultResponseQueueSize,
                    BrowseNodesChunk = DefaultBrowseNodesChunk,
                    TopicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout,
                    TopicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout,
                    TopicRetrialPeriod = DefaultTopicRetrialPeriod,
                    UpdateRateBucketsPerDecade = DefaultUpdateRateBucketsPerDecade,
                    ElementNameCaseSensitive = DefaultElementNameCaseSensitive,
                };
            }
        }

        #endregion

        //--------------------------------------------------------------------
        // Operator overloads
        //--------------------------------------------------------------------
        #region Operator overloads

        /// <summary>
        /// Compare two instances of <see cref="EasyDAClientParameters"/> for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Covers both the same instance and two null references, which compare equal.
            if (ReferenceEquals(clientParameters1, clientParameters2))
                return true;
            // Casting to object makes these plain reference comparisons; using == on the typed
            // operands would recurse into this operator.
            if ((object)clientParameters1 == null || (object)clientParameters2 == null)
                return false;
            // Inside the class the protected Equals(EasyDAClientParameters) overload is the better
            // match for this call. It therefore compares fields directly, without the runtime-type
            // check that Equals(object) performs.
            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Compare two instances of <see cref="EasyDAClientParameters"/> for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Defined through == so the two operators agree in every case, including null
            // operands.
            return !(clientParameters1 == clientParameters2);
        }

        #endregion


        //--------------------------------------------------------------------
        // Public properties
        //--------------------------------------------------------------------
        #region Public properties

        /// <summary>
        /// Number of milliseconds time span between web service topic processing steps.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultTopicProcessingIntervalTimeout)]
        [Description("Topic processing interval timeout. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1), ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 TopicProcessingIntervalTimeout
        {
            get { return _topicProcessingIntervalTimeout; }
            set
            {
                // Skipping equal values keeps OnPropertyChanged from firing for assignments that
                // change nothing. Such assignments come from Default, or from ReadXmlElement when
                // the XML holds the current value.
                if (value == _topicProcessingIntervalTimeout)
                    return;
                _topicProcessingIntervalTimeout = value;
                // The name passed is the property's own name, the same pattern every setter in
                // this class follows.
                OnPropertyChanged("TopicProcessingIntervalTimeout");
            }
        }

        /// <summary>
        /// Number of milliseconds total timeout of operations that utilizes web services,
        /// not including the retrials.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultTopicProcessingTotalTimeout)]
        [Description("Topic processing total timeout. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 TopicProcessingTotalTimeout
        {
            get { return _topicProcessingTotalTimeout; }
            set
            {
                // The contract invariant requires this to stay above zero. The test attributes
                // list -1 as invalid here, while they accept it for the interval timeout and the
                // retrial period.
                if (value == _topicProcessingTotalTimeout)
                    return;
                _topicProcessingTotalTimeout = value;
                OnPropertyChanged("TopicProcessingTotalTimeout");
            }
        }

        /// <summary>
        /// Number of buckets per decade of percent deadband.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultPercentDeadbandBucketsPerDecade)]
        [Description("Number of buckets per decade of percent deadband.")]
        // Testing
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((Single) (-1e-45), typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(100.0f), ValidValue(222222.0f), ValidValue(Single.MaxValue)]
        [ValidValue((Single) 1e-45)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public float32 PercentDeadbandBucketsPerDecade
        {
            get { return _percentDeadbandBucketsPerDecade; }
            set
            {
                // This is an exact float comparison. NaN never compares equal, so assigning NaN
                // always passes this check; the invariant requires a value above 0.0f.
                if (value == _percentDeadbandBucketsPerDecade)
                    return;
                _percentDeadbandBucketsPerDecade = value;
                // RefreshProperties.All on this property makes a property grid re-read all
                // properties after it changes.
                OnPropertyChanged("PercentDeadbandBucketsPerDecade");
            }
        }

        /// <summary>
        /// Number of buckets per decade of update rate.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultUpdateRateBucketsPerDecade)]
        [Description("Number of buckets per decade of update rate.")]
        // Testing
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((Single) (-1E-45), typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(100.0f), ValidValue(222222.0f), ValidValue(Single.MaxValue)]
        [ValidValue((Single) 1E-45)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public float32 UpdateRateBucketsPerDecade
        {
            get { return _updateRateBucketsPerDecade; }
            set
            {
                // This uses the same exact float comparison as PercentDeadbandBucketsPerDecade.
                // The two settings are independent but share the 6.0f default and the
                // positive-value invariant.
                if (value == _updateRateBucketsPerDecade)
                    return;
                _updateRateBucketsPerDecade = value;
                OnPropertyChanged("UpdateRateBucketsPerDecade");
            }
        }

        /// <summary>
        /// Indicates whether the element names in the OPC server are case sensitive.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultElementNameCaseSensitive)]
        [Description("Indicates whether the element names in the OPC server are case sensitive.")]
        // Testing
        [ValidValue(false), ValidValue(true)]
        [PropertyBehavior(true)]
        public bool ElementNameCaseSensitive
        {
            get { return _elementNameCaseSensitive; }
            set
            {
                // Only false and true exist, so each effective change flips the stored value and
                // raises a single notification.
                if (value == _elementNameCaseSensitive)
                    return;
                _elementNameCaseSensitive = value;
                OnPropertyChanged("ElementNameCaseSensitive");
            }
        }

        /// <summary>
        /// Size of the internal queue that holds requests related to operations on OPC items.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultRequestQueueSize)]
        [Description("Size of the internal queue that holds requests related to operations on OPC items.")]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 RequestQueueSize
        {
            get { return _requestQueueSize; }
            set
            {
                // The invariant requires at least one slot. The default of 10000 is a fifth of
                // ResponseQueueSize's 50000.
                if (value == _requestQueueSize)
                    return;
                _requestQueueSize = value;
                OnPropertyChanged("RequestQueueSize");
            }
        }

        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultLinkCallbackQueueSize)]
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 LinkCallbackQueueSize
        {
            get { return _linkCallbackQueueSize; }
            set
            {
                // The invariant keeps this at least 1; its default of 2000 is the smallest of the
                // three queue sizes.
                if (value == _linkCallbackQueueSize)
                    return;
                _linkCallbackQueueSize = value;
                OnPropertyChanged("LinkCallbackQueueSize");
            }
        }

        /// <summary>
        /// Size of the internal queue that holds responses related to operations on OPC items.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultResponseQueueSize)]
        [Description("Size of the internal queue that holds responses related to operations on OPC items.")]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 ResponseQueueSize
        {
            get { return _responseQueueSize; }
            set
            {
                // The invariant keeps this at least 1; its default of 50000 is the largest of the
                // three queue sizes.
                if (value == _responseQueueSize)
                    return;
                _responseQueueSize = value;
                OnPropertyChanged("ResponseQueueSize");
            }
        }

        /// <summary>
        /// Number of nodes requested in one call when browsing for OPC branches or leaves.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultBrowseNodesChunk)]
        [Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 BrowseNodesChunk
        {
            get { return _browseNodesChunk; }
            set
            {
                // The invariant requires at least 1. Unlike the queue sizes, its test attributes
                // do not list Int32.MinValue, but the same lower bound applies.
                if (value == _browseNodesChunk)
                    return;
                _browseNodesChunk = value;
                OnPropertyChanged("BrowseNodesChunk");
            }
        }

        /// <summary>
        /// Number of milliseconds time span between web service topic retrials.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultTopicRetrialPeriod)]
        [Description("Topic retrial period. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        // Testing
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1), ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int32 TopicRetrialPeriod
        {
            get { return _topicRetrialPeriod; }
            set
            {
                // The invariant checks this with IsNonzeroTimeout, and the test attributes accept
                // -1 but reject 0. Its editor is the plain milliseconds editor, not the nonzero
                // one used for the two processing timeouts.
                if (value == _topicRetrialPeriod)
                    return;
                _topicRetrialPeriod = value;
                OnPropertyChanged("TopicRetrialPeriod");
            }
        }

        #endregion


        //--------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------
        #region Public methods

        /// <summary>
        /// Copy all values into the target instance.
        /// </summary>
        /// <param name="target">
        /// The target <see cref="EasyDAClientParameters"/>  object.
        /// </param>
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientParameters target)
        {
            // The check runs before any field is written, so a null target is rejected before
            // anything is copied.
            ContractUtils.RequiresNotNull(target, "target");
            // Fields are assigned directly rather than through the setters, so the target raises
            // no change notifications. Only the ten fields declared in this class are copied; the
            // target's base-class settings stay as they were.
            target._elementNameCaseSensitive = _elementNameCaseSensitive;
            target._percentDeadbandBucketsPerDecade = _percentDeadbandBucketsPerDecade;
            target._requestQueueSize = _requestQueueSize;
            target._linkCallbackQueueSize = _linkCallbackQueueSize;
            target._responseQueueSize = _responseQueueSize;
            target._browseNodesChunk = _browseNodesChunk;
            target._topicRetrialPeriod = _topicRetrialPeriod;
            target._topicProcessingIntervalTimeout = _topicProcessingIntervalTimeout;
            target._topicProcessingTotalTimeout = _topicProcessingTotalTimeout;
            target._updateRateBucketsPerDecade = _updateRateBucketsPerDecade;
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal, and returning here avoids calling GetType on null.
            if (ReferenceEquals(null, obj)) return false;
            // Requires the exact same runtime type, so through this overload an instance of a
            // derived class never equals a plain EasyDAClientParameters, and vice versa.
            if (GetType() != obj.GetType()) return false;
            // The cast cannot fail after the type check, since obj then has this instance's own
            // type.
            return Equals((EasyDAClientParameters)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="EasyDAClientParameters"/> instance
        /// is equal to the current instance.
        /// </summary>
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyDAClientParameters clientParameters)
        {
            // Equals(object) and operator == reach this method only with a non-null argument.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
            // Base-class settings are compared first, so a mismatch there short-circuits before
            // the ten fields declared here are checked. The two float fields use exact ==
            // comparison, with no tolerance.
            return
                base.Equals(clientParameters) &&
                (_elementNameCaseSensitive == clientParameters._elementNameCaseSensitive) &&
                (_percentDeadbandBucketsPerDecade == clientParameters._percentDeadbandBucketsPerDecade) &&
                (_requestQueueSize == clientParameters._requestQueueSize) &&
                (_linkCallbackQueueSize == clientParameters._linkCallbackQueueSize) &&
                (_responseQueueSize == clientParameters._responseQueueSize) &&
                (_browseNodesChunk == clientParameters._browseNodesChunk) &&
                (_topicRetrialPeriod == clientParameters._topicRetrialPeriod) &&
                (_topicProcessingIntervalTimeout == clientParameters._topicProcessingIntervalTimeout) &&
                (_topicProcessingTotalTimeout == clientParameters._topicProcessingTotalTimeout) &&
                (_updateRateBucketsPerDecade == clientParameters._updateRateBucketsPerDecade)
                ;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the base hash with one hash per setting by XOR, so the order of terms does
            // not matter. It reads the same ten values that Equals(EasyDAClientParameters)
            // compares, so instances with equal fields and equal base hashes get equal hash codes.
            // The trailing ^ 0 changes nothing and lets every setting line end with the same
            // operator.
            return
                base.GetHashCode() ^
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

        #endregion

        #region ICloneable interface implementation

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        object ICloneable.Clone()
        {
            // Returns the private typed Clone, which builds the copy with the copy constructor.
            // The clone's runtime type is therefore EasyDAClientParameters even when this is
            // called on a derived instance.
            return Clone();
        }

        #endregion

        //--------------------------------------------------------------------
        // Serialization and XML
        //--------------------------------------------------------------------
        #region Serialization and XML

        /// <summary>
        /// For internal use only.
        /// </summary>
        [System.Security.SecurityCritical]
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(Serialization::SerializationInfo info, Serialization::StreamingContext context)
        {
            // The check runs before info is handed to the base implementation.
            ContractUtils.RequiresNotNull(info, "info");
            // Adds no entries of its own; all serialized data comes from the base implementation.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Implementation method locating proper XML namespace for given type.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every element read and written below uses this namespace, so ReadXmlElement can
                // find the elements WriteXmlElement produced.
                return NativeTag.XmlNamespace;
            }
        }

        /// <summary>
        /// Reads an XML element representation of <see cref="EasyDAClientParameters"/> from
        /// an XML reader.
        /// </summary>
        /// <param name="reader">
        /// An <see cref="XmlReader"/> that will produce data representing
        /// an <see cref="EasyDAClientParameters"/>.
        /// </param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base class reads its own elements first, matching WriteXmlElement, which writes
            // the base elements before the ones below.
            base.ReadXmlElement(reader);

            // Each read names the element, the shared namespace and that setting's Default
            // constant. The reads follow the exact order of the writes in WriteXmlElement, so a
            // setting must be added or reordered in both methods together. Values pass through the
            // property setters, so only values that differ from the current ones raise change
            // notifications.
            BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault("BrowseNodesChunk", XmlNs, DefaultBrowseNodesChunk);
            ElementNameCaseSensitive = reader.ReadElementContentAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs, DefaultElementNameCaseSensitive);
            // PercentDeadbandBucketsPerDecade and UpdateRateBucketsPerDecade are the two float
            // settings and use the float reader. ElementNameCaseSensitive, just above, uses the
            // boolean reader.
            PercentDeadbandBucketsPerDecade = reader.ReadElementContentAsFloatWithDefault("PercentDeadbandBucketsPerDecade", XmlNs, DefaultPercentDeadbandBucketsPerDecade);
            LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault("LinkCallbackQueueSize", XmlNs, DefaultLinkCallbackQueueSize);
            RequestQueueSize = reader.ReadElementContentAsIntWithDefault("RequestQueueSize", XmlNs, DefaultRequestQueueSize);
            ResponseQueueSize = reader.ReadElementContentAsIntWithDefault("ResponseQueueSize", XmlNs, DefaultResponseQueueSize);
            // The three topic timing values are read in the same interval, total, retrial order in
            // which they are written.
            TopicProcessingIntervalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs, DefaultTopicProcessingIntervalTimeout);
            TopicProcessingTotalTimeout = reader.ReadElementContentAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs, DefaultTopicProcessingTotalTimeout);
            TopicRetrialPeriod = reader.ReadElementContentAsIntWithDefault("TopicRetrialPeriod", XmlNs, DefaultTopicRetrialPeriod);
            UpdateRateBucketsPerDecade = reader.ReadElementContentAsFloatWithDefault("UpdateRateBucketsPerDecade", XmlNs, DefaultUpdateRateBucketsPerDecade);
        }

        /// <summary>
        /// Produces an XML element containing all data from given <see cref="EasyDAClientParameters"/> instance.
        /// </summary>
        /// <param name="writer">
        /// An <see cref="XmlWriter"/> to write the XML element to.
        /// </param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Writes the base elements first, so the element sequence is the base settings
            // followed by the ten below.
            base.WriteXmlElement(writer);

            // Each write passes the current value and the Default constant, the same default
            // ReadXmlElement uses for that element. The order here is the order ReadXmlElement
            // must follow.
            writer.WriteElementStringAsIntWithDefault("BrowseNodesChunk", XmlNs, BrowseNodesChunk, DefaultBrowseNodesChunk);
            writer.WriteElementStringAsBooleanWithDefault("ElementNameCaseSensitive", XmlNs, ElementNameCaseSensitive, DefaultElementNameCaseSensitive);
            writer.WriteElementStringAsFloatWithDefault("PercentDeadbandBucketsPerDecade", XmlNs, PercentDeadbandBucketsPerDecade, DefaultPercentDeadbandBucketsPerDecade);
            writer.WriteElementStringAsIntWithDefault("LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize, DefaultLinkCallbackQueueSize);
            writer.WriteElementStringAsIntWithDefault("RequestQueueSize", XmlNs, RequestQueueSize, DefaultRequestQueueSize);
            writer.WriteElementStringAsIntWithDefault("ResponseQueueSize", XmlNs, ResponseQueueSize, DefaultResponseQueueSize);
            writer.WriteElementStringAsIntWithDefault("TopicProcessingIntervalTimeout", XmlNs, TopicProcessingIntervalTimeout, DefaultTopicProcessingIntervalTimeout);
            writer.WriteElementStringAsIntWithDefault("TopicProcessingTotalTimeout", XmlNs, TopicProcessingTotalTimeout, DefaultTopicProcessingTotalTimeout);
            writer.WriteElementStringAsIntWithDefault("TopicRetrialPeriod", XmlNs, TopicRetrialPeriod, DefaultTopicRetrialPeriod);
            // This is the last element written, and ReadXmlElement reads it last as well.
            writer.WriteElementStringAsFloatWithDefault("UpdateRateBucketsPerDecade", XmlNs, UpdateRateBucketsPerDecade, DefaultUpdateRateBucketsPerDecade);
        }
        #endregion

        //--------------------------------------------------------------------
        // Implementation (private) code
        //--------------------------------------------------------------------
        #region Implementation (private) code

        /// <summary>
        /// Creates an exact copy of this object.
        /// </summary>
        [NotNull]
        private EasyDAClientParameters Clone()
        {
            // The result is a newly constructed object, so it is never null.
            ContractUtils.EnsuresNotNullResult<EasyDAClientParameters>();
            // The copy constructor copies the base-class settings, then every field declared here.
            return new EasyDAClientParameters(this);
        }

        #endregion


        //--------------------------------------------------------------------
        // Private fields
        //--------------------------------------------------------------------
        #region Private fields

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _elementNameCaseSensitive;

        /// <summary>
        /// Each field starts at its Default constant, so a parameterless instance already holds the
        /// default settings. _elementNameCaseSensitive above needs no initializer because bool's
        /// default, false, equals DefaultElementNameCaseSensitive.
        /// </summary>
        private int32 _browseNodesChunk = DefaultBrowseNodesChunk;

        private int32 _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;

        /// <summary>
        /// This float field is compared exactly, both in Equals and in its setter.
        /// </summary>
        private float32 _percentDeadbandBucketsPerDecade = DefaultPercentDeadbandBucketsPerDecade;

        private int32 _requestQueueSize = DefaultRequestQueueSize;

        private int32 _responseQueueSize = DefaultResponseQueueSize;

        private int32 _topicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout;

        private int32 _topicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout;

        private int32 _topicRetrialPeriod = DefaultTopicRetrialPeriod;

        private float32 _updateRateBucketsPerDecade = DefaultUpdateRateBucketsPerDecade;

        #endregion


        //--------------------------------------------------------------------
        // Contracts
        //--------------------------------------------------------------------
        #region Contracts

        // ReSharper disable UnusedMember.Local

        [Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // When the Code Contracts rewriter is enabled, these invariants are checked after
            // public members run. The three queue sizes and the browse chunk must each be at least
            // 1.
            Contracts.Contract.Invariant(_browseNodesChunk >= 1);
            Contracts.Contract.Invariant(_linkCallbackQueueSize >= 1);
            // Strictly above zero, so 0.0f and every negative float, down to -1e-45, fall outside
            // the invariant. NaN also fails the > comparison.
            Contracts.Contract.Invariant(_percentDeadbandBucketsPerDecade > 0.0f);
            Contracts.Contract.Invariant(_requestQueueSize >= 1);
            Contracts.Contract.Invariant(_responseQueueSize >= 1);
            // The interval timeout and retrial period are checked by TimeoutUtilities helpers. The
            // total timeout just below uses a plain > 0, which excludes the -1 that the other two
            // accept in their test attributes.
            Contracts.Contract.Invariant(TimeoutUtilities.IsValidTimeout(_topicProcessingIntervalTimeout));
            Contracts.Contract.Invariant(_topicProcessingTotalTimeout > 0);
            Contracts.Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_topicRetrialPeriod));
            // Same positive-value rule as the percent deadband bucket count.
            Contracts.Contract.Invariant(_updateRateBucketsPerDecade > 0.0f);
        }

        // ReSharper restore UnusedMember.Local

        #endregion

        #region _EasyDAClientParameters interface implementation
        string _EasyDAClientParameters.DisplayString { get { ContractUtils.EnsuresNotNullResult<string>(); return String.Empty; } }
        /// <summary>
        /// Reading StandardName goes through the _Parameters interface view of this object and
        /// turns null into String.Empty. Writing passes the value on unchanged.
        /// </summary>
        string _EasyDAClientParameters.StandardName { get { ContractUtils.EnsuresNotNullResult<string>(); return ((BriviNex.BaseLib._Parameters)this).StandardName ?? String.Empty; } set { ((BriviNex.BaseLib._Parameters)this).StandardName = value; } }
        /// <summary>
        /// This Description attribute applies to the explicit ExecutionContext member, which
        /// forwards both get and set to the _EasyClientParameters implementation of this object.
        /// </summary>
        [Description("Indicates execution contexts in which the OPC server object is to be run.")]
        int _EasyDAClientParameters.ExecutionContext { get { return ((_EasyClientParameters)this).ExecutionContext; } set { ((_EasyClientParameters)this).ExecutionContext = value; } }
        /// <summary>
        /// Object.GetType is non-virtual and reports the runtime type, so this interface member
        /// returns the instance's actual type, including derived types.
        /// </summary>
        Type _EasyDAClientParameters.GetType() { return base.GetType(); }
        #endregion

    }

}
