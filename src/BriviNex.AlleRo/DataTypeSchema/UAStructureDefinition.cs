using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provides metadata for a custom OPC UA structure data type.
    /// </summary>
    [Serializable, ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ComDefaultInterface(typeof(ComTypes._UAStructureDefinition))]
    [CLSCompliant(true), Guid("634B953D-65D1-4116-8934-999C5F32831E")]
    [Description("Provides metadata for a custom OPC UA structure data type."), DisplayName("OPC UA Structure Definition")]
    [Designable(true)]
    public class UAStructureDefinition : UADataTypeDefinition, INonNullEnumerable<UAStructureField>, ComTypes._UAStructureDefinition
    {
        #region Public Properties

        /// <summary>
        /// <para>Gets the collection of fields that make up the data type.</para>
        /// </summary>
        /// <value>
        /// <para>A <b>Collection</b> of <b>UAStructureField</b> object references. The default value is an empty collection.</para>
        /// </value>
        [Description("The collection of fields that make up the data type."), DisplayName("Fields")]
        [NotNull, ItemNotNull, PropertyBehavior(hasPrimaryRole: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Collection<UAStructureField> Fields { get; } = new();

        /// <summary>
        /// <para>Gets/sets the Node ID of the direct supertype of the data type.</para>
        /// </summary>
        /// <value>
        /// <para>A <b>UANodeId</b> object that is the Node ID of the direct supertype of the data type.</para>
        /// </value>
        [Description("The Node ID of the direct supertype of the data type."), DisplayName("Base Data Type ID")]
        [PropertyBehavior(hasPrimaryRole: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UANodeId BaseDataTypeId
        {
            get => _baseDataTypeId;
            set => _baseDataTypeId = Always.PassThroughNonNull(value);
        }
        /// <summary>
        /// Backing store for the <see cref="BaseDataTypeId"/> property.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeId _baseDataTypeId = UANodeId.Null;

        /// <summary>
        /// <para>Gets/sets the Node ID of the default data type encoding for the data type.</para>
        /// </summary>
        /// <value>
        /// <para>A <b>UANodeId</b> object that is the Node ID of the default data type encoding for the data type.</para>
        /// </value>
        [Description("The Node ID of the default data type encoding for the data type."), DisplayName("Default Encoding ID")]
        [PropertyBehavior(hasPrimaryRole: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UANodeId DefaultEncodingId
        {
            get => _defaultEncodingId;
            set => _defaultEncodingId = Always.PassThroughNonNull(value);
        }
        /// <summary>
        /// Backing store for the <see cref="DefaultEncodingId"/> property.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeId _defaultEncodingId = UANodeId.Null;

        /// <summary>
        /// <para>Gets/sets the type of structure (a structure without or with optional fields, or a union).</para>
        /// </summary>
        /// <value>
        /// <para>A <see cref="UAStructureType"/> that is the type of structure. The default is <see cref="UAStructureType.Structure"/>.</para>
        /// </value>
        /// <exception cref="InvalidEnumArgumentException">The <paramref name="value"/> is not a valid member of the <see cref="UAStructureType"/> enumeration.</exception>
        [DefaultValue(UAStructureType.Structure)]
        [Description("The type of structure (a structure without or with optional fields, or a union)."), DisplayName("Structure Type")]
        [PropertyBehavior(hasPrimaryRole: true)]
        public UAStructureType StructureType
        {
            [ThrowsNothing] get => _structureType;
            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(value), nameof(value));
                _structureType = value;
            }
        }
        /// <summary>
        /// Backing store for the <see cref="StructureType"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAStructureType _structureType;

        #endregion // Public Properties

        #region Public Constructors

        /// <summary>
        /// <para>Initializes a new instance of this class.</para>
        /// </summary>
        public UAStructureDefinition()
        {
        }

        /// <summary>
        /// <para>Initializes a new instance of this class.</para>
        /// </summary>
        public UAStructureDefinition(
            [NotNull] UANodeId defaultEncodingId,
            [NotNull] UANodeId baseDataTypeId,
            UAStructureType structureType,
            [NotNull] IEnumerable<UAStructureField> fields)
        {
            Always.RequiresNotNull(defaultEncodingId);
            Always.RequiresNotNull(baseDataTypeId);
            Always.RequiresNotNull(fields);

            // Assigns the backing fields directly after the explicit null checks above, so the
            // setters' own null checks are not repeated.
            _baseDataTypeId = baseDataTypeId;
            _defaultEncodingId = defaultEncodingId;
            Fields.AddRange(fields);
            // Uses the setter rather than the backing field, so an undefined enum value passed to
            // this constructor throws InvalidEnumArgumentException.
            StructureType = structureType;
        }

        /// <summary>
        /// <para>Initializes a new instance of this class.</para>
        /// </summary>
        public UAStructureDefinition([NotNull] UAStructureDefinition structureDefinition)
            : base(Always.PassThroughNonNull(structureDefinition))
        {
            // Clones the node IDs and every field so that the copy shares no mutable parts with
            // the source. Changing the copy's Fields never affects the original, and the reverse
            // also holds.
            _baseDataTypeId = structureDefinition.BaseDataTypeId.TypedClone();
            _defaultEncodingId = structureDefinition.DefaultEncodingId.TypedClone();
            Fields.AddRange(structureDefinition.Fields.Select(field => field.TypedClone()));
            // Copies the backing field directly and skips the setter's enum check, because the
            // source instance already holds a validated value.
            _structureType = structureDefinition._structureType;
        }

        /// <summary>
        /// <para>Initializes a new instance of this class, by deserializing it from the specified <b>SerializationInfo</b>.</para>
        /// </summary>
        /// <param name="info">The <b>SerializationInfo</b> holding the serialized data.</param>
        /// <param name="context">The <b>StreamingContext</b> that defines the source of this serialization.</param>
        protected UAStructureDefinition([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info), context)
        {
            // The names read here must match the names written in GetObjectData, or
            // deserialization of previously saved data fails.
            _baseDataTypeId = info.GetObjectNotNull<UANodeId>("BaseDataTypeId");
            _defaultEncodingId = info.GetObjectNotNull<UANodeId>("DefaultEncodingId");
            // Fields is a get-only auto property, which can still be assigned inside a
            // constructor. The deserialized collection replaces the empty one created by the
            // initializer.
            Fields = info.GetObjectNotNull<Collection<UAStructureField>>("Fields");
            _structureType = info.GetObject<UAStructureType>("StructureType");
        }

        #endregion // Public Constructors

        #region Public Operators

        /// <summary>
        /// Determines whether two <see cref="UAStructureDefinition"/> object instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAStructureDefinition left, [CanBeNull] UAStructureDefinition right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two <see cref="UAStructureDefinition"/> object instances are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAStructureDefinition left, [CanBeNull] UAStructureDefinition right)
        {
            return !Equals(left, right);
        }

        #endregion // Public Operators

        #region Public Methods

        public void Add([NotNull] UAStructureField structureField)
        {
            // Rejects null so that Fields never holds a null element, which the ItemNotNull
            // contract on Fields relies on.
            Always.RequiresNotNull(structureField);

            Fields.Add(structureField);
        }

        #endregion // Public Methods

        #region Public Methods Generally Inherited

        /// <summary>
        /// <para>Gets a <b>String</b> representation of the object.</para>
        /// </summary>
        public override string ToString()
        {
            // The string format is for display only and is also what COM clients receive as
            // DisplayString.
            return $@"Structure definition (type: {_structureType}, {Fields.Count} fields), base: ""{BaseDataTypeId}""";
        }

        /// <summary>
        /// <para>Returns a new object that is a deep clone of this instance.</para>
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// <para>Determines whether this instance is equal to another object.</para>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived class instance never compares
            // equal to a plain UAStructureDefinition, even when it holds the same data.
            if (obj.GetType() != GetType())
                return false;

            // The exact-type check above guarantees that this cast succeeds.
            return Equals((UAStructureDefinition)obj);
        }

        /// <summary>
        /// <para>Computes a hash code for the object.</para>
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Overflow wraps instead of throwing because the block is unchecked. Each step
                // multiplies by 397 and XORs in the next member. For example, a base hash of 1 and
                // a BaseDataTypeId hash of 2 give 1*397 ^ 2 = 399.
                var result = base.GetHashCode();
                result = (result * 397) ^ _baseDataTypeId.GetHashCode();
                result = (result * 397) ^ _defaultEncodingId.GetHashCode();
                // Hashes the fields element by element, which matches the element-wise
                // SequenceEqual in Equals.
                result = (result * 397) ^ Fields.HashCodeOfElements();
                // Includes the structure type as its integer value.
                result = (result * 397) ^ (int)_structureType;
                return result;
            }
        }

        #endregion // Public Methods Generally Inherited

        #region Additional Interfaces

        // INonNullEnumerable<UAStructureField>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Enumerates Fields directly, so modifying Fields during enumeration invalidates the
            // enumerator, just as with the collection itself.
            return Fields.GetEnumerator();
        }
        public IEnumerator<UAStructureField> GetEnumerator()
        {
            return Fields.GetEnumerator();
        }

        #endregion // Additional Interfaces

        #region Protected Methods Generally Inherited

        /// <summary>
        /// <para>Populates a <b>SerializationInfo</b> with the data needed to serialize the target object.</para>
        /// </summary>
        /// <param name="info">The <b>SerializationInfo</b> to populate with data.</param>
        /// <param name="context">The destination <b>StreamingContext</b> for this serialization.</param>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permission.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info);

            base.GetObjectData(info, context);
            // The key names here must stay identical to those read in the deserialization
            // constructor.
            info.AddValue("BaseDataTypeId", BaseDataTypeId);
            info.AddValue("DefaultEncodingId", DefaultEncodingId);
            info.AddValue("Fields", Fields);
            info.AddValue("StructureType", StructureType);
        }

        #endregion // Protected Methods Generally Inherited

        #region Private and Internal Methods

        [NotNull]
        private UAStructureDefinition DeepClone()
        {
            // Cloning goes through the copy constructor, which deep-copies the node IDs and every
            // field.
            return new UAStructureDefinition(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The namespace is derived from the data contract of this type, so reading and writing
            // always use the same namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<UAStructureDefinition>(this); }
        }

        #region ComTypes._UAStructureDefinition

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAStructureDefinition.DisplayString => ToString();

        /// <summary>
        /// Exposes the same live collection, so a COM client sees, and can affect, the same fields
        /// as .NET callers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.ICollection ComTypes._UAStructureDefinition.Fields => Fields;

        /// <summary>
        /// Null is rejected before the cast. Any object that is not a UAStructureField makes the
        /// cast throw InvalidCastException.
        /// </summary>
        void ComTypes._UAStructureDefinition.Add(object structureField)
        {
            Add((UAStructureField)Always.PassThroughNonNull(structureField));
        }

        /// <summary>
        /// Forwards to the runtime GetType so COM clients obtain the actual type of this instance.
        /// </summary>
        Type ComTypes._UAStructureDefinition.GetType()
        {
            return GetType();
        }

        #endregion // ComTypes._UAStructureDefinition

        #region Serialization Methods

        /// <summary>
        /// The Reset and ShouldSerialize pairs follow the System.ComponentModel naming convention
        /// that designers use to reset a property and decide whether it differs from its default.
        /// </summary>
        private void ResetBaseDataTypeId()
        {
            BaseDataTypeId = UANodeId.Null;
        }
        /// <summary>
        /// The Null node ID counts as the default, so only a non-null ID is considered worth
        /// persisting.
        /// </summary>
        private bool ShouldSerializeBaseDataTypeId()
        {
            return !BaseDataTypeId.IsNull;
        }

        private void ResetDefaultEncodingId()
        {
            DefaultEncodingId = UANodeId.Null;
        }
        private bool ShouldSerializeDefaultEncodingId()
        {
            return !DefaultEncodingId.IsNull;
        }

        private void ResetFields()
        {
            Fields.Clear();
        }
        /// <summary>
        /// An empty collection counts as the default.
        /// </summary>
        private bool ShouldSerializeFields()
        {
            return Fields.Count != 0;
        }

        #endregion // Serialization Methods

        /// <summary>
        /// Implementation of the <see cref="Equals(UAStructureDefinition)"/> method.
        /// The input object is guaranteed to be non-null.
        /// </summary>
        protected bool Equals([NotNull] UAStructureDefinition other)
        {
            Always.RequiresNotNull(other);

            // Field order matters: two definitions with the same fields in a different order are
            // not equal. GetHashCode must use the same members as this method so that equal
            // objects hash alike.
            return base.Equals(other) &&
                _baseDataTypeId.Equals(other._baseDataTypeId) &&
                _defaultEncodingId.Equals(other._defaultEncodingId) &&
                Fields.SequenceEqual(other.Fields) &&
                _structureType == other._structureType;
        }

        /// <inheritdoc/>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader);

            base.ReadXmlElement(reader);
            // Elements must be read in the same order as WriteXmlElement writes them. An absent
            // element yields UANodeId.Null, which is the value the writer omits.
            BaseDataTypeId = reader.DeserializeWithDefault("BaseDataTypeId", XmlNs, UANodeId.Null);
            DefaultEncodingId = reader.DeserializeWithDefault("DefaultEncodingId", XmlNs, UANodeId.Null);

            // SetRange replaces the current contents rather than appending. A missing Fields
            // element produces an empty collection, which matches the writer skipping an empty
            // Fields list.
            Fields.SetRange(
                reader.DeserializeListOrEmpty("Fields", XmlNs, xmlReader => xmlReader.DeserializeNotNull<UAStructureField>("Element", XmlNs))
                );

            // A missing element falls back to Structure, which is the value the writer omits. The
            // value is assigned through the setter, so an undefined enum value in the XML throws.
            StructureType = reader.ReadElementContentAsEnumWithDefault("StructureType", XmlNs, UAStructureType.Structure);
        }

        /// <inheritdoc/>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer);

            base.WriteXmlElement(writer);
            // Default values are omitted from the output. The reader restores the same defaults,
            // so a save followed by a load reproduces the object.
            writer.SerializeWithDefault("BaseDataTypeId", XmlNs, BaseDataTypeId, UANodeId.Null);
            writer.SerializeWithDefault("DefaultEncodingId", XmlNs, DefaultEncodingId, UANodeId.Null);
            // Each field is written as an "Element" child, the same name the reader expects inside
            // Fields.
            writer.SerializeSequenceIfNotEmpty("Fields", XmlNs, Fields, (xmlWriter, field) => xmlWriter.Serialize("Element", XmlNs, field));
            writer.WriteElementStringAsEnumWithDefault("StructureType", XmlNs, StructureType, UAStructureType.Structure);
        }

        #endregion // Private and Internal Methods
    }
}
