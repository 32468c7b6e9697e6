using BriviNex.BaseLib;
using System;
using System.ComponentModel;
using System.Diagnostics;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using JetBrains.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Testing = BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using System.Collections.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using System.Linq;
using System.Xml;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// A filter used to find servers that meet the specified criteria.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UAQueryApplicationsFilter))]
    [Testing.Instances(typeof(UAQueryApplicationsFilter))]
    [Testing.Instances(
        "BriviNex.EasyOpcFactory.UA.Discovery.UAQueryApplicationsFilterInstances, BriviNex.EasyOpcFactory, Version="
        + "5.84.374.1"
        + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version="
                    + "5.84.374.1" + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version="
                    + "5.84.374.1" + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("A filter used to find servers that meet the specified criteria.")]
    [DisplayName("OPC-UA Query Applications Filter")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("6A98CE77-1543-4AEA-B80C-AC4ECCFFBF7E")]
    public sealed class UAQueryApplicationsFilter
        : Info, _UAQueryApplicationsFilter
    {
        /// <summary>
        /// Default value of the <see cref="ApplicationTypes"/> property.
        /// </summary>
        public const UAApplicationTypes DefaultApplicationTypes = UAApplicationTypes.None;

        #region Private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationUriString;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _productUriString;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private StringCollection _serverCapabilities;
        #endregion

        #region Construction and destruction
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAQueryApplicationsFilter()
            : this("", "", "", Array.Empty<string>())
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ServerCapabilities"/> property.
        /// </summary>
        /// <param name="serverCapabilities">Initial value of the <see cref="ServerCapabilities"/> property.</param>
        public UAQueryApplicationsFilter(
            [NotNull] IEnumerable<string> serverCapabilities)
            : this(UAApplicationTypes.None, serverCapabilities.PassThroughNonNull(nameof(serverCapabilities)))
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ApplicationTypes"/> property.
        /// </summary>
        /// <param name="applicationTypes">Initial value of the <see cref="ApplicationTypes"/> property.</param>
        public UAQueryApplicationsFilter(
            UAApplicationTypes applicationTypes)
            : this(
                applicationTypes,
                Array.Empty<string>())
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ApplicationTypes"/> and <see cref="ServerCapabilities"/> properties.
        /// </summary>
        /// <param name="applicationTypes">Initial value of the <see cref="ApplicationTypes"/> property.</param>
        /// <param name="serverCapabilities">Initial value of the <see cref="ServerCapabilities"/> property.</param>
        public UAQueryApplicationsFilter(
            UAApplicationTypes applicationTypes,
            [NotNull] IEnumerable<string> serverCapabilities)
            : this(
                "",
                "",
                "",
                applicationTypes,
                    serverCapabilities.PassThroughNonNull(nameof(serverCapabilities)))
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ApplicationName"/>, <see cref="ApplicationUriString"/>, and <see cref="ProductUriString"/> properties.
        /// </summary>
        /// <param name="applicationName">Initial value of the <see cref="ApplicationName"/> property.</param>
        /// <param name="applicationUriString">Initial value of the <see cref="ApplicationUriString"/> property.</param>
        /// <param name="productUriString">Initial value of the <see cref="ProductUriString"/> property.</param>
        public UAQueryApplicationsFilter(
            [NotNull] string applicationName,
            [NotNull] string applicationUriString,
            [NotNull] string productUriString)
            : this(
                applicationName.PassThroughNonNull(nameof(applicationName)),
                applicationUriString.PassThroughNonNull(nameof(applicationUriString)),
                productUriString.PassThroughNonNull(nameof(productUriString)),
                Array.Empty<string>())
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ApplicationName"/>, <see cref="ApplicationUriString"/>, <see cref="ProductUriString"/>, and <see cref="ServerCapabilities"/> properties.
        /// </summary>
        /// <param name="applicationName">Initial value of the <see cref="ApplicationName"/> property.</param>
        /// <param name="applicationUriString">Initial value of the <see cref="ApplicationUriString"/> property.</param>
        /// <param name="productUriString">Initial value of the <see cref="ProductUriString"/> property.</param>
        /// <param name="serverCapabilities">Initial value of the <see cref="ServerCapabilities"/> property.</param>
        public UAQueryApplicationsFilter(
            [NotNull] string applicationName,
            [NotNull] string applicationUriString,
            [NotNull] string productUriString,
            [NotNull] IEnumerable<string> serverCapabilities)
            : this(
                applicationName.PassThroughNonNull(nameof(applicationName)),
                applicationUriString.PassThroughNonNull(nameof(applicationUriString)),
                productUriString.PassThroughNonNull(nameof(productUriString)),
                UAApplicationTypes.None,
                    serverCapabilities.PassThroughNonNull(nameof(serverCapabilities)))
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ApplicationName"/>, <see cref="ApplicationUriString"/>, <see cref="ProductUriString"/>, and <see cref="ApplicationTypes"/> properties.
        /// </summary>
        /// <param name="applicationName">Initial value of the <see cref="ApplicationName"/> property.</param>
        /// <param name="applicationUriString">Initial value of the <see cref="ApplicationUriString"/> property.</param>
        /// <param name="productUriString">Initial value of the <see cref="ProductUriString"/> property.</param>
        /// <param name="applicationTypes">Initial value of the <see cref="ApplicationTypes"/> property.</param>
        public UAQueryApplicationsFilter(
            [NotNull] string applicationName,
            [NotNull] string applicationUriString,
            [NotNull] string productUriString,
            UAApplicationTypes applicationTypes)
            : this(
                applicationName.PassThroughNonNull(nameof(applicationName)),
                applicationUriString.PassThroughNonNull(nameof(applicationUriString)),
                productUriString.PassThroughNonNull(nameof(productUriString)),
                applicationTypes,
                Array.Empty<string>())
        {
        }

        /// <summary>
        /// Constructor that sets the <see cref="ApplicationName"/>, <see cref="ApplicationUriString"/>, <see cref="ProductUriString"/>, <see cref="ApplicationTypes"/>, and <see cref="ServerCapabilities"/> properties.
        /// </summary>
        /// <param name="applicationName">Initial value of the <see cref="ApplicationName"/> property.</param>
        /// <param name="applicationUriString">Initial value of the <see cref="ApplicationUriString"/> property.</param>
        /// <param name="productUriString">Initial value of the <see cref="ProductUriString"/> property.</param>
        /// <param name="applicationTypes">Initial value of the <see cref="ApplicationTypes"/> property.</param>
        /// <param name="serverCapabilities">Initial value of the <see cref="ServerCapabilities"/> property.</param>
        public UAQueryApplicationsFilter(
            [NotNull] string applicationName,
            [NotNull] string applicationUriString,
            [NotNull] string productUriString,
            UAApplicationTypes applicationTypes,
            [NotNull] IEnumerable<string> serverCapabilities)
        {
            // Argument checks
            Always.RequiresNotNull(applicationName, nameof(applicationName));
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            Always.RequiresNotNull(productUriString, nameof(productUriString));
            Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

            // Initialization
            _applicationName = applicationName;
            // ApplicationTypes is an enum and takes no null check. Any value, including combined
            // flags, is stored as given.
            ApplicationTypes = applicationTypes;
            _applicationUriString = applicationUriString;
            _productUriString = productUriString;
            // The capabilities are copied into a new collection, so later changes to the caller's
            // sequence do not affect this filter. An empty sequence gives an empty collection,
            // which means no capability filter.
            _serverCapabilities = new StringCollection(serverCapabilities.ToList());
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="queryApplicationsFilter">Object to make this instance equal to.</param>
        /// <remarks>
        /// Constructor that sets the properties as by-value copies of the properties of the specified source object.
        /// </remarks>
        public UAQueryApplicationsFilter([NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
            : this(
                queryApplicationsFilter.PassThroughNonNull(nameof(queryApplicationsFilter)).ApplicationName,
                queryApplicationsFilter.PassThroughNonNull(nameof(queryApplicationsFilter)).ApplicationUriString,
                queryApplicationsFilter.PassThroughNonNull(nameof(queryApplicationsFilter)).ProductUriString,
                queryApplicationsFilter.PassThroughNonNull(nameof(queryApplicationsFilter)).ApplicationTypes,
                    queryApplicationsFilter.PassThroughNonNull(nameof(queryApplicationsFilter)).ServerCapabilities)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">A <b>SerializationInfo</b> object to deserialize the data from.</param>
        /// <param name="context">A streaming context.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
        private UAQueryApplicationsFilter(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names here must match those written in GetObjectData. ApplicationUri and
            // ProductUri are stored under names without the String suffix.
            _applicationName = info.GetStringNotNull("ApplicationName");
            ApplicationTypes = (UAApplicationTypes) info.GetObjectNotNull("ApplicationTypes");
            _applicationUriString = info.GetStringNotNull("ApplicationUri");
            _productUriString = info.GetStringNotNull("ProductUri");
            // The deserialized collection is used directly instead of being copied, unlike in the
            // public constructors.
            _serverCapabilities = info.GetObjectNotNull<StringCollection>("ServerCapabilities");
        }

        /// <summary>
        /// Clone method. Returns a new instance of the similar object.
        /// </summary>
        /// <returns>The clone.</returns>
        /// <remarks>
        /// This method is same as the DeepClone method but returns an instance of the
        /// <see cref="Info"/> type, to satisfy ICloneable interface.
        /// </remarks>
        public override object Clone()
            => DeepClone();

        /// <summary>
        /// Serialization method.
        /// </summary>
        /// <param name="info">A <b>SerializationInfo</b> object to serialize the data to.</param>
        /// <param name="context">A streaming context.</param>
        public override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            // Argument checks
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first, so the base deserialization constructor can read its own
            // entries before this one reads the fields below.
            base.GetObjectData(info, context);
            info.AddValue("ApplicationName", ApplicationName);
            info.AddValue("ApplicationTypes", ApplicationTypes);
            info.AddValue("ApplicationUri", ApplicationUriString);
            info.AddValue("ProductUri", ProductUriString);
            // The collection object itself is stored, so it is serialized along with this filter.
            info.AddValue("ServerCapabilities", ServerCapabilities);
        }

        /// <summary>
        /// Returns a display string.
        /// </summary>
        /// <returns>Display string.</returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAQueryApplicationsFilter.DisplayString => ToString();

        /// <summary>
        /// Returns the type of this instance.
        /// </summary>
        /// <returns>The type of this instance.</returns>
        Type _UAQueryApplicationsFilter.GetType() => base.GetType();
        #endregion

        #region Public properties
        /// <summary>
        /// The <b>ApplicationName</b> of the Applications to return.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAQueryApplicationsFilter.ApplicationName
        {
            get => ApplicationName;
            // COM callers may pass null. It is turned into an empty string here, so the NotNull
            // property setter does not throw.
            set => ApplicationName = value ?? "";
        }

        /// <summary>
        /// The <b>ApplicationUri</b> string of the Servers to return.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAQueryApplicationsFilter.ApplicationUriString
        {
            get => ApplicationUriString;
            set => ApplicationUriString = value ?? "";
        }

        /// <summary>
        /// The <b>ProductUri</b> string of the Servers to return.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAQueryApplicationsFilter.ProductUriString
        {
            get => ProductUriString;
            set => ProductUriString = value ?? "";
        }

        /// <summary>
        /// The <b>ApplicationName</b> of the Applications to return.
        /// </summary>
        [NotNull]
        [DefaultValue("")]
        [Description("The ApplicationName of the Applications to return.")]
        [DisplayName("Application Name")]
        [Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version="
                             + "5.84.374.1"
                             + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.PropertyBehavior(true)]
        public string ApplicationName
        {
            get => _applicationName;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _applicationName = value;
            }
        }

        /// <summary>
        /// A mask indicating what types of applications are returned.
        /// </summary>
        [DefaultValue(UAApplicationTypes.None)]
        [Description("A mask indicating what types of applications are returned.")]
        [DisplayName("Application Types")]
        [Testing.PropertyBehavior(true)]
        public UAApplicationTypes ApplicationTypes { get; set; }

        /// <summary>
        /// The <b>ApplicationUri</b> of the Servers to return.
        /// </summary>
        [CanBeNull]
        [Description("The ApplicationUri of the Servers to return.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Application URI")]
        [Testing.PropertyBehavior(false)]
        public Uri ApplicationUri
        {
            // Reading this property parses the stored string each time. It returns null when the
            // string is not a valid URI, and the string itself is left as is.
            get => UriUtilities.SafeCreate(_applicationUriString);
            // Assigning null is ignored instead of clearing the value. The OriginalString is kept,
            // so the text round-trips exactly as the caller wrote it.
            set { if (value != null) _applicationUriString = value.OriginalString; }
        }

        /// <summary>
        /// The <b>ApplicationUri</b> string of the Servers to return.
        /// </summary>
        [NotNull]
        [DefaultValue("")]
        [Description("The ApplicationUri string of the Servers to return.")]
        [DisplayName("Application URI String")]
        [Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version="
                             + "5.84.374.1"
                             + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.PropertyBehavior(true)]
        public string ApplicationUriString
        {
            get => _applicationUriString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _applicationUriString = value;
            }
        }

        /// <summary>
        /// The <b>ProductUri</b> of the Servers to return.
        /// </summary>
        [CanBeNull]
        [Description("The ProductUri of the Servers to return.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Product URI")]
        [Testing.PropertyBehavior(false)]
        public Uri ProductUri
        {
            // Same parsing as ApplicationUri: null is returned for an unparsable string, and the
            // string itself is left as is.
            get => UriUtilities.SafeCreate(_productUriString);
            // Same as ApplicationUri: a null assignment leaves the current string unchanged.
            set { if (value != null) _productUriString = value.OriginalString; }
        }

        /// <summary>
        /// The <b>ProductUri</b> string of the Servers to return.
        /// </summary>
        [NotNull]
        [DefaultValue("")]
        [Description("The ProductUri string of the Servers to return.")]
        [DisplayName("Product URI String")]
        [Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version="
                             + "5.84.374.1"
                             + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.PropertyBehavior(true)]
        public string ProductUriString
        {
            get => _productUriString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _productUriString = value;
            }
        }

        /// <summary>
        /// List of Server capability filters. Only records with all of the specified server capabilities are returned.
        /// </summary>
        [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
        [DisplayName("Server Capabilities")]
        [Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version="
                + "5.84.374.1"
                + ", Culture=neutral, PublicKeyToken=6faddca41dacb409",
                "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        public StringCollection ServerCapabilities
        {
            get => _serverCapabilities;
            set
            {
                // This checks both the collection and each of its items for null. The collection
                // instance is stored, not copied, so the caller keeps shared access to it.
                Always.RequiresAllNotNull(value, nameof(value));
                _serverCapabilities = value;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Determines whether this instance and another specified UAQueryApplicationsFilter object have the same value.
        /// </summary>
        /// <param name="other">An UAQueryApplicationsFilter object to compare to this instance.</param>
        /// <returns>True if the value of the value parameter is the same as the value of this instance; otherwise, false.</returns>
        public bool Equals([CanBeNull] UAQueryApplicationsFilter other)
        {
            // ReSharper disable JoinDeclarationAndInitializer
            bool result;
            // ReSharper restore JoinDeclarationAndInitializer

            if (other == null)
                return false;

            // Base state is compared first, and each later check runs only while everything so far
            // matches.
            result = base.Equals(other);
            if (result)
                result = string.Equals(ApplicationName, other.ApplicationName);
            if (result)
                result = ApplicationTypes == other.ApplicationTypes;
            if (result)
                result = string.Equals(ApplicationUriString, other.ApplicationUriString);
            if (result)
                result = string.Equals(ProductUriString, other.ProductUriString);
            if (result)
                result = new StringSet(ServerCapabilities).SetEquals(other.ServerCapabilities);

            return result;
        }

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be UAQueryApplicationsFilter object, have the same value.
        /// </summary>
        /// <param name="obj">An UAQueryApplicationsFilter object to compare to this instance.</param>
        /// <returns>True if obj is an UAQueryApplicationsFilter object and its value is the same as this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            // An exact type match is required, so equality stays symmetric with derived instances.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAQueryApplicationsFilter)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // ApplicationTypes is not mixed into the hash. This stays consistent with Equals,
            // because equal objects still get equal hashes.
            var hash = base.GetHashCode();
            hash = (hash * 397) ^ ApplicationName.GetHashCode();
            hash = (hash * 397) ^ ApplicationUriString.GetHashCode();
            hash = (hash * 397) ^ ProductUriString.GetHashCode();
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            // ReSharper disable once HeuristicUnreachableCode
            if (ServerCapabilities != null) hash = (hash * 397) ^ ServerCapabilities.HashCodeOfElements(false);
            return hash;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Returns a value indicating whether the values of left and right are equal under
        /// value-type equality semantics.
        /// </summary>
        /// <param name="left">Object on left side of the == operator.</param>
        /// <param name="right">Object on right side of the == operator.</param>
        /// <returns>Result of the equality comparison. <c>true</c> if the objects are equal,
        /// <c>false</c> otherwise.</returns>
        public static bool operator ==(
            [CanBeNull] UAQueryApplicationsFilter left,
            [CanBeNull] UAQueryApplicationsFilter right)
        {
            // This calls the static object.Equals, which handles a null on either side and then
            // falls through to the Equals override above.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether the values of left and right are not equal under
        /// value-type equality semantics.
        /// </summary>
        /// <param name="left">Object on left side of the != operator.</param>
        /// <param name="right">Object on right side of the != operator.</param>
        /// <returns>Result of the equality comparison. <c>true</c> if the objects are not equal,
        /// <c>false</c> otherwise.</returns>
        public static bool operator !=(
            [CanBeNull] UAQueryApplicationsFilter left,
            [CanBeNull] UAQueryApplicationsFilter right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public constants, fields, enums, delegates, events
        /// <summary>
        /// Gets a new filter with all properties at their default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAQueryApplicationsFilter Empty => new UAQueryApplicationsFilter();
        #endregion

        #region Private trivial methods
        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        /// <returns>The clone.</returns>
        /// <remarks>
        /// This method is same as the Clone method but returns an instance of this class, rather than the
        /// <see cref="Info"/> type.
        /// </remarks>
        [NotNull]
        private UAQueryApplicationsFilter DeepClone()
            => new UAQueryApplicationsFilter(this);

        /// <summary>
        /// Ensures that the invariant condition(s) are true, otherwise throws an exception.
        /// </summary>
        /// <remarks>
        /// This method does nothing in release builds.
        /// </remarks>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion // Private Methods

        #region XML Serialization
        /// <summary>
        /// Reads the element content of this object from XML.
        /// </summary>
        /// <param name="reader">The XML reader to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Elements are read in the same fixed order in which WriteXmlElement writes them. An
            // element left out during writing falls back to its default here.
            ApplicationName = reader.ReadElementContentAsStringWithDefault("ApplicationName", XmlNs, "");
            ApplicationTypes = reader.ReadElementContentAsEnumWithDefault("ApplicationTypes", XmlNs, UAApplicationTypes.None);
            ApplicationUriString = reader.ReadElementContentAsStringWithDefault("ApplicationUri", XmlNs, "");
            ProductUriString = reader.ReadElementContentAsStringWithDefault("ProductUri", XmlNs, "");
            if (reader.IsStartElement("ServerCapabilities", XmlNs))
            {
                // The existing collection is cleared and refilled in place, so any caller holding
                // a reference to it sees the read values.
                ServerCapabilities.Clear();
                reader.ReadStartElement();
                // Every child element is read as a "string" item until the closing element is
                // reached. An empty ServerCapabilities element gives an empty collection.
                while (reader.IsStartElement())
                    ServerCapabilities.Add(reader.ReadElementContentAsString("string", XmlNs));
                reader.ReadEndElement();
            }
            else
                ServerCapabilities = new StringCollection();
        }

        /// <summary>
        /// Writes the element content of this object to XML.
        /// </summary>
        /// <param name="writer">The XML writer to write to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault("ApplicationName", XmlNs, ApplicationName, "");
            writer.WriteElementStringAsEnumWithDefault("ApplicationTypes", XmlNs, ApplicationTypes, UAApplicationTypes.None);
            writer.WriteElementStringWithDefault("ApplicationUri", XmlNs, ApplicationUriString, "");
            writer.WriteElementStringWithDefault("ProductUri", XmlNs, ProductUriString, "");
            // An empty collection is not written at all. The reader treats the missing element as
            // an empty collection, so the round trip still holds.
            if (ShouldSerializeServerCapabilities())
            {
                writer.WriteStartElement("ServerCapabilities", XmlNs);
                foreach (string capability in ServerCapabilities)
                    writer.WriteElementString("string", XmlNs, capability);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The XML namespace used for serialization of this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        /// <summary>
        /// Designer reset for the Uri property. It works through the string property, because the
        /// Uri setter ignores null.
        /// </summary>
        private void ResetApplicationUri()
            => ApplicationUriString = "";

        private void ResetProductUri()
            => ProductUriString = "";

        private void ResetServerCapabilities()
        {
            ServerCapabilities = new StringCollection();
        }


        /// <summary>
        /// Designer serialization follows the backing string, so an unparsable URI string is still
        /// kept.
        /// </summary>
        private bool ShouldSerializeApplicationUri()
            => !string.IsNullOrEmpty(ApplicationUriString);

        private bool ShouldSerializeProductUri()
            => !string.IsNullOrEmpty(ProductUriString);

        /// <summary>
        /// The XML writer also relies on this test to decide whether to write the
        /// ServerCapabilities element.
        /// </summary>
        private bool ShouldSerializeServerCapabilities()
            => ServerCapabilities.Count != 0;
        #endregion
    }
}
