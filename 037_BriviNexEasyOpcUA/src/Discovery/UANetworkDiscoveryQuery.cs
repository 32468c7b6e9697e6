namespace BriviNex.EasyOpc.UA.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Operators;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;
    using BriviNex.BaseLib.Xml.Extensions;

    /// <summary>
    /// An OPC UA discovery query for applications on a network.
    /// </summary>
    [System.CLSCompliant(true)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (ComTypes._UANetworkDiscoveryQuery))]
    [ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, " +
        "Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof (UANetworkDiscoveryQuery))]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UANetworkDiscoveryQueryInstances, BriviNex.EasyOpcFactory, " +
        "Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("An OPC UA discovery query for applications on a network.")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [Guid("5F63AD5A-6C88-4B97-93CC-A4E630C9FB9A")]
    [DesignableAttribute]
    public sealed class UANetworkDiscoveryQuery
        : UADiscoveryQuery, ComTypes._UANetworkDiscoveryQuery
    {
        #region Constants
        /// <summary>
        /// Default discovery host.
        /// </summary>
        public const string DefaultDiscoveryHost = "localhost";
        #endregion Constants

        #region Fields
        /// <summary>
        /// Never null: every constructor and the setter check it.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _discoveryHost;
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StringCollection _serverCapabilityFilter;
        #endregion Fields

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public UANetworkDiscoveryQuery()
            : this(Enumerable.Empty<string>(), DefaultDiscoveryHost)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverCapabilityFilter"> List of Server capability filters. Only records with all of the
        /// specified server capabilities are returned.</param>
        public UANetworkDiscoveryQuery(
            [NotNull] IEnumerable<string> serverCapabilityFilter)
            : this(Always.PassThroughNonNull(serverCapabilityFilter, nameof(serverCapabilityFilter)),
                DefaultDiscoveryHost)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="discoveryHost"> Host name target to be used for discovery. </param>
        public UANetworkDiscoveryQuery(
            [NotNull] string discoveryHost)
            : this(Enumerable.Empty<string>(),
                Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverCapabilityFilter"> List of Server capability filters. Only records with all of the
        /// specified server capabilities are returned. </param>
        /// <param name="discoveryHost"> Host name target to be used for discovery. </param>
        public UANetworkDiscoveryQuery([NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] string discoveryHost)
        {
            Always.RequiresNotNull(serverCapabilityFilter, nameof(serverCapabilityFilter));
            Always.RequiresNotNull(discoveryHost, nameof(discoveryHost));

            //   (allocating a list copy here)
            _discoveryHost = discoveryHost;
            // ToList enumerates the sequence once, and the query keeps its own list, so later
            // changes to the caller's sequence do not affect it.
            _serverCapabilityFilter = new StringCollection(serverCapabilityFilter.ToList());
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="networkDiscoveryQuery"> The object to make a copy of. </param>
        public UANetworkDiscoveryQuery(
            [NotNull] UANetworkDiscoveryQuery networkDiscoveryQuery)
            : base(Always.PassThroughNonNull(networkDiscoveryQuery, nameof(networkDiscoveryQuery)))
        {
            _discoveryHost = networkDiscoveryQuery.DiscoveryHost;
            // A fresh collection, so a clone and its source never share the filter list; Clone
            // relies on this. The strings themselves are shared, and strings are immutable.
            _serverCapabilityFilter = new StringCollection(networkDiscoveryQuery.ServerCapabilityFilter);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"> The <see cref="SerializationInfo"/> object containing the serialized data of the
        /// specified object. </param>
        /// <param name="context"> The <see cref="StreamingContext"/> structure representing the streaming
        /// context. </param>
        private UANetworkDiscoveryQuery(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys are the property names via nameof and must match GetObjectData. Renaming a
            // property makes earlier serialized data unreadable.
            _discoveryHost = info.GetStringNotNull(nameof(DiscoveryHost));
            _serverCapabilityFilter = info.GetObjectNotNull<StringCollection>(nameof(ServerCapabilityFilter));
        }
        #endregion Construction

        #region Public operators
        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left"> The object on the left side of the operator. </param>
        /// <param name="right"> The object on the right side of the operator. </param>
        /// <returns>
        /// true if they are equal, false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UANetworkDiscoveryQuery left, 
            [CanBeNull] UANetworkDiscoveryQuery right)
        {
            // Static object.Equals handles null on either side and then calls the virtual Equals.
            // Writing left == right here would call this operator again.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left"> The object on the left side of the operator. </param>
        /// <param name="right"> The object on the right side of the operator. </param>
        /// <returns>
        /// true if they are not equal, false if they are equal.
        /// </returns>
        public static bool operator !=([CanBeNull] UANetworkDiscoveryQuery left, 
            [CanBeNull] UANetworkDiscoveryQuery right)
        {
            return !Equals(left, right);
        }
        #endregion Public operators

        #region Public properties
        /// <summary>
        /// Host name target to be used for discovery.
        /// </summary>
        [Description("The name of the machine that runs the discovery "
            + "server that will be used for performing the discovery.")]
        [DefaultValue(DefaultDiscoveryHost)]
        [DisplayName("Discovery Host")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, " +
            "Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [NotNull]
        public string DiscoveryHost
        {
            [DebuggerStepThrough]
            get { return _discoveryHost; }
            [DebuggerStepThrough]
            set { 
                // Null is rejected; an empty string is accepted.
                Always.RequiresNotNull(value, nameof(value));
                _discoveryHost = value;
            }
        }

        /// <summary>
        /// List of Server capability filters. Only records with all of the specified server capabilities are
        /// returned.
        /// </summary>
        [Description("List of Server capability filters. " + 
            "Only records with all of the specified server capabilities are returned.")]
        [DisplayName("Server Capability Filter")]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, " +
            "Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection ServerCapabilityFilter
        {
            [DebuggerStepThrough]
            get { return _serverCapabilityFilter; }
            [DebuggerStepThrough]
            set {
                Always.RequiresNotNull(value, nameof(value));
                // Every element must be non-null. The given collection itself is stored, not a
                // copy, so later changes the caller makes to it show up in this query.
                Always.Requires(Check.ForAll<string>(value, s => s != null), "At least one String is a null reference.");
                _serverCapabilityFilter = value;
            }
        }
        #endregion Public properties

        #region Public methods
        #region Object
        /// <summary>
        /// Determines whether specified object is equal to the current object.
        /// </summary>
        /// <param name="obj"> The object to compare with the current instance. </param>
        /// <returns>
        /// <c>true</c> if the specified instance is equal to the current instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type check means an instance of another UADiscoveryQuery subclass never
            // compares equal, even when the base fields match.
            return obj.GetType() == GetType() && Equals((UANetworkDiscoveryQuery) obj);
        }

        /// <summary>
        /// Determines whether the specified instance of <see cref="UANetworkDiscoveryQuery"/> object is equal to another
        /// instance.
        /// </summary>
        /// <param name="other"> The object to compare with the current instance. </param>
        /// <returns>
        /// <c>true</c> if the specified instance is equal to the current instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals([CanBeNull] UANetworkDiscoveryQuery other)
        {
            // Here == is the overloaded operator, which goes through static object.Equals. That
            // returns false for a null argument before calling back into this method, so there is
            // no recursion.
            if (other == null)
            {
                return false;
            }
            // The filter is compared as a set, so order does not matter: a filter of "A","B"
            // equals one of "B","A". The host comparison is ordinal and case-sensitive.
            return base.Equals(other) && string.Equals(DiscoveryHost, other.DiscoveryHost)
                && new StringSet(ServerCapabilityFilter).SetEquals(other.ServerCapabilityFilter);
        }

        /// <summary>
        /// Gets a hash code of this instance.
        /// </summary>
        /// <returns>
        /// A hash code of this instance.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // Multiplying by 397 before the XOR keeps the fields apart. With a base hash of 2, the
            // result is 794 XOR the host's hash.
            hash = hash*397 ^ DiscoveryHost.GetHashCode();
            if (ServerCapabilityFilter != null)
            {
                // Equal queries must hash alike, so this element hash has to ignore order the same
                // way the set comparison in Equals does.
                hash = hash*397 ^ ServerCapabilityFilter.HashCodeOfElements(false);
            }
            return hash;
        }

        /// <summary>
        /// Returns a brief string that describes this object.
        /// </summary>
        /// <returns>
        /// A brief string describing this instance.
        /// </returns>
        public override string ToString()
        {
            // Only the host is shown, so queries that differ only in their filter display the same
            // text, also through the COM DisplayString.
            return DiscoveryHost;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A clone of this instance.
        /// </returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets its own filter list.
            return DeepClone();
        }
        #endregion Object

        #region ISerializable
        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface by returning the data needed to serialize the
        /// <see cref="UANetworkDiscoveryQuery"/> instance.
        /// </summary>
        /// <param name="info"> A <see cref="SerializationInfo"/> object that contains the information required to
        /// serialize the object.</param>
        /// <param name="context"> A <see cref="StreamingContext"/> object that contains the source and destination of
        /// the serialized stream associated with the object.</param>
        [DebuggerStepThrough]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // AddValue throws on a duplicate key, so these names must not clash with ones the base
            // adds.
            base.GetObjectData(info, context);
            info.AddValue(nameof(DiscoveryHost), DiscoveryHost);
            info.AddValue(nameof(ServerCapabilityFilter), ServerCapabilityFilter);
        }
        #endregion ISerializable

        #region ComTypes._UANetworkDiscoveryQuery
        string ComTypes._UANetworkDiscoveryQuery.DisplayString
        {
            [DebuggerStepThrough]
            get { return ToString(); }
        }

        string ComTypes._UANetworkDiscoveryQuery.DiscoveryHost
        {
            [DebuggerStepThrough]
            get { return DiscoveryHost; }
            // COM clients may pass null. It is stored as an empty string, so the non-null rule of
            // DiscoveryHost holds instead of throwing.
            [DebuggerStepThrough]
            set { DiscoveryHost = value ?? ""; }
        }

        /// <summary>
        /// Inside the class, GetType() binds to object.GetType, not to this explicit member, so the
        /// call does not recurse.
        /// </summary>
        Type ComTypes._UANetworkDiscoveryQuery.GetType()
        {
            return GetType();
        }
        #endregion ComTypes._UANetworkDiscoveryQuery
        #endregion Public methods

        #region Protected methods
        /// <summary>
        /// Reads the object from an XML element.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        [DebuggerStepThrough]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Elements are read in the order the writer emits them: base fields, then
            // DiscoveryHost, then ServerCapabilityFilter. A missing DiscoveryHost element reads as
            // "", the same default the writer uses, not DefaultDiscoveryHost.
            DiscoveryHost = reader.ReadElementContentAsStringWithDefault(nameof(DiscoveryHost),
                XmlNs, "");
            if (reader.IsStartElement(nameof(ServerCapabilityFilter), XmlNs))
            {
                // Clearing first keeps the read from merging with existing entries. This changes
                // the collection in place, including one a caller passed to the setter.
                ServerCapabilityFilter.Clear();
                reader.ReadStartElement();
                while (reader.IsStartElement())
                {
                    // Each child must be a "string" element in XmlNs; ReadElementContentAsString
                    // throws XmlException for any other name.
                    ServerCapabilityFilter.Add(reader.ReadElementContentAsString("string", XmlNs));
                }
                reader.ReadEndElement();
            }
            else
            {
                // No ServerCapabilityFilter element means an empty filter, which is exactly when
                // the writer leaves the element out.
                ServerCapabilityFilter = new StringCollection();
            }
        }

        /// <summary>
        /// Writes the object to an XML element, including the element's start and end tags.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        [DebuggerStepThrough]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault(nameof(DiscoveryHost), XmlNs, DiscoveryHost,
                "");
            // The element is left out when the filter is empty; the reader turns its absence back
            // into an empty filter.
            if (ShouldSerializeServerCapabilityFilter())
            {
                writer.WriteStartElement(nameof(ServerCapabilityFilter), XmlNs);
                foreach (var s in ServerCapabilityFilter)
                {
                    writer.WriteElementString("string", XmlNs, s);
                }
                writer.WriteEndElement();
            }
        }
        #endregion Protected methods

        #region Private properties
        /// <summary>
        /// Reader and writer both qualify this class's elements with this namespace, so they must
        /// keep using the same one.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            [DebuggerStepThrough]
            get { return ObjectUtilities.DataContractStaticNamespace<UANetworkDiscoveryQuery>(this); }
        }
        #endregion Private properties

        #region Private methods
        [NotNull]
        private UANetworkDiscoveryQuery DeepClone()
        {
            return new UANetworkDiscoveryQuery(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Found by name by the component model: the property grid's Reset command sets an empty
        /// filter.
        /// </summary>
        private void ResetServerCapabilityFilter()
        {
            ServerCapabilityFilter = new StringCollection();
        }

        /// <summary>
        /// Also found by name. An empty filter counts as the default, so the grid shows it as
        /// unmodified and WriteXmlElement skips it.
        /// </summary>
        private bool ShouldSerializeServerCapabilityFilter()
        {
            return ServerCapabilityFilter.Count != 0;
        }
        #endregion Private methods
    }
}
