using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;
using BriviNex.BaseLib.Testing;
using ComDefaultInterfaceAttribute = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
namespace BriviNex.EasyOpc.UA.Discovery
{
    // === Main declaration ===

    /// <summary>
    /// An OPC UA discovery query for applications on a network.
    /// </summary>
    [ComDefaultInterface(typeof(_UANetworkServerDiscoveryQuery))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5F63AD5A-6C88-4B97-93CC-A4E630C9FB9A")]
    [ComVisible(true)]
    [Serializable]
    [CLSCompliant(true)]
    [Description("An OPC UA discovery query for applications on a network.")]
    [Designable]
    [DisplayName("OPC-UA Network Server Discovery Query")]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UANetworkServerDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UANetworkServerDiscoveryQuery))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class UANetworkServerDiscoveryQuery : UALdsDiscoveryQuery, _UANetworkServerDiscoveryQuery
    {
        // === Constructor(s) ===
        /// <summary>
        /// Initializes a new instance of the <see cref="UANetworkServerDiscoveryQuery"/> class.
        /// </summary>
        public UANetworkServerDiscoveryQuery()
        {
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="discoveryHost">Endpoint URL of network or local discovery service (where to query).</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="discoveryHost"/> is a <see langword="null"/> reference.
        /// </exception>
        public UANetworkServerDiscoveryQuery
        (
            [NotNull] string discoveryHost
        )
            : this(Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)), Array.Empty<string>())
        {
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="discoveryHost">Endpoint URL of network or local discovery service (where to query).</param>
        /// <param name="applicationTypes">Application types to be filtered.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="discoveryHost"/> is a <see langword="null"/> reference.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="applicationTypes"/> are out of their defined range.
        /// </exception>
        public UANetworkServerDiscoveryQuery
        (
            [NotNull] string discoveryHost,
            UAApplicationTypes applicationTypes
        )
            : this(Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)), Array.Empty<string>(), applicationTypes)
        {
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="discoveryHost">Endpoint URL of network or local discovery service (where to query).</param>
        /// <param name="serverCapabilityFilter">Server capability list to be filtered.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="discoveryHost"/> is a <see langword="null"/> reference.
        /// </exception>
        public UANetworkServerDiscoveryQuery
        (
            [NotNull] string discoveryHost,
            [NotNull] IEnumerable<string> serverCapabilityFilter
        )
            : this(
                Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)),
                Always.PassThroughNonNull(serverCapabilityFilter, nameof(serverCapabilityFilter)),
                UAApplicationTypes.All
            )
        {
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="discoveryHost">Endpoint URL of network or local discovery service (where to query).</param>
        /// <param name="serverCapabilityFilter">Server capability list to be filtered.</param>
        /// <param name="applicationTypes">Application types to be filtered.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="discoveryHost"/> is a <see langword="null"/> reference.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="applicationTypes"/> are out of their defined range.
        /// </exception>
        public UANetworkServerDiscoveryQuery
        (
            [NotNull] string discoveryHost,
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            UAApplicationTypes applicationTypes
        )
            : base(Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)), applicationTypes)
        {
            // The base constructor has already validated the host and application types, so a null
            // filter is rejected only after those checks.
            Always.RequiresNotNull(serverCapabilityFilter, nameof(serverCapabilityFilter));

            // The sequence is copied into a fresh list, so later changes to the caller's
            // enumerable do not reach this query.
            _serverCapabilityFilter = new StringCollection(serverCapabilityFilter.ToList());
        }

        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="networkServerDiscoveryQuery">The instance from which to copy all the property values.</param>
        public UANetworkServerDiscoveryQuery([NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery)
            : base(Always.PassThroughNonNull(networkServerDiscoveryQuery, nameof(networkServerDiscoveryQuery)))
        {
            // A new collection is built so the copy and the source never share one filter
            // instance; clearing or adding on one leaves the other unchanged.
            _serverCapabilityFilter = new StringCollection(networkServerDiscoveryQuery.ServerCapabilityFilter);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANetworkServerDiscoveryQuery"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        private UANetworkServerDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the name written in GetObjectData; a stream without it fails here
            // instead of leaving the field null.
            _serverCapabilityFilter = info.GetObjectNotNull<StringCollection>("ServerCapabilityFilter");
        }
        // === Private variables ===

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private StringCollection _serverCapabilityFilter = new StringCollection();

        // === Operators ===
        
        /// <summary>
        /// Performs equality comparison of two specified instances.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>
        /// <c>True</c> if the instances are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] UANetworkServerDiscoveryQuery left, [CanBeNull] UANetworkServerDiscoveryQuery right)
        { return Equals(left, right); }

        /// <summary>
        /// Performs inequality comparison of two specified instances.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>
        /// <c>True</c> if the instances are unequal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull] UANetworkServerDiscoveryQuery left, [CanBeNull] UANetworkServerDiscoveryQuery right)
        { return !Equals(left, right); }

        // === Properties ===

        /// <summary>
        /// Gets or sets the server capability filter.
        /// </summary>
        /// <value>
        /// List of Server capability filters. Only records with all of the specified server capabilities are returned.
        /// </value>
        /// <exception cref="ArgumentException">
        /// The value is not valid.
        /// </exception>
        [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
        [DisplayName("Server Capability Filter")]
        [Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringCollection ServerCapabilityFilter
        {
            get { return _serverCapabilityFilter; }
            set
            {
                // Both the collection and every element must be non-null, matching the NotNull and
                // ItemNotNull contract on the field. The collection is stored by reference, not
                // copied.
                Always.RequiresAllNotNull(value, nameof(value));
                _serverCapabilityFilter = value;
            }
        }

        /// <summary>
        /// Hidden from the debugger because it only repeats ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UANetworkServerDiscoveryQuery.DisplayString => ToString();

        /// <summary>
        /// The namespace comes from the data contract of this type, so reading and writing must use
        /// the same value or elements will not match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        // === Methods ===

        /// <summary>
        /// Indicates whether the current instance is equal to the specified <see cref="System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the current instance is equal to the specified <see cref="System.Object"/>; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so a base-class query with the same values is never
            // equal to this one.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UANetworkServerDiscoveryQuery) obj);
        }

        /// <summary>
        /// Indicates whether the current instance is equal to the specified instance.
        /// </summary>
        /// <param name="other">The instance to compare to this instance.</param>
        /// <returns>
        /// <c>true</c> if the current instance is equal to the second instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals([CanBeNull] UANetworkServerDiscoveryQuery other)
        {
            if (ReferenceEquals(null, other))
                return false;

            // The filters are compared as sets, so order is ignored; for example, ["A","B"] equals
            // ["B","A"]. Whether duplicates count depends on StringSet.
            return
                (base.Equals(other)) &&
                new StringSet(ServerCapabilityFilter)
                    .SetEquals(other.ServerCapabilityFilter)
            ;
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>
        /// A hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 may overflow. The unchecked block lets it wrap around instead of
            // throwing.
            unchecked
            {
                int result = base.GetHashCode();
                
                // The property is never null through the shown setters, so this check is defensive
                // only.
                if (ServerCapabilityFilter != null)
                    result = (result * 397) ^ ServerCapabilityFilter.HashCodeOfElements(false);

                return result;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString() => base.ToString();

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone() => DeepClone();

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data goes in first; the deserializing constructor also reads base state first
            // through its base call.
            base.GetObjectData(info, context);
            info.AddValue("ServerCapabilityFilter", ServerCapabilityFilter);
        }

        /// <inheritdoc/>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The element is optional, because WriteXmlElement leaves it out when the filter is
            // empty.
            if (reader.IsStartElement("ServerCapabilityFilter", XmlNs))
            {
                // The existing collection is cleared in place, so any outside reference to it sees
                // the loaded values.
                ServerCapabilityFilter.Clear();
                // An empty element such as <ServerCapabilityFilter/> has no end tag, so this path
                // assumes the writer's non-empty form.
                reader.ReadStartElement();
                // Every child element is read as a "string" item in the query namespace; another
                // element name here makes the read fail.
                while (reader.IsStartElement())
                    ServerCapabilityFilter.Add(reader.ReadElementContentAsString("string", XmlNs));
                reader.ReadEndElement();
                // Returns early so the fallback below does not replace the collection that was
                // just loaded.
                return;
            }

            // When the element is absent, the filter is set to empty rather than keeping earlier
            // contents.
            ServerCapabilityFilter = new StringCollection();
        }

        /// <inheritdoc/>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Skipping an empty filter keeps the output short; on reading, a missing element means
            // the same thing as an empty one.
            if (ShouldSerializeServerCapabilityFilter())
            {
                writer.WriteStartElement("ServerCapabilityFilter", XmlNs);
                foreach (string capability in ServerCapabilityFilter)
                    writer.WriteElementString("string", XmlNs, capability);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// This is a deep copy only as far as the filter is concerned, because the copy constructor
        /// builds a new collection.
        /// </summary>
        [NotNull]
        private UANetworkServerDiscoveryQuery DeepClone() => new UANetworkServerDiscoveryQuery(this);

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Named after the designer Reset and ShouldSerialize pattern, and found by name through
        /// reflection; renaming it breaks property-grid reset.
        /// </summary>
        private void ResetServerCapabilityFilter()
        {
            ServerCapabilityFilter = new StringCollection();
        }

        /// <summary>
        /// An empty filter is the default, so it is neither persisted nor shown as changed.
        /// </summary>
        private bool ShouldSerializeServerCapabilityFilter() => ServerCapabilityFilter.Count != 0;

        /// <summary>
        /// The COM interface exposes the runtime type through an explicit implementation that
        /// forwards to Object.GetType.
        /// </summary>
        Type _UANetworkServerDiscoveryQuery.GetType() => base.GetType();
    }
}
