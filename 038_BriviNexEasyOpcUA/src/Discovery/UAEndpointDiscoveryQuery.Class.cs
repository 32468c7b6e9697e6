/*
 * Holds an OPC UA endpoint discovery query: the application-type filter inherited from
 * UAFindServersDiscoveryQuery plus a list of discovery URI strings. Every constructor copies the
 * supplied strings into a new StringCollection owned by the query. Equality, hashing, binary
 * serialization and XML serialization each call the base class first and then add the URI strings,
 * so the base state always comes first. Cloning goes through DeepClone, which builds a new
 * instance through the two-argument constructor.
 */
namespace BriviNex.EasyOpc.UA.Discovery
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing.Design;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Factories;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Tree;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA.Discovery.ComTypes;

    #endregion



    /// <summary>
    /// An OPC UA discovery query on the specified endpoints.
    /// </summary>
    [Description("An OPC UA discovery query on the specified endpoints.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UAEndpointDiscoveryQuery))]
    [Guid("54CC01A8-15CD-4BEA-8FD9-F7D950EC7A43")]
    [Serializable]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAEndpointDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAEndpointDiscoveryQuery))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [CLSCompliant(true)] // CLSCompliant attribute does not imply CLS-compliant serialization in .NET 2.0
    public sealed class UAEndpointDiscoveryQuery : UAFindServersDiscoveryQuery, _UAEndpointDiscoveryQuery
    {
        #region Construction and destruction

        /// <summary>
        /// Constructs an instance of the class, with all properties set to their default values.
        /// </summary>
        public UAEndpointDiscoveryQuery()
            :
            this(Enumerable.Empty<string>())
        {
        }

        /// <summary>
        /// Constructs an instance of the class, with <see cref="DiscoveryUriStrings"/> property set to the specified value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public UAEndpointDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings)
            :
            this(UAApplicationTypes.All, discoveryUriStrings)
        {
            // The chained constructor has already run by this point and made the same check. A
            // null argument is therefore rejected there, before this line is reached.
            ContractUtils.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
        }

        /// <summary>
        /// Constructs an instance of the class, with corresponding properties set to the specified values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAEndpointDiscoveryQuery(UAApplicationTypes applicationTypes,
            [NotNull] IEnumerable<string> discoveryUriStrings)
            :
            base(applicationTypes)
        {
            // The check runs after the base constructor has set ApplicationTypes, but before
            // anything enumerates the sequence.
            ContractUtils.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
            // A new collection is created and the sequence is enumerated exactly once. Changes the
            // caller later makes to its own sequence do not reach the query. An empty sequence
            // gives an empty collection, never null.
            DiscoveryUriStrings = new StringCollection();
            foreach (var discoveryUriString in discoveryUriStrings)
                DiscoveryUriStrings.Add(discoveryUriString);
        }

        /// <summary>
        /// Constructs an instance of the class that is a member-by-member copy of the specified object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAEndpointDiscoveryQuery([NotNull] UAEndpointDiscoveryQuery endpointDiscoveryQuery)
            :
            base(endpointDiscoveryQuery)
        {
            // The base copy constructor has already been given the same argument before this check
            // runs.
            ContractUtils.RequiresNotNull(endpointDiscoveryQuery, nameof(endpointDiscoveryQuery));
            // The copy gets its own collection, so adding strings to the copy does not change the
            // source, and the reverse also holds.
            DiscoveryUriStrings = new StringCollection();
            // The property has a public setter, so the source's collection may be null. In that
            // case the copy keeps an empty collection instead of null.
            if (endpointDiscoveryQuery.DiscoveryUriStrings != null)
                foreach (var discoveryUriString in endpointDiscoveryQuery.DiscoveryUriStrings)
                    DiscoveryUriStrings.Add(discoveryUriString);
        }

        #endregion

        #region Operator overloading

        public static bool operator ==([CanBeNull] UAEndpointDiscoveryQuery left,
            [CanBeNull] UAEndpointDiscoveryQuery right)
        {
            // object.Equals returns true when both operands are the same reference or both are
            // null, and false when only one is null. Otherwise it calls the virtual Equals(object)
            // below.
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAEndpointDiscoveryQuery left,
            [CanBeNull] UAEndpointDiscoveryQuery right)
        {
            // This is the exact negation of operator ==, so the two operators always disagree.
            return !object.Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Discovery URI strings.
        /// </summary>
        /// <value>All elements must have a not-null value.</value>
        [Description("Discovery URI strings.")]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public StringCollection DiscoveryUriStrings { get; set; }

        #endregion

        #region Object model

        #region General

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a different kind of discovery query never
            // counts as equal, even when its inherited state matches.
            if (obj.GetType() != GetType())
                return false;
            // ReSharper disable once PossibleNullReferenceException
            return Equals((UAEndpointDiscoveryQuery) obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals(
            // ReSharper disable once JetBrains.Annotations.CannotApplyEqualityOperatorToType
            [CanBeNull] UAEndpointDiscoveryQuery other)
        {
            // This uses the overloaded operator, which returns false for a non-null other against
            // null without calling Equals again.
            if (other == null)
                return false;

            // base.Equals binds to the base class's typed overload, which compares
            // ApplicationTypes and the state above it. The URI strings are then compared through a
            // StringSet built from this instance's collection.
            return
                base.Equals(other) &&
                new StringSet(DiscoveryUriStrings).SetEquals(other.DiscoveryUriStrings)
                ;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplication wrap instead of throwing on overflow. For
                // example, a base hash of 3 becomes 1191, which is then XORed with the hash of the
                // collection's elements.
                int result = base.GetHashCode();
                // When the collection is null, the base hash is returned unchanged.
                if (ObjectUtilities.IsTrue(DiscoveryUriStrings != null))
                    result = result*397 ^ DiscoveryUriStrings.HashCodeOfElements(false);
                return result;
            }
        }

        #endregion


        #region ICloneable interface members

        public override object Clone()
        {
            // The clone has its own collection, so changing the clone's URI list does not affect
            // this instance.
            return DeepClone();
        }

        #endregion

        #region ISerializable interface members

        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base state is written before this class adds its own entry.
            base.GetObjectData(info, context);
            // The key must match the one read in the serialization constructor below.
            info.AddValue("DiscoveryUriStrings", DiscoveryUriStrings);
        }

        /// <summary>
        /// Constructs an instance of the class from serializable data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAEndpointDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            // This reads back the collection stored under the same key by GetObjectData.
            DiscoveryUriStrings = (StringCollection)info.GetValue("DiscoveryUriStrings", typeof(StringCollection));
        }

        #endregion

        #region ComTypes._UAEndpointDiscoveryQuery interface members

        /// <summary>
        /// Displayable representation of the query. (Default property.)
        /// </summary>
        string _UAEndpointDiscoveryQuery.DisplayString
        {
            // DisplayString is whatever ToString returns. This class does not override ToString,
            // so the inherited one is used.
            get { return ToString(); }
        }

        #endregion

        #endregion

        #region Xml Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first because the reader moves forward only. The
            // DiscoveryUriStrings element, if present, comes after them.
            base.ReadXmlElement(reader);
            if (reader.IsStartElement("DiscoveryUriStrings", XmlNs))
            {
                // The existing entries are cleared so that the XML content replaces the list
                // instead of being appended to it.
                DiscoveryUriStrings.Clear();
                reader.ReadStartElement();
                // IsStartElement with no name stops at the closing tag of the wrapper. Each child
                // is read as a "string" element in XmlNs, in document order.
                while (reader.IsStartElement())
                    DiscoveryUriStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
                reader.ReadEndElement();
            }
            else
            {
                // A missing element means an empty list. This matches the writer, which leaves the
                // element out when the list is empty.
                DiscoveryUriStrings = new StringCollection();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base elements are written first, in the order that ReadXmlElement expects.
            base.WriteXmlElement(writer);
            // An empty list produces no element at all. It reads back as an empty collection.
            if (ShouldSerializeDiscoveryUriStrings())
            {
                writer.WriteStartElement("DiscoveryUriStrings", XmlNs);
                // Each entry becomes a "string" child in XmlNs, which is the form the reader loop
                // expects.
                foreach (var discoveryUriStrings in DiscoveryUriStrings)
                    writer.WriteElementString("string", XmlNs, discoveryUriStrings);
                writer.WriteEndElement();
            }
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This is the same namespace that the base class uses, so all the query's elements
                // share one namespace.
                return NamespaceConstants.V20Query;
            }
        }

        #endregion

        #region Implementation

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAEndpointDiscoveryQuery DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDiscoveryQuery>();

            // Only ApplicationTypes and the URI strings are passed to the new instance. Any other
            // inherited state gets the constructor defaults, so new state added later must also be
            // copied here. The constructor copies the cloned sequence into yet another new
            // collection.
            return new UAEndpointDiscoveryQuery(UEnumeration.DeepClone(ApplicationTypes),
                UCollection.DeepCloneEnumerable2(DiscoveryUriStrings));
        }

        #endregion

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Together with ShouldSerializeDiscoveryUriStrings, this follows the component-model
        /// naming pattern that designers find by reflection. Resetting gives the property a new
        /// empty collection.
        /// </summary>
        private void ResetDiscoveryUriStrings()
        {
            DiscoveryUriStrings = new StringCollection();
        }

        private bool ShouldSerializeDiscoveryUriStrings()
        {
            // A designer treats only a non-empty list as changed. The XML writer also uses this
            // test to decide whether to write the element.
            return DiscoveryUriStrings.Count > 0;
        }

        Type _UAEndpointDiscoveryQuery.GetType()
        {
            // The COM interface reports the runtime type of the instance.
            return GetType();
        }
    }
}
