/*
 * Holds what is known about one certificate type: its node id, an optional base type id, its name,
 * its display name and an abstract flag. An instance can be built from explicit values, copied
 * from another instance, read from a node tree position, or restored from binary serialization or
 * XML. MinimumRsaKeySize and Title are computed on each read from the stored id and name, and are
 * never stored. The COM interface passes through to the public properties and turns null strings
 * into empty ones. Equality compares every stored property, while the hash uses only
 * CertificateTypeId.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using JetBrains.Annotations;
using _ComTypes = BriviNex.EasyOpc.UA.Application.ComTypes._UACertificateTypeElement;
using _This = BriviNex.EasyOpc.UA.Application.UACertificateTypeElement;

namespace BriviNex.EasyOpc.UA.Application
{
    #region Public classes

    /// <summary>
    /// Contains information gathered about an OC UA certificate type.
    /// </summary>
    [Designable]
    [Serializable]
    [DefaultProperty("DisplayName")]
    [Description("Contains information gathered about an OC UA certificate type.")]
    [DisplayName("OPC-UA Certificate Type Element")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Guid("5D0E1B0E-4495-458F-A6E3-0A4168AE4B4E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ComTypes))]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UACertificateTypeElement : Info, _ComTypes
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public UACertificateTypeElement()
            : this(UANodeId.Null, null, "", false, "")
        {
        }

        /// <summary>
        /// Initializes a new instance of this class and copies properties from another specified instance.
        /// </summary>
        public UACertificateTypeElement([NotNull] UACertificateTypeElement certificateTypeElement)
            : this(Always.PassThroughNonNull(certificateTypeElement, nameof(certificateTypeElement)).CertificateTypeId,
            Always.PassThroughNonNull(certificateTypeElement, nameof(certificateTypeElement)).BaseCertificateTypeId,
            Always.PassThroughNonNull(certificateTypeElement, nameof(certificateTypeElement)).Name,
            Always.PassThroughNonNull(certificateTypeElement, nameof(certificateTypeElement)).IsAbstract,
            Always.PassThroughNonNull(certificateTypeElement, nameof(certificateTypeElement)).DisplayName)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class with explicitly specified properties.
        /// </summary>
        public UACertificateTypeElement([NotNull] UANodeId certificateTypeId, [CanBeNull] UANodeId baseCertificateTypeId,
            [NotNull] string name, bool isAbstract, [NotNull] string displayName)
        {
            // Only the three required values are checked; a null baseCertificateTypeId is allowed
            // and means the type has no base type.
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(displayName, nameof(displayName));

            // The checked values are written straight to the backing fields, so the setters do not
            // repeat the null checks.
            BaseCertificateTypeId = baseCertificateTypeId;
            _certificateTypeId = certificateTypeId;
            _displayName = displayName;
            _name = name;
            IsAbstract = isAbstract;
        }

        /// <summary>
        /// Initializes a new instance with its properties filled from the specified node tree position.
        /// </summary>
        public UACertificateTypeElement([NotNull] Graphs.UANodeTreePosition nodeTreePosition)
        {
            // The parent position supplies the base type id, so a position with no parent gives a
            // null BaseCertificateTypeId. IsAbstract is never set here and stays false.
            Always.RequiresNotNull(nodeTreePosition, nameof(nodeTreePosition));

            BaseCertificateTypeId = nodeTreePosition.ParentPosition?.NodeId;
            _certificateTypeId = nodeTreePosition.NodeId;
            _displayName = nodeTreePosition.DisplayName;
            _name = nodeTreePosition.BrowseName.Name;
        }

        /// <summary>
        /// Initializes a new instance with its properties filled from the serialization data.
        /// </summary>
        private UACertificateTypeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // BaseCertificateTypeId is the one value read with GetObject rather than a NotNull
            // variant, because it may be null. Each key must match the name written in
            // GetObjectData.
            BaseCertificateTypeId = info.GetObject<UANodeId>(nameof(BaseCertificateTypeId));
            _certificateTypeId = info.GetObjectNotNull<UANodeId>(nameof(CertificateTypeId));
            _displayName = info.GetStringNotNull(nameof(DisplayName));
            IsAbstract = info.GetBoolean(nameof(IsAbstract));
            _name = info.GetStringNotNull(nameof(Name));
        }

        /// <summary>
        /// Checks that the three required fields are non-null. Debug.Assert only acts in builds
        /// that define DEBUG.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_certificateTypeId != null);
            Debug.Assert(_displayName != null);
            Debug.Assert(_name != null);
        }

        #region Public operators

        /// <summary>
        /// Test value for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] _This left, [CanBeNull] _This right)
        {
            // The static object.Equals returns true for the same reference or two nulls and false
            // when just one side is null. Otherwise it calls the overridden Equals below.
            return Equals(left, right);
        }

        /// <summary>
        /// Test value for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] _This left, [CanBeNull] _This right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The node Id of the base certificate type, if there is one.
        /// </summary>
        [DefaultValue(null)]
        [Description("The node Id of the base certificate type, if there is one.")]
        [Display(AutoGenerateField = true, Order = 101, ShortName = "Base Certificate Type Id")]
        [DisplayName("Base Certificate Type Id")]
        [PropertyBehavior(true)]
        public UANodeId BaseCertificateTypeId { get; set; }

        /// <summary>
        /// The node Id of the certificate type.
        /// </summary>
        [Description("The node Id of the certificate type.")]
        [Display(AutoGenerateField = true, Order = 102, ShortName = "Certificate Type Id")]
        [DisplayName("Certificate Type Id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UANodeId CertificateTypeId
        {
            get
            {
                return _certificateTypeId;
            }
            set
            {
                // Null is rejected here just as in the constructors, so _certificateTypeId stays
                // non-null after construction.
                _certificateTypeId = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// The display name of the certificate type.
        /// </summary>
        [DefaultValue("")]
        [Description("The display name of the certificate type.")]
        [Display(AutoGenerateField = true, Order = 103, ShortName = "Display Name")]
        [DisplayName("Display Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                // A null display name throws; COM callers cannot hit this because their setter
                // maps null to "".
                _displayName = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// The minimum RSA key size.
        /// </summary>
        [ColumnDisplay(MaximumWidth = 11)]
        [DefaultValue(0)]
        [Description("The minimum RSA key size.")]
        [Display(AutoGenerateField = true, Order = 202, ShortName = "Minimum RSA Key Size")]
        [DisplayName("Minimum RSA Key Size")]
        public int MinimumRsaKeySize
        {
            get
            {
                // The size is derived only from the type id, using two well-known ids. For
                // example, RsaSha256ApplicationCertificateType gives 2048.
                if (CertificateTypeId == UACertificateTypeIds.RsaMinApplicationCertificateType)
                {
                    return 1024;
                }

                if (CertificateTypeId == UACertificateTypeIds.RsaSha256ApplicationCertificateType)
                {
                    return 2048;
                }

                // Every other id, including UANodeId.Null and any abstract type, gives 0, which
                // matches the DefaultValue(0) attribute.
                return 0;
            }
        }

        /// <summary>
        /// The name of the certificate type.
        /// </summary>
        [DefaultValue("")]
        [Description("The name of the certificate type.")]
        [Display(AutoGenerateField = true, Order = 104, ShortName = "Name")]
        [DisplayName("Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // A null name throws; the COM setter maps null to "" before this point.
                _name = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Indicates that the certificate type is abstract.
        /// </summary>
        [ColumnDisplay(MaximumWidth = 8)]
        [DefaultValue(false)]
        [Description("Indicates that the certificate type is abstract.")]
        [Display(AutoGenerateField = true, Order = 105, ShortName = "Is Abstract")]
        [DisplayName("Is Abstract")]
        [PropertyBehavior(true)]
        public bool IsAbstract { get; set; }

        /// <summary>
        /// Short text suitable for certificate type selection by the user.
        /// </summary>
        [DefaultValue("")]
        [Description("Short text suitable for certificate type selection by the user.")]
        [Display(AutoGenerateField = true, Order = 201, ShortName = "Title")]
        [DisplayName("Title")]
        public string Title
        {
            get
            {
                // Recomputed on every read from CertificateTypeId and Name. The property has no
                // setter and takes part in neither serialization nor equality.
                return UACertificateTypeIds.GetTitle(CertificateTypeId, Name);
            }
        }

        #endregion

        #region Public methods (including getters and setters of properties)

        /// <summary>
        /// Returns a value indicating whether this instance is equal to the specified object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly; the class is sealed, so any other type gives
            // false.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The private typed overload can assume a non-null argument of this type, because of
            // the checks above.
            return Equals((UACertificateTypeElement)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type
        /// </summary>
        public override int GetHashCode()
        {
            // Only CertificateTypeId feeds the hash, so instances that are equal under Equals
            // share a hash. Instances that differ only in other properties collide.
            // CertificateTypeId has a public setter, so changing it while the instance is a key in
            // a hashed collection changes the key's hash.
            return CertificateTypeId.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // A default-constructed instance has an empty display name, so it returns "".
            return DisplayName;
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // Goes through the copy constructor. The UANodeId objects are passed along as they
            // are, so the copy refers to the same node id objects.
            return DeepClone();
        }

        /// <summary>
        /// Gets the data that is needed to serialize the target object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, then one entry per stored property. These keys are
            // the ones the private serialization constructor reads back.
            Always.RequiresNotNull(info, nameof(info));
            // Overridden
            base.GetObjectData(info, context);
            // Added
            info.AddValue(nameof(BaseCertificateTypeId), BaseCertificateTypeId);
            info.AddValue(nameof(CertificateTypeId), CertificateTypeId);
            info.AddValue(nameof(DisplayName), DisplayName);
            info.AddValue(nameof(IsAbstract), IsAbstract);
            info.AddValue(nameof(Name), Name);
        }

        #endregion

        #region Explicit interface implementations

        #region _UACertificateTypeElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.DisplayString
        {
            get
            {
                // COM clients get the same text as ToString, which is the DisplayName.
                return ToString();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.DisplayName
        {
            get
            {
                return DisplayName;
            }
            set
            {
                // Null from COM becomes "", which keeps the public setter's null check from
                // throwing.
                DisplayName = value ?? "";
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.Name
        {
            get
            {
                return Name;
            }
            set
            {
                // Null from COM becomes "", for the same reason as for DisplayName.
                Name = value ?? "";
            }
        }

        Type _ComTypes.GetType()
        {
            // COM clients get the type from the base implementation, the same one returned to .NET
            // callers.
            return base.GetType();
        }

        #endregion

        #endregion

        #region Protected and internal methods

        /// <summary>
        /// Read the specified XML element.
        /// </summary>
        /// <param name="reader">
        /// The XmlReader object to read from.
        /// </param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Default
            base.ReadXmlElement(reader);
            // Added
            BaseCertificateTypeId = reader.Deserialize<UANodeId>(nameof(BaseCertificateTypeId), XmlNs);
            // The reads run in the same order as the writes in WriteXmlElement. Each default here
            // (UANodeId.Null, "", false, "") equals the default passed there, so a missing element
            // restores the default value.
            CertificateTypeId = reader.DeserializeWithDefault(nameof(CertificateTypeId), XmlNs, UANodeId.Null);
            DisplayName = reader.ReadElementContentAsStringWithDefault(nameof(DisplayName), XmlNs, "");
            IsAbstract = reader.ReadElementContentAsBooleanWithDefault(nameof(IsAbstract), XmlNs, false);
            Name = reader.ReadElementContentAsStringWithDefault(nameof(Name), XmlNs, "");
        }

        /// <summary>
        /// Write the specified XML element
        /// </summary>
        /// <param name="writer">
        /// The XMLWriter object to write into.
        /// </param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Default
            base.WriteXmlElement(writer);
            // Added
            writer.SerializeIfNotNull(nameof(BaseCertificateTypeId), XmlNs, BaseCertificateTypeId);
            // The element order and the defaults here must stay matched with ReadXmlElement.
            // BaseCertificateTypeId goes through SerializeIfNotNull because it may be null.
            writer.SerializeWithDefault(nameof(CertificateTypeId), XmlNs, CertificateTypeId, UANodeId.Null);
            writer.WriteElementStringWithDefault(nameof(DisplayName), XmlNs, DisplayName, "");
            writer.WriteElementStringAsBooleanWithDefault(nameof(IsAbstract), XmlNs, IsAbstract, false);
            writer.WriteElementStringWithDefault(nameof(Name), XmlNs, Name, "");
        }

        #endregion

        #region Non-public and internal properties

        /// <summary>
        /// Computed from the data contract namespace of this type. Every element read and written
        /// by this class uses this namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UACertificateTypeElement>(this);

        #endregion

        #region Non-public and internal methods

        [NotNull]
        private UACertificateTypeElement DeepClone()
        {
            // The copy constructor copies each of the five stored properties.
            return new UACertificateTypeElement(this);
        }

        /// <summary>
        /// Base data is compared first, then each stored property. String properties use string ==,
        /// which compares the values ordinally; node ids are compared with the == operator of
        /// UANodeId.
        /// </summary>
        private bool Equals([NotNull] UACertificateTypeElement other)
        {
            return
                base.Equals(other)
                && BaseCertificateTypeId == other.BaseCertificateTypeId
                && CertificateTypeId == other.CertificateTypeId
                && DisplayName == other.DisplayName
                && IsAbstract == other.IsAbstract
                && Name == other.Name
                ;
        }

        /// <summary>
        /// The component model finds ResetCertificateTypeId and ShouldSerializeCertificateTypeId by
        /// naming convention. The pair defines UANodeId.Null as the default, since this property
        /// has no DefaultValue attribute.
        /// </summary>
        private void ResetCertificateTypeId()
        {
            CertificateTypeId = UANodeId.Null;
        }

        private bool ShouldSerializeCertificateTypeId()
        {
            // The property is persisted only when the id is not the null node id, the same value
            // that ResetCertificateTypeId restores.
            return !CertificateTypeId.IsNull;
        }

        #endregion

        /// <summary>
        /// Backing store for the <see cref="CertificateTypeId"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeId _certificateTypeId;

        /// <summary>
        /// Backing store of the <see cref="DisplayName"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _displayName;

        /// <summary>
        /// Backing store of the <see cref="Name"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;
    }

    #endregion
}
