/*
 * Holds the criteria a server query is filtered by: three strings (application name, application
 * URI and product URI) that default to empty, plus a collection of required server capability
 * strings. Every public constructor ends in the four-argument one, which copies the capabilities
 * into a fresh StringCollection; cloning reuses that path through the copy constructor. State is
 * persisted in two ways that must stay in step. Binary serialization uses GetObjectData and the
 * private deserialization constructor, and XML uses WriteXmlElement and ReadXmlElement, reading
 * elements in the order they are written. Equality and hashing combine base state with all four
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.UA.Engine.ComTypes;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// A filter used to find servers that meet the specified criteria.
    /// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("6A98CE77-1543-4AEA-B80C-AC4ECCFFBF7E")]
    [Serializable]
    [BriviNex.BaseLib.Annotations.Designable]
    [ComDefaultInterface(typeof(_UAQueryServersFilter))]
    [CLSCompliant(true)]
    [Description("A filter used to find servers that meet the specified criteria.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAQueryServersFilterInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAQueryServersFilter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAQueryServersFilter : Info, _UAQueryServersFilter
    {
        // ------------------------------------------------------------------

        /// <summary>
        /// Object invariant is maintained here.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // When Code Contracts rewriting is enabled, these are checked after each public
            // member. The three string fields may be empty but not null; the setters and
            // constructors guard this, and the COM setters keep it by mapping null to an empty
            // string.
            Contract.Invariant(_applicationName != null);
            Contract.Invariant(_applicationUriString != null);
            Contract.Invariant(_productUriString != null);
        }

        #region Private Fields

        /// <summary>
        /// The backing fields are hidden from the debugger because each one is already shown
        /// through its public property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationUriString;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _productUriString;

        #endregion

        // ==================================================================

        #region Object Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAQueryServersFilter()
            : this("", "", "", Enumerable.Empty<string>())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAQueryServersFilter([NotNull] string applicationName, [NotNull] string applicationUriString,
            [NotNull] string productUriString)
            : this(applicationName, applicationUriString, productUriString, Enumerable.Empty<string>())
        {
            ContractUtils.RequiresNotNull(applicationName, "applicationName");
            ContractUtils.RequiresNotNull(applicationUriString, "applicationUriString");
            ContractUtils.RequiresNotNull(productUriString, "productUriString");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAQueryServersFilter([NotNull] string applicationName, [NotNull] string applicationUriString,
            [NotNull] string productUriString, [NotNull] IEnumerable<string> serverCapabilities)
        {
            // Every argument is checked before any field is assigned, so nothing is stored when
            // any of them is null.
            ContractUtils.RequiresNotNull(applicationName, "applicationName");
            ContractUtils.RequiresNotNull(applicationUriString, "applicationUriString");
            ContractUtils.RequiresNotNull(productUriString, "productUriString");
            ContractUtils.RequiresNotNull(serverCapabilities, "serverCapabilities");

            // Strings are stored exactly as given, with no trimming or URI parsing.
            _applicationName = applicationName;
            _applicationUriString = applicationUriString;
            _productUriString = productUriString;
            // A new collection is created and filled item by item, so later changes to the
            // caller's sequence, or to the source filter in the copy constructor, do not reach
            // this instance. An empty sequence leaves an empty collection.
            ServerCapabilities = new StringCollection();
            foreach (var serverCapability in serverCapabilities)
                ServerCapabilities.Add(serverCapability);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAQueryServersFilter([NotNull] UAQueryServersFilter queryServersFilter)
            : this(queryServersFilter.ApplicationName, queryServersFilter.ApplicationUriString,
                queryServersFilter.ProductUriString, queryServersFilter.ServerCapabilities)
        {
            // All values pass through the four-argument constructor, so the copy gets its own
            // capability collection while sharing the immutable strings.
            ContractUtils.RequiresNotNull(queryServersFilter, "queryServersFilter");
        }

        /// <summary>
        /// Deserialization constructor; see <a
        /// href="https://docs.microsoft.com/en-us/dotnet/standard/serialization/binary-serialization">Microsoft
        /// Documentation</a> for more details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAQueryServersFilter([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores the base state; this class's own fields are read here.
            ContractUtils.RequiresNotNull(info, "info");
            // These keys must match those written in GetObjectData. The URI values are stored
            // under ApplicationUri and ProductUri, not under the property names that end in
            // String.
            _applicationName = info.GetString("ApplicationName");
            _applicationUriString = info.GetString("ApplicationUri");
            _productUriString = info.GetString("ProductUri");
            // The cast back to StringCollection works because GetObjectData adds the collection
            // object itself under this key.
            ServerCapabilities = (StringCollection)info.GetValue("ServerCapabilities", typeof(StringCollection));
        }

        #endregion

        // ==================================================================

        #region Operators

        public static bool operator ==([CanBeNull] UAQueryServersFilter left,
            [CanBeNull] UAQueryServersFilter right)
        {
            // object.Equals(left, right) returns true when both are null and false when only one
            // is; otherwise it calls the overridden Equals(object) on left. So these operators do
            // not throw on null operands.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAQueryServersFilter left,
            [CanBeNull] UAQueryServersFilter right)
        {
            return !Equals(left, right);
        }
        #endregion

        // ------------------------------------------------------------------

        #region Public Properties

        /// <summary>
        /// A filter that will accept any server; both <see cref="ApplicationName"/>, <see cref="ApplicationUriString"/>
        /// and <see cref="ProductUriString"/> are empty strings, and <see cref="ServerCapabilities"/> empty collection.
        /// </summary>
        [NotNull]
        public static UAQueryServersFilter Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQueryServersFilter>();

                // Each read builds a new filter through the parameterless constructor, so a caller
                // that modifies the result cannot change what later reads of Empty return.
                return new UAQueryServersFilter();
            }
        }

        /// <summary>
        /// The ApplicationName of the Applications to return.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ApplicationName")]
        [Description("The ApplicationName of the Applications to return.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ApplicationName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _applicationName;
            }
            set
            {
                // Null is refused here. COM callers go through the explicit interface setters
                // further down, which turn null into an empty string before this check is reached.
                ContractUtils.RequiresNotNull(value, "value");
                _applicationName = value;
            }
        }

        /// <summary>
        /// The ApplicationUri of the Servers to return.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ApplicationUri")]
        [Description("The ApplicationUri of the Servers to return.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ApplicationUriString // String is used to prevent converting back and forth.
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _applicationUriString;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _applicationUriString = value;
            }
        }

        /// <summary>
        /// The ProductUri of the Servers to return.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProductUri")]
        [Description("The ProductUri of the Servers to return.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ProductUriString // String is used to prevent converting back and forth.
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _productUriString;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _productUriString = value;
            }
        }

        /// <summary>
        /// The Servers returned shall support all of the server capabilities specified.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Description("The Servers returned shall support all of the server capabilities specified.")]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection ServerCapabilities { get; set; }

        #endregion

        // ------------------------------------------------------------------

        #region Overrides

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime types must match before the cast below; because the class is
            // sealed, this only rules out objects of other types.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UAQueryServersFilter)obj);
        }

        /// <summary>
        /// Determines whether the current <see cref="Info"/> is equal to the specified
        /// <see cref="Info"/>.
        /// </summary>
        /// <param name="other">The <see cref="Info"/> to compare with the current
        /// <see cref="Info"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAQueryServersFilter other)
        {
            if (ReferenceEquals(null, other))
                return false;
            // Base state must match first. The three strings are then compared with string.Equals,
            // which is ordinal and case-sensitive, so ApplicationName "A" and "a" make two filters
            // unequal. Capabilities are compared last through StringSet.SetEquals rather than in
            // order, element by element.
            return
                (base.Equals(other)) &&
                string.Equals(ApplicationName, other.ApplicationName) &&
                string.Equals(ApplicationUriString, other.ApplicationUriString) &&
                string.Equals(ProductUriString, other.ProductUriString) &&
                new StringSet(this.ServerCapabilities).SetEquals(other.ServerCapabilities);
        }

        public override int GetHashCode()
        {
            // Starts from the base hash and folds in each field: the running value is multiplied
            // by 397 and XOR-ed with the next field's hash. Because of this, swapping two field
            // values usually changes the result.
            var alreadyComputed = base.GetHashCode();
            alreadyComputed = (alreadyComputed * 397) ^ ApplicationName.GetHashCode();
            alreadyComputed = (alreadyComputed * 397) ^ ApplicationUriString.GetHashCode();
            alreadyComputed = (alreadyComputed * 397) ^ ProductUriString.GetHashCode();
            // Capabilities are hashed by their elements and contribute only when the collection is
            // non-null; a null collection leaves the hash at the value computed from the strings.
            if (ObjectUtilities.IsTrue(ServerCapabilities != null))
                alreadyComputed = (alreadyComputed * 397) ^ ServerCapabilities.HashCodeOfElements(false);

            return alreadyComputed;
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone has its own capability
            // collection, and changing either collection does not affect the other.
            return DeepClone();
        }

        #endregion

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            
            // Base state is written first, where the deserialization constructor's base(info,
            // context) call reads it. The four values after it use the same keys that constructor
            // reads.
            base.GetObjectData(info, context);
            info.AddValue("ApplicationName", ApplicationName);
            info.AddValue("ApplicationUri", ApplicationUriString);
            info.AddValue("ProductUri", ProductUriString);
            info.AddValue("ServerCapabilities", ServerCapabilities);
        }
        #endregion

        // ------------------------------------------------------------------

        #region Explicit _UAQueryServersFilter Implementation

        string _UAQueryServersFilter.DisplayString
        {
            // COM clients get as DisplayString whatever ToString yields for this filter.
            get { return this.ToString(); }
        }

        string _UAQueryServersFilter.ApplicationName
        {
            get { return ApplicationName; }
            // COM callers may pass null; it is replaced with an empty string so that the public
            // setter's null check never fires for them. The two URI properties below do the same.
            set { ApplicationName = value ?? ""; }
        }

        string _UAQueryServersFilter.ApplicationUriString
        {
            get { return ApplicationUriString; }
            set { ApplicationUriString = value ?? ""; }
        }

        string _UAQueryServersFilter.ProductUriString
        {
            get { return ProductUriString; }
            set { ProductUriString = value ?? ""; }
        }

        #endregion

        // ------------------------------------------------------------------

        #region Xml Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Reads in the order WriteXmlElement writes: base content, then the three strings,
            // then the optional capability list. A missing string element yields the empty-string
            // default passed here, which is the same default the writer uses.
            base.ReadXmlElement(reader);
            ApplicationName = reader.ReadElementContentAsStringWithDefault("ApplicationName", XmlNs, "");
            ApplicationUriString = reader.ReadElementContentAsStringWithDefault("ApplicationUri", XmlNs, "");
            ProductUriString = reader.ReadElementContentAsStringWithDefault("ProductUri", XmlNs, "");
            // The writer omits the capability list when it is empty, so absence becomes a new
            // empty collection in the else branch. When the list is present, existing entries are
            // cleared and child elements are read until the closing tag.
            if (reader.IsStartElement("ServerCapabilities", XmlNs))
            {
                ServerCapabilities.Clear();
                reader.ReadStartElement();
                while (reader.IsStartElement())
                {
                    // Each child must be an element named string in XmlNs; a child with another
                    // name makes ReadElementContentAsString throw.
                    ServerCapabilities.Add(reader.ReadElementContentAsString("string", XmlNs));
                }
                reader.ReadEndElement();
            }
            else
                ServerCapabilities = new StringCollection();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault("ApplicationName", XmlNs, ApplicationName, "");
            writer.WriteElementStringWithDefault("ApplicationUri", XmlNs, ApplicationUriString, "");
            writer.WriteElementStringWithDefault("ProductUri", XmlNs, ProductUriString, "");
            // The whole ServerCapabilities element is skipped for an empty collection, and
            // ReadXmlElement turns that absence back into an empty collection. Each entry is
            // written as its own string child element.
            if (ShouldSerializeServerCapabilities())
            {
                writer.WriteStartElement("ServerCapabilities", XmlNs);
                foreach (var s in ServerCapabilities)
                {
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

                // Every element in this class is read and written in this namespace, so reader and
                // writer agree only when both see the same value of
                // ConfigurationFileStrings.XmlNamespaceUriForCurrentAssemblyVersion.
                return ConfigurationFileStrings.XmlNamespaceUriForCurrentAssemblyVersion;
            }
        }
        #endregion

        // ------------------------------------------------------------------

        #region DeepClone

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAQueryServersFilter DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAQueryServersFilter>();
            
            return new UAQueryServersFilter(this);
        }
        #endregion
        
        // ------------------------------------------------------------------

        #region Dependent Properties

        private void ResetServerCapabilities()
        {
            // ResetServerCapabilities and ShouldSerializeServerCapabilities follow the
            // Reset/ShouldSerialize naming pattern that component designers find by reflection.
            // Resetting replaces the collection with a new empty one rather than clearing the old
            // one.
            ServerCapabilities = new StringCollection();
        }

        private bool ShouldSerializeServerCapabilities()
        {
            // A non-empty collection is the only state treated as differing from the default, and
            // WriteXmlElement relies on this same count test.
            return (ServerCapabilities.Count != 0);
        }
        #endregion

        // ------------------------------------------------------------------

        #region Explicit _UAQueryServersFilter GetType Implementation

        Type _UAQueryServersFilter.GetType()
        {
            // Exposes the runtime type through the COM interface by delegating to object.GetType.
            return GetType();
        }
        #endregion
    }
}
