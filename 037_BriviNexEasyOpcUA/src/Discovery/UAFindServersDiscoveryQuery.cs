namespace BriviNex.EasyOpc.UA.Discovery
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;
    using BriviNex.BaseLib.Xml.Extensions;

    /// <summary>
    /// Specifies an OPC UA discovery query performed using a FindServers service.
    /// </summary>
    [System.CLSCompliant(true)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (ComTypes._UAFindServersDiscoveryQuery))]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Specifies an OPC UA discovery query performed using a FindServers service.")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [Guid("5BDFD915-0F8D-4DA8-8D3C-D5B370148230")]
    [DesignableAttribute]
    public abstract class UAFindServersDiscoveryQuery
        : UADiscoveryQuery
    {
        #region Constants
        /// <summary>
        /// The default application types.
        /// </summary>
        public const UAApplicationTypes DefaultApplicationTypes = UAApplicationTypes.All;
        #endregion Constants

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAFindServersDiscoveryQuery()
            : this(DefaultApplicationTypes)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="applicationTypes"> The type of application. </param>
        protected UAFindServersDiscoveryQuery(
            UAApplicationTypes applicationTypes)
        {
            // No check is made on the value; the parameterless constructor passes
            // DefaultApplicationTypes.
            ApplicationTypes = applicationTypes;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="endpointDiscoveryQuery"> The object to make a copy of. </param>
        protected UAFindServersDiscoveryQuery(
            [NotNull] UAFindServersDiscoveryQuery endpointDiscoveryQuery)
            : base(Always.PassThroughNonNull(endpointDiscoveryQuery, nameof(endpointDiscoveryQuery)))
        {
            // The base copy constructor runs first, then this level's value is copied.
            ApplicationTypes = endpointDiscoveryQuery.ApplicationTypes;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"> The <see cref="SerializationInfo"/> object containing the serialized data of the
        /// specified object.</param>
        /// <param name="context"> The <see cref="StreamingContext"/> structure representing the streaming
        /// context. </param>
        protected UAFindServersDiscoveryQuery(
            [NotNull] SerializationInfo info, StreamingContext context) :
                base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The key comes from nameof and must match GetObjectData; renaming the property breaks
            // reading earlier data.
            ApplicationTypes = info.GetObject<UAApplicationTypes>(nameof(ApplicationTypes));
        }
        #endregion Construction

        #region Public operators
        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left"> The object on the left side of the operator. </param>
        /// <param name="right"> The object on the right side of the operator. </param>
        /// <returns>
        /// True if they are equal, false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAFindServersDiscoveryQuery left, [CanBeNull] UAFindServersDiscoveryQuery right)
        {
            // Static object.Equals handles nulls and then calls the virtual Equals. Using == here
            // would call this operator again.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left"> The object on the left side of the operator. </param>
        /// <param name="right"> The object on the right side of the operator. </param>
        /// <returns>
        /// True if they are not equal, false if they are equal.
        /// </returns>
        public static bool operator !=([CanBeNull] UAFindServersDiscoveryQuery left, [CanBeNull] UAFindServersDiscoveryQuery right)
        {
            return !Equals(left, right);
        }
        #endregion Public operators

        #region Public properties
        /// <summary>
        /// The type of application.
        /// </summary>
        [Description("The type of application.")]
        [DefaultValue(DefaultApplicationTypes)]
        [DisplayName("Application Types")]
        [PropertyBehavior(true)]
        public UAApplicationTypes ApplicationTypes { get; set; }
        #endregion Public properties

        #region Public methods
        #region Object
        /// <summary>
        /// Determines whether specified object is equal to the current object.
        /// </summary>
        /// <param name="obj"> The object to compare with the current instance. </param>
        /// <returns>
        /// <c>true</c> if the specified instance is equal to the current instance; otherwise, <c>false</c>.
        /// </returns>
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
            // The class is abstract, so this compares concrete types. Queries of two different
            // subclasses are never equal, even with the same ApplicationTypes.
            return obj.GetType() == GetType() && Equals((UAFindServersDiscoveryQuery)obj);
        }

        /// <summary>
        /// Determines whether specified instance of <see cref="UAFindServersDiscoveryQuery"/> is equal to another
        /// instance.
        /// </summary>
        /// <param name="other"> The object to compare with the current instance. </param>
        /// <returns>
        /// <c>true</c> if the specified instance is equal to the current instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals([CanBeNull] UAFindServersDiscoveryQuery other)
        {
            if (other == null)
            {
                return false;
            }
            // Only ApplicationTypes is compared at this level. A subclass that adds state has to
            // extend equality itself, or instances differing only in that state compare equal.
            return base.Equals(other) && (ApplicationTypes == other.ApplicationTypes);
        }

        /// <summary>
        /// Gets a hash code of this instance.
        /// </summary>
        /// <returns>
        /// A hash code of this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // * binds tighter than ^, so this is (base * 397) ^ types. With a base hash of 1 and
            // types 3, the result is 397 ^ 3 = 398. Equal ApplicationTypes give equal
            // contributions, matching Equals.
            return base.GetHashCode() * 397 ^ (int)ApplicationTypes;
        }
        #endregion Object

        #region ISerializable
        /// <summary>
        /// Implements the <c>ISerializable</c> interface by returning the data needed to serialize the
        /// <see cref="UAFindServersDiscoveryQuery"/> instance.
        /// </summary>
        /// <param name="info"> A <see cref="SerializationInfo"/> object that contains the information required to
        /// serialize the object.</param>
        /// <param name="context"> A <see cref="StreamingContext"/> object that contains the source and destination of
        /// the serialized stream associated with the object.</param>
        [DebuggerStepThrough]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Stored under the same key the serialization constructor reads.
            info.AddValue(nameof(ApplicationTypes), ApplicationTypes);
        }
        #endregion ISerializable
        #endregion Public methods

        #region Protected methods
        /// <summary>
        /// Reads the object from an XML element.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
        [DebuggerStepThrough]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // Read after the base fields, in the order the writer emits them. A missing element
            // yields DefaultApplicationTypes, the same default the writer gets, so the two
            // defaults must change together.
            ApplicationTypes = reader.ReadElementContentAsEnumWithDefault(nameof(ApplicationTypes), XmlNs,
                DefaultApplicationTypes);
        }

        /// <summary>
        /// Writes the object to an XML element, including the element's start and end tags.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        [DebuggerStepThrough]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Written after the base fields; ReadXmlElement reads them back in this same order.
            writer.WriteElementStringAsEnumWithDefault(nameof(ApplicationTypes), XmlNs, ApplicationTypes,
                DefaultApplicationTypes);
        }
        #endregion Protected methods

        #region Private properties
        /// <summary>
        /// Reader and writer both qualify ApplicationTypes with this namespace, so they must agree
        /// on it.
        /// </summary>
        [NotNull]
        private string XmlNs {
            [DebuggerStepThrough]
            get { return ObjectUtilities.DataContractStaticNamespace<UAFindServersDiscoveryQuery>(this); }
        }
        #endregion Private properties
    }
}
