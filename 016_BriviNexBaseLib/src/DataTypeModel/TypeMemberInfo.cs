/*
 * Defines the shared base for data-type members and data types: it holds a name, display name and
 * description, and gives them value equality, formatting, binary serialization, XML reading and
 * writing, and a COM view. Equals(object) requires the same runtime type and then calls the
 * protected Equals, which compares the base state and then the three strings in a fixed order.
 * Before comparing, it checks a per-thread set of in-progress pairs so that a repeated pair throws
 * instead of recursing. Serialization and XML read and write the three strings under their
 * property names, in the same order on both sides, after the base class's own data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// Base class for type members and <see cref="DataType"/> itself.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    // ReSharper disable once InconsistentNaming
    [Description("Contains information about the member or abstract type.")]
    [DisplayName("Type Member Info")]
    [Guid("B1FB9F50-8720-4F68-950F-37339E47122A")]
    [ComDefaultInterface(typeof (ComTypes._TypeMemberInfo))]
    [ComVisible(false)]
    [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
    public abstract class TypeMemberInfo : Info, ComTypes._TypeMemberInfo, IFormattable
    {
        /// <summary>
        /// Per-thread set of (this, other) pairs, created lazily by EqualsCycleProtection, because
        /// an inline initializer on a [ThreadStatic] field would run on only one thread.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        private static HashSet<Tuple<TypeMemberInfo, TypeMemberInfo>> _equalsCycleProtection;

        /// <summary>
        /// Per-thread set of instances, created lazily by ToStringCycleProtection for the same
        /// [ThreadStatic] reason.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        private static HashSet<TypeMemberInfo> _toStringCycleProtection;


        /// <summary>
        /// Starts with an empty Name; Description and DisplayName keep their empty field defaults.
        /// </summary>
        protected TypeMemberInfo()
            : this(string.Empty)
        {
        }


        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description = string.Empty;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _displayName = string.Empty;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        /// <summary>
        /// Reads back the three strings that GetObjectData stores under the property names, after
        /// the base class has restored its own state.
        /// </summary>
        protected TypeMemberInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            _description = info.GetStringNotNull(nameof(Description));
            _displayName = info.GetStringNotNull(nameof(DisplayName));
            _name = info.GetStringNotNull(nameof(Name));
        }

        protected TypeMemberInfo([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));
            _name = name;
        }

        /// <summary>
        /// Copies only the three strings kept at this level; the base state is left to the base
        /// constructor.
        /// </summary>
        protected TypeMemberInfo([NotNull] TypeMemberInfo typeMemberInfo)
        {
            Always.RequiresNotNull(typeMemberInfo, nameof(typeMemberInfo));
            _description = typeMemberInfo.Description;
            _displayName = typeMemberInfo.DisplayName;
            _name = typeMemberInfo.Name;
        }

        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static ICollection<Tuple<TypeMemberInfo, TypeMemberInfo>> EqualsCycleProtection
        {
            get
            {
                if (_equalsCycleProtection == null)
                {
                    // Pairs match only when both items are the same references in the same order,
                    // so (a, b) and (b, a) are different entries even though XOR gives them the
                    // same hash.
                    _equalsCycleProtection = new HashSet<Tuple<TypeMemberInfo, TypeMemberInfo>>(
                        new FunctionDefinedEqualityComparer<Tuple<TypeMemberInfo, TypeMemberInfo>>(
                            (tuple1, tuple2) => ReferenceEquals(tuple1.Item1, tuple2.Item1) && ReferenceEquals(tuple1.Item2, tuple2.Item2),
                            tuple => tuple.Item1.GetHashCode() ^ tuple.Item2.GetHashCode()));
                }
                return _equalsCycleProtection;
            }
        }

        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static ICollection<TypeMemberInfo> ToStringCycleProtection
        {
            get
            {
                if (_toStringCycleProtection == null)
                {
                    // Compares by reference, so two distinct but equal instances are tracked
                    // separately.
                    _toStringCycleProtection =
                        new HashSet<TypeMemberInfo>(ReferenceEqualityComparer<TypeMemberInfo>.Default);
                }
                return _toStringCycleProtection;
            }
        }

        [DataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("Human-readable description of the member or data type.")]
        [DisplayName("Description")]
        [DefaultValue("")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public string Description
        {
            get { return _description; }

            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _description = value;
            }
        }

        [DataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("Specifies the display name for a member or data type.")]
        [DisplayName("Display Name")]
        [DefaultValue("")]
        [InvalidValue(null, typeof (ArgumentNullException))]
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

        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("The short descriptive name of the member or data type.")]
        [DisplayName("Name")]
        [DefaultValue("")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public string Name
        {
            get { return _name; }

            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _name = value;
            }
        }

        /// <summary>
        /// Routes through the static object.Equals, so two nulls are equal, one null is unequal,
        /// and otherwise the virtual Equals(object) decides.
        /// </summary>
        public static bool operator ==([CanBeNull] TypeMemberInfo left, [CanBeNull] TypeMemberInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] TypeMemberInfo left, [CanBeNull] TypeMemberInfo right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so a derived instance never equals a base-type
            // instance with the same strings.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((TypeMemberInfo) obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^; with a base hash of 1 and a name hash of 5,
            // this is 397 ^ 5 = 392. Only Name is mixed in, which is consistent with Equals
            // because equal instances always have equal names.
            return base.GetHashCode()*397 ^ _name.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Key names must match those read by the serialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(Description), Description);
            info.AddValue(nameof(DisplayName), DisplayName);
            info.AddValue(nameof(Name), Name);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string DebuggerDisplay
        {
            get { return ToString(); }
        }

        [NotNull]
        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            if (!DisplayName.IsEmpty())
            {
                return DisplayName + " [" + Name + "]";
            }
            return Name;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.Description
        {
            get { return Description; }
            // Null from a COM caller becomes an empty string, so it never reaches the non-null
            // guard on the public setter.
            set { Description = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.DisplayName
        {
            get { return DisplayName; }
            set { DisplayName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._TypeMemberInfo.Name
        {
            get { return Name; }
            set { Name = value ?? ""; }
        }

        Type ComTypes._TypeMemberInfo.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Assumes the caller has already matched runtime types, as Equals(object) does.
        /// </summary>
        protected bool Equals([NotNull] TypeMemberInfo other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // A pair already in this thread's set makes the method throw an ArgumentException
            // tagged with an error id instead of comparing again.
            if (EqualsCycleProtection.Contains(Tuple.Create(this, other)))
            {
                throw new ArgumentException(
                    "A circular equality comparison was detected while comparing members or data types.")
                    .SetErrorId("BriviNex.{B0070202}");
            }

            if (!base.Equals(other))
            {
                return false;
            }
            // Each mismatch records the differing member name in Object2.EqualsAnnotationList and
            // returns false; the checks stop at the first difference.
            if (!string.Equals(_description, other._description))
            {
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Description));
            }
            if (!string.Equals(_displayName, other._displayName))
            {
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(DisplayName));
            }
            // The annotation on the right of || runs only when the names differ, and its false
            // result becomes the return value.
            return string.Equals(_name, other._name) || false.AnnotateWithMemberName(
                Object2.EqualsAnnotationList, nameof(Name));
        }

        /// <summary>
        /// Must consume the elements in the order WriteXmlElement emits them; a missing element
        /// yields an empty string.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            Description = reader.ReadElementContentAsStringWithDefault(nameof(Description), XmlNs, string.Empty);
            DisplayName = reader.ReadElementContentAsStringWithDefault(nameof(DisplayName), XmlNs, string.Empty);
            Name = reader.ReadElementContentAsStringWithDefault(nameof(Name), XmlNs, string.Empty);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Passes string.Empty as the default, pairing with the empty-string default used when
            // reading.
            writer.WriteElementStringWithDefault(nameof(Description), XmlNs, Description, string.Empty);
            writer.WriteElementStringWithDefault(nameof(DisplayName), XmlNs, DisplayName, string.Empty);
            writer.WriteElementStringWithDefault(nameof(Name), XmlNs, Name, string.Empty);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Namespace for this level's elements, taken from the runtime type's data contract.
            get { return this.DataContractStaticNamespace(); }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Asserts the rule kept by every constructor and by the Name setter: _name is never
            // null.
            Debug.Assert(_name != null, "_name != null");
        }
    }
}
