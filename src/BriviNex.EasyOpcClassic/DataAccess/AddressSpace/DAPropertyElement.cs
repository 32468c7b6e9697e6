using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary><para>Contains information gathered about an OPC property.</para></summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_DAPropertyElement))]
    [Guid("33FF8F12-EF7B-4C54-9467-579C6ABC3EB0")]
    [Description("Contains information gathered about an OPC property.")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [KnownType(typeof(DAPropertyId))]
    [KnownType(typeof(VarType))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [DisplayName("OPC-DA Property Element")]
    public sealed class DAPropertyElement : Info, _DAPropertyElement
    {
        #region Public constants

        /// <summary><para>Specifies the default value of the <see cref="Description"/> property.
        /// This field is constant.</para></summary>
        public const string DefaultDescription = "";

        /// <summary><para>Specifies the default value of the <see cref="ItemId"/> property.
        /// This field is constant.</para></summary>
        public const string DefaultItemId = "";

        /// <summary><para>Specifies the default value of the <see cref="ItemPath"/> property. This field is constant.</para></summary>
        public const string DefaultItemPath = "";

        /// <summary><para>Specifies the default value of the <see cref="Name"/> property.
        /// This field is constant.</para></summary>
        public const string DefaultName = "";

        /// <summary><para>Specifies the default value of the <see cref="QualifiedNameString"/> property. This field is constant.</para></summary>
        public const string DefaultQualifiedNameString = "";

        #endregion

        #region Public static properties

        /// <summary><para>Specifies the default value of the <see cref="DataType"/> property.
        /// This field is read-only.</para></summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static VarType DefaultDataType { get { return VarTypes.Empty; } }

        /// <summary><para>Specifies the default value of the <see cref="PropertyId"/> property. This field is read-only.</para></summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyId DefaultPropertyId { get { return DAPropertyIds.Null; } }

        /// <summary><para>Specifies the default value of the <see cref="QualifiedName"/> property. This field is read-only.</para></summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static XmlQualifiedName2 DefaultQualifiedName { get { return XmlQualifiedName2.Empty; } }

        #endregion

        #region Public static operators

        /// <summary><para>Equality operator.</para></summary>
        /// <param name="propertyElement1"><para>The first object to be compared.</para></param>
        /// <param name="propertyElement2"><para>The second object to be compared.</para></param>
        /// <returns>
        /// <para><c>true</c> if <paramref name="propertyElement1"/> is the same instance as <paramref name="propertyElement2"/>
        /// or if both are not null references and are considered equal; otherwise, <c>false</c>.</para>
        /// </returns>
        public static bool operator ==([CanBeNull] DAPropertyElement propertyElement1, [CanBeNull] DAPropertyElement propertyElement2)
        {
            // If both are not null, delegate; otherwise, test both for a reference.
            return ((object)propertyElement1 == null || (object)propertyElement2 == null) ?
                ((object)propertyElement1 == (object)propertyElement2) : propertyElement1.Equals(propertyElement2);
        }

        /// <summary><para>Inequality operator.</para></summary>
        /// <param name="propertyElement1"><para>The first object to be compared.</para></param>
        /// <param name="propertyElement2"><para>The second object to be compared.</para></param>
        /// <returns>
        /// <para><c>false</c> if <paramref name="propertyElement1"/> is the same instance as <paramref name="propertyElement2"/>
        /// or if both are not null references and are considered equal; otherwise, <c>true</c>.</para>
        /// </returns>
        public static bool operator !=([CanBeNull] DAPropertyElement propertyElement1, [CanBeNull] DAPropertyElement propertyElement2)
        {
            // Defined through == so that both operators always agree, including on null operands.
            return !(propertyElement1 == propertyElement2);
        }

        /// <summary>
        /// <para>Implicit cast to <see cref="String"/>.</para>
        /// </summary>
        /// <param name="propertyElement"><para>The object to be cast.</para></param>
        /// <returns>
        /// <para>The result of the cast; a null reference if <paramref name="propertyElement"/> is null.</para>
        /// </returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] DAPropertyElement propertyElement)
        {
            // With null, return null
            return (propertyElement == null) ? null : propertyElement.ToString();
        }

        #endregion

        #region Public properties

        /// <summary><para>Contains the canonical data type of the property.</para></summary>
        [Description("The canonical data type of this property.")]
        [Display(AutoGenerateField = true, Order = 6, ShortName = "Data Type")]
        [DisplayName("Data Type")]
        [ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ColumnDisplay(MaximumWidth = 8)]
        public VarType DataType
        {
            get { return _dataType; }
            set
            {
                // Null is rejected first, so IsValidDataType never receives null.
                Always.RequiresNotNull(value, nameof(value));
                // A non-null type that DAUtilities rejects throws ArgumentException, and the field
                // keeps its old value.
                Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(value));
                _dataType = value;
            }
        }

        /// <summary><para>Contains a non-localized text description of the property.</para></summary>
        [NotNull]
        [DefaultValue(DefaultDescription)]
        [Description("A non-localized text description of the property.")]
        [Display(AutoGenerateField = true, Order = 7, ShortName = "Description")]
        [DisplayName("Description")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string Description
        {
            get { return _description; }
            set
            {
                // Setting null throws. Use an empty string for no description.
                Always.RequiresNotNull(value, nameof(value));
                _description = value;
            }
        }

        /// <summary><para>Contains a string that describes the property ID.</para></summary>
        /// <remarks>
        /// <para>Can be used to identify the property if the property path is not specified (and the server does not support OPC-XML).</para>
        /// </remarks>
        [DefaultValue(DefaultQualifiedNameString)]
        [Description("A string that describes the property.")]
        [Display(AutoGenerateField = false, Order = 5, ShortName = "Descriptor String")]
        [DisplayName("Descriptor String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ColumnDisplay(RefinementRank = 2)]
        public string DescriptorString
        {
            get
            {
                // Shows the property ID unless it is the null ID, and otherwise the qualified
                // name. A property found only by its XML qualified name therefore still gets a
                // readable descriptor. The `?? ""` keeps the getter from ever returning null, even
                // if a ToString override does.
                return ((!PropertyId.IsNull) ? ((Object) PropertyId) : ((Object) QualifiedName)).ToString() ?? "";
            }
        }

        /// <summary><para>Contains a fully qualified Item ID that can be used to access this property.</para></summary>
        /// <remarks>
        /// <para>This is a complete Item ID - it already contains all elements of paths and names.
        /// In case the server is OPC XML-DA server, this is the <b>complete</b> XML ItemID and ignores
        /// any Item Path specified for the operation.</para>
        /// <para>Contains a valid non-null empty string by default.</para>
        /// </remarks>
        [NotNull]
        [DefaultValue(DefaultItemId)]
        [Description("A fully qualified Item Id that can be used to access this property.")]
        [Display(AutoGenerateField = true, Order = 8, ShortName = "Item ID")]
        [DisplayName("Item ID")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public string ItemId
        {
            get { return _itemId; }
            set
            {
                // Setting null throws, and the empty string is the default.
                Always.RequiresNotNull(value, nameof(value));
                _itemId = value;
            }
        }

        /// <summary><para>Contains the fully qualified Item Path.</para></summary>
        [NotNull]
        [DefaultValue(DefaultItemPath)]
        [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
        [Display(AutoGenerateField = true, Order = 9, ShortName = "Item Path")]
        [DisplayName("Item Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public string ItemPath
        {
            get { return _itemPath; }
            set
            {
                // Setting null throws, so an unknown path cannot be stored as null here.
                Always.RequiresNotNull(value, nameof(value));
                _itemPath = value;
            }
        }

        /// <summary><para>Contains the short name of the property.</para></summary>
        [DefaultValue(DefaultName)]
        [Description("A string identifier of the property, for pre-defined properties. " +
            "An empty string if the property is not known.")]
        [Display(AutoGenerateField = false, Order = 2, ShortName = "Name")]
        [DisplayName("Name")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [XmlIgnore]
        [ColumnDisplay(RefinementRank = 2)]
        // ReSharper disable once UnusedMember.Global
        public string Name
        {
            // The name comes entirely from the property ID, so this read-only value changes
            // whenever PropertyId is set. Guid.Empty is passed as it stands; the lookup it drives
            // happens inside DAPropertyId.
            get { return PropertyId.GetName(Guid.Empty); }
        }

        /// <summary><para>Contains the property ID of the property.</para></summary>
        [Description("The Property ID for this property.")]
        [Display(AutoGenerateField = true, Order = 1, ShortName = "Property ID")]
        [DisplayName("Property ID")]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DAPropertyId))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DAPropertyId PropertyId
        {
            get { return _propertyId; }
            set
            {
                // Null is rejected. Assign DAPropertyIds.Null to mean that no ID is known.
                Always.RequiresNotNull(value, nameof(value));
                _propertyId = value;
            }
        }

        /// <summary><para>Contains the qualified name of the property (used with OPC XML-DA).</para></summary>
        /// <remarks>
        /// <para>Contains a valid XML qualified name with empty local name and empty namespace by default.</para>
        /// </remarks>
        [Description("The qualified name for this property (used with OPC XML-DA).")]
        [Display(AutoGenerateField = false, Order = 3, ShortName = "Qualified Name")]
        [DisplayName("Qualified Name")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ColumnDisplay(RefinementRank = 1)]
        public XmlQualifiedName2 QualifiedName
        {
            get { return _qualifiedName; }
            set
            {
                // Null is rejected. Assign XmlQualifiedName2.Empty to mean that no name is known.
                Always.RequiresNotNull(value, nameof(value));
                _qualifiedName = value;
            }
        }

        /// <summary><para>Contains the string form of the qualified name of the property (used with OPC XML-DA).</para></summary>
        /// <remarks>
        /// <para>Contains a valid empty qualified name string by default.</para>
        /// </remarks>
        [NotNull]
        [DefaultValue(DefaultQualifiedNameString)]
        [Description("The string form of the qualified name for this property (used with OPC XML-DA).")]
        [Display(AutoGenerateField = false, Order = 4, ShortName = "Qualified Name String")]
        [DisplayName("Qualified Name String")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ColumnDisplay(RefinementRank = 2)]
        public string QualifiedNameString
        {
            get
            {
                return QualifiedName.ToString() ?? "";
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Parsing goes through the QualifiedName setter, so its null check also applies
                // here. This string view and QualifiedName are one value and cannot drift apart.
                // DefaultName is handed to the parser as its second argument.
                QualifiedName = XmlQualifiedNameUtilities.SimpleParse(value, DefaultName);
            }
        }

        #endregion

        #region Construction and destruction

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para>
        /// </summary>
        public DAPropertyElement()
            : this(new DAPropertyId(), DefaultQualifiedName, new VarType(), DefaultDescription, DefaultItemId, DefaultItemPath)
        {
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class from another instance.</para></summary>
        /// <param name="propertyElement"><para>The instance whose values will be copied.</para></param>
        public DAPropertyElement([NotNull] DAPropertyElement propertyElement)
            : this(new DAPropertyId(Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).PropertyId),
                new XmlQualifiedName2(Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).QualifiedName.Name,
                Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).QualifiedName.Namespace),
                new VarType(Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).DataType),
                Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).Description,
                Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).ItemId,
                Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).ItemPath)
        {
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="propertyId"><para>Contains the ID allocated to the property by the OPC server.
        /// See class <see cref="DAPropertyId"/> for detailed information.</para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        public DAPropertyElement(
            [NotNull] DAPropertyId propertyId,
            [NotNull] VarType dataType,
            [NotNull] string description)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)),
                DefaultQualifiedName,
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                DefaultItemId,
                DefaultItemPath)
        {
            // Runs after the chained constructor has assigned all fields. Every public overload
            // ends with this same data type check.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="propertyId"><para>Contains the ID allocated to the property by the OPC server.
        /// See class <see cref="DAPropertyId"/> for detailed information.</para></param>
        /// <param name="qualifiedNameString"><para>Contains the string form of the qualified name of the property (used with OPC XML-DA). </para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        public DAPropertyElement(
            [NotNull] DAPropertyId propertyId,
            [NotNull] string qualifiedNameString,
            [NotNull] VarType dataType,
            [NotNull] string description)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)),
                DAPropertyDescriptor.ParseQualifiedName(Always.PassThroughNonNull(qualifiedNameString, nameof(qualifiedNameString))),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)))
        {
            // Same data type check as the other overloads. The qualified name string has already
            // been parsed by DAPropertyDescriptor.ParseQualifiedName in the chained call.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="propertyId"><para>Contains the ID allocated to the channel by the OPC server.
        /// See class <see cref="DAPropertyId"/> for detailed information.</para></param>
        /// <param name="qualifiedName"><para>Contains the qualified name of the property (used with OPC XML-DA).</para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        public DAPropertyElement(
            [NotNull] DAPropertyId propertyId,
            [NotNull] XmlQualifiedName2 qualifiedName,
            [NotNull] VarType dataType,
            [NotNull] string description)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)),
                Always.PassThroughNonNull(qualifiedName, nameof(qualifiedName)),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                DefaultItemId,
                DefaultItemPath)
        {
            // Same data type check as the other overloads. ItemId and ItemPath fall back to their
            // empty string defaults.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="propertyId"><para>Contains the ID allocated to the property by the OPC server.
        /// See class <see cref="DAPropertyId"/> for detailed information.</para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        /// <param name="itemId"><para>Contains a fully qualified Item ID that can be used to access this property. </para></param>
        public DAPropertyElement(
            [NotNull] DAPropertyId propertyId,
            [NotNull] VarType dataType,
            [NotNull] string description,
            [NotNull] string itemId)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)),
                DefaultQualifiedName,
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                DefaultItemPath)
        {
            // Same data type check as the other overloads. Only ItemPath and QualifiedName take
            // their defaults here.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="propertyId"><para>Contains the ID allocated to the property by the OPC server.
        /// See class <see cref="DAPropertyId"/> for detailed information.</para></param>
        /// <param name="qualifiedNameString"><para>Contains the string form of the qualified name of the property (used with OPC XML-DA). </para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        /// <param name="itemId"><para>Contains a fully qualified Item ID that can be used to access this property. </para></param>
        /// <param name="itemPath"><para>Contains node path (empty string for the root, null reference if unknown). Used only with OPC XML.</para></param>
        public DAPropertyElement(
            [NotNull] DAPropertyId propertyId,
            [NotNull] string qualifiedNameString,
            [NotNull] VarType dataType,
            [NotNull] string description,
            [NotNull] string itemId,
            [NotNull] string itemPath)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)),
                DAPropertyDescriptor.ParseQualifiedName(Always.PassThroughNonNull(qualifiedNameString, nameof(qualifiedNameString))),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                Always.PassThroughNonNull(itemPath, nameof(itemPath)))
        {
            // Same data type check as the other overloads. It runs after the qualified name string
            // has been parsed.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="propertyId"><para>Contains the ID allocated to the channel by the OPC server.
        /// See class <see cref="DAPropertyId"/> for detailed information.</para></param>
        /// <param name="qualifiedName"><para>Contains the qualified name of the property (used with OPC XML-DA).</para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        /// <param name="itemId"><para>Contains a fully qualified Item ID that can be used to access this property. </para></param>
        /// <param name="itemPath"><para>Contains node path (empty string for the root, null reference if unknown). Used only with OPC XML.</para></param>
        public DAPropertyElement(
            [NotNull] DAPropertyId propertyId,
            [NotNull] XmlQualifiedName2 qualifiedName,
            [NotNull] VarType dataType,
            [NotNull] string description,
            [NotNull] string itemId,
            [NotNull] string itemPath)
        {
            // Every argument is checked before any field is assigned. A rejected argument
            // therefore throws before the instance holds a partial state.
            Always.RequiresNotNull(propertyId, nameof(propertyId));
            Always.RequiresNotNull(dataType, nameof(dataType));
            // The data type is checked here, under this overload's parameter name, before the
            // setter repeats the check with the name "value".
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
            Always.RequiresNotNull(description, nameof(description));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(itemPath, nameof(itemPath));
            Always.RequiresNotNull(qualifiedName, nameof(qualifiedName));
            // Each field is set through its public setter, so the setters' null and data type
            // rules also hold for every constructed instance. Every other constructor chains down
            // to this one.
            this.DataType = dataType;
            this.Description = description;
            this.ItemId = itemId;
            this.ItemPath = itemPath;
            this.PropertyId = propertyId;
            this.QualifiedName = qualifiedName;
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="qualifiedNameString"><para>Contains the string form of the qualified name of the property (used with OPC XML-DA). </para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        public DAPropertyElement(
            [NotNull] string qualifiedNameString,
            [NotNull] VarType dataType,
            [NotNull] string description)
            : this(DAPropertyDescriptor.ParseQualifiedName(Always.PassThroughNonNull(qualifiedNameString, nameof(qualifiedNameString))),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)))
        {
            // Same data type check. The property ID is left at DefaultPropertyId, so
            // DescriptorString falls back to the qualified name.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="qualifiedName"><para>Contains the qualified name of the property (used with OPC XML-DA).</para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        public DAPropertyElement(
            [NotNull] XmlQualifiedName2 qualifiedName,
            [NotNull] VarType dataType,
            [NotNull] string description)
            : this(DefaultPropertyId,
                Always.PassThroughNonNull(qualifiedName, nameof(qualifiedName)),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                DefaultItemId,
                DefaultItemPath)
        {
            // Same data type check. With DefaultPropertyId here, DescriptorString and Name depend
            // on the qualified name and the null ID.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="qualifiedNameString"><para>Contains the string form of the qualified name of the property (used with OPC XML-DA). </para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        /// <param name="itemId"><para>Contains a fully qualified Item ID that can be used to access this property. </para></param>
        /// <param name="itemPath"><para>Contains node path (empty string for the root, null reference if unknown). Used only with OPC XML.</para></param>
        public DAPropertyElement(
            [NotNull] string qualifiedNameString,
            [NotNull] VarType dataType,
            [NotNull] string description,
            [NotNull] string itemId,
            [NotNull] string itemPath)
            : this(DAPropertyDescriptor.ParseQualifiedName(Always.PassThroughNonNull(qualifiedNameString, nameof(qualifiedNameString))),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                Always.PassThroughNonNull(itemPath, nameof(itemPath)))
        {
            // Same data type check. It runs after the string has been parsed into a qualified
            // name.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary><para>Initializes a new instance of the <see cref="DAPropertyElement"/> class.</para></summary>
        /// <param name="qualifiedName"><para>Contains the qualified name of the property (used with OPC XML-DA).</para></param>
        /// <param name="dataType"><para>Contains the canonical data type of the property.</para></param>
        /// <param name="description"><para>Contains a text description of the property.</para></param>
        /// <param name="itemId"><para>Contains a fully qualified Item ID that can be used to access this property. </para></param>
        /// <param name="itemPath"><para>Contains node path (empty string for the root, null reference if unknown). Used only with OPC XML.</para></param>
        public DAPropertyElement(
            [NotNull] XmlQualifiedName2 qualifiedName,
            [NotNull] VarType dataType,
            [NotNull] string description,
            [NotNull] string itemId,
            [NotNull] string itemPath)
            : this(DefaultPropertyId,
                Always.PassThroughNonNull(qualifiedName, nameof(qualifiedName)),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                Always.PassThroughNonNull(description, nameof(description)),
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                Always.PassThroughNonNull(itemPath, nameof(itemPath)))
        {
            // Same data type check. The property ID is the null default, so the element is
            // identified by its qualified name.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }
        #endregion

        #region Overrides

        /// <summary><para>Determines whether the specified object is equal to the current object.</para></summary>
        /// <param name="obj"><para>The object to compare with the current object.</para></param>
        /// <returns><para><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</para></returns>
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type. A null argument or any other type gives false
            // instead of throwing on the cast below.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // The cast picks the private field-by-field overload. That overload relies on this
            // method having already excluded null.
            return Equals((DAPropertyElement)obj);
        }

        /// <summary><para>Serves as a hash function for a particular type.</para></summary>
        /// <returns><para>A hash code for the current object.</para></returns>
        public override int GetHashCode()
        {
            // Only PropertyId and QualifiedName feed the hash. Elements that are equal share both
            // values, so they always share a hash. Elements that differ only in data type,
            // description, item ID or item path collide.
            return PropertyId.GetHashCode() ^ QualifiedName.GetHashCode();
        }

        /// <summary><para>Returns a string that represents the current object.</para></summary>
        /// <returns><para>A string that represents the current object.</para></returns>
        public override string ToString()
        {
            // Formatting follows the current culture. For example, a descriptor of X and a
            // description of Y give: X, "Y".
            return String.Format(CultureInfo.CurrentCulture, "{0}, \"{1}\"", DescriptorString, Description);
        }

        /// <summary><para>Creates a new object that is a copy of the current instance.</para></summary>
        /// <returns><para>A new object that is a copy of this instance.</para></returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which builds new DAPropertyId,
            // XmlQualifiedName2 and VarType instances from the source's values.
            return DeepClone();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="DAPropertyElement"/> class during deserialization.</para>
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> containing the data to be deserialized. </param>
        /// <param name="context">The streaming context. </param>
        private DAPropertyElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys read here must match those written in GetObjectData exactly. Assigning
            // through the setters means null values and invalid data types in the stream throw
            // rather than being stored.
            DataType = info.GetObjectNotNull<VarType>("DataType");
            Description = info.GetStringNotNull("Description");
            ItemId = info.GetStringNotNull("ItemId");
            ItemPath = info.GetStringNotNull("ItemPath");
            PropertyId = info.GetObjectNotNull<DAPropertyId>("PropertyId");
            QualifiedName = info.GetObjectNotNull<XmlQualifiedName2>("QualifiedName");
        }

        /// <summary><para>Implements <see cref="ISerializable"/>.</para></summary>
        /// <param name="info"><para>The <see cref="SerializationInfo"/>.</para></param>
        /// <param name="context"><para>The <see cref="StreamingContext"/>.</para></param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base data goes in first, matching the deserialization constructor, which calls the
            // base constructor before reading these keys.
            base.GetObjectData(info, context);
            // Renaming any of these keys breaks reading of streams written with the old names.
            info.AddValue("DataType", DataType);
            info.AddValue("Description", Description);
            info.AddValue("ItemId", ItemId);
            info.AddValue("ItemPath", ItemPath);
            info.AddValue("PropertyId", PropertyId);
            info.AddValue("QualifiedName", QualifiedName);
        }

        /// <summary>
        /// <para>XML namespace that is used with this instance.</para>
        /// <para>It directly corresponds to the <see cref="DataContractAttribute.Namespace"/>.
        /// </para>
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The namespace is taken from this type's data contract, so XML reads and writes use
            // the same namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<DAPropertyElement>(this); }
        }

        /// <summary><para>Provides a method to deserialize the object from an XML stream/document.</para></summary>
        /// <param name="reader"><para>The <see cref="XmlReader"/> to read from.</para></param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element is read first, and the fields follow in the same order
            // WriteXmlElement writes them. The reader moves forward only, so reordering either
            // method breaks round trips.
            base.ReadXmlElement(reader);
            // The default passed here pairs with the one the writer uses, so a value equal to its
            // default survives a round trip.
            DataType = reader.DeserializeWithDefault<VarType>("DataType", XmlNs, DefaultDataType);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            ItemId = reader.ReadElementContentAsStringWithDefault("ItemId", XmlNs, DefaultItemId);
            ItemPath = reader.ReadElementContentAsStringWithDefault("ItemPath", XmlNs, DefaultItemPath);
            PropertyId = reader.DeserializeWithDefault<DAPropertyId>("PropertyId", XmlNs, DefaultPropertyId);
            QualifiedName = reader.DeserializeWithDefault<XmlQualifiedName2>("QualifiedName", XmlNs, DefaultQualifiedName);
        }

        /// <summary><para>Provides a method to serialize the object from an XML stream/document.</para></summary>
        /// <param name="writer"><para>The <see cref="XmlWriter"/> to write to.</para></param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base part is written first, and the field order here must stay in step with
            // ReadXmlElement.
            base.WriteXmlElement(writer);
            // Each call pairs with the same default the reader uses for that element.
            writer.SerializeWithDefault<VarType>("DataType", XmlNs, DataType, DefaultDataType);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            writer.WriteElementStringWithDefault("ItemId", XmlNs, ItemId, DefaultItemId);
            writer.WriteElementStringWithDefault("ItemPath", XmlNs, ItemPath, DefaultItemPath);
            writer.SerializeWithDefault<DAPropertyId>("PropertyId", XmlNs, PropertyId, DefaultPropertyId);
            writer.SerializeWithDefault<XmlQualifiedName2>("QualifiedName", XmlNs, QualifiedName, DefaultQualifiedName);
        }

        #endregion

        #region COM interface implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAPropertyElement.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAPropertyElement.Description
        {
            get { return Description; }
            // The managed setter rejects null, so a null from a COM client is stored as an empty
            // string instead of raising an exception across the COM boundary.
            set { Description = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAPropertyElement.ItemId
        {
            get { return ItemId; }
            // Null from COM becomes an empty string, because the ItemId setter rejects null.
            set { ItemId = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAPropertyElement.ItemPath
        {
            get { return ItemPath; }
            // Null from COM becomes an empty string, because the ItemPath setter rejects null.
            set { ItemPath = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAPropertyElement.QualifiedNameString
        {
            get { return QualifiedNameString; }
            // Null from COM becomes an empty string, which is then parsed into the qualified name.
            set { QualifiedNameString = value ?? ""; }
        }

        // Exposes the runtime type through the COM default interface, where Object.GetType is not
        // available.
        Type _DAPropertyElement.GetType()
        {
            return GetType();
        }

        #endregion

        #region Private methods

        /// <summary><para>Returns a deep copy of this instance.</para></summary>
        [NotNull]
        private DAPropertyElement DeepClone()
        {
            return new DAPropertyElement(this);
        }

        /// <summary>
        /// <para>Determines whether the specified <see cref='DAPropertyElement'/> has the same value as the present instance.</para>
        /// </summary>
        /// <remarks>
        /// <para>Here, the object reference is not null. The check is done in the caller.</para>
        /// </remarks>
        /// <param name="other">
        /// <para>The <see cref="DAPropertyElement"/> to test for equality with the current instance.</para>
        /// </param>
        /// <returns><para><c>true</c> if <paramref name="other"/> has the same value as
        /// the present instance; otherwise, <c>false</c>.</para></returns>
        private bool Equals([NotNull] DAPropertyElement other)
        {
            // Equality covers all six stored values. Each comparison uses the == operator of the
            // field's own type, and strings compare ordinally.
            return ((other.DataType == DataType) &&
                (other.Description == Description) &&
                (other.ItemId == ItemId) &&
                (other.ItemPath == ItemPath) &&
                (other.PropertyId == PropertyId) &&
                (other.QualifiedName == QualifiedName));
        }

        /// <summary><para>Invariant checking method.</para></summary>
        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region XML Serialization Helpers

        // Reset and ShouldSerialize methods follow the component model naming convention, so
        // designers can restore and detect default values.
        private void ResetDataType()
        {
            DataType = DefaultDataType;
        }

        private bool ShouldSerializeDataType()
        {
            // The comparison uses the VarType inequality operator against a fresh default each
            // time, not reference identity.
            return (DataType != DefaultDataType);
        }

        private void ResetPropertyId()
        {
            PropertyId = DefaultPropertyId;
        }

        private bool ShouldSerializePropertyId()
        {
            // The comparison uses the DAPropertyId inequality operator against DAPropertyIds.Null.
            return (PropertyId != DefaultPropertyId);
        }

        private void ResetQualifiedName()
        {
            QualifiedName = DefaultQualifiedName;
        }

        private bool ShouldSerializeQualifiedName()
        {
            // The comparison uses the XmlQualifiedName2 inequality operator against
            // XmlQualifiedName2.Empty.
            return (QualifiedName != DefaultQualifiedName);
        }

        #endregion

        #region fields

        // All six fields are non-null once construction or deserialization finishes, because every
        // assignment goes through a null-checking setter.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private VarType _dataType;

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
        private DAPropertyId _propertyId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private XmlQualifiedName2 _qualifiedName;

        #endregion
    }
}
