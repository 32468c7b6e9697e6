using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// Contains information about the member or abstract type.
    /// </summary>
    /// <remarks>
    /// <para>The information consists of an attribute that is common to all types of compound objects:
    /// <see cref="Name"/>, <see cref="DisplayName"/>, <see cref="Description"/>.
    /// </para>
    /// </remarks>
    /// <seealso cref="DataTypeDescriptor"/>
    /// <seealso cref="TypeMemberInfoCollection"/>
    /// <seealso cref="Field"/>
    /// <seealso cref="DataField"/>
    /// <seealso cref="PrimitiveDataType"/>
    /// <seealso cref="CompositeDataType"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._TypeMemberInfo))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    [Description("Contains information about the member or abstract type.")]
    [DisplayName("Type Member Info")]
    [Guid("B1FB9F50-8720-4F68-950F-37339E47122A")]
    public abstract class TypeMemberInfo : Info, ComTypes._TypeMemberInfo, IFormattable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeMemberInfo"/> class.
        /// </summary>
        protected TypeMemberInfo()
            : this(string.Empty)
        {
        }

        #region Class-internal cycle detection

        /// <summary>
        /// Container for keeping cycle detection across multiple instances (per-thread).
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        private static HashSet<Tuple<TypeMemberInfo, TypeMemberInfo>> _equalsCycleProtection;

        /// <summary>
        /// Container for keeping cycle detection across multiple instances (per-thread).
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        private static HashSet<TypeMemberInfo> _toStringCycleProtection;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeMemberInfo"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Called by the deserialization code.")]
        protected TypeMemberInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Entries are read back under the same keys GetObjectData writes (the property names),
            // so renaming a property breaks reading of earlier serialized data unless the key
            // string is kept.
            _description = info.GetStringNotNull(nameof(Description));
            _displayName = info.GetStringNotNull(nameof(DisplayName));
            _name = info.GetStringNotNull(nameof(Name));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeMemberInfo"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        protected TypeMemberInfo([NotNull] string name)
        {
            // Name has no field initializer, so this check is what keeps it non-null; Description
            // and DisplayName start as empty strings.
            Always.RequiresNotNull(name, nameof(name));

            _name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeMemberInfo"/> class.
        /// </summary>
        /// <param name="typeMemberInfo">The type member info.</param>
        protected TypeMemberInfo([NotNull] TypeMemberInfo typeMemberInfo)
        {
            Always.RequiresNotNull(typeMemberInfo, nameof(typeMemberInfo));

            // Copies go through the public getters, which never return null, so the copy keeps the
            // same non-null rule without re-checking.
            _description = typeMemberInfo.Description;
            _displayName = typeMemberInfo.DisplayName;
            _name = typeMemberInfo.Name;
        }


        /// <summary>
        /// Determines whether the values of two specified <see cref="TypeMemberInfo"/> objects are equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// true when the values of <paramref name="left"/> and <paramref name="right"/> are equal; false when they are not.
        /// </returns>
        public static bool operator ==([CanBeNull] TypeMemberInfo left, [CanBeNull] TypeMemberInfo right)
        {
            // The static object.Equals handles null on either side and, for two non-null values,
            // calls the virtual Equals(object), so two nulls compare equal and a single null
            // compares unequal.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the values of two specified <see cref="TypeMemberInfo"/> objects are not equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// true when the values of <paramref name="left"/> and <paramref name="right"/> are not equal; false when they are.
        /// </returns>
        public static bool operator !=([CanBeNull] TypeMemberInfo left, [CanBeNull] TypeMemberInfo right)
        {
            return !Equals(left, right);
        }

        #region Private properties

        /// <summary>
        /// Internal container for detecting cycles in calls to the <see cref="Equals(object)"/> function.
        /// </summary>
        /// <value>
        /// Always a container - never <c>null</c>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        internal static ICollection<Tuple<TypeMemberInfo, TypeMemberInfo>> EqualsCycleProtection
        {
            get
            {
                // The backing field is ThreadStatic, so each thread builds its own set on first
                // use; an initializer on the field would run for only one thread.
                if (_equalsCycleProtection == null)
                {
                    // Referential equality is important!
                    _equalsCycleProtection =
                        new HashSet<Tuple<TypeMemberInfo, TypeMemberInfo>>(new FunctionDefinedEqualityComparer<Tuple<TypeMemberInfo, TypeMemberInfo>>(
                            (tuple1, tuple2) => (ReferenceEquals(tuple1.Item1, tuple2.Item1) && ReferenceEquals(tuple1.Item2, tuple2.Item2)),
                            tuple => ((tuple.Item1.GetHashCode() ^ tuple.Item2.GetHashCode()))));
                }
                // The comparer matches pairs by reference identity in order, so (a, b) and (b, a)
                // are different entries, while the XOR hash gives both the same bucket.
                return _equalsCycleProtection;
            }
        }

        /// <summary>
        /// Internal container for detecting cycles in calls to the <see cref="ToString()"/> function.
        /// </summary>
        /// <value>
        /// Always a container - never <c>null</c>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        internal static ICollection<TypeMemberInfo> ToStringCycleProtection
        {
            get
            {
                // The set compares by reference, so two distinct but value-equal members are both
                // tracked; a value comparer would call Equals here and could itself recurse.
                if (_toStringCycleProtection == null)
                {
                    // Referential equality is important!
                    _toStringCycleProtection = new HashSet<TypeMemberInfo>(ReferenceEqualityComparer<TypeMemberInfo>.Default);
                }
                return _toStringCycleProtection;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Description of the member or data type, used in place of a human-readable description of the member or data type.
        /// </summary>
        /// <value>
        /// The description. This is never <c>null</c>.
        /// </value>
        [DataMember, DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("Human-readable description of the member or data type.")]
        [DisplayName("Description")]
        [NotNull]
        public string Description
        {
            get { return _description; }
            set
            {
                // Null is rejected rather than turned into an empty string; the COM setters below
                // do that conversion before reaching here.
                Always.RequiresNotNull(value, nameof(value));
                _description = value;
            }
        }

        /// <summary>
        /// Backing store for the <see cref="Description"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description = string.Empty;

        /// <summary>
        /// Display name for a member or data type.
        /// </summary>
        /// <value>
        /// The display name. This is never <c>null</c>.
        /// </value>
        [DataMember, DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("Specifies the display name for a member or data type.")]
        [DisplayName("Display Name")]
        [NotNull]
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
        /// Backing store for the <see cref="DisplayName"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _displayName = string.Empty;

        /// <summary>
        /// The short descriptive name of the member or data type.
        /// </summary>
        /// <value>
        /// The name. This is never <c>null</c>.
        /// </value>
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("The short descriptive name of the member or data type.")]
        [DisplayName("Name")]
        [NotNull]
        public string Name
        {
            get { return _name; }
            set
            {
                // Name carries no DataMember attribute, unlike Description and DisplayName, yet it
                // is still written by GetObjectData and by WriteXmlElement.
                Always.RequiresNotNull(value, nameof(value));
                _name = value;
            }
        }

        /// <summary>
        /// Backing store for the <see cref="Name"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current instance.
        /// </summary>
        /// <param name="obj">Another <see cref="object"/> to compare to.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="object"/> is equal to the current
        /// instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requiring the exact runtime type keeps equality symmetric between a base and a
            // derived instance; a plain type test would let a base compare equal to a derived one
            // but not the other way round.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((TypeMemberInfo) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the base hash and Name, so objects equal under Equals (which also
            // needs equal Description and DisplayName) always share a hash. For example, two
            // members differing only in Description get the same hash.
            return base.GetHashCode() * 397 ^ _name.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <param name="format">A string indicating the format in which the string is to be returned (invalid format causes default format to be used).</param>
        /// <returns>A string representation for this object.</returns>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Gets the data of this object that are needed to serialize it.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(Description), Description);
            info.AddValue(nameof(DisplayName), DisplayName);
            info.AddValue(nameof(Name), Name);
        }

        #endregion

        #region Private methods and properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string DebuggerDisplay => ToString();

        #endregion

        #region Predefined interfaces

        #region IFormattable implementation

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <param name="format">Specifies the format of the return value - supported formats are "G" (default) and "F" (full). </param>
        /// <param name="formatProvider">A format provider that should be used instead of the current locale's format information.</param>
        /// <returns>A string representation for this object.</returns>
        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            // With DisplayName "Pump speed" and Name "speed" this gives "Pump speed [speed]"; with
            // an empty DisplayName it gives just "speed". The format and provider arguments are
            // not used.
            return
                !DisplayName.IsEmpty() ?
                $"{DisplayName} [{Name}]" :
                $"{Name}";
        }

        #endregion

        #region ComTypes._TypeMemberInfo Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.Description
        {
            get => Description;
            // COM clients may pass null; mapping it to an empty string keeps the non-null rule
            // instead of throwing through the public setter.
            set => Description = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.DisplayName
        {
            get => DisplayName;
            set => DisplayName = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.Name
        {
            get => Name;
            set => Name = value ?? "";
        }

        /// <summary>
        /// An explicit method is used because COM cannot reach the non-virtual object.GetType; it
        /// returns the runtime type, so derived classes report their own type.
        /// </summary>
        Type ComTypes._TypeMemberInfo.GetType()
        {
            return GetType();
        }
        #endregion

        #endregion

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        protected bool Equals([NotNull] TypeMemberInfo other)
        {
            // This method throws on a pair already present in the protection set. Callers higher
            // in the hierarchy are expected to add and remove pairs around nested comparisons.
            Always.RequiresNotNull(other, nameof(other));

            // Check to see if we have a cycle; If so, throw an exception.
            if (EqualsCycleProtection.Contains(Tuple.Create(this, other)))
            {
                throw new ArgumentException("A circular equality comparison was detected while comparing members or data types.").SetErrorId("BriviNex.{B0070202}");
            }

            // Note: When adding new equality checks, please follow the ordering of definition of properties
            // that is used in the corresponding ToString method.

            if (!base.Equals(other))
                return false;
            // Fields are compared in ordinal order after base equality, so the first difference
            // found is the one named in the equality annotation list.
            if (!string.Equals(_description, other._description))
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Description));
            if (!string.Equals(_displayName, other._displayName))
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(DisplayName));
            if (!string.Equals(_name, other._name))
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Name));

            return true;
        }

        /// <summary>
        /// Reads XML content from the <see cref="XmlReader"/> based on the XML serialization rules.
        /// </summary>
        /// <param name="reader">The XmlReader class that reads XML content from a stream. The reader must be positioned on element.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            // The read order must match the write order below, because the reader moves forward
            // element by element. A missing element reads as an empty string.
            Description = reader.ReadElementContentAsStringWithDefault(nameof(Description), XmlNs, string.Empty);
            DisplayName = reader.ReadElementContentAsStringWithDefault(nameof(DisplayName), XmlNs, string.Empty);
            Name = reader.ReadElementContentAsStringWithDefault(nameof(Name), XmlNs, string.Empty);
        }

        /// <summary>
        /// Converts this instance to an XML element.
        /// </summary>
        /// <param name="writer">The XmlWriter class that writes XML content to a stream. The writer must be positioned such that another element can be written.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // Values equal to the default (an empty string) are passed with that default, so the
            // writer may leave them out; the reader above fills them back in with an empty string.
            writer.WriteElementStringWithDefault(nameof(Description), XmlNs, Description, string.Empty);
            writer.WriteElementStringWithDefault(nameof(DisplayName), XmlNs, DisplayName, string.Empty);
            writer.WriteElementStringWithDefault(nameof(Name), XmlNs, Name, string.Empty);
        }

        /// <summary>
        /// Gets the XML namespace for serialization, as needed by <see cref="ReadXmlElement"/> and <see cref="WriteXmlElement"/>.
        /// </summary>
        /// <value>
        /// The XML namespace for serialization.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        #region Object invariant definition

        /// <summary>
        /// Called by reflection or tooling, not from this file; the attribute keeps it from being
        /// flagged as unused.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // All fields need to be checked, to prevent potential exceptions that could be called outside of this method.
            // No need to check: _description
            // No need to check: _displayName
            // No need to check: _name
        }

        #endregion
    }
}
