using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.DataTypeModel.Implementation;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Collections.Generic;


namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// An abstract data type.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_DataType))]
    [ComVisible(true)]
    [Description("An abstract data type.")]
    [DisplayName("Data Type")]
    [Guid("D196D5B2-AC5D-41DB-9886-D41CD12A4A32")]
    public abstract class DataType : TypeMemberInfo, _DataType
    {
        #region Constructors

        /// <summary>
        /// Constructor that creates a default instance.
        /// </summary>
        protected DataType()
            : this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Constructor that creates a new item as a copy of an existing object.
        /// </summary>
        /// <param name="dataType">The original object to be copied.</param>
        protected DataType(
            [NotNull] DataType dataType)
            : base(Always.PassThroughNonNull(dataType, nameof(dataType)))
        {
            // The source has already been checked for null by the base call, so reading FullName
            // here is safe.
            _fullName = dataType.FullName;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected DataType(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // This reads back the value stored under the same key by GetObjectData.
            _fullName = info.GetStringNotNull(nameof(FullName));
        }

        /// <summary>
        /// Constructor that creates a new item with the specified mandatory properties.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="fullName">The full name.</param>
        protected DataType(
            [NotNull] string name,
            [NotNull] string fullName)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            // The full name may be empty but never null. FullName and every constructor keep that
            // rule.
            Always.RequiresNotNull(fullName, nameof(fullName));

            _fullName = fullName;
        }

        #endregion

        #region Equality Operators

        public static bool operator ==([CanBeNull] DataType left, [CanBeNull] DataType right)
        {
            // The static Equals handles null on either side before calling the virtual Equals, so
            // "null == null" is true.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DataType left, [CanBeNull] DataType right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The full name of the data type.
        /// </summary>
        [DataMember]
        [DefaultValue("")]
        [Description("The full name of the data type.")]
        [DisplayName("Full Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(mustNotBeNull: true)]
        public string FullName
        {
            get => _fullName;
            set
            {
                // Null is rejected with ArgumentNullException, as declared by the InvalidValue
                // attribute.
                Always.RequiresNotNull(value, nameof(value));
                _fullName = value;
            }
        }

        /// <summary>
        /// Determines whether the data type is complete, i.e. all constituent data types are filled in.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the data type is complete, i.e. all constituent data types are filled in.")]
        [DisplayName("Is Complete")]
        public bool IsComplete
        {
            // An empty list means no data types have been visited yet. Each derived type decides
            // whether it is whole, passing the list on as it recurses into its constituent types.
            get => IsWholeOrContainsAny(FunctionalList.Empty<DataType>());
        }

        /// <summary>
        /// Determines whether the data type is recursive, i.e. contains any cycle.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the data type is recursive, i.e. contains any cycle.")]
        [DisplayName("Is Recursive")]
        public bool IsRecursive
        {
            // Recursion is detected by walking constituents with an initially empty visited list.
            // Derived types report true when they meet a type that is already in the list.
            get => ContainsAny(FunctionalList.Empty<DataType>());
        }

        /// <summary>
        /// Determines whether the data type is terminable, i.e. can produce a finite generic data.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")]
        [DisplayName("Is Terminable")]
        public bool IsTerminable
        {
            // A type is terminable only when it does not unavoidably contain itself. For example,
            // a type whose every path leads back to itself can never produce finite data.
            get => !AlwaysContainsAny(FunctionalList.Empty<DataType>());
        }

        /// <summary>
        /// The kind of data type.
        /// </summary>
        /// <value>
        /// The kind of the data type.
        /// </value>
        [Category("Classification")]
        [DataMember]
        [DefaultValue(DataTypeKind.None)]
        [Description("The kind of data type.")]
        [DisplayName("Kind")]
        public DataTypeKind Kind
        {
            // The kind is computed from the runtime type rather than stored. It is never set
            // directly.
            get => DataTypeKindUtilities.FromDataType(this);
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <param name="format">A format string.</param>
        /// <param name="formatProvider">A format provider.</param>
        /// <returns>The string representation of the object.</returns>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            string prefix = base.ToString(format, formatProvider);
            string identifier = $"{Kind}".ToLowerInvariant();
            // An empty base representation yields just the lowercase kind name, for example
            // "primitive". Otherwise the result reads "prefix = primitive".
            return (prefix.IsEmpty() ? string.Empty : prefix + " = ") + identifier;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns>
        /// True if obj is an instance of <see cref="DataType" /> or a derived class and equals the value of this
        /// instance; otherwise false.
        /// </returns>
        public override bool Equals(
            [CanBeNull] object obj)
        {
            // Null is never equal. This keeps the null and mismatched-type checks ahead of the
            // typed Equals, which throws on null.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types must match, so two different derived kinds with the same names
            // never compare equal. The cast below cannot fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((DataType) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current <see cref="DataType"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // This combines the base hash with the full name, which keeps it consistent with
                // Equals: objects that are equal have equal base hashes and equal names. It is
                // unchecked because the multiply by 397 may overflow, and wrapping is the intended
                // outcome.
                return base.GetHashCode() * 397 ^ _fullName.GetHashCode();
            }
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The source (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key must match the one read by the deserialization constructor, which expects a
            // non-null string.
            info.AddValue(nameof(FullName), FullName);
        }

        #endregion

        #region _DataType implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DataType.DisplayString
        {
            get => ToString();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DataType.FullName
        {
            get => FullName;
            // COM clients may pass a null string. It is mapped to an empty name because the public
            // setter rejects null.
            set => FullName = value ?? "";
        }

        EnumerationDataType _DataType.AsEnumerationDataType()
        {
            return this.AsEnumerationDataType();
        }

        OpaqueDataType _DataType.AsOpaqueDataType()
        {
            return this.AsOpaqueDataType();
        }

        PrimitiveDataType _DataType.AsPrimitiveDataType()
        {
            return this.AsPrimitiveDataType();
        }

        SequenceDataType _DataType.AsSequenceDataType()
        {
            return this.AsSequenceDataType();
        }

        StructuredDataType _DataType.AsStructuredDataType()
        {
            return this.AsStructuredDataType();
        }

        UnionDataType _DataType.AsUnionDataType()
        {
            return this.AsUnionDataType();
        }

        [SuppressMessage("ReSharper", "PossiblyImpureMethodCallOnReadonlyVariable")]
        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
        System.Type _DataType.GetType()
        {
            return GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="other">The object to compare to this instance.</param>
        /// <returns>True if this instance equals the other object, otherwise False.</returns>
        protected bool Equals(
            [NotNull] DataType other)
        {
            Always.RequiresNotNull(other, nameof(other));
            if (!base.Equals((TypeMemberInfo)other))
                return false;

            // Equality requires the base members to match and then an ordinal, case-sensitive
            // match of the full name. When the names differ, the false result is annotated with
            // the member name, so equality diagnostics can report which property caused the
            // mismatch.
            return _fullName.Equals(other._fullName) ||
                false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(FullName));
        }

        /// <summary>
        /// Reads a concrete class. Complements <see cref="WriteXmlElement" />.
        /// </summary>
        /// <param name="reader">The System.Xml.XmlReader pointing at the element to deserialize onto this instance.</param>
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // A missing FullName element falls back to an empty string, mirroring the write side,
            // which leaves the element out when the value equals that default. The base class must
            // read first so the element order matches WriteXmlElement.
            FullName = reader.ReadElementContentAsStringWithDefault(nameof(FullName), XmlNs, string.Empty);
        }

        /// <summary>
        /// Writes a concrete class. Complements <see cref="ReadXmlElement" />.
        /// </summary>
        /// <param name="writer">The XmlWriter to write the XML element into.</param>
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // This must stay in the same order as ReadXmlElement, with the base content written
            // first and then FullName.
            writer.WriteElementStringWithDefault(nameof(FullName), XmlNs, FullName, string.Empty);
        }

        #endregion

        #region Internal Methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace is looked up per instance, so derived types read and write FullName
            // under their own data-contract namespace.
            get => ObjectUtilities.DataContractStaticNamespace(this);
        }

        [NotNull]
        internal string DebugView
        {
            [ThrowsNothing]
            get => ToString("V", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Implementations receive the chain of data types visited so far. The list must not be
        /// null and must not contain null entries, and the empty list marks the starting point.
        /// </summary>
        internal abstract bool AlwaysContainsAny([NotNull, ItemNotNull]FunctionalList<DataType> dataTypeList);

        internal abstract bool ContainsAny([NotNull, ItemNotNull]FunctionalList<DataType> dataTypeList);

        internal abstract bool IsWholeOrContainsAny([NotNull, ItemNotNull]FunctionalList<DataType> dataTypeList);

        #endregion

        #region Private Methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _fullName;

        #endregion
    }
}
