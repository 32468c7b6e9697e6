/*
 * Represents a discovery query that adds a list of discovery URI strings to the find-servers query
 * it inherits. It carries that list through construction, copying, equality, hashing, binary
 * serialization and XML reading and writing. Every public constructor ends in either the
 * (application types, URI strings) constructor or the copy constructor; the parameterless one
 * yields all application types and an empty list. Equality and hashing treat the URI list as
 * unordered. XML writing leaves out an empty list and XML reading turns a missing element into an
 * empty list, so the two stay symmetric.
 */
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
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

using BriviNex.EasyOpc.UA.Discovery.ComTypes;




namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// An OPC UA discovery query on the specified endpoints.
    /// </summary>
    [CLSCompliant(true)]
    [Designable]
    [Serializable]
    [Testing.Instances(typeof(UAEndpointDiscoveryQuery))]
    [Testing.Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAEndpointDiscoveryQueryInstances, BriviNex.EasyOpcFactory, " +
        AssemblyRef.BriviNexEasyOpcFactoryAssemblyVersionInfo)]
    [Guid("54CC01A8-15CD-4BEA-8FD9-F7D950EC7A43")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAEndpointDiscoveryQuery))]
    [ComVisible(true)]
    [Description("An OPC UA discovery query on the specified endpoints.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, " +
        AssemblyRef.BriviNexEasyOpcUnitTestLibraryAssemblyVersionInfo)]
    public sealed class UAEndpointDiscoveryQuery : UAFindServersDiscoveryQuery, ICloneable, ISerializable,
        _UAEndpointDiscoveryQuery
    {
        /// <summary>
        /// Chains through the URI-only constructor with an empty sequence, so application types end
        /// up as UAApplicationTypes.All.
        /// </summary>
        public UAEndpointDiscoveryQuery() : this(Enumerable.Empty<string>())
        {
        }



        /// <summary>
        /// The null check runs inside the chained argument, so a null sequence is rejected before
        /// the target constructor enumerates it.
        /// </summary>
        public UAEndpointDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings) : this(
            UAApplicationTypes.All, Always.PassThroughNonNull(discoveryUriStrings, nameof(discoveryUriStrings)))
        {
        }



        public UAEndpointDiscoveryQuery(UAApplicationTypes applicationTypes, [NotNull] IEnumerable<string> discoveryUriStrings) : base(applicationTypes)
        {
            Always.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
            // ToList enumerates the incoming sequence once, at construction, so later changes to a
            // lazy source do not reach this query.
            _discoveryUriStrings = new StringCollection(discoveryUriStrings.ToList());
        }



        /// <summary>
        /// Copy constructor used by DeepClone; the base copies its own state and this instance gets
        /// its own StringCollection built from the source's strings.
        /// </summary>
        public UAEndpointDiscoveryQuery([NotNull] UAEndpointDiscoveryQuery endpointDiscoveryQuery) :
            base(Always.PassThroughNonNull(endpointDiscoveryQuery, nameof(endpointDiscoveryQuery)))
        {
            _discoveryUriStrings = new StringCollection(endpointDiscoveryQuery.DiscoveryUriStrings);
        }



        /// <summary>
        /// Deserialization constructor; the "DiscoveryUriStrings" key must match the one
        /// GetObjectData writes, or reading fails.
        /// </summary>
        private UAEndpointDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context):
            base(info.PassThroughNonNull(nameof(info)), context)
        {
            _discoveryUriStrings = info.GetObjectNotNull<StringCollection>("DiscoveryUriStrings");
        }



        /// <summary>
        /// Indicates whether the query objects are identical.
        /// </summary>
        public static bool operator ==([CanBeNull] UAEndpointDiscoveryQuery left,
            [CanBeNull] UAEndpointDiscoveryQuery right)
        {
            // The static object.Equals handles null on either side and otherwise calls the virtual
            // Equals override below.
            return Equals(left, right);
        }



        /// <summary>
        /// Indicates whether the query objects are different.
        /// </summary>
        public static bool operator !=([CanBeNull] UAEndpointDiscoveryQuery left,
            [CanBeNull] UAEndpointDiscoveryQuery right)
        {
            return !Equals(left, right);
        }



        /// <summary>
        /// The getter returns the live collection, so callers and ReadXmlElement can change it in
        /// place; the setter replaces it only after validation.
        /// </summary>
        [Description("Discovery URI strings.")]
        [DisplayName("Discovery URI Strings")]
        [Editor(
            "BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, " +
            AssemblyRef.BriviNexBaseLibraryAssemblyVersionInfo, typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection DiscoveryUriStrings
        {
            get { return _discoveryUriStrings; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Every element is checked, so one null string among valid ones rejects the whole
                // collection.
                Always.Requires(value.ForAll(s => s != null), "At least one String is a null reference.");
                _discoveryUriStrings = value;
            }
        }



        /// <summary>
        /// Determines whether this instance equals another object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a base-type query with equal base state is never
            // equal to this one.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAEndpointDiscoveryQuery) obj);
        }



        public bool Equals([CanBeNull] UAEndpointDiscoveryQuery other)
        {
            if (ReferenceEquals(null, other)) return false;
            return base.Equals(other) && new StringSet(DiscoveryUriStrings).SetEquals(other.DiscoveryUriStrings);
        }



        /// <summary>
        /// Returns hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap on overflow instead of throwing.
            unchecked
            {
                var result = base.GetHashCode();
                if (DiscoveryUriStrings != null)
                    result = (result * 397) ^ DiscoveryUriStrings.HashCodeOfElements(orderMatters: false);
                return result;
            }
        }



        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always returns a new instance through the copy constructor.
            return DeepClone();
        }



        /// <summary>
        /// Populates a provided <see cref="SerializationInfo"/> object with all the data needed to serialize the current
        /// <see cref="UAEndpointDiscoveryQuery"/> object.
        /// </summary>
        /// <param name="info">Place where all the serializing data is stored.</param>
        /// <param name="context">Serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base data goes in first, then the URI list under the key the deserialization
            // constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("DiscoveryUriStrings", DiscoveryUriStrings);
        }



        /// <summary>
        /// Explicit member of the COM interface; COM clients get the ToString text as the display
        /// string.
        /// </summary>
        string _UAEndpointDiscoveryQuery.DisplayString
        {
            get { return ToString(); }
        }



        /// <summary>
        /// Overrides contents of this instance from an XML element node, recursively.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first, so this order must mirror WriteXmlElement.
            base.ReadXmlElement(reader);
            if (reader.IsStartElement("DiscoveryUriStrings", XmlNs))
            {
                // Clears the existing list in place, so the XML content replaces the entries
                // rather than being merged with them.
                DiscoveryUriStrings.Clear();
                reader.ReadStartElement();
                // Reads child elements as strings until the closing DiscoveryUriStrings tag is
                // reached.
                while (reader.IsStartElement())
                    DiscoveryUriStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
                reader.ReadEndElement();
            }
            else
                DiscoveryUriStrings = new StringCollection();
        }



        /// <summary>
        /// Inserts contents of this instance to an XML element node, recursively.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // An empty list produces no element at all.
            if (ShouldSerializeDiscoveryUriStrings())
            {
                writer.WriteStartElement("DiscoveryUriStrings", XmlNs);
                foreach (string item in DiscoveryUriStrings)
                    writer.WriteElementString("string", XmlNs, item);
                writer.WriteEndElement();
            }
        }



        [NotNull]
        private string XmlNs
        {
            // Both reading and writing use this namespace, so the elements they match agree.
            get { return ObjectUtilities.DataContractStaticNamespace<UAEndpointDiscoveryQuery>(this); }
        }



        [NotNull]
        private UAEndpointDiscoveryQuery DeepClone()
        {
            return new UAEndpointDiscoveryQuery(this);
        }



        /// <summary>
        /// Invariant: the URI collection is never null.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(DiscoveryUriStrings != null);
        }



        /// <summary>
        /// Reset and ShouldSerialize methods are found by name through the component model, which
        /// lets property grids and designers reset the property and detect non-default values.
        /// </summary>
        private void ResetDiscoveryUriStrings()
        {
            DiscoveryUriStrings = new StringCollection();
        }



        private bool ShouldSerializeDiscoveryUriStrings()
        {
            // The default is an empty list; any entry makes the property count as changed.
            return DiscoveryUriStrings.Count != 0;
        }



        /// <summary>
        /// Explicit COM interface member that exposes the runtime type to COM clients.
        /// </summary>
        Type _UAEndpointDiscoveryQuery.GetType()
        {
            return GetType();
        }



        /// <summary>
        /// Hidden from the debugger because the DiscoveryUriStrings property already shows the same
        /// collection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private StringCollection _discoveryUriStrings;
    }
}
