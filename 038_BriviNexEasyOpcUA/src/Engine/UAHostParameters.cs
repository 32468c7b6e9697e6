/*
 * Holds the host-level parameters of an OPC UA client, currently the list of discovery URI
 * template strings. The list is carried through several persistence paths: binary serialization
 * via GetObjectData and the serialization constructor, XML via ReadXml, ReadXmlElement and
 * WriteXmlElement, and designer/XAML serialization via the ShouldSerialize and Reset method pairs.
 * Equality, hashing and cloning consider the list, with the equality check also including the base
 * class comparison. The companion DiscoveryUriTemplateStringsAreDefault flag is derived from the
 * list, and setting it to true assigns DefaultDiscoveryUriTemplateStrings back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xaml.Schema;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <content>
    /// This contains a definition of the <c>UAHostParameters</c> type.
    /// </content>
    [Designable]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAHostParameters))]
    [ComVisible(true)]
    [Guid("9576F630-4954-405E-AB19-58AE78EACEC4")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAHostParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(BriviNex.EasyOpc.UA.Engine.UAHostParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Contains parameters that influence the behavior of the component on the host level.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class UAHostParameters : Parameters, _UAHostParameters
    {
        /// <summary>
        /// Backing store for DiscoveryUriTemplateStrings; the property reads and writes it
        /// directly, with no validation or copying in between.
        /// </summary>
        private StringCollection discoveryUriTemplateStrings;

        /// <summary>
        /// Instantiates the set of parameters and sets their default values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAHostParameters()
        {
            // Reset is virtual, so an override in a derived class runs here before that class's
            // own constructor body has executed.
            Reset();
        }

        /// <summary>
        /// Instantiates the set of parameters and sets their values from serialization data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object.</param>
        /// <param name="context">The <see cref="StreamingContext"/> object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAHostParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The list is restored here from the "DiscoveryUriTemplateStrings" value written by
            // GetObjectData.
            ContractUtils.RequiresNotNull(info, "info");
            // The base constructor has already restored the inherited values; this reads back the
            // list stored under the same key by GetObjectData, cast to StringCollection.
            DiscoveryUriTemplateStrings = (StringCollection)info.GetValue("DiscoveryUriTemplateStrings", typeof(StringCollection));
        }

        // Properties

        /// <summary>
        /// Gets the initial <see cref="UAHostParameters"/>.
        /// </summary>
        /// <value>
        /// The initial <see cref="UAHostParameters"/>.
        /// </value>
        [NotNull]
        public static UAHostParameters Default
        {
            get
            {
                // Each access builds a fresh instance, so a caller can modify the returned object
                // without affecting any other caller.
                ContractUtils.EnsuresNotNullResult<UAHostParameters>();
                return new UAHostParameters();
            }
        }

        // Operators

        /// <summary>
        /// Determines whether the specified <see cref="UAHostParameters"/> instances are considered equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>True if the objects are considered equal, false otherwise. If both objects are null references then the method
        /// returns true.</returns>
        public static bool operator ==([CanBeNull] UAHostParameters left, [CanBeNull] UAHostParameters right)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAHostParameters"/> instances are not considered equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>False if the objects are considered equal, true otherwise. If both objects are null references then the method
        /// returns false.</returns>
        public static bool operator !=([CanBeNull] UAHostParameters left, [CanBeNull] UAHostParameters right)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the URLs of discovery endpoints that will be used for discovery tasks.
        /// </summary>
        [Description("The URLs of discovery endpoints that will be used for discovery tasks.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Discovery URI Template Strings")]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringCollection DiscoveryUriTemplateStrings
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Returns the stored reference itself, so callers that add or clear items change
                // this instance's list.
                return discoveryUriTemplateStrings;
            }
            set
            {
                discoveryUriTemplateStrings = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Infrastructure.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [XmlIgnore]
        public bool DiscoveryUriTemplateStringsAreDefault
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Compares the current list against the defaults using a StringSet and SetEquals,
                // not Utility.EnumerablesEqual as the Equals method does.
                return
                    new StringSet(DiscoveryUriTemplateStrings).SetEquals(DefaultDiscoveryUriTemplateStrings);
            }
            set
            {
                // Assigning false is ignored; only true has an effect, and it replaces the list
                // with the defaults.
                if (value)
                {
                    DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
                }
            }
        }


        // Optional methods

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            // The null check comes first so that obj.GetType() below never runs on a null
            // reference.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain UAHostParameters, even with identical values.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAHostParameters)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // With a single contributing field the seed stays 0, so the result is (0 * 397) ^
                // h = h, the element hash of the list. A null list gives 0.
                var result = 0;
                if (DiscoveryUriTemplateStrings != null)
                {
                    // HashCodeOfElements hashes the contents, which keeps this consistent with
                    // Equals, where the list is also compared by content through
                    // Utility.EnumerablesEqual.
                    result = (result * 397) ^ DiscoveryUriTemplateStrings.HashCodeOfElements(false);
                }
                return result;
            }
        }

        /// <inheritdoc />
        public override object Clone()
        {
            // Goes through DeepClone, which returns a new instance built by the constructor
            // overload that takes a UAHostParameters.
            return DeepClone();
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base writes its values first, and the list is added under the key that the
            // serialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("DiscoveryUriTemplateStrings", DiscoveryUriTemplateStrings);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // This setting would fill the default StringCollection with the content
            DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;

            // Call the base
            base.ReadXml(reader);
        }

        #region ComParameters Support

        /// <summary>
        /// Exposes the ToString text to COM clients through the _UAHostParameters interface.
        /// </summary>
        string _UAHostParameters.DisplayString
        {
            get { return ToString(); }
        }

        string _UAHostParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).StandardName;
            }
            // Forwards to the _Parameters implementation of StandardName, so both interfaces read
            // and write the same value.
            set { ((_Parameters)this).StandardName = value; }
        }

        System.Type _UAHostParameters.GetType()
        {
            // Explicit implementation of the interface's GetType that exposes the runtime type
            // through _UAHostParameters by delegating to the base.
            return base.GetType();
        }

        #endregion

        // Internal

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAHostParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Requires both the base values and the list to match; the list is compared with
            // Utility.EnumerablesEqual.
            return
                base.Equals(other) &&
                Utility.EnumerablesEqual(DiscoveryUriTemplateStrings, other.DiscoveryUriTemplateStrings);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            // This pairs with WriteXmlElement, which omits the element when the list matches the
            // defaults. An absent element therefore reads back as the defaults, and a present one
            // replaces the list completely.
            if (reader.IsStartElement("DiscoveryUriTemplateStrings", XmlNs))
            {
                DiscoveryUriTemplateStrings.Clear();
                // IsEmptyElement has to be captured before ReadStartElement moves the reader past
                // the start tag. For an empty tag such as <DiscoveryUriTemplateStrings/> the list
                // stays cleared, and no end tag is read.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.IsStartElement())
                    {
                        // Each child is read as a "string" element in XmlNs, and the values are
                        // appended in document order.
                        DiscoveryUriTemplateStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
                    }
                    reader.ReadEndElement();
                }
            }
            else
            {
                // Reached when the next element is not DiscoveryUriTemplateStrings, so the list
                // falls back to the defaults.
                DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // Writes the element only when the list differs from the defaults as a set. For
            // example, a list equal to the defaults produces no element at all, and the reader
            // then restores the defaults.
            if (ShouldSerializeDiscoveryUriTemplateStrings())
            {
                writer.WriteStartElement("DiscoveryUriTemplateStrings", XmlNs);
                foreach (var discoveryUriTemplateString in DiscoveryUriTemplateStrings)
                {
                    // Each item becomes a <string> child element in the same namespace that
                    // ReadXmlElement expects.
                    writer.WriteElementString("string", XmlNs, discoveryUriTemplateString);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// All elements share the single namespace given by AlleRoFacts.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return AlleRoFacts.XmlNs;
            }
        }

        [NotNull]
        private UAHostParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAHostParameters>();
            // The result is a new instance produced by the constructor overload that takes a
            // UAHostParameters, with this instance as the source.
            return new UAHostParameters(this);
        }

        #region Contracts

        /// <summary>
        /// This is an empty contract invariant method, so no object invariant is checked for this
        /// type.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Property DiscoveryUriTemplateStrings

        /// <summary>
        /// Found by name through the component-model convention for ResetXxx and ShouldSerializeXxx
        /// methods, which designers call to restore and persist the property.
        /// </summary>
        private void ResetDiscoveryUriTemplateStrings()
        {
            DiscoveryUriTemplateStrings = DefaultDiscoveryUriTemplateStrings;
        }

        /// <summary>
        /// Returns true only when the list differs from the defaults as a set, and WriteXmlElement
        /// uses this same test.
        /// </summary>
        private bool ShouldSerializeDiscoveryUriTemplateStrings()
        {
            return
                !new StringSet(DiscoveryUriTemplateStrings).SetEquals(DefaultDiscoveryUriTemplateStrings);
        }

        #endregion

        #region Property DiscoveryUriTemplateStringsAreDefault

        private void ResetDiscoveryUriTemplateStringsAreDefault()
        {
            // Goes through the flag's setter, which assigns DefaultDiscoveryUriTemplateStrings to
            // the list.
            DiscoveryUriTemplateStringsAreDefault = true;
        }

        private bool ShouldSerializeDiscoveryUriTemplateStringsAreDefault()
        {
            // The flag is persisted only when XamlTypeInvokerUtilities reports that the call came
            // from XAML serialization; in every other case it is left out.
            if (XamlTypeInvokerUtilities.ShouldSerializeCalledByXaml())
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
