using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.Discovery
{
    // ReSharper disable RedundantTypeDeclarationBody

    /// <summary>
    /// An OPC UA discovery query for applications on a network.
    /// </summary>
    [Description("An OPC UA discovery query for applications on a network.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("5F63AD5A-6C88-4B97-93CC-A4E630C9FB9A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UANetworkDiscoveryQuery))]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    [CLSCompliant(true)]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UANetworkDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UANetworkDiscoveryQuery))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UANetworkDiscoveryQuery : UADiscoveryQuery, ComTypes._UANetworkDiscoveryQuery
    // ReSharper restore RedundantTypeDeclarationBody
    {
        /// <summary>
        /// Default value of the <see cref="DiscoveryHost"/> property.
        /// </summary>
        public const string DefaultDiscoveryHost = "localhost";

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
        /// <param name="serverCapabilityFilter">
        /// List of Server capability filters.
        /// Only records with all of the specified server capabilities are returned.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public UANetworkDiscoveryQuery([NotNull] IEnumerable<string> serverCapabilityFilter)
            : this(serverCapabilityFilter, DefaultDiscoveryHost)
        {
            // Runs only after the chained constructor, which has already rejected a null list.
            ContractUtils.RequiresNotNull(serverCapabilityFilter, "serverCapabilityFilter");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="discoveryHost">
        /// The name of the machine that runs the discovery server that will be used for performing the discovery.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANetworkDiscoveryQuery([NotNull] string discoveryHost)
            : this(Enumerable.Empty<string>(), discoveryHost)
        {
            // Runs only after the chained constructor, which has already rejected a null host.
            ContractUtils.RequiresNotNull(discoveryHost, "discoveryHost");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="discoveryHost">
        /// The name of the machine that runs the discovery server that will be used for performing the discovery.
        /// </param>
        /// <param name="serverCapabilityFilter">
        /// List of Server capability filters.
        /// Only records with all of the specified server capabilities are returned.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANetworkDiscoveryQuery([NotNull] IEnumerable<string> serverCapabilityFilter, [NotNull] string discoveryHost)
        {
            // Both checks run before any state is set.
            ContractUtils.RequiresNotNull(serverCapabilityFilter, "serverCapabilityFilter");
            ContractUtils.RequiresNotNull(discoveryHost, "discoveryHost");

            // Always builds a new collection from the argument, so later changes to the caller's
            // sequence are not seen here. The sequence is enumerated once. Order and repeats are
            // kept in the collection, although Equals ignores both.
            ServerCapabilityFilter = new StringCollection();
            foreach (var s in serverCapabilityFilter)
                ServerCapabilityFilter.Add(s);
            // Goes through the property setter, which rejects null again.
            DiscoveryHost = discoveryHost;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="networkDiscoveryQuery">The object to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UANetworkDiscoveryQuery([NotNull] UANetworkDiscoveryQuery networkDiscoveryQuery)
            : base(networkDiscoveryQuery)
        {
            ContractUtils.RequiresNotNull(networkDiscoveryQuery, "networkDiscoveryQuery");

            // The copy gets its own collection. Adding to or clearing one query's list leaves the
            // other's unchanged, and the strings themselves are immutable.
            ServerCapabilityFilter = new StringCollection();
            foreach (var s in networkDiscoveryQuery.ServerCapabilityFilter)
                ServerCapabilityFilter.Add(s);
            DiscoveryHost = networkDiscoveryQuery.DiscoveryHost;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UANetworkDiscoveryQuery(
            [NotNull] SerializationInfo info,
            StreamingContext context
            )
            : base(
                info,
                context
            )
        {
            ContractUtils.RequiresNotNull(info, "info");

            // Keys must match those in GetObjectData. SerializationInfo looks values up by name,
            // so the read order does not matter.
            DiscoveryHost = info.GetString("DiscoveryHost");
            ServerCapabilityFilter = (StringCollection)info.GetValue("ServerCapabilityFilter", typeof(StringCollection));
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>true if equal</returns>
        public static bool operator ==([CanBeNull] UANetworkDiscoveryQuery left, [CanBeNull] UANetworkDiscoveryQuery right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal.
            // Otherwise it calls the virtual Equals(object) on left.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>true if not equal</returns>
        public static bool operator !=([CanBeNull] UANetworkDiscoveryQuery left, [CanBeNull] UANetworkDiscoveryQuery right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The name of the machine that runs the discovery server that will be used for performing the discovery.
        /// </summary>
        [DefaultValue(DefaultDiscoveryHost)]
        [Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string DiscoveryHost
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _discoveryHost;
            }
            set
            {
                // Rejecting null here is what keeps the object invariant on _discoveryHost.
                ContractUtils.RequiresNotNull(value, "value");
                _discoveryHost = value;
            }
        }

        /// <summary>
        /// List of Server capability filters. 
        /// Only records with all of the specified server capabilities are returned.
        /// </summary>
        [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
        [PropertyBehavior(true)]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public StringCollection ServerCapabilityFilter { get; set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        /// <param name="obj">An object to compare with this object. 
        ///                 </param>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so only UANetworkDiscoveryQuery itself passes, and the cast
            // below cannot fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UANetworkDiscoveryQuery) obj);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object. 
        ///                 </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UANetworkDiscoveryQuery other)
        {
            // Checks the reference for null directly instead of going through the overloaded ==
            // operator.
            if ((object)other == null)
                return false;
            // string.Equals compares the host ordinally and case-sensitively, so "LocalHost" and
            // "localhost" differ. The filters are compared as sets, ignoring order and repeats, so
            // {"A", "B", "A"} equals {"B", "A"}.
            return
                (
                    base.Equals(other)
                    && string.Equals(DiscoveryHost, other.DiscoveryHost)
                    && ((HashSet<string>) new StringSet(ServerCapabilityFilter)).SetEquals(other.ServerCapabilityFilter)
                );
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            var result = base.GetHashCode();
            unchecked
            {
                // Mixes in the host first, then the filter, each multiplied by 397 and XORed. The
                // unchecked block keeps the arithmetic wrapping even in a checked build. A null
                // filter adds nothing to the hash.
                result = result*397 ^ DiscoveryHost.GetHashCode();
                if (ObjectUtilities.IsTrue(ServerCapabilityFilter != null))
                    result = result*397 ^ ServerCapabilityFilter.HashCodeOfElements(false);
            }
            return result;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// The discovery host.
        /// </returns>
        public override string ToString()
        {
            // Only the host is shown and the capability filter is left out, so a default query
            // displays "localhost". The COM DisplayString returns the same text.
            ContractUtils.EnsuresNotNullResult<string>();
            return DiscoveryHost;
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns>Copy of this object.</returns>
        public override object Clone()
        {
            // Built by the copy constructor, so the new object has its own filter collection.
            return DeepClone();
        }

        /// <summary>
        /// Gets the object data. Used under the hood by serialization.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base entries go first. These names must match the keys read by the serialization
            // constructor.
            base.GetObjectData(info, context);

            info.AddValue("DiscoveryHost", DiscoveryHost);
            info.AddValue("ServerCapabilityFilter", ServerCapabilityFilter);
        }

        #region _UANetworkDiscoveryQuery members

        string ComTypes._UANetworkDiscoveryQuery.DisplayString
        {
            get { return ToString(); }
        }

        string ComTypes._UANetworkDiscoveryQuery.DiscoveryHost
        {
            get { return DiscoveryHost; }
            // The managed setter rejects null, so a null from a COM client is stored as an empty
            // string and reads back as "" rather than null.
            set { DiscoveryHost = (value ?? ""); }
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The XML default is the empty string, not DefaultDiscoveryHost. It must match the
            // default given in WriteXmlElement so that both sides agree on the omitted value.
            DiscoveryHost = reader.ReadElementContentAsStringWithDefault("DiscoveryHost", XmlNs, "");
            // The element is optional. WriteXmlElement writes it only when the list is non-empty,
            // and a missing element reads back as an empty list.
            if (reader.IsStartElement("ServerCapabilityFilter", XmlNs))
            {
                // Clears the existing collection in place, so the instance this object already
                // holds is reused rather than replaced.
                ServerCapabilityFilter.Clear();
                reader.ReadStartElement();
                while (reader.IsStartElement())
                {
                    // Every child must be a "string" element in the discovery namespace.
                    // ReadElementContentAsString throws an XmlException for any other name.
                    ServerCapabilityFilter.Add(reader.ReadElementContentAsString("string", XmlNs));
                }
                // Consumes the closing tag so the reader is left at the next sibling for the
                // caller.
                reader.ReadEndElement();
            }
            else
            {
                ServerCapabilityFilter = new StringCollection();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.WriteElementStringWithDefault("DiscoveryHost", XmlNs, DiscoveryHost, "");
            // Skipped for an empty list. ReadXmlElement turns the missing element into a new empty
            // collection, so an empty list survives the round trip.
            if (ShouldSerializeServerCapabilityFilter())
            {
                writer.WriteStartElement("ServerCapabilityFilter", XmlNs);
                foreach (var s in ServerCapabilityFilter)
                {
                    // Each entry becomes its own "string" element, which is the name
                    // ReadXmlElement expects.
                    writer.WriteElementString("string", XmlNs, s);
                }
                writer.WriteEndElement();
            }
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return XmlSchema.DiscoveryNS;
            }
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UANetworkDiscoveryQuery DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UANetworkDiscoveryQuery>();
            return new UANetworkDiscoveryQuery(this);
        }
        
        // ReSharper disable InconsistentNaming
#pragma warning disable 169
        // ReSharper disable UnusedMember.Local

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Only the host is covered here, and its property setter is what enforces it.
            Contract.Invariant(_discoveryHost != null);
        }

#pragma warning restore 169
        // ReSharper restore UnusedMember.Local
        // ReSharper restore InconsistentNaming

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryHost;

        /// <summary>
        /// The designer finds this by name; it restores an empty list.
        /// </summary>
        private void ResetServerCapabilityFilter()
        {
            ServerCapabilityFilter = new StringCollection();
        }

        /// <summary>
        /// The designer shows and persists the list only when it has at least one entry. The same
        /// test decides whether WriteXmlElement writes the element.
        /// </summary>
        private bool ShouldSerializeServerCapabilityFilter()
        {
            return (ServerCapabilityFilter.Count != 0);
        }

        /// <summary>
        /// base.GetType() is the non-virtual Object.GetType and returns the runtime type
        /// UANetworkDiscoveryQuery.
        /// </summary>
        Type ComTypes._UANetworkDiscoveryQuery.GetType()
        {
            return base.GetType();
        }

    }
}
