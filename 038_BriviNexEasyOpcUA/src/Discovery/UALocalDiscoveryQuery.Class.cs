/*
 * Holds an OPC UA discovery query for the applications known to the discovery server on one host.
 * It adds a non-null DiscoveryHost, which defaults to "localhost", to the inherited
 * ApplicationTypes filter. Every constructor, the property setter and the contract invariant
 * require the host name to be non-null, although an empty string is allowed. Equality, hashing,
 * binary serialization and XML serialization call the base class first and then add the host.
 * ToString and the COM DisplayString both return only the host name.
 */
namespace BriviNex.EasyOpc.UA.Discovery
{
    #region using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Factories;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Tree;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA.Discovery.ComTypes;

    #endregion



    /// <summary>
    /// An OPC UA discovery query for applications local to a specified host.
    /// </summary>
    [Description("An OPC UA discovery query for applications local to a specified host.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UALocalDiscoveryQuery))]
    [Guid("6781B124-1A54-441A-AE14-10B47555A327")]
    [Serializable]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UALocalDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UALocalDiscoveryQuery))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [CLSCompliant(true)] // CLSCompliant attribute does not imply CLS-compliant serialization in .NET 2.0
    public sealed class UALocalDiscoveryQuery : UAFindServersDiscoveryQuery, _UALocalDiscoveryQuery
    {
        #region Default values

        /// <summary>
        /// The default value for the <see cref="DiscoveryHost"/> property.
        /// </summary>
        public const string DefaultDiscoveryHost = "localhost";

        #endregion

        /// <summary>
        /// This is the backing store for DiscoveryHost. The setter and the invariant keep it
        /// non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryHost;

        #region Construction and destruction

        /// <summary>
        /// Constructs an instance of the class, with all properties set to their default values.
        /// </summary>
        public UALocalDiscoveryQuery()
            :
            this("localhost")
        {
        }

        /// <summary>
        /// Constructs an instance of the class, with <see cref="DiscoveryHost"/> property set to the specified value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public UALocalDiscoveryQuery([NotNull] string discoveryHost)
            :
            this(UAApplicationTypes.All, discoveryHost)
        {
            // The chained constructor has already checked this argument, so a null is rejected
            // there first.
            ContractUtils.RequiresNotNull(discoveryHost, nameof(discoveryHost));
        }

        /// <summary>
        /// Constructs an instance of the class, with <see cref="ApplicationTypes"/> property set to the specified value.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UALocalDiscoveryQuery(UAApplicationTypes applicationTypes)
            :
            this(applicationTypes, "localhost")
        {
        }

        /// <summary>
        /// Constructs an instance of the class, with corresponding properties set to the specified values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UALocalDiscoveryQuery(UAApplicationTypes applicationTypes, [NotNull] string discoveryHost)
            :
            base(applicationTypes)
        {
            ContractUtils.RequiresNotNull(discoveryHost, nameof(discoveryHost));
            // Assigning through the property applies the setter's null check as well.
            DiscoveryHost = discoveryHost;
        }

        /// <summary>
        /// Constructs an instance of the class that is a member-by-member copy of the specified object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UALocalDiscoveryQuery([NotNull] UALocalDiscoveryQuery endpointDiscoveryQuery)
            :
            base(endpointDiscoveryQuery)
        {
            ContractUtils.RequiresNotNull(endpointDiscoveryQuery, nameof(endpointDiscoveryQuery));
            // Strings are immutable, so sharing the source's reference is enough for an
            // independent copy.
            DiscoveryHost = endpointDiscoveryQuery.DiscoveryHost;
        }

        #endregion

        #region Operator overloading

        public static bool operator ==([CanBeNull] UALocalDiscoveryQuery left, [CanBeNull] UALocalDiscoveryQuery right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UALocalDiscoveryQuery left, [CanBeNull] UALocalDiscoveryQuery right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The name of the machine that runs the discovery server that will be used for performing the discovery.
        /// </summary>
        /// <value>Cannot be <c>null</c>.</value>
        [DefaultValue("localhost")]
        [Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [NotNull]
        public string DiscoveryHost
        {
            [return: NotNull]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _discoveryHost;
            }
            set
            {
                // null is rejected, but an empty string is accepted and stored as given.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _discoveryHost = value;
            }
        }

        #endregion

        #region Object model

        #region General

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // ReSharper disable once PossibleNullReferenceException
            return Equals((UALocalDiscoveryQuery) obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals(
            // ReSharper disable once JetBrains.Annotations.CannotApplyEqualityOperatorToType
            [CanBeNull] UALocalDiscoveryQuery other)
        {
            if (other == null)
                return false;

            return
                base.Equals(other) &&
                String.Equals(DiscoveryHost, other.DiscoveryHost)
                ;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                // The host is never null, so no null check is needed before calling GetHashCode.
                result = result*397 ^ (DiscoveryHost.GetHashCode());
                return result;
            }
        }

        #endregion

        #region ToString

        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Only the host name is returned, without the application types. For example, a
            // default query displays as "localhost".
            return
                DiscoveryHost;
        }

        #endregion

        #region ICloneable interface members

        public override object Clone()
        {
            // The clone has the same host and application types, and the host string reference is
            // shared.
            return DeepClone();
        }

        #endregion

        #region ISerializable interface members

        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base entries are written first, so this key follows ApplicationTypes.
            base.GetObjectData(info, context);
            // The key must match the one read by the serialization constructor below.
            info.AddValue("DiscoveryHost", DiscoveryHost);
        }

        /// <summary>
        /// Constructs an instance of the class from serializable data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UALocalDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            // Assigning through the property means that a null stored under this key is rejected
            // by the setter.
            DiscoveryHost = info.GetString("DiscoveryHost");
        }

        #endregion

        #region ComTypes._UALocalDiscoveryQuery interface members

        string _UALocalDiscoveryQuery.DisplayString
        {
            get { return ToString(); }
        }

        string _UALocalDiscoveryQuery.DiscoveryHost
        {
            get { return DiscoveryHost; }
            // A null from a COM caller is turned into an empty string instead of reaching the
            // setter, which would throw ArgumentNullException.
            set { DiscoveryHost = value ?? ""; }
        }

        #endregion

        #endregion

        #region Xml Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements come first because the reader moves forward only.
            base.ReadXmlElement(reader);
            // The XML default is the empty string, not the constructor default "localhost". The
            // writer below uses the same name, namespace and default.
            DiscoveryHost = reader.ReadElementContentAsStringWithDefault("DiscoveryHost", XmlNs, "");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // This must stay in step with ReadXmlElement, which uses the same element name,
            // namespace and default "".
            writer.WriteElementStringWithDefault("DiscoveryHost", XmlNs, DiscoveryHost, "");
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This is the same namespace that the base class uses.
                return NamespaceConstants.V20Query;
            }
        }

        #endregion

        #region Implementation

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UALocalDiscoveryQuery DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UALocalDiscoveryQuery>();

            // Only ApplicationTypes and the host are passed to the new instance. Any other
            // inherited state gets the constructor defaults.
            return new UALocalDiscoveryQuery(UEnumeration.DeepClone(ApplicationTypes), DiscoveryHost);
        }

        #endregion

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This states as a contract the rule that the setter and every constructor already
            // enforce.
            Contract.Invariant(_discoveryHost != null);
        }

        #endregion

        Type _UALocalDiscoveryQuery.GetType()
        {
            // The COM interface reports the runtime type of the instance.
            return GetType();
        }
    }
}
