using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;
using BriviNex.EasyOpc.DataAccess.ComInterop;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// Contains information gathered about an OPC property.
    /// </summary>
    [Serializable]
    [ComVisible(true), CLSCompliant(true)]
    [Guid("33FF8F12-EF7B-4C54-9467-579C6ABC3EB0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAPropertyElement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [global::System.Runtime.Serialization.KnownType(typeof(DAPropertyId))]
    [global::System.Runtime.Serialization.KnownType(typeof(VarType))]
    [BriviNex.BaseLib.Annotations.Designable]
    [Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Contains information gathered about an OPC property.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class DAPropertyElement: Info, _DAPropertyElement
    {
        // construction

        /// <summary>
        /// Default constructor and factory.
        /// </summary>
        /// <remarks>
        /// Constructs a new instance.
        /// </remarks>
        public DAPropertyElement()
            : this(new DAPropertyId(), DefaultQualifiedName, new VarType(), "", "", "") { }

        /// <summary>
        /// Copy constructor and factory.
        /// </summary>
        /// <param name="propertyElement">Source object.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="propertyElement"/> is a <see langword="null"/> reference.</exception>
        /// <remarks>
        /// Constructs a new instance by copying an existing one.
        /// </remarks>
        [ContractVerification(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAPropertyElement([NotNull] DAPropertyElement propertyElement)
            : this(
            new DAPropertyId(propertyElement.PropertyId),
            new XmlQualifiedName(propertyElement.QualifiedName.Name, propertyElement.QualifiedName.Namespace),
            new VarType(propertyElement.DataType),
            propertyElement.Description,
            propertyElement.ItemId,
            propertyElement.ItemPath)
        {
            // Each reference-typed part is rebuilt: a new DAPropertyId, a new XmlQualifiedName
            // from the source's name and namespace, and a new VarType. The copy therefore shares
            // none of those objects with the source. The strings are passed as they are, because
            // .NET strings are immutable.
            ContractUtils.RequiresNotNull(propertyElement, "propertyElement");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="propertyId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] VarType dataType, [NotNull] string description)
            : this(propertyId, DefaultQualifiedName, dataType, description, "", "")
        {
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            // Validates dataType with the same helper the main constructor uses, so invalid and
            // null values fail in the same way.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="qualifiedNameString">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="propertyId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedNameString"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString, [NotNull] VarType dataType, [NotNull] string description)
            : this(propertyId, DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description)
        {
            // These checks run after ParseQualifiedName has already been given the string in the
            // constructor initializer.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="qualifiedName">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="propertyId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedName"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName, [NotNull] VarType dataType, [NotNull] string description)
            : this(propertyId, qualifiedName, dataType, description, "", "")
        {
            // ItemId and ItemPath are both set to "".
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <param name="itemId">Item ID for accessing this property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="propertyId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemId"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId)
            : this(propertyId, DefaultQualifiedName, dataType, description, itemId, "")
        {
            // ItemPath is left as "", and QualifiedName is the empty default.
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="qualifiedNameString">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <param name="itemId">Item ID for accessing this property.</param>
        /// <param name="itemPath">Item path for accessing this property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="propertyId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemPath"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedNameString"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString, [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath)
            : this(propertyId, DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description, itemId, itemPath)
        {
            // The string is parsed in the initializer before these checks run.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="qualifiedName">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <param name="itemId">Item ID for accessing this property.</param>
        /// <param name="itemPath">Item path for accessing this property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="propertyId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemPath"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedName"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName, [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath)
        {
            // Every other public constructor ends up here, directly or through another overload,
            // so these checks run for all of them. The checks in the delegating constructors run
            // only after this body has completed.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");

            // The assignments go through the property setters. The setters for Description,
            // ItemId, ItemPath and QualifiedName reject null again. DataType and PropertyId are
            // auto-properties with no check of their own, so this constructor's checks are what
            // keep them valid.
            PropertyId = propertyId;
            QualifiedName = qualifiedName;
            DataType = dataType;
            Description = description;
            ItemId = itemId;
            ItemPath = itemPath;
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="qualifiedNameString">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedNameString"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] string qualifiedNameString, [NotNull] VarType dataType, [NotNull] string description)
            : this(DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description)
        {
            // This overload and the ones below it use DefaultPropertyId, so the element has a new
            // empty property ID.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="qualifiedName">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedName"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public DAPropertyElement([NotNull] XmlQualifiedName qualifiedName, [NotNull] VarType dataType, [NotNull] string description)
            : this(DefaultPropertyId, qualifiedName, dataType, description, "", "")
        {
            // The property ID comes from DefaultPropertyId, and ItemId and ItemPath are left
            // empty.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="qualifiedNameString">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <param name="itemId">Item ID for accessing this property.</param>
        /// <param name="itemPath">Item path for accessing this property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemPath"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedNameString"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAPropertyElement([NotNull] string qualifiedNameString, [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath)
            : this(DAPropertyDescriptor.ParseQualifiedName(qualifiedNameString), dataType, description, itemId, itemPath)
        {
            // The string is parsed before these checks run, in the initializer call.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
        }

        /// <summary>
        /// Constructor and factory with simple arguments.
        /// </summary>
        /// <param name="qualifiedName">Qualified name (used with OPC-XML DA).</param>
        /// <param name="dataType"><see cref="DataType"/> property.</param>
        /// <param name="description"><see cref="Description"/> property.</param>
        /// <param name="itemId">Item ID for accessing this property.</param>
        /// <param name="itemPath">Item path for accessing this property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="description"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemId"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="itemPath"/> is a <see langword="null"/> reference.</para>
        /// <para>- or -</para>
        /// <para><paramref name="qualifiedName"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public DAPropertyElement([NotNull] XmlQualifiedName qualifiedName, [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath)
            : this(DefaultPropertyId, qualifiedName, dataType, description, itemId, itemPath)
        {
            // The property ID comes from DefaultPropertyId, while ItemId and ItemPath are taken
            // from the caller.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(itemPath, "itemPath");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is a <see langword="null"/> reference.</exception>
        private DAPropertyElement([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Base data comes from the base deserialization constructor. This body checks info,
            // after the base constructor, and then reads the entries written by GetObjectData.
            ContractUtils.RequiresNotNull(info, "info");
            DataType = (VarType)info.GetValue("DataType", typeof(VarType));
            Description = info.GetString("Description");
            ItemId = info.GetString("ItemId");
            ItemPath = info.GetString("ItemPath");
            PropertyId = (DAPropertyId)info.GetValue("PropertyId", typeof(DAPropertyId));
            QualifiedName = (XmlQualifiedName)info.GetValue("QualifiedName", typeof(XmlQualifiedName));
        }

        // general constants

        /// <summary>
        /// The default value of the <see cref="Description"/> property.
        /// </summary>
        public const string DefaultDescription = "";

        /// <summary>
        /// The default value of the <see cref="ItemId"/> property.
        /// </summary>
        public const string DefaultItemId = "";

        /// <summary>
        /// The default value of the <see cref="ItemPath"/> property.
        /// </summary>
        public const string DefaultItemPath = "";

        /// <summary>
        /// The default value of the <see cref="Name"/> property.
        /// </summary>
        public const string DefaultName = "";

        /// <summary>
        /// The default value of the <see cref="QualifiedNameString"/> property.
        /// </summary>
        public const string DefaultQualifiedNameString = "";

        /// <summary>
        /// Gets the default value of the <see cref="DataType"/> property.
        /// </summary>
        [NotNull]
        public static VarType DefaultDataType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                // A new VarType is built on each call, so a caller that changes the returned
                // object cannot alter the default seen by other code.
                return new VarType(global::System.Runtime.InteropServices.VarEnum.VT_EMPTY);
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="PropertyId"/> property.
        /// </summary>
        [NotNull]
        public static DAPropertyId DefaultPropertyId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyId>();
                // A new instance is returned on each call, for the same reason as DefaultDataType.
                return new DAPropertyId();
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="QualifiedName"/> property.
        /// </summary>
        [NotNull]
        public static XmlQualifiedName DefaultQualifiedName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();
                // A new empty XmlQualifiedName is returned on each call. Both its name and
                // namespace are empty, which is the value ShouldSerializeQualifiedName treats as
                // default.
                return new XmlQualifiedName();
            }
        }

        // equality

        // operator==
        /// <summary>
        /// Determines whether the two specified property elements have equal values.
        /// </summary>
        /// <param name="propertyElement1">One property element. Can be <see langword="null"/>.</param>
        /// <param name="propertyElement2">The other property element. Can be <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the values of the specified property elements are equal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        /// <remarks>
        /// Returns <see langword="true"/> if the values of <paramref name="propertyElement1"/> and
        /// <paramref name="propertyElement2"/> are equal, <see langword="false"/> otherwise.
        /// </remarks>
        public static bool operator ==([CanBeNull] DAPropertyElement propertyElement1, [CanBeNull] DAPropertyElement propertyElement2)
        {
            // Two references to the same instance, or two nulls, are equal without comparing any
            // fields.
            if (ReferenceEquals(propertyElement1, propertyElement2))
                return true;
            // Both operands are cast to object so the comparison to null is a reference check.
            // Without the cast it would call this same operator again and recurse without end.
            if ((object)propertyElement1 == null || (object)propertyElement2 == null)
                return false;
            return propertyElement1.Equals(propertyElement2);
        }

        // operator!=
        /// <summary>
        /// Determines whether the two specified property elements have equal values.
        /// </summary>
        /// <param name="propertyElement1">One property element. Can be <see langword="null"/>.</param>
        /// <param name="propertyElement2">The other property element. Can be <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the values of the specified property elements are unequal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        /// <remarks>
        /// Returns <see langword="true"/> if the values of <paramref name="propertyElement1"/> and
        /// <paramref name="propertyElement2"/> are unequal, <see langword="false"/> otherwise.
        /// </remarks>
        public static bool operator !=([CanBeNull] DAPropertyElement propertyElement1, [CanBeNull] DAPropertyElement propertyElement2)
        {
            // Defined as the negation of ==, so the two operators can never disagree.
            return !(propertyElement1 == propertyElement2);
        }

        // conversion

        /// <summary>
        /// Creates a string representation of the OPC property descriptor.
        /// </summary>
        /// <param name="propertyElement">Object to convert.</param>
        /// <returns>
        /// String containing the type signature
        /// for <paramref name="propertyElement"/>
        /// </returns>
        /// <remarks>
        /// Can tolerate a <see langword="null"/> reference.
        /// </remarks>
        [CanBeNull]
        public static implicit operator string([CanBeNull] DAPropertyElement propertyElement)
        {
            // This uses the overloaded ==, which returns true for a null reference. A null element
            // therefore converts to a null string instead of throwing. Any other element converts
            // to the formatted Description, the same text ToString returns.
            return propertyElement == null ? null : propertyElement.ToString();
        }

        // public instance properties

        /// <summary>
        /// The canonical data type of this property.
        /// </summary>
        /// <value>
        /// <see cref="BriviNex.BaseLib.ComInterop.VarType"/> value. The default is <see cref="BriviNex.BaseLib.ComInterop.VarType.Empty">VarType.Empty</see>.
        /// </value>
        /// <remarks>
        /// <para>
        /// If the value is equal to <b>VarType.Empty</b>, and the <see cref="PropertyId"/> is not <b>0</b>,
        /// getting the property value may still result in a variant value of a different data type.
        /// This is especially true with OPC DA Servers (old proprietary servers, or the newer
        /// OPC DA Servers implemented with the OPC DA Data Marshaling). OPC XML-DA Servers don't
        /// have this problem.
        /// </para>
        /// <para><b>DataType</b> is serializable using <see cref="DataContractSerializer"/>.</para>
        /// </remarks>
        [Description("The canonical data type of this property."), DefaultValue(typeof(VarType), "Empty")]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public VarType DataType { get; set; }

        /// <summary>
        /// A non-localized text description of the property.
        /// </summary>
        /// <value>String containing the name. The default is the empty string.</value>
        /// <remarks>
        /// <para><b>Description</b> is serializable using <see cref="DataContractSerializer"/>.</para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException"><b>Description</b> is set to a <see langword="null"/> reference.</exception>
        [Description("A non-localized text description of the property."), DefaultValue("")]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _description;
            }
            set
            {
                // Null is rejected, so _description stays non-null as the invariant requires. An
                // empty string is allowed and is the default.
                ContractUtils.RequiresNotNull(value, "value");
                _description = value;
            }
        }
        // The backing field is hidden in the debugger so only the Description property shows.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        /// <summary>
        /// A fully qualified Item Id that can be used to access this property.
        /// </summary>
        /// <value>String containing the Item ID. The default is the empty string.</value>
        /// <remarks>
        /// <para><b>ItemId</b> is serializable using <see cref="DataContractSerializer"/>.</para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException"><b>ItemId</b> is set to a <see langword="null"/> reference.</exception>
        [Description("A fully qualified Item Id that can be used to access this property."), DefaultValue("")]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _itemId;
            }
            set
            {
                // Null is rejected, so ItemId is never null. An empty string means no item ID was
                // given.
                ContractUtils.RequiresNotNull(value, "value");
                _itemId = value;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private string _itemId;

        /// <summary>
        /// Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.
        /// </summary>
        /// <value>String containing the item path. The default is the empty string.</value>
        /// <remarks>
        /// <para><b>ItemPath</b> is serializable using <see cref="DataContractSerializer"/>.</para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException"><b>ItemPath</b> is set to a <see langword="null"/> reference.</exception>
        [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML."), DefaultValue("")]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _itemPath;
            }
            set
            {
                // Null is rejected, so ItemPath is never null. An empty string is the default.
                ContractUtils.RequiresNotNull(value, "value");
                _itemPath = value;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private string _itemPath;

        /// <summary>
        /// A string identifier of the property, for pre-defined properties.
        /// An empty string if the property is not known.
        /// </summary>
        /// <value>String containing the name. The default is the empty string.</value>
        [Description("A string identifier of the property, for pre-defined properties. An empty string if the property is not known."), DefaultValue("")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Derived only from QualifiedName and read-only. It is marked XmlIgnore and hidden
                // from designer serialization because persisting QualifiedName already covers it.
                return QualifiedName.Name;
            }
        }

        /// <summary>
        /// The Property ID for this property.
        /// </summary>
        /// <value><see cref="DAPropertyId"/> value containing the Property ID. The default is <see cref="DAPropertyId.Empty"/>.</value>
        /// <remarks>
        /// <para><b>PropertyId</b> is serializable using <see cref="DataContractSerializer"/>.</para>
        /// </remarks>
        [Description("The Property ID for this property."), DefaultValue(typeof(DAPropertyId), "")]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues(typeof(DAPropertyId))]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public DAPropertyId PropertyId { get; set; }

        /// <summary>
        /// The qualified name for this property (used with OPC XML-DA).
        /// </summary>
        /// <value><see cref="System.Xml.XmlQualifiedName">XmlQualifiedName</see> value containing the name. The default is an empty <b>XmlQualifiedName</b>.</value>
        /// <remarks>
        /// <para><b>QualifiedName</b> is serializable using <see cref="DataContractSerializer"/>.</para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException"><b>QualifiedName</b> is set to a <see langword="null"/> reference.</exception>
        [Description("The qualified name for this property (used with OPC XML-DA).")]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "Property is deprecated")]
        public XmlQualifiedName QualifiedName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();
                return _qualifiedName;
            }
            set
            {
                // Null is rejected, so Name and QualifiedNameString can read this field without a
                // null test.
                ContractUtils.RequiresNotNull(value, "value");
                _qualifiedName = value;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private XmlQualifiedName _qualifiedName;

        /// <summary>
        /// The string form of the qualified name for this property (used with OPC XML-DA).
        /// </summary>
        /// <value>String containing the qualified name. The default is an empty string.</value>
        [Description("The string form of the qualified name for this property (used with OPC XML-DA)."), DefaultValue("")]
        [Testing.PropertyBehavior(false)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [NotNull]
        public string QualifiedNameString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Joins namespace and local name with a colon, or gives the name alone when the
                // namespace is empty. For example, Namespace "urn:a" and Name "Temp" give "urn:a:Temp".
                if (String.IsNullOrEmpty(QualifiedName.Namespace))
                    return QualifiedName.Name;
                return QualifiedName.Namespace + ":" + QualifiedName.Name;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // Parsing through DAPropertyDescriptor replaces the whole QualifiedName, so Name
                // changes with it. The value itself is checked for null here, before parsing.
                QualifiedName = DAPropertyDescriptor.ParseQualifiedName(value);
            }
        }

        // public overrides

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="DAPropertyElement"/>.
        /// </summary>
        /// <param name="obj">The <strong>object</strong> to compare with the current <strong>DAPropertyElement</strong>.</param>
        /// <returns>
        /// <see langword="true"/>, if the specified record is equal to the current <strong>DAPropertyElement</strong>; otherwise, <see langword="false"/>.
        /// </returns>
        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            // The exact runtime type must match. Because the class is sealed, this amounts to "obj
            // is a DAPropertyElement". After the cast, the call binds to the private typed Equals
            // overload, not back to this override.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (DAPropertyElement) obj;
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <strong>DAPropertyElement</strong>.</returns>
        public override int GetHashCode()
        {
            // Only PropertyId and QualifiedName feed the hash. Both are also compared in the
            // private Equals, so two equal elements always get the same hash. Changing
            // Description, ItemId, ItemPath or DataType does not move an element between hash
            // buckets. Changing PropertyId or QualifiedName does, so do not change either while
            // the element is a dictionary key. The trailing "^ 0" leaves the value unchanged.
            return PropertyId.GetHashCode() ^ QualifiedName.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A <b>string</b> object containing the text description.
        /// </returns>
        /// <remarks>
        /// Returns description.
        /// </remarks>
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // The text comes only from Description. Two elements that differ only in ID or name
            // can therefore display alike.
            return ObjectInfo.FormatText(Description);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of current object.
        /// </returns>
        /// <remarks>
        /// The returned clone is instance of this same class, with the value set identical to the current one.
        /// </remarks>
        public override object Clone()
        {
            // Returns a new instance that equals the current one under Equals but is not the same
            // reference.
            return DeepClone();
        }

        /// <summary>
        /// Populates a serialization information object with data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The serialization info object to populate with data.</param>
        /// <param name="context">Not used.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is a <see langword="null"/> reference.</exception>
        /// <remarks>
        /// This method is called when serializing the object.
        /// </remarks>
        [SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0", Justification = "Helping COM serialization")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1", Justification = "Helping COM serialization")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The info argument is checked here because the overridden signature carries no
            // contract of its own.
            NoContract.RequiresNotNull(info, "info");

            // Base data is added first, then one entry per property under a fixed key. Each key
            // may appear only once in a SerializationInfo, and renaming a key changes the
            // persisted binary form.
            base.GetObjectData(info, context);
            // DataType and PropertyId are added as objects. That is why the class lists both types
            // as KnownType for data-contract serialization.
            info.AddValue("DataType", DataType);
            info.AddValue("Description", Description);
            info.AddValue("ItemId", ItemId);
            info.AddValue("ItemPath", ItemPath);
            info.AddValue("PropertyId", PropertyId);
            info.AddValue("QualifiedName", QualifiedName);
        }

        // explicit interface implementation

        string _DAPropertyElement.DisplayString
        {
            // COM clients read the same text as ToString, which is the formatted Description.
            get { return ToString(); }
        }

        string _DAPropertyElement.Description
        {
            get { return Description; }
            // The COM-facing setter turns null into "", so COM clients get an empty string instead
            // of the ArgumentNullException the class property throws.
            set { Description = value ?? ""; }
        }

        string _DAPropertyElement.ItemId
        {
            get { return ItemId; }
            // Null from COM is stored as "", which keeps _itemId non-null.
            set { ItemId = value ?? ""; }
        }

        string _DAPropertyElement.ItemPath
        {
            get { return ItemPath; }
            // Null from COM is stored as "", which keeps _itemPath non-null.
            set { ItemPath = value ?? ""; }
        }

        string _DAPropertyElement.QualifiedNameString
        {
            get { return QualifiedNameString; }
            // Null from COM is parsed as "", so QualifiedName is replaced instead of the call
            // throwing.
            set { QualifiedNameString = value ?? ""; }
        }

        // protected methods

        /// <summary>
        /// Restores the XML element pertaining to this instance from specific XML stream using
        /// an <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">XML Reader instance.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="reader"/> is a <see langword="null"/> reference.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Checked before any reading, so a null reader fails before base.ReadXmlElement runs.
            NoContract.RequiresNotNull(reader, "reader");

            // Elements are read in the same order WriteXmlElement writes them: base data first,
            // then DataType, Description, ItemId, ItemPath, PropertyId and QualifiedName.
            // Reordering either method alone breaks a round trip. Each element that is absent
            // takes its default value. This matches the writer, which leaves out values equal to
            // their default.
            base.ReadXmlElement(reader);
            DataType = reader.DeserializeWithDefault<VarType>("DataType", XmlNs, DefaultDataType);
            // A missing element yields "" rather than null, which keeps the non-null rule that the
            // Description, ItemId and ItemPath setters enforce.
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, "");
            ItemId = reader.ReadElementContentAsStringWithDefault("ItemId", XmlNs, "");
            ItemPath = reader.ReadElementContentAsStringWithDefault("ItemPath", XmlNs, "");
            PropertyId = reader.DeserializeWithDefault<DAPropertyId>("PropertyId", XmlNs, DefaultPropertyId);
            // DefaultQualifiedName returns a new empty XmlQualifiedName, so a missing element
            // leaves no null in _qualifiedName.
            QualifiedName = reader.DeserializeWithDefault<XmlQualifiedName>("QualifiedName", XmlNs, DefaultQualifiedName);
        }

        /// <summary>
        /// Serializes the current instance to a specific XML stream using an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">XML Writer instance.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="writer"/> is a <see langword="null"/> reference.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Checked before any writing, so a null writer produces no partial output.
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // Each value equal to its default is left out of the output, and ReadXmlElement fills
            // the same default back in. An instance with every property at its default therefore
            // writes no child elements beyond those of the base class.
            writer.SerializeWithDefault<VarType>("DataType", XmlNs, DataType, DefaultDataType);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, "");
            writer.WriteElementStringWithDefault("ItemId", XmlNs, ItemId, "");
            writer.WriteElementStringWithDefault("ItemPath", XmlNs, ItemPath, "");
            writer.SerializeWithDefault<DAPropertyId>("PropertyId", XmlNs, PropertyId, DefaultPropertyId);
            writer.SerializeWithDefault<XmlQualifiedName>("QualifiedName", XmlNs, QualifiedName, DefaultQualifiedName);
        }

        // private properties

        [NotNull]
        private string XmlNs
        {
            // Every element this class reads or writes uses this one namespace. Reader and writer
            // must agree on it for a round trip to work.
            get { ContractUtils.EnsuresNotNullResult<string>(); return XmlUtilities.DevicePropertiesNamespace; }
        }

        // Private methods

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        [NotNull]
        private DAPropertyElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyElement>();
            // Cloning goes through the copy constructor, so a clone gets its own PropertyId,
            // QualifiedName and DataType objects.
            return new DAPropertyElement(this);
        }

        /// <summary>
        /// Determines whether the specified <strong>DAPropertyElement</strong> is equal to the current <strong>DAPropertyElement</strong>.
        /// </summary>
        /// <param name="other">The <strong>DAPropertyElement</strong> to compare with the current <strong>DAPropertyElement</strong>.</param>
        /// <returns>
        /// <see langword="true"/>, if the specified <strong>DAPropertyElement</strong> is equal to the current <strong>DAPropertyElement</strong>; otherwise, <see langword="false"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="other"/> is a <see langword="null"/> reference.</exception>
        private bool Equals([NotNull] DAPropertyElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Strings are compared with string.Equals(string), which is ordinal and
            // case-sensitive, so "Temp" and "temp" make two elements unequal. All six stored
            // values take part. Any field added to the class must be added here and to
            // GetObjectData, ReadXmlElement, WriteXmlElement and the copy constructor.
            return DataType.Equals(other.DataType) &&
                Description.Equals(other.Description) &&
                ItemId.Equals(other.ItemId) &&
                ItemPath.Equals(other.ItemPath) &&
                PropertyId.Equals(other.PropertyId) &&
                QualifiedName.Equals(other.QualifiedName);
        }

        // private methods

        /// <summary>
        /// This class' invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // These four backing fields must never be null after construction. DataType and
            // PropertyId are auto-properties, so no invariant covers them.
            Contract.Invariant(_description != null);
            Contract.Invariant(_itemId != null);
            Contract.Invariant(_itemPath != null);
            Contract.Invariant(_qualifiedName != null);
        }

        // extensions
        private void ResetQualifiedName()
        {
            // Used by designers to reset QualifiedName. It assigns a new empty XmlQualifiedName,
            // not a shared instance.
            QualifiedName = DefaultQualifiedName;
        }

        // The designer and XmlSerializer use this ShouldSerialize method because QualifiedName
        // carries no DefaultValue attribute. XmlQualifiedName overloads !=, so the test compares
        // name and namespace, not references. A new empty default is therefore never reported as
        // changed.
        private bool ShouldSerializeQualifiedName()
        {
            return QualifiedName != DefaultQualifiedName;
        }

        // explicit interface implementation

        Type _DAPropertyElement.GetType()
        {
#pragma warning disable 618
            // As ugly as it gets:
            // see http://msdn2.microsoft.com/en-us/library/system.object.gettype%28VS.80%29.aspx
            return base.GetType();
#pragma warning restore 618
        }
    }
}
