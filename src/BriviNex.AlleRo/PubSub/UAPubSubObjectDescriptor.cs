using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using ComTypes = BriviNex.EasyOpc.UA.PubSub.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Descriptor for an object in OPC UA PubSub.
    /// </summary>
    [ComVisible(false)]
    [Description("Descriptor for an object in OPC UA PubSub.")]
    [Designable]
    [DisplayName("OPC UA PubSub Object Descriptor")]
    [Guid("BA9AE201-B0D9-4826-B68C-84D6668F7A99")]
    [Serializable]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubObjectDescriptorAdvancedControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 900, Export = true)]
    public abstract class UAPubSubObjectDescriptor
        : Info,
            IFormattable,
            ComTypes._UAPubSubObjectDescriptor
    {
        // Not nullable, but initialized in constructors
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string _name;

        /// <summary>
        /// Starts non-null so CustomPropertyValueDictionary can be read without checks; the setter
        /// also rejects null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAKeyValueDictionary _customPropertyValueDictionary = new UAKeyValueDictionary();


        // Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubObjectDescriptor()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubObjectDescriptor([NotNull] string name)
        {
            // Name must never be null; HasName, ToString and GetHashCode all dereference it. An
            // empty string is allowed and means "no logical name".
            Always.RequiresNotNull(name, nameof(name));

            _name = name;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubObjectDescriptor([NotNull] UAPubSubObjectDescriptor pubSubObjectDescriptor)
            : this(pubSubObjectDescriptor.PassThroughNonNull(nameof(pubSubObjectDescriptor)).Name)
        {
            // Custom properties
            pubSubObjectDescriptor.CustomPropertyValueDictionary
                .ForAll(pair =>
                {
                    // Each entry is copied under a new key object with a cloned value, so later
                    // edits to this descriptor's dictionary do not add or remove entries in the
                    // source.
                    CustomPropertyValueDictionary.AddNew(new UAQualifiedName(pair.Key), pair.Value.WeakClone());
                });
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubObjectDescriptor([NotNull] UAPubSubObjectElement pubSubObjectElement)
            : this(pubSubObjectElement.PassThroughNonNull(nameof(pubSubObjectElement)).Name)
        {
            // Custom properties
            pubSubObjectElement.CustomPropertyValueDictionary
                .ForAll(pair =>
                {
                    // Same copy as the copy constructor, but from a configuration element; the
                    // name comes through the chained constructor first.
                    CustomPropertyValueDictionary.AddNew(new UAQualifiedName(pair.Key), pair.Value.WeakClone());
                });
        }

        // ----------------------------------------------------------------------------------------
        // Operator overloads

        // == and != overloads

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAPubSubObjectDescriptor left, [CanBeNull] UAPubSubObjectDescriptor right)
        {
            // Null-aware; dispatches to the virtual Equals(object) of left.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAPubSubObjectDescriptor left, [CanBeNull] UAPubSubObjectDescriptor right)
        {
            return !Equals(left, right);
        }

        // ----------------------------------------------------------------------------------------
        // Properties

        /// <summary>
        /// Specifies additional properties for the configured PubSub object.
        /// </summary>
        /// <value>
        /// This property has a default value of <c>UAKeyValueDictionary.Empty</c>.
        /// </value>
        [Category("Advanced")]
        [Description("Specifies additional properties for the configured PubSub object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Custom Property Value Dictionary")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAKeyValueDictionary CustomPropertyValueDictionary
        {
            get => _customPropertyValueDictionary;
            // Null is rejected; to empty the properties, clear the dictionary instead.
            set => _customPropertyValueDictionary = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Determines whether there is a logical name in this PubSub object descriptor.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether there is a logical name in this PubSub object descriptor.")]
        [DisplayName("Has Name")]
        [IsValueEvident(true)]
        public bool HasName => !string.IsNullOrEmpty(Name);

        /// <summary>
        /// The logical name of the PubSub object, if available.
        /// </summary>
        /// <value>
        /// This property has a default value of <c>string.Empty</c>.
        /// </value>
        [Category("Logical")]
        [DefaultValue("")]
        [Description("The logical name of the PubSub object, if available.")]
        [DisplayName("Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string Name
        {
            get => _name;
            set
            {
                // Null would break the non-null invariant used by HasName, hashing and XML
                // writing; use an empty string for "no name".
                Always.RequiresNotNull(value, nameof(value));

                _name = value;
            }
        }

        /// <summary>
        /// Determines whether this object represents a null PubSub object descriptor.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this object represents a null PubSub object descriptor.")]
        [DisplayName("Is Null")]
        public virtual bool IsNull => !HasName && !HasCustomProperties;

        // ----------------------------------------------------------------------------------------
        // Overrides

        // Equals
        public override bool Equals(object obj)
        {
            // Never equal to null, matching object.Equals semantics.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires identical runtime types, so subclasses with extra state are not compared
            // against a base view of each other.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubObjectDescriptor) obj);
        }

        // GetHashCode

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash uses only the name, not the custom properties, because the dictionary
                // is mutable; equal objects still hash equally since Equals also compares names.
                // 397 is an odd prime multiplier, and unchecked lets the product wrap instead of
                // throwing on overflow.
                return (base.GetHashCode() * 397) ^ _name.GetHashCode();
            }
        }

        // ----------------------------------------------------------------------------------------
        // Methods

        // ----------------------------------------------------------------------------------------
        /// <summary>
        /// Determines whether this PubSub object descriptor requires a resolution (in order to
        /// obtain the necessary physical information) with specified transport profile URI string.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this PubSub object descriptor requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.")]
        [DisplayName("Requires Resolution")]
        [MustUseReturnValue]
        [Pure]
        public abstract bool RequiresResolution([NotNull] string transportProfileUriString, bool assumeTopicTree);

        // ----------------------------------------------------------------------------------------
        /// <summary>
        /// Determines whether this PubSub object descriptor is strictly physical with specified
        /// transport profile URI string.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
        [DisplayName("Is Strictly Physical")]
        [MustUseReturnValue]
        [Pure]
        [Throws(typeof(ArgumentNullException))]
        public virtual bool IsStrictlyPhysical([NotNull] string transportProfileUriString, bool assumeTopicTree)
        {
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

            // Topic tree or no name
            return assumeTopicTree || !HasName;
        }

        // ----------------------------------------------------------------------------------------
        /// <summary>
        /// By getting the necessary information from specified address space using display names,
        /// turns the PubSub object descriptor into a fully physical descriptor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public virtual void Physicalize([NotNull] string transportProfileUriString, bool assumeTopicTree, bool force)
        {
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
            // Throws InvalidOperationException when resolution is still needed, unless force is
            // set. There is nothing physical to fill in at this level.
            Always.RequiresState(force || !RequiresResolution(transportProfileUriString, assumeTopicTree));
            // Nothing else to do here.
        }

        // ToString

        /// <summary>
        /// Creates a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            // Both overloads route to the virtual three-argument form, so subclasses override only
            // that one.
            return ToString(null, null);
        }

        /// <summary>
        /// Creates a string representation of this object, using the provided formatting specification.
        /// </summary>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        // ----------------------------------------------------------------------------------------
        // Internal properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int CustomPropertyCount => CustomPropertyValueDictionary.Count;

        /// <summary>
        /// This is half of the IsNull test: a descriptor with no name and no custom properties
        /// counts as null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool HasCustomProperties => CustomPropertyCount != 0;

        // ----------------------------------------------------------------------------------------
        // ComTypes._UAPubSubObjectDescriptor

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubObjectDescriptor.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubObjectDescriptor.Name { get => Name; set => Name = value ?? ""; }

        bool ComTypes._UAPubSubObjectDescriptor.IsStrictlyPhysical(string transportProfileUriString, bool assumeTopicTree)
        {
            // A null URI from COM becomes an empty string, avoiding the ArgumentNullException the
            // managed method raises.
            return IsStrictlyPhysical(transportProfileUriString ?? "", assumeTopicTree);
        }

        void ComTypes._UAPubSubObjectDescriptor.Physicalize(string transportProfileUriString, bool assumeTopicTree, bool force)
        {
            // Null is coerced as for the other COM entry points; the state check for unresolved
            // descriptors still applies.
            Physicalize(transportProfileUriString ?? "", assumeTopicTree, force);
        }

        bool ComTypes._UAPubSubObjectDescriptor.RequiresResolution(string transportProfileUriString, bool assumeTopicTree)
        {
            // The same null-to-empty mapping keeps COM calls from failing the not-null
            // precondition.
            return RequiresResolution(transportProfileUriString ?? "", assumeTopicTree);
        }

        // ----------------------------------------------------------------------------------------
        // IFormattable

        /// <summary>
        /// Creates a string representation of this object, using the provided formatting specification
        /// and format provider.
        /// </summary>
        public virtual string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // The format and provider are ignored; the result is just the logical name, which may
            // be empty.
            return Name;
        }
        // ----------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the
        /// current <see cref="T:System.Object"/>.
        /// </summary>
        protected bool Equals([NotNull] UAPubSubObjectDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Custom properties compare by the dictionary's own Equals, and the name uses ordinal,
            // case-sensitive comparison.
            return base.Equals(other) && _customPropertyValueDictionary.Equals(other._customPropertyValueDictionary)
                && string.Equals(_name, other._name);
        }

        // ----------------------------------------------------------------------------------------
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Not nullables
            Debug.Assert(_name != null);
        }
        // ----------------------------------------------------------------------------------------

        /// <summary>
        /// Fills-in this object from specified <see cref="XmlReader"/> object.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The base elements must be read first, because the XML element order here has to
            // match WriteXmlElement.
            base.ReadXmlElement(reader);

            // CustomPropertyValueDictionary
            CustomPropertyValueDictionary = reader.DeserializeWithDefault<UAKeyValueDictionary>(
                "CustomPropertyValueDictionary", XmlNs, UAKeyValueDictionary.Empty);
            // Name
            Name = reader.ReadElementContentAsStringWithDefault(
                "Name", XmlNs, "");
        }

        /// <summary>
        /// Writes this object using specified <see cref="XmlWriter"/> object.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Base content is written first; the reader consumes elements in this same order.
            base.WriteXmlElement(writer);

            // CustomPropertyValueDictionary
            writer.SerializeWithDefault("CustomPropertyValueDictionary", XmlNs,
                CustomPropertyValueDictionary, UAKeyValueDictionary.Empty);
            // Name
            writer.WriteElementStringWithDefault("Name", XmlNs,
                Name, "");
        }

        /// <summary>
        /// The namespace is derived from the runtime type, so derived descriptors read and write
        /// under their own namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        // ----------------------------------------------------------------------------------------
        // DefaultValue resets

        private void ResetCustomPropertyValueDictionary()
        {
            // Clears in place instead of replacing the dictionary, so any outside reference to it
            // sees the reset.
            CustomPropertyValueDictionary.Clear();
        }

        // ----------------------------------------------------------------------------------------
        // ShouldSerializeXXX methods

        private bool ShouldSerializeCustomPropertyValueDictionary()
        {
            // Designer serialization is skipped for an empty dictionary, consistent with its
            // default being empty.
            return CustomPropertyValueDictionary.Count != 0;
        }

        // ----------------------------------------------------------------------------------------
        // ShouldShowXXX methods

        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowCustomPropertyValueDictionary()
        {
            // The property is shown in the UI only when it would be serialized, that is, when it
            // is non-empty.
            return ShouldSerializeCustomPropertyValueDictionary();
        }

        Type ComTypes._UAPubSubObjectDescriptor.GetType()
        {
            // base.GetType() is used because a call through this explicitly implemented member
            // would recurse.
            return base.GetType();
        }
    }
}
