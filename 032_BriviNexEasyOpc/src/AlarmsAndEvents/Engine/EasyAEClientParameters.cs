using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [Serializable]
    [Designable]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [ClassInterface(ClassInterfaceType.None), Guid("7D1BC998-198E-4F1C-90D0-CE06C3063486")]
    [ComDefaultInterface(typeof(_EasyAEClientParameters))]
    [ComVisible(true)]
    [MembersFrom(typeof(_EasyClientParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Instances(typeof(EasyAEClientParameters))]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEClientParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [CLSCompliant(true)]
    public sealed class EasyAEClientParameters : EasyClientParameters, _EasyAEClientParameters
    {
        #region Default Values

        /// <summary>
        /// A browse call for areas or sources asks for this many nodes at a time.
        /// </summary>
        public const int DefaultBrowseNodesChunk = 1000;
        public const int DefaultLinkCallbackQueueSize = 2000;
        /// <summary>
        /// The retrial period is in milliseconds, so 10000 is a 10 second wait before a reconnect
        /// attempt.
        /// </summary>
        public const int DefaultLinkRetrialPeriod = 10000;
        public const int DefaultRequestQueueSize = 10000;
        public const int DefaultResponseQueueSize = 50000;

        #endregion

        #region Fields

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

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyAEClientParameters()
        {
        }

        /// <summary>
        /// Constructor that makes a copy of the specified <paramref name="clientParameters"/>.
        /// </summary>
        /// <param name="clientParameters">
        /// The source to make copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEClientParameters([NotNull] EasyClientParameters clientParameters)
            : base(clientParameters)
        {
            // The base(clientParameters) initializer runs before this body, so the base
            // constructor has already used the argument by the time this check runs.
            ContractUtils.RequiresNotNull(clientParameters, nameof(clientParameters));
        }

        /// <summary>
        /// Constructor that makes a copy of the specified <paramref name="clientParameters"/>.
        /// </summary>
        /// <param name="clientParameters">
        /// The source to make copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEClientParameters([NotNull] EasyAEClientParameters clientParameters)
            : this((EasyClientParameters)clientParameters)
        {
            // This constructor chains through the EasyClientParameters overload. The cast picks
            // that overload, which avoids this constructor calling itself.
            ContractUtils.RequiresNotNull(clientParameters, nameof(clientParameters));
            _browseNodesChunk = clientParameters._browseNodesChunk;
            _linkCallbackQueueSize = clientParameters._linkCallbackQueueSize;
            _linkRetrialPeriod = clientParameters._linkRetrialPeriod;
            _requestQueueSize = clientParameters._requestQueueSize;
            _responseQueueSize = clientParameters._responseQueueSize;

        }

        /// <summary>
        /// Constructor that takes arguments from a serialization information structure.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo" /> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyAEClientParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Binary deserialization goes through the base constructor first. This check runs
            // afterwards.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Public Methods

        #region BriviNex.BaseLib.ComTypes.ICloneable Members

        /// <summary>
        /// Make a deep copy of the current object.
        /// </summary>
        /// <returns>
        /// The instance of the clone.
        /// </returns>
        public override object Clone()
        {
            // The public ICloneable entry point returns the same object as DeepClone, typed as
            // object.
            return DeepClone();
        }

        #endregion

        /// <summary>
        /// Returns the default value for this parameter object.
        /// </summary>
        /// <returns>
        /// <see cref="EasyAEClientParameters"/> with all default values.
        /// </returns>
        [NotNull]
        public static EasyAEClientParameters Default
        {
            // Callers get a fresh object with every property at its Default constant.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();

                // Each read returns a new instance, so a caller that changes the result does not
                // affect any other caller's defaults.
                return new EasyAEClientParameters();
            }
        }

        /// <summary>
        /// Gets and sets the number of browse nodes returned per call from OPC.
        /// </summary>
        [DataMember]
        [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
        [DefaultValue(DefaultBrowseNodesChunk)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int BrowseNodesChunk
        {
            get { return _browseNodesChunk; }
            set
            {
                // Assigning the current value again returns early, so no change notification is
                // raised for a no-op set.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (value == _browseNodesChunk)
                    return;

                _browseNodesChunk = value;
                OnPropertyChanged(nameof(BrowseNodesChunk));
            }
        }

        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        [DataMember]
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        [DefaultValue(DefaultLinkCallbackQueueSize)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int LinkCallbackQueueSize
        {
            get { return _linkCallbackQueueSize; }
            set
            {
                // Assigning the same value does nothing, which avoids a needless change
                // notification.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (value == _linkCallbackQueueSize)
                    return;

                _linkCallbackQueueSize = value;
                OnPropertyChanged(nameof(LinkCallbackQueueSize));
            }
        }

        /// <summary>
        /// Link retrial period in milliseconds. 
        /// </summary>
        /// <remarks>
        /// <para>A period amount in milliseconds that is to pass before an attempt is made to reconnect the server.
        /// A zero value indicates to disable the retries. This parameter is useful when the operation that monitors
        /// the server is executed asynchronously.</para>
        /// </remarks>
        [DataMember]
        [Description("Link retrial period. Number of milliseconds.")]
        [DefaultValue(DefaultLinkRetrialPeriod)]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int LinkRetrialPeriod
        {
            get { return _linkRetrialPeriod; }
            set
            {
                // Zero is accepted here and is documented as disabling retries. Assigning the same
                // value raises no notification.
                if (value == _linkRetrialPeriod)
                    return;

                _linkRetrialPeriod = value;
                OnPropertyChanged(nameof(LinkRetrialPeriod));
            }
        }

        /// <summary>
        /// The maximum number of requests in a global queue.
        /// </summary>
        /// <remarks>
        /// <para>The more the potential request rate is, the higher should this limit be.</para>
        /// </remarks>
        [DataMember]
        [Description("The maximum number of requests in a global queue.")]
        [DefaultValue(DefaultRequestQueueSize)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int RequestQueueSize
        {
            get { return _requestQueueSize; }
            set
            {
                // Assigning the same value does nothing, which avoids a needless change
                // notification.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (value == _requestQueueSize)
                    return;

                _requestQueueSize = value;
                OnPropertyChanged(nameof (RequestQueueSize));
            }
        }

        /// <summary>
        /// The maximum number of responses in a global queue.
        /// </summary>
        [DataMember]
        [Description("The maximum number of responses in a global queue.")]
        [DefaultValue(DefaultResponseQueueSize)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int ResponseQueueSize
        {
            get { return _responseQueueSize; }
            set
            {
                // Assigning the same value does nothing, which avoids a needless change
                // notification.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (value == _responseQueueSize)
                    return;

                _responseQueueSize = value;
                OnPropertyChanged(nameof(ResponseQueueSize));
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Make a deep copy of the current object.
        /// </summary>
        /// <returns>
        /// The instance of the clone.
        /// </returns>
        [NotNull]
        private EasyAEClientParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();

            // The deep copy is produced by the copy constructor, so copying behaviour lives in one
            // place.
            return new EasyAEClientParameters(this);
        }

        #endregion

        #region Private Methods

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants record the allowed ranges: the chunk and queue sizes must be at
            // least 1, and the retrial period at least 0. A zero period is documented as disabling
            // reconnect retries. The limits match the InvalidValue and ValidValue attributes on
            // the properties.
            Contract.Invariant(_browseNodesChunk >= 1);
            Contract.Invariant(_linkCallbackQueueSize >= 1);
            Contract.Invariant(_linkRetrialPeriod >= 0);
            Contract.Invariant(_requestQueueSize >= 1);
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines whether the properties of two objects have equal values.
        /// </summary>
        /// <returns>
        /// true if the value of <paramref name="clientParameters1" /> equals the value of <paramref name="clientParameters2" />; otherwise, false.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAEClientParameters clientParameters1, [CanBeNull] EasyAEClientParameters clientParameters2)
        {
            // This handles the same instance, and also two null references, which count as equal.
            if (ReferenceEquals(clientParameters1, clientParameters2))
                return true;
            // Casting to object makes these null tests use reference comparison. Without the cast
            // they would call this operator again and recurse.
            if (((object)clientParameters1 == null) || ((object)clientParameters2 == null))
                return false;

            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Determines whether the properties of two objects have different values.
        /// </summary>
        /// <returns>
        /// true if the value of <paramref name="clientParameters1" /> does not equal the value of <paramref name="clientParameters2" />; otherwise, false.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAEClientParameters clientParameters1, [CanBeNull] EasyAEClientParameters clientParameters2)
        {
            // Inequality is defined as the negation of the == operator, so both follow the same
            // null and value rules.
            return !(clientParameters1 == clientParameters2);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copy all fields from the current object to the <paramref name="target"/> object.
        /// </summary>
        /// <param name="target">
        /// The object to copy to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEClientParameters target)
        {
            // A null target fails this precondition.
            ContractUtils.RequiresNotNull(target, nameof(target));
        }

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be a <see cref="EasyAEClientParameters" /> object, have the same value.
        /// </summary>
        /// <returns>
        /// true if <paramref name="obj" /> is a <see cref="EasyAEClientParameters" /> and its value is the same as this instance; otherwise, false.
        /// </returns>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // The GetType comparison above requires both objects to have the same runtime type, so
            // a plain EasyClientParameters never equals an instance of this class. The double cast
            // selects the Equals(EasyClientParameters) overload rather than calling this override
            // again.
            var other = (EasyAEClientParameters)obj;
            return Equals((EasyClientParameters)(EasyAEClientParameters)obj) &&
                BrowseNodesChunk == other.BrowseNodesChunk &&
                LinkCallbackQueueSize == other.LinkCallbackQueueSize &&
                LinkRetrialPeriod == other.LinkRetrialPeriod &&
                RequestQueueSize == other.RequestQueueSize &&
                ResponseQueueSize == other.ResponseQueueSize;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The five property hashes are combined with XOR, so equal objects always get equal
            // hash codes. The trailing 0 has no effect. Because XOR is order-independent, swapping
            // two property values, such as a request size of 10000 with a response size of 50000,
            // gives the same hash.
            return base.GetHashCode() ^ BrowseNodesChunk.GetHashCode() ^
                LinkCallbackQueueSize.GetHashCode() ^
                LinkRetrialPeriod.GetHashCode() ^
                RequestQueueSize.GetHashCode() ^
                ResponseQueueSize.GetHashCode() ^
                0;
        }

        #endregion

        #region Protected Methods

        ///<summary>
        /// Reads a C# object from an XML element.
        ///</summary>
        ///<param name="reader">
        /// The XML reader to read from.
        ///</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The base elements are read first, then these five in the same order WriteXmlElement
            // writes them. Keep the two lists in step when adding or reordering properties. A
            // missing element falls back to the matching Default constant. The value goes through
            // the property setter, so it raises a change notification when it differs.
            BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault("BrowseNodesChunk", XmlNs, DefaultBrowseNodesChunk);
            LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault("LinkCallbackQueueSize", XmlNs, DefaultLinkCallbackQueueSize);
            LinkRetrialPeriod = reader.ReadElementContentAsIntWithDefault("LinkRetrialPeriod", XmlNs, DefaultLinkRetrialPeriod);
            RequestQueueSize = reader.ReadElementContentAsIntWithDefault("RequestQueueSize", XmlNs, DefaultRequestQueueSize);
            ResponseQueueSize = reader.ReadElementContentAsIntWithDefault("ResponseQueueSize", XmlNs, DefaultResponseQueueSize);
        }

        /// <summary>
        /// Writes a C# object to an XML element.
        /// </summary>
        /// <param name="writer">
        /// The XML writer to write to.
        /// </param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base elements come before this class's own, matching the read order in
            // ReadXmlElement.
            base.WriteXmlElement(writer);

            // Each value is written together with its default, and ReadXmlElement reads the
            // elements back in this order.
            writer.WriteElementStringAsIntWithDefault("BrowseNodesChunk", XmlNs, BrowseNodesChunk, DefaultBrowseNodesChunk);
            writer.WriteElementStringAsIntWithDefault("LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize, DefaultLinkCallbackQueueSize);
            writer.WriteElementStringAsIntWithDefault("LinkRetrialPeriod", XmlNs, LinkRetrialPeriod, DefaultLinkRetrialPeriod);
            writer.WriteElementStringAsIntWithDefault("RequestQueueSize", XmlNs, RequestQueueSize, DefaultRequestQueueSize);
            writer.WriteElementStringAsIntWithDefault("ResponseQueueSize", XmlNs, ResponseQueueSize, DefaultResponseQueueSize);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The XML namespace that this class uses when serializing to and from XML.
        /// </summary>
        [NotNull] private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // All XML elements of this class are read and written under this one namespace.
                return Xml.XmlNs;
            }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> structure with the data.
        /// </summary>
        /// <remarks>
        /// Present to be compatible with <see cref="ISerializable" />.
        /// </remarks>
        /// <param name="info">
        /// The <see cref="SerializationInfo" /> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // A null info fails this precondition.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region _EasyAEClientParameters Members

        /// <summary>
        /// String representation of all values.
        /// </summary>
        string _EasyAEClientParameters.DisplayString => ToString();

        /// <summary>
        /// This is the COM-visible view of the standard name. The getter promises a non-null
        /// string.
        /// </summary>
        string _EasyAEClientParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The standard name is stored by the _Parameters implementation. This explicit
                // member only forwards to it for COM clients.
                return ((_Parameters) this).StandardName;
            }
            set
            {
                ((_Parameters) this).StandardName = value;
            }
        }

        /// <summary>
        /// Indicates execution contexts in which the OPC server object is to be run.
        /// </summary>
        [Description("Indicates execution contexts in which the OPC server object is to be run.")]
        int _EasyAEClientParameters.ExecutionContext
        {
            // The execution context is forwarded to the _EasyClientParameters implementation, so
            // both interfaces share one value.
            get { return ((_EasyClientParameters) this).ExecutionContext; }
            set { ((_EasyClientParameters) this).ExecutionContext = value; }
        }

        /// <summary>
        /// Gets the <see cref="Type" /> of the current instance.
        /// </summary>
        /// <returns>The <see cref="Type" /> instance that represents the exact runtime type of the current instance.</returns>
        Type _EasyAEClientParameters.GetType()
        {
            // This explicit interface member exposes the runtime type to COM callers. It calls
            // base.GetType, which returns the actual type of this instance.
            return base.GetType();
        }

        #endregion
    }
}
