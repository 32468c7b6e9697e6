using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provides metadata for a custom OPC UA structure data type.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UAStructureTypeInfo))]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Provides metadata for a custom OPC UA structure data type.")]
    [DisplayName("OPC UA Structure Type Info")]
    [Guid("0D3A166E-44C6-40C0-A942-AADA18542561")]
    public sealed class UAStructureTypeInfo : UADataTypeInfo, INonNullEnumerable<UAStructureFieldInfo>, _UAStructureTypeInfo
    {
        // fields
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAModelNodeDescriptor _baseDataTypeId;

        /// <summary>
        /// Not marked NotNull because it holds an enum value; the property setter and the public
        /// constructor both reject values that are not defined members of UAStructureType.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAStructureType _structureType;

        // constructors
        /// <summary>
        /// Initializes an instance of the <see cref="UAStructureTypeInfo"/> class.
        /// </summary>
        public UAStructureTypeInfo()
            : this(UAModelNodeDescriptor.Null, UAQualifiedName.Null, UAModelNodeDescriptor.Null, UADataTypeInfo.Void,
                UAStructureType.Structure, Array.Empty<UAStructureFieldInfo>())
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="UAStructureTypeInfo"/> class.
        /// </summary>
        public UAStructureTypeInfo([NotNull] UAModelNodeDescriptor dataTypeId, [NotNull] UAQualifiedName name,
            [NotNull] UAModelNodeDescriptor baseDataTypeId, [CanBeNull] UADataTypeInfo baseDataTypeInfo,
            UAStructureType structureType, [NotNull] IEnumerable<UAStructureFieldInfo> fieldInfos)
            : base(Always.PassThroughNonNull(dataTypeId, nameof(dataTypeId)), Always.PassThroughNonNull(name, nameof(name)))
        {
            // Argument validation - Basic
            Always.RequiresNotNull(baseDataTypeId, nameof(baseDataTypeId));
            // Undefined enum values such as a cast integer are rejected here, so the field only
            // ever starts with a defined member.
            Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(structureType), nameof(structureType));
            Always.RequiresNotNull(fieldInfos, nameof(fieldInfos));

            // ---
            _baseDataTypeId = baseDataTypeId;
            // BaseDataTypeInfo may stay null even when baseDataTypeId is set; the descriptor and
            // the resolved info are stored independently and nothing here checks that they agree.
            BaseDataTypeInfo = baseDataTypeInfo;
            // The sequence is copied into FieldInfos, so later changes to the caller's collection
            // do not reach this instance. Null items are not checked at this point.
            FieldInfos.AddRange(fieldInfos);
            // The backing field is assigned directly because the enum was already validated above.
            _structureType = structureType;
        }

        /// <summary>
        /// Deserialization constructor. The entry names must match those written by GetObjectData,
        /// which are the property names taken from nameof.
        /// </summary>
        private UAStructureTypeInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // A missing or null BaseDataTypeId entry fails here, which keeps the non-null rule
            // that the constructors and setter enforce.
            _baseDataTypeId = info.GetObjectNotNull<UAModelNodeDescriptor>(nameof(BaseDataTypeId));
            // BaseDataTypeInfo may be absent or null in the stream, matching its nullable
            // property.
            BaseDataTypeInfo = info.GetObject<UADataTypeInfo>(nameof(BaseDataTypeInfo));
            // The whole collection instance is replaced rather than appended to, so the collection
            // created by the property initializer is discarded.
            FieldInfos = info.GetObjectNotNull<Collection<UAStructureFieldInfo>>(nameof(FieldInfos));
            // This goes through the property setter, so a stream that holds an undefined enum
            // value throws instead of loading.
            StructureType = info.GetObject<UAStructureType>(nameof(StructureType));
        }

        // operators

        /// <summary>
        /// Determines whether two specified instances of <see cref="UAStructureTypeInfo"/> are equal.
        /// </summary>
        /// <param name="left">The first instance of <see cref="UAStructureTypeInfo"/>.</param>
        /// <param name="right">The second instance of <see cref="UAStructureTypeInfo"/>.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="left"/> and <paramref name="right"/> represent the same value;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] UAStructureTypeInfo left, [CanBeNull] UAStructureTypeInfo right)
        {
            // This resolves to object.Equals(object, object): it handles nulls and same-reference
            // first, then calls the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UAStructureTypeInfo"/> are not equal;
        /// </summary>
        /// <param name="left">The first instance of <see cref="UAStructureTypeInfo"/>.</param>
        /// <param name="right">The second instance of <see cref="UAStructureTypeInfo"/>.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="left"/> and <paramref name="right"/> do not represent the same value;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull] UAStructureTypeInfo left, [CanBeNull] UAStructureTypeInfo right)
        {
            // Negates the same null-aware comparison that == uses, so the two operators cannot
            // disagree.
            return !Equals(left, right);
        }

        // properties
        /// <summary>
        /// Gets the collection of field infos that make up the data type.
        /// </summary>
        /// <value>A collection of field infos that make up the data type.</value>
        [Description("A collection of field infos that make up the data type.")]
        [DisplayName("Field Infos")]
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public Collection<UAStructureFieldInfo> FieldInfos { get; } = new Collection<UAStructureFieldInfo>();

        /// <summary>
        /// Gets or sets the model node descriptor of the direct supertype of this structure type.
        /// </summary>
        /// <value>The model node descriptor of the direct supertype of this structure type.</value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The model node descriptor of the direct supertype of this structure type.")]
        [DisplayName("Base Data Type ID")]
        [PropertyBehavior(true)]
        public UAModelNodeDescriptor BaseDataTypeId
        {
            get => _baseDataTypeId;
            // Null is rejected; an unset base type is expressed as UAModelNodeDescriptor.Null, not
            // as a null reference.
            set => _baseDataTypeId = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Gets or sets the data type info of the direct supertype of this structure type.
        /// </summary>
        /// <value>The data type info of the direct supertype of this structure type.</value>
        [DefaultValue(null)]
        [Description("The data type info of the direct supertype of this structure type.")]
        [DisplayName("Base Data Type Info")]
        [PropertyBehavior(true)]
        public UADataTypeInfo? BaseDataTypeInfo { get; set; }

        /// <summary>
        /// Gets or sets the type of structure defined by the data type.
        /// </summary>
        /// <value>The type of structure defined by the data type.</value>

        [DefaultValue(UAStructureType.Structure)]
        [Description("The type of structure defined by the data type.")]
        [DisplayName("Structure Type")]
        [PropertyBehavior(true)]
        public UAStructureType StructureType
        {
            get => _structureType;
            set
            {
                // Same rule as in the constructor, so StructureType can never hold an undefined
                // enum value.
                Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(value), nameof(value));
                _structureType = value;
            }
        }

        // methods
        /// <summary>
        /// Adds the specified structure field info to the structure schema.
        /// </summary>
        /// <param name="structureFieldInfo">The structure field info to be added to the schema.</param>
        public void Add([NotNull] UAStructureFieldInfo structureFieldInfo)
        {
            // The null check is needed because FieldInfos itself accepts null items.
            Always.RequiresNotNull(structureFieldInfo, nameof(structureFieldInfo));

            // ---
            FieldInfos.Add(structureFieldInfo);
        }

        /// <summary>
        /// Determines whether this instance and the specified <see cref="Object"/> have the same value.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="obj"/> is an instance of <see cref="UAStructureTypeInfo"/>
        /// and has the same value as this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            // Quick exit for the same reference, before the member-by-member comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // A derived type would also match this pattern, but the class is sealed, so only exact
            // instances compare equal.
            return obj is UAStructureTypeInfo attributeInfo && Equals(attributeInfo);
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this object.</returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow; unchecked lets the value wrap instead of throwing.
            unchecked
            {
                // The hash leaves out StructureType and BaseDataTypeInfo. Equal objects still get
                // equal hashes because Equals compares a superset of these members.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ _baseDataTypeId.GetHashCode();
                // Field order presumably affects the hash, just as SequenceEqual makes it affect
                // Equals.
                hashCode = (hashCode * 397) ^ FieldInfos.HashCodeOfElements();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string that best represents this object.
        /// </summary>
        /// <returns>A string that best represents this object.</returns>
        public override string ToString()
        {
            // Example: if the base renders as "Point", the result is "Point (Union)".
            return base.ToString() + $" ({StructureType})";
        }

        /// <summary>
        /// Returns an enumerator for the field infos of the structure type.
        /// </summary>
        /// <returns>An enumerator for the field infos of the structure type.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return FieldInfos.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator for the field infos of the structure type.
        /// </summary>
        /// <returns>An enumerator for the field infos of the structure type.</returns>
        public IEnumerator<UAStructureFieldInfo> GetEnumerator()
        {
            return FieldInfos.GetEnumerator();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> to populate with data in this object.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Argument validation
            Always.RequiresNotNull(info, nameof(info));

            // ---
            base.GetObjectData(info, context);
            info.AddValue(nameof(BaseDataTypeId), BaseDataTypeId);
            info.AddValue(nameof(BaseDataTypeInfo), BaseDataTypeInfo);
            info.AddValue(nameof(FieldInfos), FieldInfos);
            info.AddValue(nameof(StructureType), StructureType);
        }

        // _UAStructureTypeInfo interface implementation
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAStructureTypeInfo.DisplayString => ToString();

        /// <summary>
        /// COM clients cannot call extension methods, so these explicit members forward to the
        /// UADataTypeInfoExtension casts.
        /// </summary>
        UAEnumTypeInfo _UAStructureTypeInfo.AsEnumTypeInfo()
        {
            return this.AsEnumTypeInfo();
        }

        UASimpleTypeInfo _UAStructureTypeInfo.AsSimpleTypeInfo()
        {
            return this.AsSimpleTypeInfo();
        }

        UAStructureTypeInfo _UAStructureTypeInfo.AsStructureTypeInfo()
        {
            return this.AsStructureTypeInfo();
        }

        /// <summary>
        /// Exposed to COM as the non-generic ICollection, since the generic Collection&lt;T&gt;
        /// cannot be marshalled.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.ICollection _UAStructureTypeInfo.FieldInfos => FieldInfos;

        /// <summary>
        /// COM passes the argument untyped. A non-null object of the wrong type throws
        /// InvalidCastException; null is rejected before the cast.
        /// </summary>
        void _UAStructureTypeInfo.Add(object structureFieldInfo)
        {
            Add((UAStructureFieldInfo)Always.PassThroughNonNull(structureFieldInfo, nameof(structureFieldInfo)));
        }

        /// <summary>
        /// Object.GetType is not virtual and cannot be seen through the COM interface, so it is
        /// republished explicitly.
        /// </summary>
        Type _UAStructureTypeInfo.GetType()
        {
            return base.GetType();
        }

        // private methods
        private bool Equals([NotNull] UAStructureTypeInfo other)
        {
            // Fields are compared in order. The cheap checks come before the possibly deep
            // comparison of BaseDataTypeInfo.
            return base.Equals(other) &&
                   _baseDataTypeId.Equals(other._baseDataTypeId) &&
                   FieldInfos.SequenceEqual(other.FieldInfos) &&
                   _structureType == other._structureType &&
                   Equals(BaseDataTypeInfo, other.BaseDataTypeInfo);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Reset/ShouldSerialize pairs are found by name through designer and serializer
        /// reflection, which is why they appear unused.
        /// </summary>
        private void ResetBaseDataTypeId()
        {
            BaseDataTypeId = UAModelNodeDescriptor.Null;
        }

        private bool ShouldSerializeBaseDataTypeId()
        {
            // The Null descriptor counts as the default, so it is skipped when persisting.
            return !BaseDataTypeId.IsNull;
        }

        private void ResetFieldInfos()
        {
            FieldInfos.Clear();
        }

        private bool ShouldSerializeFieldInfos()
        {
            // An empty field list counts as the default, so it is not persisted.
            return FieldInfos.Count != 0;
        }
    }
}
