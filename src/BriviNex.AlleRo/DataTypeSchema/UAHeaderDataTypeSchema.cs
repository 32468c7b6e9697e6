/*
 * Keeps a namespace URI array and three collections of data type descriptions, each keyed by its
 * DataTypeId, and resolves data type IDs against them. FindDataTypeDescriptions sends every
 * requested ID through a private lookup that tries structures, then enums, then simple types, then
 * the inherited intrinsic descriptions. The same state drives value equality, deep cloning through
 * the copy constructor, XML reading and writing in a fixed element order, and the
 * ShouldSerialize/Reset defaults. An explicit COM-facing interface adapts object-typed arguments
 * onto the typed members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using System.Xml;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.BaseLib.Annotations;
using System.Diagnostics;
using UAHeaderDataTypeSchemaComType = BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAHeaderDataTypeSchema;
using System.Collections;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using System.ComponentModel.DataAnnotations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provide OPC UA data type definitions for an OPC UA Binary encoded byte blob used outside an OPC UA server address space.
    /// </summary>
    /// <related type="UADataTypeSchema"/>
    /// <seealso cref="!:UaBinaryUtilities.BinaryToValue(byte[], UANodeId, UAHeaderDataTypeSchema?, string?)"/>
    /// <seealso cref="!:UaBinaryUtilities.ValueToBinary(object, UANodeId, UAHeaderDataTypeSchema?, string?)"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(UAHeaderDataTypeSchemaComType))]
    [Guid("CCD070E5-B6CC-454E-9B7F-E30A336BFD9D")]
    [Designable]
    [DisplayName("OPC-UA Header Data Type Schema")]
    [Description("Provide OPC UA data type definitions for an OPC UA Binary encoded byte blob used outside an OPC UA server address space.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    public class UAHeaderDataTypeSchema : UADataTypeSchema, UAHeaderDataTypeSchemaComType
    {
        // ------------------------------------------------------------------

        #region Member variables

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private string[] _namespaceArray;

        /// <summary>
        /// Enum and option set descriptions; the selector makes each entry's DataTypeId its key, so
        /// a lookup by UANodeId reaches the description directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private readonly SelectorDefinedKeyedCollection<UANodeId, UAEnumDescription> _enumDescriptions =
            new SelectorDefinedKeyedCollection<UANodeId, UAEnumDescription>(description => description.DataTypeId);

        /// <summary>
        /// Simple type descriptions, keyed the same way by DataTypeId; FindDataTypeDescription
        /// consults them after structures and enums.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private readonly SelectorDefinedKeyedCollection<UANodeId, UASimpleTypeDescription> _simpleTypeDescriptions =
            new SelectorDefinedKeyedCollection<UANodeId, UASimpleTypeDescription>(description => description.DataTypeId);

        /// <summary>
        /// Structure and union descriptions keyed by DataTypeId; these are searched first, so an ID
        /// also present in another collection resolves to the structure entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private readonly SelectorDefinedKeyedCollection<UANodeId, UAStructureDescription> _structureDescriptions =
            new SelectorDefinedKeyedCollection<UANodeId, UAStructureDescription>(description => description.DataTypeId);

        #endregion

        // ------------------------------------------------------------------

        #region Constructors

        /// <summary>
        /// Fake default constructor.
        /// </summary>
        public UAHeaderDataTypeSchema()
            : this(new string[] { "http://opcfoundation.org/UA/" })
        {
        }

        /// <summary>
        /// Constructor. Creates instance from already-available values.
        /// </summary>
        public UAHeaderDataTypeSchema([ItemNotNull, NotNull] string[] namespaceArray)
        {
            // Rejects a null array or any null element; the caller's array is kept as the same
            // instance, so later changes to its elements show up in this schema.
            namespaceArray.RequiresAllNotNull(nameof(namespaceArray));
            _namespaceArray = namespaceArray;
        }

        /// <summary>
        /// Constructor. Creates instance from another instance.
        /// </summary>
        public UAHeaderDataTypeSchema([NotNull] UAHeaderDataTypeSchema headerDataTypeSchema)
            : this(headerDataTypeSchema.PassThroughNonNull(nameof(headerDataTypeSchema)).NamespaceArray.TypedClone())
        {
            // Field initializers have already created the three collections before this body runs,
            // so they can be filled here; each source description goes through TypedClone, and the
            // new schema gets its own collection objects instead of sharing the source's.
            _enumDescriptions.AddRange(headerDataTypeSchema.EnumDescriptions.Select(
                description => description.TypedClone()));

            _simpleTypeDescriptions.AddRange(headerDataTypeSchema.SimpleTypeDescriptions.Select(
                description => description.TypedClone()));

            _structureDescriptions.AddRange(headerDataTypeSchema.StructureDescriptions.Select(
                description => description.TypedClone()));
        }

        #endregion

        // ------------------------------------------------------------------

        #region Public properties

        /// <summary>
        /// Collection of enumeration or option set data type descriptions, keyed by data type ID.
        /// </summary>
        /// <seealso cref="IUADataTypeDescription"/>
        [ItemNotNull, NotNull]
        [Description("Collection of enumeration or option set data type descriptions, keyed by data type ID.")]
        [DisplayName("Enum Descriptions")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public KeyedCollection2<UANodeId, UAEnumDescription> EnumDescriptions
        {
            // Exposes the live collection, so additions and removals through this property change
            // the schema directly; the property has no setter.
            get => _enumDescriptions;
        }

        /// <summary>
        /// Defines an array of namespace URIs.
        /// </summary>
        [ItemNotNull, NotNull]
        [Description("Defines an array of namespace URIs.")]
        [DisplayName("Namespace Array")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string[] NamespaceArray
        {
            get => _namespaceArray;
            // Assigning rejects a null array and null elements; because GetHashCode depends only
            // on this array, assigning a different one changes the hash code.
            set => _namespaceArray = value.PassThroughAllNonNull(nameof(value));
        }

        /// <summary>
        /// Collection of simple data type descriptions, keyed by data type ID.
        /// </summary>
        [ItemNotNull, NotNull]
        [Description("Collection of simple data type descriptions, keyed by data type ID.")]
        [DisplayName("Simple Type Descriptions")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public KeyedCollection2<UANodeId, UASimpleTypeDescription> SimpleTypeDescriptions
        {
            get => _simpleTypeDescriptions;
        }

        /// <summary>
        /// Collection of structure and union data type descriptions, keyed by data type ID.
        /// </summary>
        [ItemNotNull, NotNull]
        [Description("Collection of structure and union data type descriptions, keyed by data type ID.")]
        [DisplayName("Structure Descriptions")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public KeyedCollection2<UANodeId, UAStructureDescription> StructureDescriptions
        {
            get => _structureDescriptions;
        }

        #endregion

        // ------------------------------------------------------------------

        #region Object methods

        /// <summary>
        /// Compares the object for equality with another object.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so a derived schema never equals a base instance
            // even with identical contents; the typed overload then compares every part.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAHeaderDataTypeSchema)obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only the namespace array; Equals also demands sequence-equal namespace
            // arrays, so equal schemas get equal hashes even though the description collections
            // are left out of the hash.
            return _namespaceArray.HashCodeOfElements();
        }
        #endregion

        // ------------------------------------------------------------------

        #region ICloneable Members

        /// <summary>
        /// Get a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // Clone yields a deep copy through the copy constructor rather than a member-wise
            // copy.
            return DeepClone();
        }

        #endregion

        // ------------------------------------------------------------------

        #region UADataTypeSchema abstract methods

        /// <seealso cref="UADataTypeSchema.FindDataTypeDescriptions(System.Collections.Generic.IReadOnlyList{BriviNex.EasyOpc.UA.AddressSpace.UANodeId},bool)"/>
        public override ValueResult<UADataTypeDescription?>[] FindDataTypeDescriptions(IReadOnlyList<UANodeId> dataTypeIdList, bool searchSupertypes)
        {
            // Checks the list itself and every ID in it for null before any lookup starts.
            dataTypeIdList.RequiresAllNotNull(nameof(dataTypeIdList));

            var dataTypeIdListCount = dataTypeIdList.Count;
            // The result array is parallel to the input: entry i answers dataTypeIdList[i]. For
            // example, a list of a known structure ID followed by an unknown ID gives the
            // structure description, then a successful result holding null.
            var result = new ValueResult<UADataTypeDescription?>[dataTypeIdListCount];
            for (var i = 0; i < dataTypeIdListCount; i++)
            {
                result[i] = FindDataTypeDescription(dataTypeIdList[i]);
            }
            return result;
        }

        #endregion

        // ------------------------------------------------------------------

        #region Explicit _UAHeaderDataTypeSchema Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAHeaderDataTypeSchema.DisplayString => ToString();

        object[] _UAHeaderDataTypeSchema.FindDataTypeDescriptions(
            object dataTypeIdList, bool searchSupertypes)
        {
            // After rejecting null, forwards the object-typed argument unchanged to this schema's
            // _UADataTypeSchema implementation.
            return ((_UADataTypeSchema)this).FindDataTypeDescriptions(dataTypeIdList.PassThroughNonNull(nameof(dataTypeIdList)), searchSupertypes);
        }

        /// <summary>
        /// COM clients see the same live collection through the non-generic ICollection view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ICollection _UAHeaderDataTypeSchema.EnumDescriptions => EnumDescriptions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _UAHeaderDataTypeSchema.NamespaceArray
        {
            // Returns the stored string array itself as object[]; through array covariance,
            // writing a non-string element into it throws ArrayTypeMismatchException.
            get => NamespaceArray;
            // Each element is cast to string, so a non-string element throws InvalidCastException,
            // and is passed through NullToEmpty before the public setter's null-element check
            // runs; a new array is built, so the caller's array is not kept.
            set => NamespaceArray = value
                .PassThroughNonNull(nameof(value)).Cast<string>().Select(StringUtilities.NullToEmpty).ToArray();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ICollection _UAHeaderDataTypeSchema.SimpleTypeDescriptions => SimpleTypeDescriptions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ICollection _UAHeaderDataTypeSchema.StructureDescriptions => StructureDescriptions;

        void _UAHeaderDataTypeSchema.SetNamespaceArray(ref string[] value)
        {
            // Stores the passed array through the public setter, with its null checks; the ref
            // parameter itself is never reassigned.
            NamespaceArray = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the type of this instance.
        /// </summary>
        Type _UAHeaderDataTypeSchema.GetType()
        {
            return base.GetType();
        }
        #endregion

        // ------------------------------------------------------------------

        #region Protected methods

        /// <summary>
        /// Compares this instance for equality with another instance of the same type.
        /// </summary>
        protected bool Equals([NotNull] UAHeaderDataTypeSchema other)
        {
            other.RequiresNotNull(nameof(other));
            // Namespace arrays must match element by element in order; the description collections
            // are compared with ContentEquals, and evaluation stops at the first part that
            // differs.
            return _namespaceArray.SequenceEqual(other._namespaceArray) &&
                   EnumDescriptions.ContentEquals(other.EnumDescriptions) &&
                   SimpleTypeDescriptions.ContentEquals(other.SimpleTypeDescriptions) &&
                   StructureDescriptions.ContentEquals(other.StructureDescriptions);
        }
        #endregion

        // ------------------------------------------------------------------

        #region Serialization implementation

        /// <inheritdoc/>
        protected override void ReadXmlElement(XmlReader reader)
        {
            reader.RequiresNotNull(nameof(reader));
            // The base element data is read first, matching the order WriteXmlElement emits, since
            // an XmlReader moves forward only.
            base.ReadXmlElement(reader);
            // A missing list reads as empty, which pairs with WriteXmlElement leaving out an empty
            // NamespaceArray; each item is an Element child in the schema's own XML namespace.
            NamespaceArray = reader.DeserializeListOrEmpty<string>("NamespaceArray", XmlNs, xmlReader => xmlReader.ReadElementStringNonNull("Element", XmlNs)).ToArray();
            // SetRange fills each collection from the items read, keyed by their DataTypeId
            // through the field selectors.
            EnumDescriptions.SetRange(reader.DeserializeListOrEmpty<UAEnumDescription>("EnumDescriptions", XmlNs, xmlReader => xmlReader.DeserializeNotNull<UAEnumDescription>("Element", XmlNs)));
            SimpleTypeDescriptions.SetRange(reader.DeserializeListOrEmpty<UASimpleTypeDescription>("SimpleTypeDescriptions", XmlNs, xmlReader => xmlReader.DeserializeNotNull<UASimpleTypeDescription>("Element", XmlNs)));
            StructureDescriptions.SetRange(reader.DeserializeListOrEmpty<UAStructureDescription>("StructureDescriptions", XmlNs, xmlReader => xmlReader.DeserializeNotNull<UAStructureDescription>("Element", XmlNs)));
        }

        /// <inheritdoc/>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            writer.RequiresNotNull(nameof(writer));
            base.WriteXmlElement(writer);
            // NamespaceArray is omitted when empty, while the three description lists are always
            // written, even with no items; the element order here must stay in step with
            // ReadXmlElement.
            writer.SerializeSequenceIfNotEmpty("NamespaceArray", XmlNs, NamespaceArray, (xmlWriter, s) => xmlWriter.WriteElementString("Element", XmlNs, s));
            writer.SerializeSequence("EnumDescriptions", XmlNs, EnumDescriptions, (xmlWriter, description) => xmlWriter.Serialize("Element", XmlNs, description));
            writer.SerializeSequence("SimpleTypeDescriptions", XmlNs, SimpleTypeDescriptions, (xmlWriter, description) => xmlWriter.Serialize("Element", XmlNs, description));
            writer.SerializeSequence("StructureDescriptions", XmlNs, StructureDescriptions, (xmlWriter, description) => xmlWriter.Serialize("Element", XmlNs, description));
        }
        #endregion

        // ------------------------------------------------------------------

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        // ------------------------------------------------------------------

        #region Private methods

        [NotNull]
        private UAHeaderDataTypeSchema DeepClone()
        {
            // Relies on the copy constructor, which clones the namespace array and every
            // description in each of the three collections.
            return new UAHeaderDataTypeSchema(this);
        }

        // -------------------------------

        [NotNull]
        private ValueResult<UADataTypeDescription?> FindDataTypeDescription([NotNull] UANodeId dataTypeId)
        {
            // Lookup order is structures, then enums, then simple types, then built-in types; the
            // first match wins.
            if (StructureDescriptions.TryGetValue(dataTypeId, out var structureDataTypeDescription))
                return ValueResult.Success<UADataTypeDescription?>(structureDataTypeDescription);

            if (EnumDescriptions.TryGetValue(dataTypeId, out var enumDataTypeDescription))
                return ValueResult.Success<UADataTypeDescription?>(enumDataTypeDescription);

            if (SimpleTypeDescriptions.TryGetValue(dataTypeId, out var simpleDataTypeDescription))
                return ValueResult.Success<UADataTypeDescription?>(simpleDataTypeDescription);

            // Falls back to the inherited intrinsic description for IDs found in none of the three
            // collections.
            var dataTypeDescriptionFromDataTypeId = IntrinsicDataTypeDescriptionFromDataTypeId(dataTypeId);
            if (dataTypeDescriptionFromDataTypeId is not null)
                return ValueResult.Success<UADataTypeDescription?>(dataTypeDescriptionFromDataTypeId);

            // An unknown ID is still a success carrying null, so callers must test the value, not
            // the result's success, to tell found from not found.
            return ValueResult.Success<UADataTypeDescription?>(null);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        // ------------------------------------------------------------------

        #region JsonNet members (ShouldSerializeXxx and ResetXxx methods for individual properties)

        private void ResetEnumDescriptions()
        {
            // Empties the collection, matching its state after default construction, where
            // ShouldSerializeEnumDescriptions then returns false.
            EnumDescriptions.Clear();
        }

        private bool ShouldSerializeEnumDescriptions()
        {
            // Enum descriptions are serialized only when at least one is present.
            return EnumDescriptions.Count >= 1;
        }

        private void ResetNamespaceArray()
        {
            // Restores the single default namespace URI, the same one-element array the
            // parameterless constructor supplies.
            NamespaceArray = new[] { "http://opcfoundation.org/UA/" };
        }

        private bool ShouldSerializeNamespaceArray()
        {
            // False only for that exact default: a one-element array holding the default URI. An
            // empty array or an array of two URIs, for example, gives true and is serialized.
            return !(NamespaceArray.Length == 1 && NamespaceArray[0] == "http://opcfoundation.org/UA/");
        }

        private void ResetSimpleTypeDescriptions()
        {
            // Clearing returns the collection to its default empty state.
            SimpleTypeDescriptions.Clear();
        }

        private bool ShouldSerializeSimpleTypeDescriptions()
        {
            // Same rule as enums: serialized only for a non-empty collection.
            return SimpleTypeDescriptions.Count >= 1;
        }

        private void ResetStructureDescriptions()
        {
            // Clearing returns the collection to its default empty state.
            StructureDescriptions.Clear();
        }

        private bool ShouldSerializeStructureDescriptions()
        {
            // Structures follow the same non-empty rule.
            return StructureDescriptions.Count >= 1;
        }
        #endregion
    }
}
