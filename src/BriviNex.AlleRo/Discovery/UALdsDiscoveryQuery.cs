using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Specifies an OPC UA discovery query performed using a LDS or LDS-ME service.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// This is an abstract base class. You cannot instantiate it directly.
    /// </para>
    /// </remarks>
    /// 
    /// <seealso cref="UADiscoveryQuery"/>
    /// <seealso cref="UAServerDiscoveryQuery"/>
    /// <seealso cref="UAEndpointDiscoveryQuery"/>
    /// <seealso cref="UAApplicationDiscoveryQuery"/>
    /// 
    [Serializable]
    // ReSharper disable once RedundantWithinTypeModifier
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UALdsDiscoveryQuery))]
    [ComVisible(false)]
    [System.ComponentModel.Description("Specifies an OPC UA discovery query performed using a LDS or LDS-ME service.")]
    [Designable]
    [Guid("F0A453E6-0D0A-4042-926E-E9EB63AC34A9")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class UALdsDiscoveryQuery : UAApplicationDiscoveryQuery, _UALdsDiscoveryQuery
    {
        /// <summary>
        /// The default value of the <see cref="ApplicationTypes"/> property.
        /// </summary>
        public const UAApplicationTypes DefaultApplicationTypes = UAApplicationTypes.All;

        /// <summary>
        /// <b>Parameter-less constructor</b> of the class.
        /// </summary>
        /// 
        protected UALdsDiscoveryQuery()
            : this(String.Empty, DefaultApplicationTypes)
        {
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="discoveryHost">
        /// The name of the machine that runs the discovery server that will be used
        /// for performing the discovery.
        /// </param>
        /// 
        protected UALdsDiscoveryQuery([NotNull] string discoveryHost)
            : this(Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)), DefaultApplicationTypes)
        {
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="discoveryHost">
        /// The name of the machine that runs the discovery server that will be used
        /// for performing the discovery.
        /// </param>
        /// 
        /// <param name="applicationTypes">
        /// The type of application.
        /// </param>
        /// 
        protected UALdsDiscoveryQuery([NotNull] string discoveryHost, UAApplicationTypes applicationTypes)
        {
            // Check the argument
            Always.RequiresNotNull(discoveryHost, nameof(discoveryHost));
            // The actual work
            ApplicationTypes = applicationTypes;
            // The URI list keeps its field initializer value of an empty collection; only the host
            // and the application types come from the arguments.
            _discoveryHost = discoveryHost;
        }

        /// <summary>
        /// Never null: the initializer, the constructors, the setter and the XML reader all enforce
        /// this. ToString and GetHashCode depend on it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryHost = String.Empty;

        /// <summary>
        /// An empty collection, not null, means there are no discovery URIs; the constructors that
        /// take no URI list keep this initial value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private StringCollection _discoveryUriStrings = new StringCollection();

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="discoveryHost">
        /// The name of the machine that runs the discovery server that will be used
        /// for performing the discovery.
        /// </param>
        /// 
        /// <param name="discoveryUriStrings">
        /// Discovery URI strings.
        /// </param>
        protected UALdsDiscoveryQuery([NotNull] string discoveryHost,
            [NotNull] IEnumerable<string> discoveryUriStrings)
            : this(Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)),
                Always.PassThroughNonNull(discoveryUriStrings, nameof(discoveryUriStrings)),
                DefaultApplicationTypes)
        {
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="discoveryHost">
        /// The name of the machine that runs the discovery server that will be used
        /// for performing the discovery.
        /// </param>
        /// 
        /// <param name="discoveryUriStrings">
        /// Discovery URI strings.
        /// </param>
        /// 
        /// <param name="applicationTypes">
        /// The type of application.
        /// </param>
        /// 
        protected UALdsDiscoveryQuery([NotNull] string discoveryHost,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            UAApplicationTypes applicationTypes)
        {
            // Check the argument
            Always.RequiresNotNull(discoveryHost, nameof(discoveryHost));
            // Both arguments are checked before any assignment, so a failed check never leaves a
            // partial state.
            Always.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
            // The actual work
            ApplicationTypes = applicationTypes;
            _discoveryHost = discoveryHost;
            // Takes a snapshot of the enumerable, so later changes to the caller's sequence are
            // not seen, and an enumerable that runs lazily is consumed exactly once.
            _discoveryUriStrings = new StringCollection(discoveryUriStrings.ToList());
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="discoveryUriStrings">
        /// Discovery URI strings.
        /// </param>
        protected UALdsDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings)
            : this(Always.PassThroughNonNull(discoveryUriStrings, nameof(discoveryUriStrings)), DefaultApplicationTypes)
        {
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="discoveryUriStrings">
        /// Discovery URI strings.
        /// </param>
        /// 
        /// <param name="applicationTypes">
        /// The type of application.
        /// </param>
        /// 
        protected UALdsDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings,
            UAApplicationTypes applicationTypes)
        {
            // Check the argument
            Always.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
            // The actual work
            ApplicationTypes = applicationTypes;
            // Takes a snapshot as above; the host stays at its initializer value, an empty string.
            _discoveryUriStrings = new StringCollection(discoveryUriStrings.ToList());
        }

        /// <summary>
        /// <b>Constructor</b> for serialization.
        /// </summary>
        /// <param name="info"> Serialization information. </param>
        /// <param name="context"> Streaming context. </param>
        protected UALdsDiscoveryQuery([NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The same check already ran on the base call argument; the repeat has no further
            // effect.
            Always.RequiresNotNull(info, nameof(info));

            // The key names must match the ones GetObjectData writes.
            _discoveryHost = info.GetStringNotNull("DiscoveryHost");
            _discoveryUriStrings = info.GetObjectNotNull<StringCollection>("DiscoveryUriStrings");
            // The type's setter is not used here, so this line does no validation.
            ApplicationTypes = info.GetObject<UAApplicationTypes>("ApplicationTypes");
        }

        /// <summary>
        /// <b>Copy constructor</b> that creates this instance by <b>copying</b>
        /// a source instance.
        /// </summary>
        /// 
        /// <param name="ldsDiscoveryQuery"> The source instance. </param>
        /// 
        protected UALdsDiscoveryQuery([NotNull] UALdsDiscoveryQuery ldsDiscoveryQuery)
            : base(Always.PassThroughNonNull(ldsDiscoveryQuery, nameof(ldsDiscoveryQuery)))
        {
            _discoveryHost = ldsDiscoveryQuery.DiscoveryHost;
            // A new collection, so the copy's URI list can be changed independently. The strings
            // themselves are immutable and are shared.
            _discoveryUriStrings = new StringCollection(ldsDiscoveryQuery.DiscoveryUriStrings);
            // These are value types, we can simply assign.
            ApplicationTypes = ldsDiscoveryQuery.ApplicationTypes;
        }

        #region Operators

        /// <summary>
        /// Determines whether the two instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UALdsDiscoveryQuery left, [CanBeNull] UALdsDiscoveryQuery right)
        {
            // The static object.Equals handles null and same-reference cases and then calls the
            // virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two instances are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UALdsDiscoveryQuery left, [CanBeNull] UALdsDiscoveryQuery right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The type of application.
        /// </summary>
        /// 
        /// <remarks>
        /// The default value is <see cref="UAApplicationTypes.All"/>
        /// </remarks>
        /// 
        [System.ComponentModel.Description("The type of application.")]
        [DefaultValue(DefaultApplicationTypes)]
        [DisplayName("Application Types")]
        [PropertyBehavior(true)]
        public UAApplicationTypes ApplicationTypes { get; set; }

        /// <summary>
        /// The name of the machine that runs the discovery server that will be used
        /// for performing the discovery.
        /// </summary>
        /// 
        /// <remarks>
        /// The setter <b>must not</b> be called to a null reference, otherwise an exception is thrown.
        /// </remarks>
        /// 
        [System.ComponentModel.Description("The name of the machine that runs the discovery server that will be used " +
                                           "for performing the discovery.")]
        [DefaultValue("")]
        [DisplayName("Discovery Host")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string DiscoveryHost
        {
            get { return _discoveryHost; }
            set
            {
                // Check at run-time
                Always.RequiresNotNull(value, nameof(value));
                // OK
                _discoveryHost = value;
            }
        }

        /// <summary>
        /// Discovery URI strings.
        /// </summary>
        /// 
        /// <remarks>
        /// The setter <b>must not</b> be called to a null reference, otherwise an exception is thrown.
        /// </remarks>
        /// 
        [System.ComponentModel.Description("Discovery URI strings.")]
        [DisplayName("Discovery URI Strings")]
            [System.ComponentModel.Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection DiscoveryUriStrings
        {
            // Returns the live collection; a caller that adds to it changes this query, and the
            // XML reader relies on this when it clears the list and fills it again.
            get { return _discoveryUriStrings; }
            set
            {
                // Check at run-time
                Always.RequiresAllNotNull(value, nameof(value));
                // OK
                _discoveryUriStrings = value;
            }
        }

        #endregion

        #region Object Methods

        /// <inheritdoc />
        /// 
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so two different concrete subclasses with the same
            // field values are never equal.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UALdsDiscoveryQuery) obj);
        }

        /// <summary>
        /// Determines whether the specified instance has an identical value to this instance.
        /// </summary>
        public bool Equals([CanBeNull] UALdsDiscoveryQuery? other)
        {
            if (other is null)
                return false;
            // The URIs are compared as sets: order and duplicates are ignored, so ["a","b","a"]
            // equals ["b","a"]. Host names are compared ordinally and are case-sensitive.
            return base.Equals(other) &&
                   ApplicationTypes == other.ApplicationTypes &&
                   String.Equals(DiscoveryHost, other.DiscoveryHost) &&
                   new StringSet(DiscoveryUriStrings).SetEquals(other.DiscoveryUriStrings);
        }

        /// <inheritdoc />
        /// 
        public override int GetHashCode()
        {
            int result = base.GetHashCode();
            result = result*397 ^ (int) ApplicationTypes;
            result = result*397 ^ DiscoveryHost.GetHashCode();
            // The value that HashCodeOfElements gets as its argument must keep equal sets hashing
            // the same, because Equals ignores the order of the URIs.
            if (DiscoveryUriStrings is not null)
                result = result*397 ^ DiscoveryUriStrings.HashCodeOfElements(false);
            return result;
        }

        /// <inheritdoc />
        /// 
        public override string ToString()
        {
            // Returns an empty string when no host is set, for example when the query was built
            // only from URI strings.
            return DiscoveryHost;
        }

        #endregion

        #region ISerializable implementation

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Check the input
            Always.RequiresNotNull(info, nameof(info));

            // Base (does the actual ISerializable implementation)
            base.GetObjectData(info, context);

            // Add our values
            info.AddValue("ApplicationTypes", ApplicationTypes);
            info.AddValue("DiscoveryHost", DiscoveryHost);
            // StringCollection is stored as one object under this key; the serialization
            // constructor reads it back as a whole.
            info.AddValue("DiscoveryUriStrings", DiscoveryUriStrings);
        }

        #endregion

        #region _UALdsDiscoveryQuery interface implementation

        // This is defined as an explicit implementation because COM does not allow hiding property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UALdsDiscoveryQuery.DisplayString
        {
            get { return ToString(); }
        }

        // string _UALdsDiscoveryQuery.DiscoveryHost { get; set; }
        // This is defined as an explicit implementation because COM does not allow hiding property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UALdsDiscoveryQuery.DiscoveryHost
        {
            get { return DiscoveryHost; }
            // COM clients may pass null; it is turned into an empty string so the setter's null
            // check does not throw.
            set { DiscoveryHost = value ?? ""; }
        }

        #endregion

        #region XML support

        /// <inheritdoc />
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Deserialize base properties
            base.ReadXmlElement(reader);
            // Use default value if missing
            ApplicationTypes = reader.ReadElementContentAsEnumWithDefault("ApplicationTypes", XmlNs, DefaultApplicationTypes);
            // Use default value if missing
            DiscoveryHost = reader.ReadElementContentAsStringWithDefault("DiscoveryHost", XmlNs, "");
            // A missing element produces a new empty collection rather than keeping the old one,
            // so the result after reading depends only on the XML.
            if (reader.IsStartElement("DiscoveryUriStrings", XmlNs))
            {
                // Clears the collection in place, so anything holding the old collection reference
                // also sees the new contents.
                DiscoveryUriStrings.Clear();
                reader.ReadStartElement();
                // Reads each child as a string element in this namespace until the end tag; an
                // empty list element is written only when the list has entries.
                while (reader.IsStartElement())
                {
                    DiscoveryUriStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
                }
                reader.ReadEndElement();
            }
            else
            {
                DiscoveryUriStrings = new StringCollection();
            }
        }

        /// <inheritdoc />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Serialize base properties
            base.WriteXmlElement(writer);
            // Write element only if different from the default value
            writer.WriteElementStringAsEnumWithDefault("ApplicationTypes", XmlNs, ApplicationTypes, DefaultApplicationTypes);
            // Write element only if different from the default value
            writer.WriteElementStringWithDefault("DiscoveryHost", XmlNs, DiscoveryHost, "");
            // Skips the element when the list is empty; the reader's else branch turns the missing
            // element back into an empty list.
            if (ShouldSerializeDiscoveryUriStrings())
            {
                writer.WriteStartElement("DiscoveryUriStrings", XmlNs);
                foreach (string item in DiscoveryUriStrings)
                {
                    writer.WriteElementString("string", XmlNs, item);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// XML namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string XmlNs
        {
            // Resolved from the runtime type, so for a subclass it is that subclass's contract
            // namespace.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        #region Private methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region DataContract serialization support

        private void ResetDiscoveryUriStrings()
        {
            DiscoveryUriStrings = new StringCollection();
        }

        private bool ShouldSerializeDiscoveryUriStrings()
        {
            // Empty is the default, so an empty list is neither written to XML nor reported to
            // designers.
            return DiscoveryUriStrings.Count != 0;
        }

        #endregion

        // _UALdsDiscoveryQuery, System.Object interface implementation

        System.Type _UALdsDiscoveryQuery.GetType()
        {
            return base.GetType();
        }
    }
}
