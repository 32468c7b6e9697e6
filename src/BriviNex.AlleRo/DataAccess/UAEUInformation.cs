using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.DataAccess.ComTypes;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.DataAccess
{
    /// <summary>
    /// This structure contains information about the EngineeringUnits.
    /// </summary>
    /// <remarks>
    /// See OPC-UA specification for more details.
    /// </remarks>
#if !NETSTANDARD
    [Designable]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
#endif
    [Description("This structure contains information about the EngineeringUnits.")]
    [DisplayName("OPC-UA EU Information")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("2C6C44D7-7437-4F60-BF1C-5F783F4BDDCD")]
    [Instances(typeof(UAEUInformation))]
    [Instances("BriviNex.EasyOpcFactory.UA.DataAccess.UAEUInformationInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#if !NETSTANDARD
    [ComDefaultInterface(typeof(_UAEUInformation))]
#endif
    public sealed class UAEUInformation : Info
#if !NETSTANDARD
        , _UAEUInformation
#endif
    {
        #region Public constants

        /// <summary>
        /// Default Unit ID
        /// </summary>
        public const int DefaultUnitId = -1;

        #endregion

        #region Private fields

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _displayName;

        [NotNull]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _namespaceUriString;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public UAEUInformation()
            : this("", DefaultUnitId, "", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="namespaceUriString">
        /// Namespace URI string. Identifies the organization (company, standards organization) that defines
        /// the EUInformation.
        /// </param>
        /// <param name="unitId">
        /// Unique identifier for programmatic evaluation. A value of -1 indicates that the UnitId is not available.
        /// </param>
        /// <param name="displayName">
        /// The display name of the unit followed by the display name of the namespace URI.
        /// </param>
        /// <param name="description">
        /// Contains the full name of the unit.
        /// </param>
        public UAEUInformation(
            [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString,
            int unitId, [NotNull] string displayName, [NotNull] string description)
        {
            Always.RequiresNotNull(namespaceUriString, nameof(namespaceUriString));
            Always.RequiresNotNull(displayName, nameof(displayName));
            Always.RequiresNotNull(description, nameof(description));

            _namespaceUriString = namespaceUriString;
            UnitId = unitId;
            _displayName = displayName;
            _description = description;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="euInformation">An existing instance to be copied.</param>
        public UAEUInformation([NotNull] UAEUInformation euInformation)
            : this(Always.PassThroughNonNull(euInformation,nameof(euInformation)).NamespaceUriString,
                Always.PassThroughNonNull(euInformation,nameof(euInformation)).UnitId,
                Always.PassThroughNonNull(euInformation,nameof(euInformation)).DisplayName,
                Always.PassThroughNonNull(euInformation,nameof(euInformation)).Description)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [UsedImplicitly]
        private UAEUInformation([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            _description = info.GetStringNotNull("Description");
            _displayName = info.GetStringNotNull("DisplayName");
            _namespaceUriString = info.GetStringNotNull("NamespaceUriString");
            UnitId = info.GetInt32("UnitId");
        }

        #endregion

        #region Overloaded operators

        /// <summary>
        /// Determines whether two given instances are equal.
        /// </summary>
        /// <param name="left">The left parameter.</param>
        /// <param name="right">The right parameter.</param>
        public static bool operator ==([CanBeNull] UAEUInformation left, [CanBeNull] UAEUInformation right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two given instances are NOT equal.
        /// </summary>
        /// <param name="left">The left parameter.</param>
        /// <param name="right">The right parameter.</param>
        public static bool operator !=([CanBeNull] UAEUInformation left, [CanBeNull] UAEUInformation right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains the full name of the engineering unit such as ”hour” or ”meter per second”.
        /// </summary>
        /// <remarks>
        /// See OPC-UA specification for more details. This property is backed by a private field.
        /// </remarks>
        [DefaultValue("")]
        [DisplayName("Description")]
        [Description("Contains the full name of the engineering unit such as ”hour” or ”meter per second”.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Description
        {
            get { return _description; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _description = value;
            }
        }

        /// <summary>
        /// The display name of the engineering unit is typically the abbreviation of the engineering unit, e.g. ”h” for hour
        /// or ”m/s” for meter per second.
        /// </summary>
        /// <remarks>
        /// See OPC-UA specification for more details. This property is backed by a private field.
        /// </remarks>
        [DefaultValue("")]
        [DisplayName("Display Name")]
        [Description("The display name of the engineering unit is typically the abbreviation of the engineering unit, e.g. ”h” for hour or ”m/s” for meter per second.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _displayName = value;
            }
        }

        /// <summary>
        /// Namespace URI string. Identifies the organization (company, standards organization) that defines the EUInformation.
        /// </summary>
        [Description("Namespace URI string. Identifies the organization (company, standards organization) that defines the EUInformation.")]
        [DisplayName("Namespace URI")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [CanBeNull]
        public Uri NamespaceUri
        {
            get { return UriUtilities.SafeCreate(_namespaceUriString); }
            set
            {
                if (value is not null)
                {
                    _namespaceUriString = value.OriginalString;
                }
            }
        }

        /// <summary>
        /// Namespace URI string. Identifies the organization (company, standards organization) that defines the EUInformation.
        /// </summary>
        /// <remarks>
        /// See OPC-UA specification for more details. This property is backed by a private field.
        /// </remarks>
        [DefaultValue("")]
        [DisplayName("Namespace URI String")]
        [Description("Namespace URI string. Identifies the organization (company, standards organization) that defines the EUInformation.")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        public string NamespaceUriString
        {
            get { return _namespaceUriString; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _namespaceUriString = value;
            }
        }

        /// <summary>
        /// Identifier for programmatic evaluation.
        /// </summary>
        /// <remarks>
        /// See OPC-UA specification for more details.
        /// </remarks>
        [DefaultValue(DefaultUnitId)]
        [DisplayName("Unit ID")]
        [Description("Identifier for programmatic evaluation.")]
        [PropertyBehavior(true)]
        [ValidValue(-2)]
        [ValidValue(0)]
        [ValidValue(2)]
        [ValidValues(typeof(int))]
        public int UnitId { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEUInformation)obj);
        }

        /// <summary>
        /// Determines whether the specified instance is equal to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="T:UAEUInformation" /> to compare with the current instance.</param>
        /// <returns><b>true</b> if the specified instance is equal to the current instance; otherwise, <b>false</b>.</returns>
        public bool Equals([CanBeNull] UAEUInformation other)
        {
            if (other is null)
                return false;
            return NamespaceUriString == other.NamespaceUriString && UnitId == other.UnitId
                && DisplayName == other.DisplayName && Description == other.Description;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            return NamespaceUriString.GetHashCode() ^ UnitId.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [NotNull]
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Description) && string.IsNullOrEmpty(DisplayName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(NamespaceUriString) && string.IsNullOrEmpty(DisplayName))
            {
                return "";
            }

            if (!string.IsNullOrEmpty(DisplayName))
            {
                return DisplayName;
            }

            return Description;
        }

        /////////////////////////////////////////////////////////////////////////
        // ICloneable interface

        /// <summary>
        /// Creates new object which is an exact copy of the current one.
        /// </summary>
        /// <returns>A new object, which is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /////////////////////////////////////////////////////////////////////////
        // ISerializable interface

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Holds the serialized data for the object.</param>
        /// <param name="context">Describes the source and destination of the serialized data.</param>
        /// <exception cref="T:System.Security.Permissions.SecurityPermission">
        /// The immediate caller does not have infrastructure permission. Associated enumeration: <see cref="SecurityPermissionFlag.SerializationFormatter"/>
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("Description", Description);
            info.AddValue("DisplayName", DisplayName);
            info.AddValue("NamespaceUriString", NamespaceUriString);
            info.AddValue("UnitId", UnitId);
        }

        /////////////////////////////////////////////////////////////////////////
        // _UAEUInformation Interface

#if !NETSTANDARD

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEUInformation.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEUInformation.Description
        {
            get { return Description; }
            set { Description = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEUInformation.DisplayName
        {
            get { return DisplayName; }
            set { DisplayName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        string _UAEUInformation.NamespaceUriString
        {
            get { return NamespaceUriString; }
            set { NamespaceUriString = value ?? ""; }
        }

#endif

        /////////////////////////////////////////////////////////////////////////
        // Type Resolver Service

#if !NETSTANDARD

        Type _UAEUInformation.GetType()
        {
            return base.GetType();
        }

#endif

        /////////////////////////////////////////////////////////////////////////
        // XML Serialization

        /// <summary>
        /// Reads XML serialization element for this instance (after the opening tag and attributes).
        /// </summary>
        /// <param name="reader">XML node reader.</param>
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            base.ReadXmlElement(reader);
            NamespaceUriString = reader.ReadElementContentAsStringWithDefault("NamespaceUriString", XmlNs, "");
            UnitId = reader.ReadElementContentAsIntWithDefault("UnitId", XmlNs, DefaultUnitId);
            DisplayName = reader.ReadElementContentAsStringWithDefault("DisplayName", XmlNs, "");
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, "");
        }

        /// <summary>
        /// Writes XML serialization element for this instance (after the opening tag and attributes).
        /// </summary>
        /// <param name="writer">XML node writer.</param>
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault("NamespaceUriString", XmlNs, NamespaceUriString, "");
            writer.WriteElementStringAsIntWithDefault("UnitId", XmlNs, UnitId, DefaultUnitId);
            writer.WriteElementStringWithDefault("DisplayName", XmlNs, DisplayName, "");
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, "");
        }

        #endregion

        #region Private properties

        /// <summary>
        /// XML namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAEUInformation>(this);

        /// <summary>
        /// Returns a new instance of this type filled with data from this one by deep cloning all reference instances.
        /// </summary>
        [NotNull]
        private UAEUInformation DeepClone()
        {
            return new UAEUInformation(this);
        }

        #endregion

        #region Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region DataMember methods

        // ReSharper disable UnusedMember.Local

        private void ResetNamespaceUri()
        {
            NamespaceUriString = "";
        }

        private bool ShouldSerializeNamespaceUri()
        {
            return !string.IsNullOrEmpty(NamespaceUriString);
        }

        // ReSharper restore UnusedMember.Local

        #endregion
    }
}
