/*
 * Holds one setting, a list of discovery endpoint URI template strings, on top of the inherited
 * parameter base, and carries it through construction, equality, cloning, binary and data-contract
 * serialization, and XML reading and writing. Every read of the private default property builds a
 * new default collection, so no two instances start out sharing one. Equality and the "are
 * default" flag compare the list through a set comparison, while XML output keeps list order. XML
 * reading loads the defaults before handing off to the base reader. The element override then
 * either replaces the list with the element's children or restores the defaults when the element
 * is absent. The Reset and ShouldSerialize helpers follow the component-model naming convention
 * and consult XAML and WPF-designer helpers, so designer and XAML output differ from ordinary
 * serialization.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xaml.Schema;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Engine
{
    #region Class declaration

    /// <summary>
    /// Contains parameters that influence the behavior of the component on the host level.
    /// Not intended to be used directly from programs.
    /// </summary>

    #region Code customization

    #endregion

    #region Attribute declarations

    [Serializable]
    [Designable]
    [DisplayName("OPC-UA Host Parameters")]
    [Description("Contains parameters that influence the behavior of the component on the host level.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("9576F630-4954-405E-AB19-58AE78EACEC4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UAHostParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // Testing
    [InheritTesters(false)]
    [Instances(typeof(UAHostParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAHostParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    #endregion

    public class UAHostParameters : Parameters, ComTypes._UAHostParameters
    #endregion
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public UAHostParameters()
        {
            // Reset assigns the backing field, so the field's NotNull rule holds from construction
            // on; under XAML activation the list starts empty rather than holding the defaults.
            Reset();
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Conversion constructor. Initializes the object.
        /// </summary>
        /// <param name="hostParameters">Object from which to copy property values.</param>

        #region Code customization

        #endregion

        #region Attribute declarations

        [Throws(typeof(ArgumentNullException))]

        #endregion

        public UAHostParameters([NotNull] UAHostParameters hostParameters)
            : base(Always.PassThroughNonNull(hostParameters, "hostParameters"))
        {
            // A null source is rejected with ArgumentNullException, as the Throws attribute on
            // this constructor declares.
            Always.RequiresNotNull(hostParameters, "hostParameters");
            // Reset first gives the field a value; the next line then replaces it with a
            // collection built from the source's strings.
            Reset();
            // A new StringCollection instance is constructed here, so this object does not hold
            // the source's collection object itself.
            _discoveryUriTemplateStrings = new StringCollection(hostParameters.DiscoveryUriTemplateStrings);
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Deserialization constructor. Initializes the object from a serialized info.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The source for the deserialization.</param>


        #region Code customization

        #endregion

        #region Attribute declarations

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]

        #endregion

        protected UAHostParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(Always.PassThroughNonNull(info, "info"), context)
        {
            // Reads the list under the same key that GetObjectData writes. Reset is not called on
            // this path, so the field comes only from the serialized data.
            _discoveryUriTemplateStrings = info.GetObjectNotNull<StringCollection>("DiscoveryUriTemplateStrings");
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Default parameters. 
        /// </summary>

        #region Code customization

        #endregion

        #region Attribute declarations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]

        #endregion

        public static UAHostParameters Default
        {
            get
            {
                // Each read of Default returns a new instance; nothing is cached between calls.
                UAHostParameters result = new UAHostParameters();
                // Assigning the defaults explicitly gives the result the seven default templates
                // even when the default constructor ran under XAML activation and started with an
                // empty list.
                result.DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
                return result;
            }
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Default values for the DiscoveryUriTemplateStrings property. 
        /// </summary>

        #region Code customization

        #endregion

        #region Attribute declarations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        [NotNull, ItemNotNull]

        #endregion

        private static StringCollection DefaultDiscoveryUriTemplateStrings
        {
            get
            {
                // A new collection is built on every get, so a caller that edits the returned
                // list, for example through Clear, cannot alter the defaults that later reads see.
                StringCollection result = new StringCollection();
                // Each template is built from a scheme, a port and a path. Seven entries are added
                // in this fixed order, and that order is what XML output would emit. Default
                // checks use a set comparison, so order does not matter to them.
                result.Add(UriTemplateUtilities.FormatUriTemplateString("opc.tcp", 4840, "UADiscovery"));
                result.Add(UriTemplateUtilities.FormatUriTemplateString("http", -1, "UADiscovery/Default"));
                result.Add(UriTemplateUtilities.FormatUriTemplateString("http", -1, "UADiscovery/Default.svc"));
                result.Add(UriTemplateUtilities.FormatUriTemplateString("http", 52601, "UADiscovery"));
                result.Add(UriTemplateUtilities.FormatUriTemplateString("opc.tcp", 4840, ""));
                result.Add(UriTemplateUtilities.FormatUriTemplateString("https", 4843, "UADiscovery"));
                result.Add(UriTemplateUtilities.FormatUriTemplateString("https", 4843, ""));
                return result;
            }
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// The URLs of discovery endpoints that will be used for discovery tasks. 
        /// </summary>

        #region Code customization

        #endregion

        #region Attribute declarations

        [Description("The URLs of discovery endpoints that will be used for discovery tasks.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Discovery URI Template Strings")]
        [Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]

        #endregion

        public StringCollection DiscoveryUriTemplateStrings
        {
            // The getter returns the live collection, so a caller that adds or removes entries
            // changes this object directly, without going through the setter.
            [ThrowsNothing, Pure]
            get { return _discoveryUriTemplateStrings; }

            #region Code customization

            #endregion

            #region Attribute declarations

            [Throws(typeof(ArgumentNullException))]

            #endregion

            set
            {
                // The value is validated before it is stored and ArgumentNullException is thrown
                // on failure; the field is declared NotNull and ItemNotNull.
                Always.RequiresAllNotNull(value, "value");
                // The reference itself is stored, so the caller and this object share one
                // collection afterward.
                _discoveryUriTemplateStrings = value;
            }
        }

        // Backing field for the list; every constructor assigns it, either directly or through
        // Reset.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private StringCollection _discoveryUriTemplateStrings;

        // ---------------------------------------------------------------------

        #region Code customization

        #endregion

        #region Attribute declarations

        [Browsable(false)]
        [Description("Infrastructure.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [XmlIgnore]
        [ThrowsNothing]

        #endregion

        public bool DiscoveryUriTemplateStringsAreDefault
        {
            // True when the current list and the seven defaults match under StringSet.SetEquals.
            // For example, the defaults listed in reverse order still count as default, but a list
            // lacking any one of the seven does not.
            [Pure]
            get { return (new StringSet(DiscoveryUriTemplateStrings)).SetEquals(DefaultDiscoveryUriTemplateStrings); }
            set
            {
                // Assigning false does nothing, because there is no non-default list to switch to;
                // only true has an effect.
                if (value)
                {
                    // Replaces the collection with a newly built default list rather than editing
                    // the current one.
                    DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
                }
            }
        }

        // ---------------------------------------------------------------------

        #region Code customization

        #endregion

        #region Attribute declarations

        [Browsable(false)]
        [Description("Infrastructure.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [XmlIgnore]
        [ThrowsNothing]

        #endregion

        public bool DiscoveryUriTemplateStringsAreEmpty
        {
            // Empty means zero entries; a list holding only empty strings does not count as empty.
            [Pure]
            get { return DiscoveryUriTemplateStrings.Count == 0; }
            set
            {
                if (value)
                {
                    // Clears the current collection in place, so any other holder of the same
                    // instance, such as a caller that passed it to the setter, sees it emptied as
                    // well. Assigning false is a no-op.
                    DiscoveryUriTemplateStrings.Clear();
                }
            }
        }

        #endregion

        #region Type conversion operators

        /// <summary>
        /// The equality operator.
        /// </summary>
        /// <param name="left">[in] Left operand (can be null).</param>
        /// <param name="right">[in] Right operand (can be null).</param>
        /// <returns>Returns "true" if the left operand is equal to the right operand, "false" otherwise.</returns>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public static bool operator ==([CanBeNull] UAHostParameters left, [CanBeNull] UAHostParameters right)
        {
            // The static object.Equals returns true for two nulls and false when exactly one is
            // null; otherwise it calls the overridden Equals(object) below.
            return Equals(left, right);
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// The inequality operator.
        /// </summary>
        /// <param name="left">[in] Left operand (can be null).</param>
        /// <param name="right">[in] Right operand (can be null).</param>
        /// <returns>Returns "true" if the left operand is different from the right operand, "false" otherwise.</returns>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public static bool operator !=([CanBeNull] UAHostParameters left, [CanBeNull] UAHostParameters right)
        {
            // The exact negation of the equality operator, so both operators handle null operands
            // in the same way.
            return !Equals(left, right);
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal to this instance.
            if (obj == null) { return false; }
            // The same reference short-circuits to true without comparing any properties.
            if (ReferenceEquals(this, obj)) { return true; }
            // Exact runtime types must match, so a derived-type instance is never equal to a base
            // instance, in either direction.
            if (obj.GetType() != GetType()) { return false; }
            // The cast selects the protected Equals(UAHostParameters) overload, which compares
            // base properties and the template list.
            return Equals((UAHostParameters)obj);
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public override int GetHashCode()
        {
            // Starts from the base hash and then mixes in the list with a multiply-and-XOR step.
            int result = base.GetHashCode();
            // When the list is null, the base hash is returned unchanged.
            if (DiscoveryUriTemplateStrings != null)
            {
                // Adds a hash computed over the list's elements, so objects that hold different
                // strings usually hash differently.
                result = (result * 397) ^ DiscoveryUriTemplateStrings.HashCodeOfElements(false);
            }
            return result;
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Resets the properties of this object to default values.
        /// </summary>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public virtual void Reset()
        {
            // When the default constructor is being run by XAML activation, the list starts empty;
            // every other path loads the seven defaults.
            if (XamlTypeInvokerUtilities.DefaultCtorActivatedByXaml())
            {
                DiscoveryUriTemplateStrings = new StringCollection();
            }
            else
            {
                // Goes through the reset helper, which assigns a newly built default collection.
                ResetDiscoveryUriTemplateStrings();
            }
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Creates a copy of this object. 
        /// </summary>
        /// <returns>A copy of this object.</returns>

        #region Code customization

        #endregion

        #region Attribute declarations

        [ThrowsNothing]

        #endregion

        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone gets its own collection
            // instance.
            return DeepClone();
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="context">Context.</param>

        #region Code customization

        #endregion

        #region Attribute declarations

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]

        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info throws before anything is written.
            Always.RequiresNotNull(info, "info");
            // Base data goes in first, and the list is added under the key that the
            // deserialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("DiscoveryUriTemplateStrings", DiscoveryUriTemplateStrings);
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Reads property values from the specified XML reader.
        /// </summary>
        /// <param name="reader">[in] The XmlReader stream from which the object is deserialized.</param>

        #region Code customization

        #endregion

        #region Attribute declarations

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(System.Xml.XmlException))]

        #endregion

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // A null reader throws before any state changes.
            Always.RequiresNotNull(reader, "reader");
            // Defaults are loaded before reading, so if the XML carries no element for the list,
            // the defaults remain in place.
            DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
            base.ReadXml(reader);
        }

        #endregion

        #region Implementation of ComTypes

        #region Attribute declarations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]

        #endregion

        string ComTypes._UAHostParameters.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        // ---------------------------------------------------------------------

        Type ComTypes._UAHostParameters.GetType()
        {
            // Implemented explicitly so the COM-visible GetType does not clash with
            // object.GetType; it returns the runtime type.
            return base.GetType();
        }

        #region Attribute declarations

        // Kept out of data-contract serialization, since the value lives in the base class and is
        // only forwarded here.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]

        #endregion

        string ComTypes._UAHostParameters.StandardName
        {

            #region Attribute declarations

            // The getter forwards to the base class's implementation of its own COM interface.
            [ThrowsNothing]

            #endregion

            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }

            #region Attribute declarations

            // The setter also forwards to the base class, which can throw ArgumentException.
            [Throws(typeof(ArgumentException))]

            #endregion

            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        #endregion

        #region Instance methods for XML serialization

        /// <summary>
        /// Compares properties of this instance to properties of a specified other instance.
        /// </summary>
        /// <remarks>XML Serialization Note: The name of the method is a fixed name.</remarks>
        /// <param name="other">Other instance.</param>
        /// <returns>True if all properties have equal values.</returns>

        #region Code customization

        #endregion

        #region Attribute declarations

        [Throws(typeof(ArgumentNullException))]

        #endregion

        protected bool Equals([NotNull] UAHostParameters other)
        {
            // A null other throws rather than returning false; Equals(object) filters out null
            // before it calls this overload.
            Always.RequiresNotNull(other, "other");
            // Both the base properties and the list must match. The list is compared as a set, so
            // differing order alone does not make two instances unequal.
            return
                base.Equals(other) &&
                (new StringSet(DiscoveryUriTemplateStrings)).SetEquals(other.DiscoveryUriTemplateStrings);
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Method used for XML serialization.
        /// </summary>
        /// <remarks>XML Serialization Note: The name of the method is a fixed name.</remarks>
        /// <param name="reader">[in] The XmlReader stream from which the object is deserialized.</param>

        #region Code customization

        #endregion

        #region Attribute declarations

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(System.Xml.XmlException))]

        #endregion

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // A null reader throws before any state changes.
            Always.RequiresNotNull(reader, "reader");
            // Base elements are read first; this class's element is then looked for in the
            // data-contract namespace.
            base.ReadXmlElement(reader);
            // When the element is present, its children fully replace the current list.
            if (reader.IsStartElement("DiscoveryUriTemplateStrings", XmlNs))
            {
                // Clears the collection in place before adding entries, so the defaults loaded by
                // ReadXml do not mix with the stored entries.
                DiscoveryUriTemplateStrings.Clear();
                // IsEmptyElement has to be captured before ReadStartElement moves past the start
                // tag. A self-closing element has no end tag, so it leaves the list empty and
                // skips ReadEndElement.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Each child is read as a "string" element in the same namespace; the loop
                    // stops when the reader reaches the closing tag.
                    while (reader.IsStartElement())
                    {
                        // Entries are appended in document order, which matches the order that
                        // WriteXmlElement writes them.
                        DiscoveryUriTemplateStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
                    }
                    // Consumes the list element's closing tag, leaving the reader on the next
                    // sibling.
                    reader.ReadEndElement();
                }
            }
            else
            {
                // When the element is absent, the list falls back to a newly built default list.
                DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
            }
        }

        #region Attribute declarations

        // These exceptions are declared for a null writer or a failed write.
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]

        #endregion

        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // A null writer throws before anything is written.
            Always.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // The element is written only when the list differs from the defaults as a set. A
            // default list writes nothing, and reading relies on restoring the defaults when the
            // element is missing.
            if (ShouldSerializeDiscoveryUriTemplateStrings())
            {
                // Writes a wrapper element that holds one "string" child per entry, in list order.
                writer.WriteStartElement("DiscoveryUriTemplateStrings", XmlNs);
                foreach (string element in DiscoveryUriTemplateStrings)
                {
                    writer.WriteElementString("string", XmlNs, element);
                }
                writer.WriteEndElement();
            }
        }

        // ---------------------------------------------------------------------

        #region Attribute declarations

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]

        #endregion

        private string XmlNs
        {
            // Reading and writing both use this namespace, so elements that are written can be
            // found when read back.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        #region Instance helper methods

        #region Attribute declarations

        // The result is declared NotNull.
        [NotNull]
        [ThrowsNothing]

        #endregion

        private UAHostParameters DeepClone()
        {
            // Goes through the copy constructor, which gives the new object its own collection
            // instance.
            return new UAHostParameters(this);
        }

        // ---------------------------------------------------------------------

        #region Attribute declarations

        [UsedImplicitly]
        [ThrowsNothing]

        #endregion

        private void ObjectInvariant()
        {
        }

        #endregion

        #region Instance helper methods related to properties

        // Found by the component model through the Reset prefix, so resetting the property in a
        // designer loads the defaults.
        [ThrowsNothing]
        private void ResetDiscoveryUriTemplateStrings()
        {
            // Assigns a newly built default list, leaving any collection shared with other holders
            // untouched.
            DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
        }

        // ---------------------------------------------------------------------

        [ThrowsNothing]
        private bool ShouldSerializeDiscoveryUriTemplateStrings()
        {
            // Worked example of the rule: an empty list under the WPF designer gives not-default
            // true and empty true, and the designer check true, so the result is false; the
            // designer writes DiscoveryUriTemplateStringsAreEmpty instead.
            bool result = !(new StringSet(DiscoveryUriTemplateStrings)).SetEquals(DefaultDiscoveryUriTemplateStrings);
            // For a non-default list that is not empty, or when the call is not from the designer,
            // the non-default result stands.
            if (result && DiscoveryUriTemplateStringsAreEmpty && XamlTypeInvokerUtilities.IsCalledByWpfDesigner())
            {
                return false;
            }
            return result;
        }

        // ---------------------------------------------------------------------

        [ThrowsNothing]
        private void ResetDiscoveryUriTemplateStringsAreDefault()
        {
            // Resetting the flag means loading the default list.
            DiscoveryUriTemplateStringsAreDefault = true;
        }

        // ---------------------------------------------------------------------

        [ThrowsNothing]
        private bool ShouldSerializeDiscoveryUriTemplateStringsAreDefault()
        {
            // The AreDefault flag is written only when the XAML helper reports that the call comes
            // from XAML.
            return XamlTypeInvokerUtilities.ShouldSerializeCalledByXaml();
        }

        // ---------------------------------------------------------------------

        [ThrowsNothing]
        private bool ShouldSerializeDiscoveryUriTemplateStringsAreEmpty()
        {
            // The AreEmpty flag is written only when the list is empty.
            if (!DiscoveryUriTemplateStringsAreEmpty)
            {
                return false;
            }
            // When the list is empty, writing depends on the WPF-designer check; this pairs with
            // the exception in ShouldSerializeDiscoveryUriTemplateStrings.
            return XamlTypeInvokerUtilities.IsCalledByWpfDesigner();
        }

        #endregion
    }
}
