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
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;
using BriviNex.EasyOpc.UA.Discovery.Extensions;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Contains OPC UA application description.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAApplicationDescription))]
    [ComVisible(true)]
    [Description("Contains OPC UA application description.")]
    [Designable]
    [DisplayName("OPC-UA Application Description")]
    [Guid("229EE672-539C-4B2B-9334-3FF005CC1F6F")]
    [InheritTestersAttribute(false)]
    [InstancesAttribute("BriviNex.EasyOpcFactory.UA.Discovery.UAApplicationDescriptionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InstancesAttribute(typeof(UAApplicationDescription))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAApplicationDescription: Info, _UAApplicationDescription
    {
        #region Constants

        /// <summary>
        /// The default value of the <see cref="ApplicationType"/> property.
        /// </summary>
        public const UAApplicationTypes DefaultApplicationType = UAApplicationTypes.Server;

        #endregion

        #region UAApplicationDescription()

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationDescription"/> class.
        /// </summary>
        public UAApplicationDescription()
            : this(DefaultApplicationType, Array.Empty<string>(), "", "", "",
                "", "")
        {
        }

        #endregion

        #region UAApplicationDescription(UAApplicationDescription applicationDescription)

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationDescription"/> class
        /// from an existing <see cref="UAApplicationDescription"/> instance.
        /// </summary>
        /// <param name="applicationDescription">The existing <see cref="UAApplicationDescription"/> instance to copy values from.</param>
        public UAApplicationDescription([NotNull] UAApplicationDescription applicationDescription)
            : this(Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).ApplicationType,
                Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).DiscoveryUriStrings,
                Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).ApplicationName,
                Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).ProductUriString,
                Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).ApplicationUriString,
                Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).DiscoveryProfileUriString,
                Always.PassThroughNonNull(applicationDescription, nameof(applicationDescription)).GatewayServerUriString)
        {
        }

        #endregion

        #region Constructor - UAApplicationDescription(...)

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationDescription"/> class
        /// with specific values.
        /// </summary>
        /// <param name="discoveryUriStrings">The URL strings that can be used to reach the application, using discovery.</param>
        /// <param name="applicationName">A descriptive name for the application (not necessarily unique).</param>
        /// <param name="productUriString">Product URI. A unique identifier for the product.</param>
        /// <param name="applicationUriString">Application URI. A unique identifier for the application instance.</param>
        /// <param name="discoveryProfileUriString">A URL that identifies the discovery profile supported by the URLs provided.</param>
        /// <param name="gatewayServerUriString">The URI of the Gateway Server.</param>
        /// <param name="applicationType">The type of application.</param>
        public UAApplicationDescription(UAApplicationTypes applicationType, [NotNull] IEnumerable<string> discoveryUriStrings, [NotNull] string applicationName,
            [NotNull] string productUriString, [NotNull] string applicationUriString, [NotNull] string discoveryProfileUriString,
            [NotNull] string gatewayServerUriString)
        {
            Always.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
            Always.RequiresNotNull(applicationName, nameof(applicationName));
            Always.RequiresNotNull(productUriString, nameof(productUriString));
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            Always.RequiresNotNull(discoveryProfileUriString, nameof(discoveryProfileUriString));
            Always.RequiresNotNull(gatewayServerUriString, nameof(gatewayServerUriString));

            _applicationName = applicationName;
            ApplicationType = applicationType;
            _applicationUriString = applicationUriString;
            _discoveryProfileUriString = discoveryProfileUriString;
            _discoveryUriStrings = new StringCollection(discoveryUriStrings);
            _gatewayServerUriString = gatewayServerUriString;
            _productUriString = productUriString;
        }

        #endregion

        #region Constructor - UAApplicationDescription(SerializationInfo, StreamingContext)

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationDescription"/> class from serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> instance to populate with data. </param>
        /// <param name="context">The destination <see cref="StreamingContext"/> for this serialization. </param>
        protected UAApplicationDescription([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            _applicationName = info.GetStringNotNull(nameof(ApplicationName));
            ApplicationType = info.GetObject<UAApplicationTypes>(nameof(ApplicationType));
            _applicationUriString = info.GetStringNotNull(nameof(ApplicationUriString));
            _discoveryProfileUriString = info.GetStringNotNull(nameof(DiscoveryProfileUriString));
            _discoveryUriStrings = info.GetObjectNotNull<StringCollection>(nameof(DiscoveryUriStrings));
            _gatewayServerUriString = info.GetStringNotNull(nameof(GatewayServerUriString));
            _productUriString = info.GetStringNotNull(nameof(ProductUriString));
        }

        #endregion

        #region Equality Operators

        /// <summary>
        /// Checks that _left_ and _right_ are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAApplicationDescription left, [CanBeNull] UAApplicationDescription right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Checks that _left_ and _right_ are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAApplicationDescription left, [CanBeNull] UAApplicationDescription right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Property ApplicationName

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationName;

        /// <summary>
        /// A descriptive name for the application (not necessarily unique).
        /// </summary>
        [DefaultValue("")]
        [Description("A descriptive name for the application (not necessarily unique).")]
        [DisplayName("Application Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string ApplicationName
        {
            get => _applicationName;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _applicationName = value;
            }
        }

        #endregion

        #region Property ApplicationType

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAApplicationTypes _applicationType;

        /// <summary>
        /// The type of application.
        /// </summary>
        [Category("Communication")]
        [DefaultValue(DefaultApplicationType)]
        [Description("The type of application.")]
        [DisplayName("Application Type")]
        [PropertyBehavior(true)]
        public UAApplicationTypes ApplicationType
        {
            get => _applicationType;
            set
            {
                Always.Requires(value.IsPermittedCombination(), "The combination of application types is not permissible for an application");
                _applicationType = value;
            }
        }

        #endregion

        #region Property ApplicationUri

        /// <summary>
        /// Application URI. A unique identifier for the application instance.
        /// </summary>
        [CanBeNull]
        [Description("Application URI. A unique identifier for the application instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Application URI")]
        [PropertyBehavior(false)]
        public Uri ApplicationUri
        {
            get => UriUtilities.SafeCreate(_applicationUriString);
            set
            {
                if (value is not null)
                    _applicationUriString = value.OriginalString;
            }
        }

        #endregion

        #region Property ApplicationUriString

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationUriString;

        /// <summary>
        /// Application URI string. A unique identifier for the application instance.
        /// </summary>
        [Category("Identification")]
        [DefaultValue("")]
        [Description("Application URI string. A unique identifier for the application instance.")]
        [DisplayName("Application URI String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string ApplicationUriString
        {
            get => _applicationUriString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _applicationUriString = value;
            }
        }

        #endregion

        #region Property DiscoveryProfileUri

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [CanBeNull]
        [Description("A URI that identifies the discovery profile supported by the URLs provided.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Discovery Profile URI")]
        [PropertyBehavior(false)]
        public Uri DiscoveryProfileUri
        {
            get => UriUtilities.SafeCreate(_discoveryProfileUriString);
            set
            {
                if (value is not null)
                    _discoveryProfileUriString = value.OriginalString;
            }
        }

        #endregion

        #region Property DiscoveryProfileUriString

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _discoveryProfileUriString;

        /// <summary>
        /// A URI string that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [DefaultValue("")]
        [Description("A URI string that identifies the discovery profile supported by the URLs provided.")]
        [DisplayName("Discovery Profile URI String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string DiscoveryProfileUriString
        {
            get => _discoveryProfileUriString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _discoveryProfileUriString = value;
            }
        }

        #endregion

        #region Property DiscoveryUriStrings

        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StringCollection _discoveryUriStrings;

        /// <summary>
        /// The URL strings that can be used to reach the application, using discovery.
        /// </summary>
        [Category("Communication")]
        [Description("The URL strings that can be used to reach the application, using discovery.")]
        [DisplayName("Discovery URI Strings")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection DiscoveryUriStrings
        {
            get => _discoveryUriStrings;
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                _discoveryUriStrings = value;
            }
        }

        #endregion

        #region Property GatewayServerUri

        /// <summary>
        /// The URI of the Gateway Server.
        /// </summary>
        [CanBeNull]
        [Description("The URI of the Gateway Server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Gateway Server URI")]
        [PropertyBehavior(false)]
        public Uri GatewayServerUri
        {
            get => UriUtilities.SafeCreate(_gatewayServerUriString);
            set
            {
                if (value is not null)
                    _gatewayServerUriString = value.OriginalString;
            }
        }

        #endregion

        #region Property GatewayServerUriString

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _gatewayServerUriString;

        /// <summary>
        /// The URI string of the Gateway Server.
        /// </summary>
        [DefaultValue("")]
        [Description("The URI string of the Gateway Server.")]
        [DisplayName("Gateway Server URI String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string GatewayServerUriString
        {
            get => _gatewayServerUriString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _gatewayServerUriString = value;
            }
        }

        #endregion

        #region Property ProductUri

        /// <summary>
        /// Product URI. A unique identifier for the product.
        /// </summary>
        [CanBeNull]
        [Description("Product URI. A unique identifier for the product.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Product URI")]
        [PropertyBehavior(false)]
        public Uri ProductUri
        {
            get => UriUtilities.SafeCreate(_productUriString);
            set
            {
                if (value is not null)
                    _productUriString = value.OriginalString;
            }
        }

        #endregion

        #region Property ProductUriString

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _productUriString;

        /// <summary>
        /// Product URI string. A unique identifier for the product.
        /// </summary>
        [DefaultValue("")]
        [Description("Product URI string. A unique identifier for the product.")]
        [DisplayName("Product URI String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string ProductUriString
        {
            get => _productUriString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _productUriString = value;
            }
        }

        #endregion

        #region Equals(), GetHashCode()

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="UAApplicationDescription"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="UAApplicationDescription"/>.</param>
        /// <returns>
        /// true if the specified <see cref="Object"/> is equal to the current
        /// <see cref="UAApplicationDescription"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAApplicationDescription)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAApplicationDescription"/> is equal to the current
        /// <see cref="UAApplicationDescription"/>.
        /// </summary>
        /// <param name="other">The <see cref="UAApplicationDescription"/> to compare
        /// with the current <see cref="UAApplicationDescription"/>.</param>
        /// <returns>
        /// true if the specified <see cref="UAApplicationDescription"/> is equal to the current
        /// <see cref="UAApplicationDescription"/>; otherwise, false.
        /// </returns>
        public bool Equals([CanBeNull] UAApplicationDescription other)
        {
            if (other is null)
                return false;
            return String.Equals(ApplicationName, other.ApplicationName) && ApplicationType == other.ApplicationType &&
                   String.Equals(ApplicationUriString, other.ApplicationUriString) && String.Equals(DiscoveryProfileUriString, other.DiscoveryProfileUriString) &&
                   DiscoveryUriStrings.SequenceEqual(other.DiscoveryUriStrings) && String.Equals(GatewayServerUriString, other.GatewayServerUriString) &&
                   String.Equals(ProductUriString, other.ProductUriString);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="UAApplicationDescription"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int result;
                result = ProductUriString.GetHashCode();
                result = (result*397) ^ DiscoveryProfileUriString.GetHashCode();
                result = (result*397) ^ DiscoveryUriStrings.HashCodeOfElements();
                result = (result*397) ^ ApplicationUriString.GetHashCode();
                result = (result*397) ^ (int) ApplicationType;
                result = (result*397) ^ ApplicationName.GetHashCode();
                return result;
            }
        }

        #endregion

        #region Overridden Object Methods

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="UAApplicationDescription"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="UAApplicationDescription"/>.
        /// </returns>
        public override string ToString()
        {
            return $"{ApplicationType}: \"{ApplicationName}\"";
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue(nameof(ApplicationName), ApplicationName);
            info.AddValue(nameof(ApplicationType), ApplicationType);
            info.AddValue(nameof(ApplicationUriString), ApplicationUriString);
            info.AddValue(nameof(DiscoveryProfileUriString), DiscoveryProfileUriString);
            info.AddValue(nameof(DiscoveryUriStrings), DiscoveryUriStrings);
            info.AddValue(nameof(GatewayServerUriString), GatewayServerUriString);
            info.AddValue(nameof(ProductUriString), ProductUriString);
        }

        #endregion

        #region _UAApplicationDescription Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationDescription.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationDescription.ApplicationName
        {
            get => ApplicationName;
            set => ApplicationName = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationDescription.ApplicationUriString
        {
            get => ApplicationUriString;
            set => ApplicationUriString = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationDescription.DiscoveryProfileUriString
        {
            get => DiscoveryProfileUriString;
            set => DiscoveryProfileUriString = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationDescription.GatewayServerUriString
        {
            get => GatewayServerUriString;
            set => GatewayServerUriString = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationDescription.ProductUriString
        {
            get => ProductUriString;
            set => ProductUriString = value ?? "";
        }

        Type _UAApplicationDescription.GetType() => base.GetType();

        #endregion

        #region XmlNs

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region DeepClone()

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        [NotNull]
        private UAApplicationDescription DeepClone()
        {
            return new UAApplicationDescription(this);
        }

        #endregion

        #region ReadXmlElement(), WriteXmlElement()

        /// <summary>
        /// Reads the XML representation of the object from given XML reader.
        /// </summary>
        /// <param name="reader">The XML reader to read the data from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);

            ApplicationName = reader.ReadElementContentAsStringWithDefault("ApplicationName", XmlNs, "");
            ApplicationType = reader.ReadElementContentAsEnumWithDefault("ApplicationType", XmlNs, DefaultApplicationType);
            ApplicationUriString = reader.ReadElementContentAsStringWithDefault("ApplicationUriString", XmlNs, "");
            DiscoveryProfileUriString = reader.ReadElementContentAsStringWithDefault("DiscoveryProfileUriString", XmlNs, "");
            if (reader.IsStartElement("DiscoveryUriStrings", XmlNs))
            {
                DiscoveryUriStrings.Clear();
                reader.ReadStartElement();
                while (reader.IsStartElement())
                {
                    DiscoveryUriStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
                }
                reader.ReadEndElement();
            }
            else
            {
                DiscoveryUriStrings = new StringCollection();
            }
            GatewayServerUriString = reader.ReadElementContentAsStringWithDefault("GatewayServerUriString", XmlNs, "");
            ProductUriString = reader.ReadElementContentAsStringWithDefault("ProductUriString", XmlNs, "");
        }

        /// <summary>
        /// Writes the XML representation of the object to given XML writer.
        /// </summary>
        /// <param name="writer">The XML writer to write the data to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            writer.WriteElementStringWithDefault("ApplicationName", XmlNs, ApplicationName, "");
            writer.WriteElementStringAsEnumWithDefault("ApplicationType", XmlNs, ApplicationType, DefaultApplicationType);
            writer.WriteElementStringWithDefault("ApplicationUriString", XmlNs, ApplicationUriString, "");
            writer.WriteElementStringWithDefault("DiscoveryProfileUriString", XmlNs, DiscoveryProfileUriString, "");
            if (ShouldSerializeDiscoveryUriStrings())
            {
                writer.WriteStartElement("DiscoveryUriStrings", XmlNs);
                foreach (var s in DiscoveryUriStrings)
                {
                    writer.WriteElementString("string", XmlNs, s);
                }
                writer.WriteEndElement();
            }
            writer.WriteElementStringWithDefault("GatewayServerUriString", XmlNs, GatewayServerUriString, "");
            writer.WriteElementStringWithDefault("ProductUriString", XmlNs, ProductUriString, "");
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            #if CS8
            #pragma warning disable CS0184
            #endif
            #pragma warning disable 162
            Debug.Assert(ApplicationType.IsPermittedCombination(), "The combination of application types is not permissible for an application");
            #pragma warning restore 162
            #if CS8
            #pragma warning restore CS0184
            #endif
        }
        #endregion

        #region ShouldSerialize**/Reset** Methods

        private void ResetApplicationUri() => ApplicationUriString = "";
        private bool ShouldSerializeApplicationUri() => !String.IsNullOrEmpty(ApplicationUriString);

        private void ResetDiscoveryProfileUri() => DiscoveryProfileUriString = "";
        private bool ShouldSerializeDiscoveryProfileUri() => DiscoveryProfileUriString != "";

        private void ResetDiscoveryUriStrings() => DiscoveryUriStrings = new StringCollection();
        private bool ShouldSerializeDiscoveryUriStrings() => DiscoveryUriStrings.Count != 0;

        private void ResetGatewayServerUri() => GatewayServerUriString = "";
        private bool ShouldSerializeGatewayServerUri() => !String.IsNullOrEmpty(GatewayServerUriString);

        private void ResetProductUri() => ProductUriString = "";
        private bool ShouldSerializeProductUri() => !String.IsNullOrEmpty(ProductUriString);

        #endregion
    }
}
