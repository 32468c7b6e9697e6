using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.BaseLib.Xml.Extensions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents a PubSub object element in the PubSub configuration.
    /// </summary>
    [Designable]
    [DisplayName("OPC UA PubSub Object Element")]
    [Description("Represents a PubSub object element in the PubSub configuration.")]
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_UADataSetFolderData))]
    [ComVisible(false)]
    [Guid("E0FB6B53-C02C-4F67-BA46-F9C737FB8E42")]
    public class UAPubSubObjectElement : Info, IFormattable, _UAPubSubObjectElement
    {
        /// <summary>
        /// Parameterless construction yields an element whose name is the empty string and whose
        /// custom property dictionary is empty, matching the XML defaults used when reading.
        /// </summary>
        internal UAPubSubObjectElement()
            : this(string.Empty)
        {
        }


        /// <summary>
        /// The name is stored as given; the null check done by the Name setter is not applied here,
        /// so callers must pass a non-null string.
        /// </summary>
        internal UAPubSubObjectElement([NotNull] string name)
        {
            _name = name;
        }

        /// <summary>
        /// Copy constructor used by DeepClone. Each custom property key is rebuilt as a new
        /// UAQualifiedName and each value passes through ObjectUtilities.WeakClone, so the copy
        /// gets its own dictionary rather than sharing the source's.
        /// </summary>
        internal UAPubSubObjectElement([NotNull] UAPubSubObjectElement pubSubObjectElement)
        {
            // Entries are added to the dictionary created by the field initializer, which runs
            // before this body, so the copy starts from an empty dictionary.
            pubSubObjectElement.CustomPropertyValueDictionary.ForAll(pair =>
                CustomPropertyValueDictionary.AddNew(new UAQualifiedName(pair.Key),
                    ObjectUtilities.WeakClone(pair.Value)));
            _name = pubSubObjectElement.Name;
        }

        public static bool operator ==([CanBeNull] UAPubSubObjectElement left,
            [CanBeNull] UAPubSubObjectElement right)
        {
            // Routes through object.Equals(object, object), which handles null on either side
            // before calling the virtual Equals, so two nulls compare equal and one null compares
            // unequal.
            return Equals(left, right);
        }


        public static bool operator !=([CanBeNull] UAPubSubObjectElement left,
            [CanBeNull] UAPubSubObjectElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Specifies additional properties for the configured PubSub object.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [Description("Specifies additional properties for the configured PubSub object.")]
        [Display(ShortName = "Custom Property Value Dictionary", AutoGenerateField = false, Order = 2)]
        [DisplayName("Custom Property Value Dictionary")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UAKeyValueDictionary CustomPropertyValueDictionary
        {
            get => _customPropertyValueDictionary;
            // Null is rejected here; an empty dictionary is the way to express no custom
            // properties.
            set => _customPropertyValueDictionary = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// The name of the PubSub object.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [Description("The name of the PubSub object.")]
        [Display(ShortName = "Name", AutoGenerateField = true, Order = 1)]
        [DisplayName("Name")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Name
        {
            get => _name;
            set => _name = Always.PassThroughNonNull(value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int CustomPropertyCount => CustomPropertyValueDictionary.Count;

        /// <summary>
        /// True once at least one custom property exists; zero entries means false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool HasCustomProperties => CustomPropertyCount > 0;

        /// <summary>
        /// Returns whether this object is equal to the other specified object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>
        /// True if this object is equal to the other specified object.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types must match, so a base element never equals a derived group
            // element even when the shared fields agree, which keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubObjectElement) obj);
        }

        /// <summary>
        /// Returns a hash code for this object.
        /// </summary>
        /// <returns>
        /// A hash code for this object.
        /// </returns>
        public override int GetHashCode()
        {
            // Only the name feeds the hash. Elements that are equal always share a name, so they
            // hash alike; elements differing only in custom properties collide but still compare
            // unequal.
            return _name.GetHashCode();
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
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">The <see cref="string" /> specifying the format to use.</param>
        /// <returns>
        /// The <see cref="string" /> representation of the value of this instance as specified by format.
        /// </returns>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Returns a clone of this Configuration Item.
        /// </summary>
        /// <returns>
        /// The cloned Configuration Item.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #region Internal

        /// <summary>
        /// Formats the value of the current instance using the specified format and format provider.
        /// </summary>
        public virtual string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // The name is always wrapped in double quotes; format and provider are ignored at this
            // level, and an empty name gives two quote characters.
            return $"\"{Name}\"";
        }

        /// <summary>
        /// Returns whether this object is equal to the other specified object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>
        /// True if this object is equal to the other specified object.
        /// </returns>
        protected bool Equals([NotNull] UAPubSubObjectElement other)
        {
            Always.RequiresNotNull(other);
            // The base comparison, the dictionary comparison and an ordinal name comparison must
            // all hold.
            return base.Equals(other) && Equals(_customPropertyValueDictionary, other._customPropertyValueDictionary) &&
                   string.Equals(_name, other._name);
        }

        #endregion

        #region Non-public members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAKeyValueDictionary _customPropertyValueDictionary = new UAKeyValueDictionary();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAPubSubObjectElement>(this);

        [NotNull]
        private UAPubSubObjectElement DeepClone()
        {

            // Always builds the base type, so a derived class needs its own Clone override to keep
            // its type and extra fields.
            return new UAPubSubObjectElement(this);
        }


        /// <summary>
        /// Checks constitutional invariants.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader);
            // The base content is read before this type's elements, and WriteXmlElement writes in
            // the same order; the reader expects this element sequence, so the two methods must
            // stay in step.
            base.ReadXmlElement(reader);

            // A missing dictionary element reads back as UAKeyValueDictionary.Empty, which also
            // keeps the non-null rule of the setter.
            CustomPropertyValueDictionary = reader.DeserializeWithDefault<UAKeyValueDictionary>(
                "CustomPropertyValueDictionary", XmlNs,
                UAKeyValueDictionary.Empty);

            // A missing Name element reads back as the empty string, matching the default that
            // WriteXmlElement omits.
            Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, "");
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer);
            base.WriteXmlElement(writer);

            // The dictionary is written only when it differs from the empty default, so an empty
            // dictionary and a missing element round-trip to the same state.
            writer.SerializeWithDefault("CustomPropertyValueDictionary", XmlNs, CustomPropertyValueDictionary,
                UAKeyValueDictionary.Empty);

            writer.WriteElementStringWithDefault("Name", XmlNs, Name, "");
        }


        #region Designer Support

        /// <summary>
        /// Designer reset hook found by name; clears the existing dictionary in place instead of
        /// replacing it.
        /// </summary>
        private void ResetCustomPropertyValueDictionary()
        {
            CustomPropertyValueDictionary.Clear();
        }


        /// <summary>
        /// Designer hook found by name; the dictionary is persisted only when it holds at least one
        /// entry.
        /// </summary>
        private bool ShouldSerializeCustomPropertyValueDictionary()
        {
            return CustomPropertyValueDictionary.Count > 0;
        }

        #endregion

        #region COM Support

        /// <summary>
        /// Implements the <see cref="_UAPubSubObjectElement.DisplayString" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubObjectElement.DisplayString => ToString();


        /// <summary>
        /// Implements the <see cref="_UAPubSubObjectElement.GetType" /> method.
        /// </summary>
        Type _UAPubSubObjectElement.GetType()
        {
            return base.GetType();
        }


        /// <summary>
        /// Implements the <see cref="_UAPubSubObjectElement.Name" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string? _UAPubSubObjectElement.Name
        {
            get => Name;
            // COM clients may pass null; it is mapped to the empty string so the non-null rule of
            // Name is kept.
            set => Name = value ?? String.Empty;
        }


        #endregion

        #endregion
    }
}
