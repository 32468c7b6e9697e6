using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.Discovery
{
    // ReSharper disable RedundantTypeDeclarationBody

    /// <summary>
    /// An OPC UA discovery query for searching the applications globally in the administrative domain.
    /// </summary>
    [Description("An OPC UA discovery query for searching the applications globally in the administrative domain.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("8CC79C48-966A-431A-9FF8-A546E7BAB56B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAGlobalDiscoveryQuery))]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    [CLSCompliant(true)]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAGlobalDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAGlobalDiscoveryQuery))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAGlobalDiscoveryQuery : UADiscoveryQuery, ComTypes._UAGlobalDiscoveryQuery
    // ReSharper restore RedundantTypeDeclarationBody
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UAGlobalDiscoveryQuery()
            : this(
                DefaultGdsEndpointDescriptor,
                DefaultQueryServersFilter)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Endpoint descriptor of the global discovery server (GDS).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "gds")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAGlobalDiscoveryQuery([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
            : this(
                gdsEndpointDescriptor,
                DefaultQueryServersFilter)
        {
            // Runs only after the chained constructor, which has already rejected a null
            // descriptor under the same parameter name.
            ContractUtils.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Endpoint descriptor of the global discovery server (GDS).
        /// </param>
        /// <param name="queryServersFilter">
        /// The filter.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "gds")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAGlobalDiscoveryQuery(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryServersFilter queryServersFilter)
        {
            // Both arguments are checked before either property is set, so a failing check leaves
            // no field half-assigned.
            ContractUtils.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            ContractUtils.RequiresNotNull(queryServersFilter, "queryServersFilter");

            // The property setters also check for null. The object invariant needs both backing
            // fields non-null.
            GdsEndpointDescriptor = gdsEndpointDescriptor;
            QueryServersFilter = queryServersFilter;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="globalDiscoveryQuery">
        /// The object to copy.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAGlobalDiscoveryQuery([NotNull] UAGlobalDiscoveryQuery globalDiscoveryQuery)
            : base(globalDiscoveryQuery)
        {
            // The base copy constructor runs before this check.
            ContractUtils.RequiresNotNull(globalDiscoveryQuery, "globalDiscoveryQuery");

            // Both values are cloned from the source, so the copy shares no objects with it.
            GdsEndpointDescriptor = (UAEndpointDescriptor)globalDiscoveryQuery.GdsEndpointDescriptor.Clone();
            QueryServersFilter = (UAQueryServersFilter)globalDiscoveryQuery.QueryServersFilter.Clone();
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAGlobalDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // The keys must match the names written in GetObjectData. A missing key makes
            // SerializationInfo.GetValue throw a SerializationException.
            GdsEndpointDescriptor = (UAEndpointDescriptor)info.GetValue("GdsEndpointDescriptor", typeof(UAEndpointDescriptor));
            QueryServersFilter = (UAQueryServersFilter)info.GetValue("QueryServersFilter", typeof(UAQueryServersFilter));
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>true if equal</returns>
        public static bool operator ==([CanBeNull] UAGlobalDiscoveryQuery left, [CanBeNull] UAGlobalDiscoveryQuery right)
        {
            // The static object.Equals returns true when both are null or are the same reference,
            // and false when only one is null. Otherwise it calls the virtual Equals(object) on
            // left.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>true if not equal</returns>
        public static bool operator !=([CanBeNull] UAGlobalDiscoveryQuery left, [CanBeNull] UAGlobalDiscoveryQuery right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Returns a new instance on every call, so no default object is ever shared between
        /// queries or changed through one. Comparisons against the default therefore have to use
        /// Equals.
        /// </summary>
        [NotNull]
        private static UAEndpointDescriptor DefaultGdsEndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return new UAEndpointDescriptor();
            }
        }

        /// <summary>
        /// Also a new instance per call. The XML methods and ShouldSerializeQueryServersFilter
        /// compare against it with Equals.
        /// </summary>
        [NotNull]
        private static UAQueryServersFilter DefaultQueryServersFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQueryServersFilter>();
                return new UAQueryServersFilter();
            }
        }

        /// <summary>
        /// The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.
        /// </summary>
        [Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAEndpointDescriptor))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAEndpointDescriptor GdsEndpointDescriptor
        {
            get { return _gdsEndpointDescriptor; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _gdsEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// A filter used to find servers that meet the specified criteria.
        /// </summary>
        [Description("A filter used to find servers that meet the specified criteria.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAQueryServersFilter))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Discovery.UAQueryServersFilterInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAQueryServersFilter QueryServersFilter
        {
            get { return _queryServersFilter; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _queryServersFilter = value;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        /// <param name="obj">An object to compare with this object. 
        ///                 </param>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so this accepts only UAGlobalDiscoveryQuery itself, and the
            // cast below cannot fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAGlobalDiscoveryQuery) obj);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object. 
        ///                 </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAGlobalDiscoveryQuery other)
        {
            // Checks the reference for null directly instead of going through the overloaded ==
            // operator.
            if ((object)other == null)
                return false;
            // GetHashCode must combine the same members compared here (the base part and both
            // fields), so that equal objects keep equal hash codes.
            return
                (
                    base.Equals(other) &&
                    GdsEndpointDescriptor.Equals(other.GdsEndpointDescriptor) &&
                    QueryServersFilter.Equals(other.QueryServersFilter)
                );
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            var result = base.GetHashCode();
            unchecked
            {
                // Multiplies by 397 and XORs in each member hash in turn. The unchecked block lets
                // the product wrap on overflow even in a checked build. For example, a base hash
                // of 1 and a descriptor hash of 2 give 1*397 ^ 2 = 399 before the filter hash is
                // mixed in.
                result = result*397 ^ GdsEndpointDescriptor.GetHashCode();
                result = result*397 ^ QueryServersFilter.GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>Copy of this object.</returns>
        public override object Clone()
        {
            // Gives the same kind of copy as the COM Clone below; both are built by the copy
            // constructor.
            return DeepClone();
        }

        /// <summary>
        /// Gets the object data. Used under the hood by serialization.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base entries are added first. The names added here must match the keys read by
            // the serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("GdsEndpointDescriptor", GdsEndpointDescriptor);
            info.AddValue("QueryServersFilter", QueryServersFilter);
        }

        #region _UAGlobalDiscoveryQuery Members

        /// <summary>
        /// This class has no ToString override, so COM clients get the inherited text.
        /// </summary>
        string ComTypes._UAGlobalDiscoveryQuery.DisplayString
        {
            get { return ToString(); }
        }

        object ComTypes._UAGlobalDiscoveryQuery.Clone()
        {
            return DeepClone();
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the order WriteXmlElement writes them: the base part, then
            // GdsEndpointDescriptor, then QueryServersFilter.
            base.ReadXmlElement(reader);

            // The defaults passed here must stay the same as those in WriteXmlElement, so that
            // both sides agree on the value of an omitted element.
            GdsEndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>("GdsEndpointDescriptor", XmlNs, DefaultGdsEndpointDescriptor);
            QueryServersFilter = reader.DeserializeWithDefault<UAQueryServersFilter>("QueryServersFilter", XmlNs, DefaultQueryServersFilter);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Pairs with ReadXmlElement, which uses the same element names, the same namespace and
            // the same default objects.
            writer.SerializeWithDefault("GdsEndpointDescriptor", XmlNs, GdsEndpointDescriptor, DefaultGdsEndpointDescriptor);
            writer.SerializeWithDefault("QueryServersFilter", XmlNs, QueryServersFilter, DefaultQueryServersFilter);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return XmlSchema.DiscoveryNS;
            }
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAGlobalDiscoveryQuery DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAGlobalDiscoveryQuery>();
            // The inherited state is copied by the base copy constructor, and the two own
            // properties by the copy constructor of this class.
            return new UAGlobalDiscoveryQuery(this);
        }
        
        // ReSharper disable InconsistentNaming
#pragma warning disable 169
        // ReSharper disable UnusedMember.Local

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // When runtime invariant checking is enabled, Code Contracts checks these at the end
            // of public members.
            Contract.Invariant(_gdsEndpointDescriptor != null);
            Contract.Invariant(_queryServersFilter != null);
        }

#pragma warning restore 169
        // ReSharper restore UnusedMember.Local
        // ReSharper restore InconsistentNaming

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _gdsEndpointDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQueryServersFilter _queryServersFilter;

        /// <summary>
        /// The Windows Forms property grid and designer find this by name and call it for Reset.
        /// They bold or persist the value only when the matching ShouldSerialize method returns
        /// true.
        /// </summary>
        private void ResetGdsEndpointDescriptor()
        {
            GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
        }

        /// <summary>
        /// Compares against a fresh default with Equals. The default is a new object each time, so
        /// a reference check would never match.
        /// </summary>
        private bool ShouldSerializeGdsEndpointDescriptor()
        {
            return (!GdsEndpointDescriptor.Equals(DefaultGdsEndpointDescriptor));
        }

        private void ResetQueryServersFilter()
        {
            QueryServersFilter = DefaultQueryServersFilter;
        }

        private bool ShouldSerializeQueryServersFilter()
        {
            return (!QueryServersFilter.Equals(DefaultQueryServersFilter));
        }

        /// <summary>
        /// base.GetType() is the non-virtual Object.GetType, so it returns the runtime type
        /// UAGlobalDiscoveryQuery and not the base class.
        /// </summary>
        Type ComTypes._UAGlobalDiscoveryQuery.GetType()
        {
            return base.GetType();
        }

    }
}
