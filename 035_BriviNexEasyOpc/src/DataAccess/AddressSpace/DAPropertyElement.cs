using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
#pragma warning disable 0660, 0661
    /// <summary>
    /// Contains information gathered about an OPC property.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("33FF8F12-EF7B-4C54-9467-579C6ABC3EB0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAPropertyElement))]
    [ComVisible(true)]
    [Description("Contains information gathered about an OPC property.")]
    [KnownType(typeof(DAPropertyId))]
    [KnownType(typeof(VarType))]
    [Designable]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DAPropertyElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    public sealed class DAPropertyElement: Info, _DAPropertyElement, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class
        /// (ready for deserialization, or pushing to a LINQ).
        /// </summary>
        public DAPropertyElement():
            this(new DAPropertyId(), DefaultQualifiedName, new VarType(), "", "", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyElement">An instance of <see cref="DAPropertyElement"/>
        /// to copy data from.</param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAPropertyElement([NotNull] DAPropertyElement propertyElement):
            this(new DAPropertyId(propertyElement.PropertyId),
            new XmlQualifiedName(propertyElement.QualifiedName.Name, propertyElement.QualifiedName.Namespace),
            new VarType(propertyElement.DataType), propertyElement.Description, propertyElement.ItemId, propertyElement.ItemPath)
        {
            // This body runs only after the chained constructor has built the copy. The copy gets
            // new DAPropertyId, XmlQualifiedName and VarType objects, so later changes to those on
            // the source do not show through. The strings are shared, which is harmless because
            // strings are immutable.
            ContractUtils.RequiresNotNull(propertyElement, "propertyElement");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyId">Property ID for this property.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Description of this property.</param>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] VarType dataType, [NotNull] string description):
            this(propertyId, DefaultQualifiedName, dataType, description, "", "")
        {
            // Body checks in the chaining constructors run after the delegated constructor has
            // already checked and assigned the same values. They repeat the preconditions so each
            // public overload states its own contract.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyId">Property ID for this property.</param>
        /// <param name="qualifiedNameString">Qualified name represented as string.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Description of this property.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString,
            [NotNull] VarType dataType, [NotNull] string description):
            this(propertyId, DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description)
        {
            // The string is parsed into an XmlQualifiedName in the chained call, before this body
            // runs.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyId">Property ID for this property.</param>
        /// <param name="qualifiedName">Qualified name of the property.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Description of this property.</param>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName,
            [NotNull] VarType dataType, [NotNull] string description):
            this(propertyId, qualifiedName, dataType, description, "", "")
        {
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyId">Property ID for this property.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Textual description of this property.</param>
        /// <param name="itemId">Item ID that can be used to access this property.</param>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId):
            this(propertyId, DefaultQualifiedName, dataType, description, itemId, "")
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyId">Property ID for this property.</param>
        /// <param name="qualifiedNameString">Qualified name represented as string.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Text description of this property.</param>
        /// <param name="itemId">Item ID that can be used to access this property.</param>
        /// <param name="itemPath">Item path that can be used to access this property (relevant only to XML-DA, or null for proxy/server default item path).</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString,
            [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath):
            this(propertyId, DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description, itemId, itemPath)
        {
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="propertyId">Property ID for this property.</param>
        /// <param name="qualifiedName">Qualified name of the property.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Text description of this property.</param>
        /// <param name="itemId">Item ID that can be used to access this property.</param>
        /// <param name="itemPath">Item path that can be used to access this property (relevant only to XML-DA, or null for proxy/server default item path).</param>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName,
            [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath)
        {
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");

            // Only this constructor assigns the fields, and every other public constructor ends up
            // here. The checks in a chaining constructor's body run after this one returns, so the
            // checks above are what actually reject null arguments first.
            PropertyId = propertyId;
            QualifiedName = qualifiedName;
            DataType = dataType;
            Description = description;
            ItemId = itemId;
            ItemPath = itemPath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="qualifiedNameString">Qualified name represented as string.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Textual description of this property.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] string qualifiedNameString, [NotNull] VarType dataType, [NotNull] string description):
            this(DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description)
        {
            // There is no property ID here, so the element gets a fresh DefaultPropertyId.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="qualifiedName">Qualified name of the property.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Textual description of this property.</param>
        public DAPropertyElement([NotNull] XmlQualifiedName qualifiedName, [NotNull] VarType dataType, [NotNull] string description):
            this(DefaultPropertyId, qualifiedName, dataType, description, "", "")
        {
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement"/> class.
        /// </summary>
        /// <param name="qualifiedNameString">Qualified name represented as string.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Text description of this property.</param>
        /// <param name="itemId">Item ID that can be used to access this property.</param>
        /// <param name="itemPath">Item path that can be used to access this property (relevant only to XML-DA, or null for proxy/server default item path).</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] string qualifiedNameString, [NotNull] VarType dataType, [NotNull] string description,
            [NotNull] string itemId, [NotNull] string itemPath):
            this(DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description, itemId, itemPath)
        {
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElement" /> class.
        /// </summary>
        /// <param name="qualifiedName">Qualified name of the property.</param>
        /// <param name="dataType">Data type for this property.</param>
        /// <param name="description">Text description of this property.</param>
        /// <param name="itemId">Item ID that can be used to access this property.</param>
        /// <param name="itemPath">Item path that can be used to access this property (relevant only to XML-DA, or null for proxy/server default item path).</param>
        public DAPropertyElement([NotNull] XmlQualifiedName qualifiedName, [NotNull] VarType dataType,
            [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath):
            this(DefaultPropertyId, qualifiedName, dataType, description, itemId, itemPath)
        {
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
        }

        // This is the binary deserialization constructor, reached through ISerializable. The keys
        // read here must match those written in GetObjectData exactly, or the field fails to load.
        private DAPropertyElement([NotNull] SerializationInfo info, StreamingContext context):
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            DataType = (VarType) info.GetValue("DataType", typeof(VarType));
            // A stream that stored null for these strings is mapped to the empty-string defaults,
            // so the non-null field invariants still hold after loading.
            Description = info.GetString("Description") ?? DefaultDescription;
            ItemId = info.GetString("ItemId") ?? DefaultItemId;
            ItemPath = info.GetString("ItemPath") ?? DefaultItemPath;
            PropertyId = (DAPropertyId) info.GetValue("PropertyId", typeof(DAPropertyId));
            // A missing qualified name becomes XmlQualifiedName.Empty. DataType and PropertyId get
            // no such fallback.
            QualifiedName = (XmlQualifiedName) info.GetValue("QualifiedName", typeof(XmlQualifiedName)) ?? DefaultQualifiedName;
        }

        #endregion

        #region Default Values

        [NotNull]
        public static VarType DefaultDataType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                // A new instance on every call means no caller can change a shared default that
                // other elements compare against.
                return new VarType();
            }
        }

        [NotNull]
        public static DAPropertyId DefaultPropertyId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyId>();
                return new DAPropertyId();
            }
        }

        [NotNull]
        public static XmlQualifiedName DefaultQualifiedName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();
                // XmlQualifiedName.Empty is one shared instance with an empty name and namespace.
                return XmlQualifiedName.Empty;
            }
        }

        #endregion

        #region Utilities

        // These empty-string defaults stand in for null. The XML writer uses them to decide
        // whether an element is omitted, and the COM setters use them to replace null.
        public const string DefaultDescription = "";
        public const string DefaultItemId = "";
        public const string DefaultItemPath = "";
        public const string DefaultName = "";
        public const string DefaultQualifiedNameString = "";

        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] DAPropertyElement propertyElement1,
            [CanBeNull] DAPropertyElement propertyElement2)
        {
            // This also covers both sides being null, which counts as equal.
            if (ReferenceEquals(propertyElement1, propertyElement2))
                return true;
            // Casting to object forces a reference comparison. Without the cast, this would call
            // this operator again and recurse without end.
            if ((object) propertyElement1 == null || (object) propertyElement2 == null)
                return false;

            return propertyElement1.Equals(propertyElement2);
        }

        public static bool operator !=([CanBeNull] DAPropertyElement propertyElement1,
            [CanBeNull] DAPropertyElement propertyElement2)
        {
            // Defined through == so the two operators can never disagree.
            return !(propertyElement1 == propertyElement2);
        }

        #endregion

        #region Convert

        /// <summary>
        /// Performs an implicit conversion from <see cref="DAPropertyElement"/> to <see cref="string"/>.
        /// </summary>
        /// <param name="propertyElement">The OPC property element.</param>
        /// <returns>
        /// The string that represents the specified property element.
        /// </returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] DAPropertyElement propertyElement)
        {
            // A null element converts to a null string rather than throwing.
            if (propertyElement == null)
                return null;
            return propertyElement.ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Contains the canonical data type of this property.
        /// </summary>
        [System.ComponentModel.Description("The canonical data type of this property.")]
        [DefaultValue(typeof(VarType), "Empty")]
        [ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public VarType DataType { get; set; }

        /// <summary>
        /// Contains a non-localized textual description of the property.
        /// </summary>
        [NotNull]
        [System.ComponentModel.Description("A non-localized text description of the property.")]
        [DefaultValue("")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _description;
            }
            set
            {
                // Null is rejected at the setter, which keeps the object invariant on the backing
                // field. COM callers go through the explicit interface setter, which maps null to
                // the empty default first.
                ContractUtils.RequiresNotNull(value, "value");
                _description = value;
            }
        }

        /// <summary>
        /// Contains an item ID of a property, which can be used to find out the current value of the property.
        /// </summary>
        [NotNull]
        [System.ComponentModel.Description("A fully qualified Item Id that can be used to access this property.")]
        [DefaultValue("")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _itemId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _itemId = value;
            }
        }

        /// <summary>
        /// Contains an item path of the node represented by this property, relevant only for OPC XML as data access protocol.
        /// </summary>
        [NotNull]
        [System.ComponentModel.Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
        [DefaultValue("")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _itemPath;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _itemPath = value;
            }
        }

        /// <summary>
        /// Contains a string identifier of the property, for pre-defined properties.
        /// </summary>
        /// <remarks>
        /// If the property is not known, an empty string is returned.
        /// </remarks>
        [System.ComponentModel.Description("A string identifier of the property, for pre-defined properties. An empty string if the property is not known.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Name is derived from QualifiedName on every read and has no setter. Changing
                // QualifiedName or QualifiedNameString changes it, and it is not written to XML.
                return DAUtilities.GetPropertyNameFromQualifiedName(QualifiedName);
            }
        }

        /// <summary>
        /// Contains the ID of the property.
        /// </summary>
        [System.ComponentModel.Description("The Property ID for this property.")]
        [DefaultValue(typeof(DAPropertyId), "")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(DAPropertyId))]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAPropertyId PropertyId { get; set; }

        /// <summary>
        /// Contains qualified name associated with the property.
        /// </summary>
        [System.ComponentModel.Description("The qualified name for this property (used with OPC XML-DA).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public XmlQualifiedName QualifiedName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();
                return _qualifiedName;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _qualifiedName = value;
            }
        }

        /// <summary>
        /// Contains string representation of the qualified name associated with the property.
        /// </summary>
        [System.ComponentModel.Description("The string form of the qualified name for this property (used with OPC XML-DA).")]
        [DefaultValue("")]
        [PropertyBehavior(false)]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [XmlIgnore]
        public string QualifiedNameString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This is a string view of the same field as QualifiedName. Setting either one
                // replaces the other, and only QualifiedName is serialized.
                return DAUtilities.GetStringFromQualifiedName(_qualifiedName);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // The setter writes the field directly, so the stored name is whatever
                // GetQualifiedNameFromString returns for the given text.
                _qualifiedName = DAUtilities.GetQualifiedNameFromString(value);
            }
        }

        #endregion

        #region Overridable Methods

        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            // An exact type match is required, so an object of any other type, including a base
            // Info, is never equal. The class is sealed, so this amounts to a DAPropertyElement
            // check.
            if ((obj == null) || (this.GetType() != obj.GetType()))
                return false;
            DAPropertyElement other = (DAPropertyElement) obj;
            // This binds to the private overload, which compares all six fields.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Only PropertyId and QualifiedName are hashed. Both are also compared in Equals, so
            // equal elements always hash the same. Elements that differ only in description, data
            // type, item ID or path will collide.
            return PropertyId.GetHashCode() ^ QualifiedName.GetHashCode();
        }

        #endregion

        #region ICloneable Members

        // The public surface clones only through ICloneable. The copy is made by the copy
        // constructor, so the nested objects are not shared with the source.
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region ISerializable Members

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base data is written first, and the base deserialization constructor reads it
            // back before the fields below are read.
            base.GetObjectData(info, context);

            // The key names here are a wire format shared with the private deserialization
            // constructor. Renaming one side breaks loading of previously stored data.
            info.AddValue("DataType", DataType);
            info.AddValue("Description", Description);
            info.AddValue("ItemId", ItemId);
            info.AddValue("ItemPath", ItemPath);
            info.AddValue("PropertyId", PropertyId);
            info.AddValue("QualifiedName", QualifiedName);
        }

        #endregion

        #region _DAPropertyElement Members

        string _DAPropertyElement.DisplayString
        {
            // COM clients get the same text as ToString and the implicit string conversion.
            get { return this.ToString(); }
        }

        string _DAPropertyElement.Description
        {
            get { return Description; }
            // COM clients may pass null, which the public setter would reject. It is turned into
            // the empty-string default here instead.
            set { Description = value ?? DefaultDescription; }
        }

        string _DAPropertyElement.ItemId
        {
            get { return ItemId; }
            set { ItemId = value ?? DefaultItemId; }
        }

        string _DAPropertyElement.ItemPath
        {
            get { return ItemPath; }
            set { ItemPath = value ?? DefaultItemPath; }
        }

        string _DAPropertyElement.QualifiedNameString
        {
            get { return QualifiedNameString; }
            // Null from COM becomes an empty string, which is then parsed like any other qualified
            // name string.
            set { QualifiedNameString = value ?? DefaultQualifiedNameString; }
        }

        #endregion

        #region XML Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The base elements come first in the stream, so the base must consume them before
            // these are read.
            base.ReadXmlElement(reader);
            // Elements are read in sequence, so this order must match WriteXmlElement exactly. An
            // absent element yields the default value.
            DataType = reader.DeserializeWithDefault("DataType", XmlNs, DefaultDataType);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            ItemId = reader.ReadElementContentAsStringWithDefault("ItemId", XmlNs, DefaultItemId);
            ItemPath = reader.ReadElementContentAsStringWithDefault("ItemPath", XmlNs, DefaultItemPath);
            PropertyId = reader.DeserializeWithDefault("PropertyId", XmlNs, DefaultPropertyId);
            QualifiedName= reader.DeserializeWithDefault("QualifiedName", XmlNs, DefaultQualifiedName);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // Each value equal to its default is expected to be skipped, and the reader restores
            // it from the same default. The two sides must therefore use the same default values.
            writer.SerializeWithDefault("DataType", XmlNs, DataType, DefaultDataType);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            writer.WriteElementStringWithDefault("ItemId", XmlNs, ItemId, DefaultItemId);
            writer.WriteElementStringWithDefault("ItemPath", XmlNs, ItemPath, DefaultItemPath);
            writer.SerializeWithDefault("PropertyId", XmlNs, PropertyId, DefaultPropertyId);
            writer.SerializeWithDefault("QualifiedName", XmlNs, QualifiedName, DefaultQualifiedName);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // All child elements use the empty namespace.
                return "";
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        private DAPropertyElement Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyElement>();
            // A clone is built through the copy constructor, so it equals the source under Equals
            // but owns its own PropertyId, QualifiedName and DataType objects.
            return new DAPropertyElement(this);
        }

        private bool Equals([NotNull] DAPropertyElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Static object.Equals is used for DataType and PropertyId, so two nulls count as
            // equal and one null as unequal. The strings use ordinal comparison, and
            // XmlQualifiedName's == compares name and namespace.
            return Equals(DataType, other.DataType) &&
                (Description == other.Description) &&
                (ItemId == other.ItemId) &&
                (ItemPath == other.ItemPath) &&
                Equals(PropertyId, other.PropertyId) &&
                (QualifiedName == other.QualifiedName);
        }

        [ContractInvariantMethod]
        #pragma warning disable 169
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This is a Code Contracts object invariant, checked after public members when runtime
            // checking is enabled. Every constructor and setter must leave these four fields
            // non-null.
            Contract.Invariant(_description != null);
            Contract.Invariant(_itemId != null);
            Contract.Invariant(_itemPath != null);
            Contract.Invariant(_qualifiedName != null);
        }
        #pragma warning restore 169

        #region XML Serialization

        // The designer finds this method by its name pattern and calls it to reset QualifiedName.
        // Because the property is hidden from designer serialization, this reset and the
        // ShouldSerialize check below are the only designer hooks for it.
        private void ResetQualifiedName()
        {
            QualifiedName = DefaultQualifiedName;
        }

        private bool ShouldSerializeQualifiedName()
        {
            // The value is persisted only when it differs from the empty default, compared by name
            // and namespace.
            return (QualifiedName != DefaultQualifiedName);
        }

        #endregion

        #endregion

        // This exposes the runtime type to COM clients through the default interface, where the
        // inherited object.GetType would not be visible.
        Type _DAPropertyElement.GetType()
        {
            return base.GetType();
        }

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _itemId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _itemPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private XmlQualifiedName _qualifiedName;

        #endregion
    }
}
#pragma warning restore 0660, 0661
