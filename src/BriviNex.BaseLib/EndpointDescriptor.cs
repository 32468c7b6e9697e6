using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Implementation;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an endpoint descriptor.
    /// </summary>
    [Serializable]
    [
        Instances(typeof(EndpointDescriptor)),
        Instances("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
        Designable,
        KnownType(typeof(NetworkSecurity)),
        MembersFrom(typeof(_ResourceDescriptor)),
        SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
        SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase"),
        SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface"),
        SuppressMessage("BriviNex.Interoperability", "CX1429:ComInheritanceMembersFromAttribute", MessageId = "ManyInterfacesB"),
        TypeConverter(typeof(EndpointDescriptorConverter)),
        Description("Contains data defining an endpoint."),
        Guid("8B54D2DA-4023-46A1-B5F5-5B4C628E1681"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(_EndpointDescriptor)),
        ComVisible(true),
        CLSCompliant(true)
    ]
    public class EndpointDescriptor : ResourceDescriptor, _EndpointDescriptor
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the specified string.
        /// </summary>
        /// <param name="descriptorString">
        /// A string that identifies the endpoint. This is case sensitive.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EndpointDescriptor([NotNull] string descriptorString) :
            base(descriptorString)
        {
            ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the specified string and network security.
        /// </summary>
        /// <param name="descriptorString">
        /// A string that identifies the endpoint. This is case sensitive.
        /// </param>
        /// <param name="networkSecurity">
        /// The security settings used by this descriptor.
        /// </param>
        public EndpointDescriptor([NotNull] string descriptorString, [NotNull] NetworkSecurity networkSecurity) :
            base(descriptorString)
        {
            ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
            Construct(networkSecurity);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the default URL string and network security.
        /// </summary>
        public EndpointDescriptor()
        {
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the specified Uri.
        /// </summary>
        /// <param name="uri">
        /// A <see cref="Uri"/> object identifying the endpoint.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EndpointDescriptor([CanBeNull] Uri uri) :
            base(uri)
        {
            // Only the Uri overload goes through Construct, which applies DefaultNetworkSecurity.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the specified <see cref="ResourceDescriptor"/> object.
        /// </summary>
        /// <param name="resourceDescriptor">
        /// A <see cref="ResourceDescriptor"/> object representing the endpoint.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public EndpointDescriptor([NotNull] ResourceDescriptor resourceDescriptor) :
            base(resourceDescriptor)
        {
            ContractUtils.RequiresNotNull(resourceDescriptor, "resourceDescriptor");
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the specified <see cref="ResourceDescriptor"/> object, plus
        /// specific <see cref="NetworkSecurity"/> object.
        /// </summary>
        /// <param name="resourceDescriptor">
        /// A <see cref="ResourceDescriptor"/> object representing the endpoint.
        /// </param>
        /// <param name="networkSecurity">
        /// A <see cref="NetworkSecurity"/> object representing the security settings
        /// used by this descriptor.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public EndpointDescriptor(
            [NotNull] ResourceDescriptor resourceDescriptor,
            [NotNull] NetworkSecurity networkSecurity) :
            base(resourceDescriptor)
        {
            ContractUtils.RequiresNotNull(resourceDescriptor, "resourceDescriptor");
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
            Construct(networkSecurity);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointDescriptor"/>
        /// class with the specified endpoint descriptor.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An <see cref="EndpointDescriptor"/> object to be copied.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]

        public EndpointDescriptor([NotNull] EndpointDescriptor endpointDescriptor) :
            this(endpointDescriptor, new NetworkSecurity(endpointDescriptor.NetworkSecurity))
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        }

        #endregion

        #region Public Operators, Conversions

        /// <summary>
        /// Determines whether two specified <see cref="EndpointDescriptor" /> objects have the same value.
        /// </summary>
        /// <param name="left">The first <see cref="EndpointDescriptor" /> object to be checked.</param>
        /// <param name="right">The second <see cref="EndpointDescriptor" /> object to be checked.</param>
        /// <returns>
        /// <c>true</c> if the value of <paramref name="left" /> is the same as the value of <paramref name="right"/> ; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] EndpointDescriptor left, [CanBeNull] EndpointDescriptor right)
        {
            // Covers the same instance and also both sides being null, so two null references
            // compare equal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // Exactly one side is null at this point, and null is never equal to an instance.
            if ((ReferenceEquals(left, null)) || (ReferenceEquals(right, null)))
            {
                return false;
            }

            // Both sides are non-null here. Inside this class, overload resolution picks the
            // protected Equals(EndpointDescriptor), not the object override.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two specified <see cref="EndpointDescriptor" /> objects have different values.
        /// </summary>
        /// <param name="left">The first <see cref="EndpointDescriptor" /> object to be checked.</param>
        /// <param name="right">The second <see cref="EndpointDescriptor" /> object to be checked.</param>
        /// <returns>
        /// <c>true</c> if the value of <paramref name="left" /> is different from <paramref name="right"/> ; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull] EndpointDescriptor left, [CanBeNull] EndpointDescriptor right)
        {
            // Defined as the negation of == so the two operators can never disagree, null cases
            // included.
            return !(left == right);
        }

        /// <summary>
        /// Performs an implicit conversion from a string representation to <see cref="EndpointDescriptor"/>.
        /// </summary>
        /// <param name="descriptorString">The string representation given.</param>
        /// <returns>
        /// The result of the conversion, a new <see cref="EndpointDescriptor"/> object constructed from the specified
        /// string representation.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public static implicit operator EndpointDescriptor([CanBeNull] string descriptorString)
        {
            return FromString(descriptorString);
        }

        #endregion

        #region Public and Protected Static

        /// <summary>
        /// Converts the specified string to a <see cref="EndpointDescriptor"/> object representation.
        /// </summary>
        /// <param name="descriptorString">
        /// A string that specifies the endpoint descriptor. This is case sensitive.</param>
        /// <returns>
        /// A <see cref="EndpointDescriptor" /> instance that represents the same endpoint
        /// as the specified string.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public static EndpointDescriptor FromString([CanBeNull] string descriptorString)
        {
            // A null string gives a null reference rather than an exception. This makes the
            // implicit conversion from a null string yield null.
            return (descriptorString != null) ? new EndpointDescriptor(descriptorString) : null;
        }

        /// <summary>
        /// Gets a NetworkSecurity object with default properties values.
        /// </summary>
        /// <value>
        /// A NetworkSecurity object with default properties values.
        /// </value>
        [NotNull]
        public static NetworkSecurity DefaultNetworkSecurity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<NetworkSecurity>();
                return new NetworkSecurity();
            }
        }

        /// <summary>
        /// Gets a null value (i.e. an instance of <see cref="EndpointDescriptor"/> with null properties).
        /// </summary>
        /// <value>
        /// A null value (i.e. an instance of <see cref="EndpointDescriptor"/> with null properties).
        /// </value>
        [NotNull]
        public static EndpointDescriptor Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EndpointDescriptor>();
                return new EndpointDescriptor();
            }
        }

        #endregion

        #region Protected Construction, Destruction

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// Serialization info object.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EndpointDescriptor([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The same key as in GetObjectData.
            Construct((NetworkSecurity)info.GetValue("NetworkSecurity", typeof(NetworkSecurity)) ?? DefaultNetworkSecurity);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the security settings to be used when connecting to the endpoint.
        /// </summary>
        /// <value>
        /// An <see cref="NetworkSecurity"/> object.
        /// </value>
        [DataMember]
        [Description("Security settings used when connecting to the endpoint.")]
        [DisplayName("Network Security")]

        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        [ValidValues("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(NetworkSecurity))]
        public NetworkSecurity NetworkSecurity
        {
            get;
            set;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether the specified <see cref="EndpointDescriptor" /> object is equal
        /// to the current object.
        /// </summary>
        /// <param name="obj">
        /// An <see cref="EndpointDescriptor" /> object to compare.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="EndpointDescriptor"/>
        /// is equal to the current <see cref="EndpointDescriptor" />; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requires an exact runtime type match, so a derived descriptor never equals a base
            // one. This keeps Equals symmetric in both directions.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            EndpointDescriptor typedOther = (EndpointDescriptor)obj;
            return Equals(typedOther);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Requires NetworkSecurity to be non-null. XOR with 0 leaves the value unchanged; for
            // example, base 6 and security 3 give 5.
            int hashCode =
                base.GetHashCode() ^
                NetworkSecurity.GetHashCode() ^
                0;

            return hashCode;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [SuppressMessage("BriviNex.Design", "CX1501:NarrowingClone")]
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Implements the <see cref="ISerializable.GetObjectData"/> method.
        /// </summary>
        /// <param name="info">
        /// Serialization info object.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null info fails on this argument first.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // The key name matches the property name and the XML element name used for this
            // member.
            info.AddValue("NetworkSecurity", NetworkSecurity);
        }
        #endregion

        #region Public Methods - Clearly Communicable

        /// <summary>
        /// Writes all data to the specified string list.
        /// </summary>
        /// <param name="stringList">String list to write to. This list should be empty.</param>
        /// <param name="isLast">Whether the string list after writing has no more
        /// items to be appended to it by other <c>WriteStringList</c> methods.
        /// </param>
        public override void WriteStringList(
            IList<string> stringList, bool isLast)
        {
            // Check whether we could preserve this attribute
            if (ShouldSerializeNetworkSecurity())
            {
                // Plain-text string lists have no slot for security settings. Failing here keeps a
                // non-default NetworkSecurity from being silently dropped in a round trip. With
                // default security the output is the same as the base descriptor's.
                throw new NotSupportedSerializationException();
            }

            // We can preserve this attribute
            base.WriteStringList(stringList, isLast);
        }

        #endregion

        #region _EndpointDescriptor Members

        string _EndpointDescriptor.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        string _EndpointDescriptor.UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return UrlString;
            }
            // The setter forwardsto the base COM interface so both interfaces change one shared
            // value.
            set { ((_ResourceDescriptor)this).UrlString = value; }
        }

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact <see cref="T:System.Type"/> of the current instance.
        /// </returns>
        Type _EndpointDescriptor.GetType()
        {
            // Gives COM clients the exact runtime type through the interface, since they cannot
            // call Object.GetType.
            return GetType();
        }

        #endregion

        #region Protected Methods - Clearly Communicable

        /// <summary>
        /// Returns a value indicating whether this instance is equal to the specified
        /// <see cref="EndpointDescriptor"/> object.
        /// </summary>
        /// <param name="other">
        /// The object to compare to this instance.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value of the <paramref name="other"/> parameter is equal
        /// to the value of this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EndpointDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return base.Equals((ResourceDescriptor)other) && Equals(NetworkSecurity, other.NetworkSecurity);
        }

        /// <summary>
        /// Reads information about this object encoded as an <c>Element</c> of its own.
        /// </summary>
        /// <param name="reader">
        /// An <c>XmlReader</c> to read internally encoded version of the object from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element content is read first so the read order matches the order
            // WriteXmlElement writes in.
            base.ReadXmlElement(reader);
            // If the element is absent, DefaultNetworkSecurity is used, which pairs with the write
            // side that takes the same default.
            NetworkSecurity =
                reader.DeserializeWithDefault<NetworkSecurity>(
                    "NetworkSecurity", XmlNs, DefaultNetworkSecurity);
        }

        /// <summary>
        /// Writes information about this object as an <c>Element</c> of its own.
        /// </summary>
        /// <param name="writer">An <c>XmlWriter</c> to internally encode this object into.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Must use the same element name and namespace as ReadXmlElement, otherwise written
            // data is not read back.
            writer.SerializeWithDefault<NetworkSecurity>(
                "NetworkSecurity", XmlNs, NetworkSecurity, DefaultNetworkSecurity);
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the XML namespace to use for internal serialization and deserialization of this object.
        /// </summary>
        /// <value>
        /// An XML namespace.
        /// </value>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ObjectUtilities.DataContractStaticNamespace<EndpointDescriptor>(this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a copy of itself. Used by the clonning operations.
        /// </summary>
        /// <returns>
        /// A copy of this object.
        /// </returns>
        [NotNull]
        private EndpointDescriptor DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EndpointDescriptor>();
            return new EndpointDescriptor(this);
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        private void Construct()
        {
            // The parameterless form always supplies DefaultNetworkSecurity.
            Construct(DefaultNetworkSecurity);
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        /// <param name="networkSecurity">
        /// A <see cref="NetworkSecurity"/> object representing the security settings
        /// to be used when connecting to the endpoint.
        /// </param>
        private void Construct([NotNull] NetworkSecurity networkSecurity)
        {
            // Rejects null, because the property is declared as never holding null.
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
            NetworkSecurity = networkSecurity;
        }
        #endregion

        #region Contracts

        /// <summary>
        /// Invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Property Setter Implementation

        // Found by name through the System.ComponentModel Reset convention, so designers can put
        // the property back to its default value.
        private void ResetNetworkSecurity()
        {
            NetworkSecurity = DefaultNetworkSecurity;
        }

        // Found by name through the System.ComponentModel ShouldSerialize convention.
        // WriteStringList also calls it. True whenever the settings differ from
        // DefaultNetworkSecurity.
        private bool ShouldSerializeNetworkSecurity()
        {
            return NetworkSecurity != DefaultNetworkSecurity;
        }
        #endregion

    }
}
