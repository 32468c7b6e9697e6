/*
 * Abstract base for discovery queries that use the FindServers service. It adds an
 * ApplicationTypes filter, which defaults to All, on top of UADiscoveryQuery. It supplies
 * equality, hashing, binary serialization and XML serialization. Derived queries call each of
 * these first and then append their own state, so these members fix the order of keys and
 * elements.
 */
namespace BriviNex.EasyOpc.UA.Discovery
{
    #region using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA.Discovery.ComTypes;

    #endregion



    /// <summary>
    /// Specifies an OPC UA discovery query performed using a <c>FindServers</c> service.
    /// </summary>
    /// <remarks>
    /// <p>
    /// A <c>FindServers</c> discovery provides basic information about the servers found, i.e. no session needs
    /// to be established.
    /// </p>
    /// </remarks>
    [Description("Specifies an OPC UA discovery query performed using a FindServers service.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    [ComDefaultInterface(typeof(_UAFindServersDiscoveryQuery))]
    [Guid("5BDFD915-0F8D-4DA8-8D3C-D5B370148230")]
    [Serializable]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_FindServers")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)] // CLSCompliant attribute does not imply CLS-compliant serialization in .NET 2.0
    public abstract class UAFindServersDiscoveryQuery : UADiscoveryQuery
    {
        #region Default values

        /// <summary>
        /// The default value for the <see cref="ApplicationTypes"/> property.
        /// </summary>
        public const UAApplicationTypes DefaultApplicationTypes = UAApplicationTypes.All;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Constructs an instance of the class, with all properties set to their default values.
        /// </summary>
        protected UAFindServersDiscoveryQuery()
            :
            this(UAApplicationTypes.All)
        {
        }

        /// <summary>
        /// Constructs an instance of the class, with <see cref="ApplicationTypes"/> property set to the specified value.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAFindServersDiscoveryQuery(UAApplicationTypes applicationTypes)
        {
            // No base constructor is named here, so the base class's parameterless constructor
            // runs before the assignment.
            ApplicationTypes = applicationTypes;
        }

        /// <summary>
        /// Constructs an instance of the class that is a member-by-member copy of the specified object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UAFindServersDiscoveryQuery([NotNull] UAFindServersDiscoveryQuery endpointDiscoveryQuery)
            :
            base(endpointDiscoveryQuery)
        {
            // The base copy constructor has already received the same argument before this check.
            ContractUtils.RequiresNotNull(endpointDiscoveryQuery, nameof(endpointDiscoveryQuery));
            // The enum value is copied directly, so the copy does not share state with the source
            // through this property.
            ApplicationTypes = endpointDiscoveryQuery.ApplicationTypes;
        }

        #endregion

        #region Operator overloading

        public static bool operator ==([CanBeNull] UAFindServersDiscoveryQuery left,
            [CanBeNull] UAFindServersDiscoveryQuery right)
        {
            // The semantics are those of object.Equals: null equals null, null never equals an
            // instance, and anything else goes to the virtual Equals(object).
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAFindServersDiscoveryQuery left,
            [CanBeNull] UAFindServersDiscoveryQuery right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The type of application.
        /// </summary>
        [DefaultValue(UAApplicationTypes.All)]
        [Description("The type of application.")]
        [PropertyBehavior(true)]
        public UAApplicationTypes ApplicationTypes { get; set; }

        #endregion

        #region Object model

        #region General

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required. Two different derived queries with equal
            // ApplicationTypes therefore never compare equal.
            if (obj.GetType() != GetType())
                return false;
            // ReSharper disable once PossibleNullReferenceException
            return Equals((UAFindServersDiscoveryQuery) obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals(
            // ReSharper disable once JetBrains.Annotations.CannotApplyEqualityOperatorToType
            [CanBeNull] UAFindServersDiscoveryQuery other)
        {
            // This goes through the overloaded operator, which returns false here without calling
            // Equals again.
            if (other == null)
                return false;

            // The base state is checked first. ApplicationTypes is compared only when that check
            // passes.
            return
                base.Equals(other) &&
                ApplicationTypes == other.ApplicationTypes
                ;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                // The enum's integer value is mixed into the base hash. For example, a base hash
                // of 5 becomes 5 * 397 = 1985 before the XOR. unchecked allows this to wrap for
                // large hashes.
                result = result * 397 ^ (int) ApplicationTypes;
                return result;
            }
        }

        #endregion


        #region ISerializable interface members

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base entries are written first. The derived classes then add their own entries
            // after this one.
            base.GetObjectData(info, context);
            // The key must match the one read by the serialization constructor below.
            info.AddValue("ApplicationTypes", ApplicationTypes);
        }

        /// <summary>
        /// Constructs an instance of the class from serializable data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAFindServersDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            // This reads the value back under the same key and casts it to the enum.
            ApplicationTypes = (UAApplicationTypes) info.GetValue("ApplicationTypes", typeof(UAApplicationTypes));
        }

        #endregion

        #endregion

        #region Xml Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements come first because the reader moves forward only.
            base.ReadXmlElement(reader);
            // The element name, namespace and default All must stay the same as those used in
            // WriteXmlElement, or a value written by one will not be read back by the other.
            ApplicationTypes = reader.ReadElementContentAsEnumWithDefault("ApplicationTypes", XmlNs,
                UAApplicationTypes.All);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base elements are written first, in the order that ReadXmlElement expects.
            // Derived writers append their elements after this one.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("ApplicationTypes", XmlNs, ApplicationTypes,
                UAApplicationTypes.All);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The derived query classes return this same namespace, so the whole query uses
                // one namespace.
                return NamespaceConstants.V20Query;
            }
        }

        #endregion

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
