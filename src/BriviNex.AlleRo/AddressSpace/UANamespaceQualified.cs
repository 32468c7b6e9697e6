using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;
using BriviNex.EasyOpc.UA.ValueDomains;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Stores an identifier for a node in a server's address space,
    /// together with a complete namespace URI.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [Description(
        "Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
    public abstract class UANamespaceQualified : Info, IComparable, IComparable<UANamespaceQualified>, _UANamespaceQualified
    {
        /// <summary>
        /// Default namespace index.
        /// </summary>
        public const int DefaultNamespaceIndex = 0;

        /// <summary>
        /// This is the value of NamespaceUriString when no URI is given. HasNamespaceUriString,
        /// Match and ShouldSerializeNamespaceUri treat it as "no URI".
        /// </summary>
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        public const string DefaultNamespaceUriString = "";

        /// <summary>
        /// Standard namespace index.
        /// </summary>
        public const int StandardNamespaceIndex = 0;

        /// <summary>
        /// Standard namespace URI string.
        /// </summary>
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

        /// <summary>
        /// Stays within 0 to UAUtilities.MaximumNamespaceIndex because the constructor and setter
        /// both check it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _namespaceIndex;

        /// <summary>
        /// Namespace URI. Internal data.
        /// Initialized to empty string to avoid needing to always check for null on getting.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        private string _namespaceUriString;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="namespaceIndex">Namespace index. Cannot be negative.</param>
        /// <param name="namespaceUriString">Namespace URI string. Cannot be <b>null</b>. Can be empty.</param>
        /// <exception cref="System.ArgumentNullException"><i>namespaceUriString</i> is <b>null</b>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><i>namespaceIndex</i> is negative.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected UANamespaceQualified([ValueLimits(0, UAUtilities.MaximumNamespaceIndex)] int namespaceIndex,
            [NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
            string namespaceUriString)
        {
            // The index is validated before any field is assigned, so a rejected call leaves no
            // partly built object.
            Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex),
                nameof(namespaceIndex));
            Always.RequiresNotNull(namespaceUriString, nameof(namespaceUriString));

            _namespaceIndex = namespaceIndex;
            _namespaceUriString = namespaceUriString;
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UANamespaceQualified([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Serialized data is read back without a range check. This differs from the public
            // constructor and the setter.
            _namespaceIndex = info.GetInt32(nameof(NamespaceIndex));
            // Reading uses a not-null getter, which keeps the non-null URI rule after
            // deserialization.
            _namespaceUriString = info.GetStringNotNull(nameof(NamespaceUriString));
        }

        /// <summary>
        /// The copy constructor passes through the validating constructor, so the copied values are
        /// checked again.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected UANamespaceQualified([NotNull] UANamespaceQualified namespaceQualified)
            : this(
                namespaceQualified.PassThroughNonNull(nameof(namespaceQualified)).NamespaceIndex,
                namespaceQualified.PassThroughNonNull(nameof(namespaceQualified)).NamespaceUriString)
        {
        }

        /// <summary>
        /// The &lt; operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// True if <i>left</i> is less than <i>right</i>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator <([CanBeNull] UANamespaceQualified left, [CanBeNull] UANamespaceQualified right)
        {
            // Comparer.Default handles null operands. Null sorts before any instance, so null < x
            // is true and x < null is false.
            return Comparer<UANamespaceQualified>.Default.Compare(left, right) < 0;
        }

        /// <summary>
        /// The > operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// True if <i>left</i> is greater than <i>right</i>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator >([CanBeNull] UANamespaceQualified left, [CanBeNull] UANamespaceQualified right)
        {
            return Comparer<UANamespaceQualified>.Default.Compare(left, right) > 0;
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="first">First operand.</param>
        /// <param name="second">Second operand.</param>
        /// <returns>
        /// True if <i>first</i> is equal to the <i>second</i>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANamespaceQualified first, [CanBeNull] UANamespaceQualified second)
        {
            // The reference check covers the case where both operands are null, which returns
            // true.
            if (ReferenceEquals(first, second))
                return true;

            // Casting to object avoids calling this operator again recursively.
            if ((object) first == null || (object) second == null)
                return false;

            return first.Equals(second);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="first">First operand.</param>
        /// <param name="second">Second operand.</param>
        /// <returns>
        /// True if <i>first</i> is not equal to the <i>second</i>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANamespaceQualified first, [CanBeNull] UANamespaceQualified second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Determines whether the object has a non-zero namespace index.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the object has a non-zero namespace index.")]
        [DisplayName("Has Namespace Index")]
        [ThrowsNothing]
        public bool HasNamespaceIndex => NamespaceIndex != DefaultNamespaceIndex;

        /// <summary>
        /// Determines whether the object has a non-empty namespace URI string.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the object has a non-empty namespace URI string.")]
        [DisplayName("Has Namespace URI String")]
        [ThrowsNothing]
        public bool HasNamespaceUriString => !string.IsNullOrEmpty(NamespaceUriString);

        /// <summary>
        /// Determines whether the node resides in the standard OPC UA namespace.
        /// This may change in future when more standard OPC UA namespaces are defined.
        /// </summary>
        [ColumnDisplay(MaximumWidth = 8, RefinementRank = 2)]
        [DefaultValue(true)]
        [Description("Determines whether the entity resides in the standard OPC UA namespace.")]
        [DisplayName("Is Standard")]
        [ThrowsNothing]
        public bool IsStandard
        {
            get
            {
                // Both index 0 with no URI and index 0 with the standard URI count as standard. A
                // standard URI with a non-zero index is not standard.
                return (NamespaceIndex == 0) && (!HasNamespaceUriString || (NamespaceUriString == StandardNamespaceUriString));
            }
        }


        /// <summary>
        /// Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.
        /// </summary>
        [Category("General")]
        [ColumnDisplay(MaximumWidth = 9)]
        [DataMember]
        [DefaultValue(DefaultNamespaceIndex)]
        [Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
        [Display(AutoGenerateField = true, ShortName = "Namespace Index", Order = 1)]
        [DisplayName("Namespace Index")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValueLimits(0, UAUtilities.MaximumNamespaceIndex)]
        public int NamespaceIndex
        {
            [Pure]
            [ThrowsNothing]
            get { return _namespaceIndex; }

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Out-of-range values throw before any state changes.
                Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(value), nameof(value));

                // Setting the same value raises no change notification.
                if (value == _namespaceIndex)
                    return;
                int oldValue = _namespaceIndex;
                _namespaceIndex = value;
                // The hook receives the previous value after the field has been updated.
                OnNamespaceIndexChanged(oldValue);
            }
        }

        /// <summary>
        /// Namespace URI. Determines the namespace of the qualified name or node Id.
        /// </summary>
        [CanBeNull]
        [Description("Namespace URI. Determines the namespace of the qualified name or node Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, ShortName = "Namespace URI", Order = 151)]
        [DisplayName("Namespace URI")]
        [PropertyBehavior(false)]
        public Uri NamespaceUri
        {
            get
            {
                // Returns null when the stored string is not a valid URI, instead of throwing.
                return UriUtilities.SafeCreate(_namespaceUriString);
            }

            set
            {
                // Null is ignored rather than stored, so the backing string never becomes null.
                // OriginalString keeps the text exactly as given, without normalization.
                if (value != null)
                    NamespaceUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// Namespace URI string. Determines the namespace of the qualified name or node Id.
        /// </summary>
        [Category("General")]
        [ColumnDisplay(RefinementRank = 2)]
        [DataMember]
        [DefaultValue(DefaultNamespaceUriString)]
        [Description("Namespace URI string. Determines the namespace of the qualified name or node Id.")]
        [Display(AutoGenerateField = false, ShortName = "Namespace URI String")]
        [DisplayName("Namespace URI String")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        public string NamespaceUriString
        {
            [Pure]
            [ThrowsNothing]
            get { return _namespaceUriString; }

            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected. Empty strings are allowed and mean "no URI".
                Always.RequiresNotNull(value, nameof(value));

                if (value == _namespaceUriString)
                    return;
                string oldValue = _namespaceUriString;
                _namespaceUriString = value;
                // Subclasses can react to the change. The stored field already holds the new value
                // at this point.
                OnNamespaceUriStringChanged(oldValue);
            }
        }

        /// <summary>
        /// Determines whether this instance and another specified object have the same value.
        /// </summary>
        /// <param name="obj">The object to compare. Can be null.</param>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Any non-UANamespaceQualified, including null, compares unequal. Equality does not
            // check the concrete type, so two different subclasses with the same index and URI are
            // equal here unless a subclass overrides this.
            UANamespaceQualified other = obj as UANamespaceQualified;
            if (other == null)
                return false;
            return Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>Hash code.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The hash uses the same two fields as Equals, so equal instances hash the same. XOR
            // means some different pairs collide.
            return NamespaceIndex ^ NamespaceUriString.GetHashCode();
        }

        /// <summary>
        /// Compares the current instance with another object of the same type. An object that determines
        /// whether the current instance precedes, follows, or occurs in the same position in the sort order
        /// as the other object.
        /// </summary>
        /// <returns>
        /// Less than zero if <i>this</i> is less than <i>obj</i>; zero if <i>this</i> is equal to <i>obj</i>;
        /// greater than zero if <i>this</i> is greater than <i>obj</i>.
        /// </returns>
        /// <param name="obj">Object to compare with this instance.</param>
        /// <exception cref="System.ArgumentException"><i>obj</i> is not of the same type.</exception>
        [ThrowsNothing]
        public virtual int CompareTo([CanBeNull] object obj)
        {
            // Null is passed through and sorts first. Only a wrong non-null type throws.
            if ((obj != null) && !(obj is UANamespaceQualified))
                throw new ArgumentException("Comparand is not UANamespaceQualified.", nameof(obj))
                    .SetErrorId("BriviNex.{E2EC5F2D}");

            return CompareTo((UANamespaceQualified) obj);
        }

        /// <summary>
        /// Compares this instance with another object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>int</returns>
        [ThrowsNothing]
        public int CompareTo([CanBeNull] UANamespaceQualified other)
        {
            if (ReferenceEquals(this, other))
                return 0;

            if (other == null)
                return 1;

            // The URI is the primary sort key and uses ordinal comparison, so the order does not
            // depend on culture. The index only breaks ties between equal URIs.
            int stringCompareResult = string.Compare(_namespaceUriString, other._namespaceUriString,
                StringComparison.Ordinal);
            if (stringCompareResult != 0)
                return stringCompareResult;

            return _namespaceIndex.CompareTo(other._namespaceIndex);
        }

        /// <summary>Populates a <see cref="System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object.</summary>
        /// <exception cref="System.ArgumentNullException"><i>info</i> is <b>null</b>.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">The class name is <b>null</b> or <see cref="System.Runtime.Serialization.SerializationInfo.ClassName"></see> is zero.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first. The keys used here must match those read by the
            // deserializing constructor.
            base.GetObjectData(info, context);
            info.AddValue(nameof(NamespaceIndex), NamespaceIndex);
            info.AddValue(nameof(NamespaceUriString), NamespaceUriString);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UANamespaceQualified.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never), ThrowsNothing]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        string _UANamespaceQualified.NamespaceUriString
        {
            get => NamespaceUriString;
            // COM callers may pass null. It is turned into an empty string so the not-null setter
            // does not throw.
            set => NamespaceUriString = value ?? "";
        }

        /// <summary>
        /// This is looser than equality: a side that lacks a URI or an index acts as a wildcard.
        /// For example, index 2 with no URI matches index 5 with a URI, and it also matches index 0
        /// with no URI.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected bool Match([NotNull] UANamespaceQualified other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Compare namespace URI strings, if both have one (are not default).
            bool hasURIString = HasNamespaceUriString;
            bool otherHasURIString = other.HasNamespaceUriString;
            // URIs are compared only when both sides have one. A mismatch there decides the
            // result, whatever the indexes are.
            if (hasURIString && otherHasURIString)
            {
                if (other.NamespaceUriString != NamespaceUriString)
                    return false;
            }

            // Compare namespace indexes, if both have one (are not default), and neither has URI string,
            if (!hasURIString && !otherHasURIString && other.HasNamespaceIndex && HasNamespaceIndex)
            {
                if (other.NamespaceIndex != NamespaceIndex)
                    return false;
            }

            // When neither rule applies, or both pass, the two are considered a match.
            return true;
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        protected virtual void OnNamespaceIndexChanged([ValueLimits(0, UAUtilities.MaximumNamespaceIndex)] int oldValue)
        {
            // The old value can only be checked here, because the setter has already verified the
            // new value.
            Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(oldValue), nameof(oldValue));
        }

        [Throws(typeof(ArgumentNullException))]
        protected virtual void OnNamespaceUriStringChanged([NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
            string oldValue)
        {
            Always.RequiresNotNull(oldValue, nameof(oldValue));
        }

        /// <summary>
        /// Reads the root element.
        /// </summary>
        /// <param name="reader">A <see cref="System.Xml.XmlReader">XmlReader</see> to read from.</param>
        /// <exception cref="System.ArgumentException"><i>reader</i> is not in the <b>Element</b> state.</exception>
        /// <exception cref="System.ArgumentNullException"><i>reader</i> is <b>null</b>.</exception>
        /// <exception cref="System.InvalidOperationException"><i>reader</i> does not contain <b>namespaceUri</b>.</exception>
        /// <exception cref="System.Xml.XmlException">Conversion failure from a string to the corresponding XML Schema Definition language (XSD) type.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The read order must match the order written in WriteXmlElement: base first, then
            // index, then URI string.
            base.ReadXmlElement(reader);
            // A missing element gives the default value. Assigning through the setters applies
            // validation and triggers the change hooks.
            NamespaceIndex = reader.ReadElementContentAsIntWithDefault(nameof(NamespaceIndex), XmlNs,
                DefaultNamespaceIndex);

            NamespaceUriString =
                reader.ReadElementContentAsStringWithDefault(nameof(NamespaceUriString), XmlNs,
                    DefaultNamespaceUriString);
        }

        /// <summary>
        /// Writes the root element.
        /// </summary>
        /// <param name="writer">A <see cref="System.Xml.XmlWriter">XmlWriter</see> to write to.</param>
        /// <exception cref="System.ArgumentNullException"><i>writer</i> is <b>null</b>.</exception>
        /// <exception cref="System.InvalidOperationException"><i>writer</i> is closed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Writing with a default allows values equal to the default to be omitted. Reading
            // restores them using the same defaults.
            writer.WriteElementStringAsIntWithDefault(nameof(NamespaceIndex), XmlNs, NamespaceIndex,
                DefaultNamespaceIndex);
            writer.WriteElementStringWithDefault(nameof(NamespaceUriString), XmlNs, NamespaceUriString,
                DefaultNamespaceUriString);
        }

        [ThrowsNothing]
        internal void NormalizeNamespace()
        {
            // Index 0 with no URI becomes the explicit standard URI.
            if ((NamespaceIndex == 0) && string.IsNullOrEmpty(NamespaceUriString))
            {
                NamespaceUriString = StandardNamespaceUriString;
                return;
            }

            // Once a URI is present, the index is dropped to 0, so the URI becomes the only
            // namespace reference.
            if (!string.IsNullOrEmpty(NamespaceUriString))
                NamespaceIndex = 0;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        /// <summary>
        /// Determines whether this object is equal to the other.
        /// </summary>
        [Description("Determines whether this object is equal to the other.")]
        [ThrowsNothing]
        private bool Equals([NotNull] UANamespaceQualified other)
        {
            // This is an exact field comparison and uses no Match-style wildcards. For example,
            // index 0 with an empty URI does not equal index 0 with the standard URI.
            return (NamespaceIndex == other.NamespaceIndex) && (NamespaceUriString == other.NamespaceUriString);
        }

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
            Debug.Assert(NamespaceIndex >= 0);
            Debug.Assert(NamespaceUriString != null);
        }

        /// <summary>
        /// Runs before the fields are filled in, so an absent value never leaves the non-null
        /// string null.
        /// </summary>
        [OnDeserializing]
        [ThrowsNothing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // Set the namespace URI string to non-null, so that if is not present in the serialized
            // data, we do not end with null; the string cannot be set to null, as it is not allowed by the setter.
            _namespaceUriString = "";
        }

        [ThrowsNothing]
        private void ResetNamespaceUri()
        {
            // Reset and ShouldSerialize follow the designer naming pattern for NamespaceUri, but
            // they act on the URI string.
            NamespaceUriString = DefaultNamespaceUriString;
        }

        [ThrowsNothing]
        private bool ShouldSerializeNamespaceUri()
        {
            return NamespaceUriString != DefaultNamespaceUriString;
        }

        /// <summary>
        /// IsStandard and NamespaceUri are always hidden, whatever their values.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowIsStandard() => false;

        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowNamespaceUri() => false;

        /// <summary>
        /// The index is shown only when it is non-zero, and the URI only when it is non-empty.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowNamespaceIndex() => HasNamespaceIndex;

        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowNamespaceUriString() => HasNamespaceUriString;

        Type _UANamespaceQualified.GetType() => GetType();
    }
}
