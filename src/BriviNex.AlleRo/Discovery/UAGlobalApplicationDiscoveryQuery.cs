using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// An OPC UA discovery query for searching the applications globally in the administrative domain.
    /// </summary>
    /// 
    /// <remarks>
    /// This discovery query replaces the <see cref="UAApplicationDiscoveryQuery"/>.
    /// Use of this discovery query type is strongly recommended over the
    /// older <see cref="UAApplicationDiscoveryQuery"/> discovery query class.
    /// </remarks>
    /// 
    /// <seealso cref="UAApplicationDiscoveryQuery"/>
    /// <seealso cref="UAServerDiscoveryQuery"/>
    /// <seealso cref="UAEndpointDiscoveryQuery"/>
    /// 
    [Serializable]
    // ReSharper disable once RedundantWithinTypeModifier
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAGlobalApplicationDiscoveryQuery))]
    [ComVisible(true)]
    [System.ComponentModel.Description("An OPC UA discovery query for searching the applications globally in the administrative domain.")]
    [Designable]
    [DisplayName("OPC-UA Global Application Discovery Query")]
    [Guid("8CC79C48-966A-431A-9FF8-A546E7BAB56B")]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAGlobalApplicationDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAGlobalApplicationDiscoveryQuery))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAGlobalApplicationDiscoveryQuery : UAApplicationDiscoveryQuery,
        _UAGlobalApplicationDiscoveryQuery
    {
        #region Private data members

        /// <summary>
        /// Never null: every constructor, the property setter and the XML reader assign a non-null
        /// value, so Equals, GetHashCode and ShouldSerialize can call members on it without a null
        /// check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _gdsEndpointDescriptor;

        /// <summary>
        /// Never null, for the same reason as the GDS endpoint descriptor; an unset filter is
        /// represented by the shared Empty instance, not by null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQueryApplicationsFilter _queryApplicationsFilter;

        #endregion

        /// <summary>
        /// <b>Parameter-less constructor</b> of the class.
        /// </summary>
        public UAGlobalApplicationDiscoveryQuery()
            : this(DefaultGdsEndpointDescriptor, DefaultQueryApplicationsFilter)
        {
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="gdsEndpointDescriptor">
        /// The endpoint descriptor of the Global Discover Server (GDS) that will be used
        /// for performing the discovery.
        /// </param>
        public UAGlobalApplicationDiscoveryQuery([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
            : this(Always.PassThroughNonNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor)), DefaultQueryApplicationsFilter)
        {
        }

        /// <summary>
        /// <b>Constructor</b> that initializes an instance of the class.
        /// </summary>
        /// 
        /// <param name="gdsEndpointDescriptor">
        /// The endpoint descriptor of the Global Discover Server (GDS) that will be used
        /// for performing the discovery.
        /// </param>
        /// 
        /// <param name="queryApplicationsFilter">
        /// A filter used to find servers that meet the specified criteria.
        /// </param>
        public UAGlobalApplicationDiscoveryQuery([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
        {
            // Actual checks
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            // Both checks run before any field is assigned, so a failed check never leaves a
            // half-initialized instance.
            Always.RequiresNotNull(queryApplicationsFilter, nameof(queryApplicationsFilter));

            // Save arguments
            _gdsEndpointDescriptor = gdsEndpointDescriptor;
            // The arguments are stored by reference, not copied; later changes the caller makes to
            // these objects are visible through this query.
            _queryApplicationsFilter = queryApplicationsFilter;
        }

        /// <summary>
        /// <b>Copy constructor</b> that creates this instance by <b>copying</b>
        /// a source instance.
        /// </summary>
        /// 
        /// <param name="globalApplicationDiscoveryQuery"> The source instance. </param>
        public UAGlobalApplicationDiscoveryQuery([NotNull] UAGlobalApplicationDiscoveryQuery
            globalApplicationDiscoveryQuery)
            : base(Always.PassThroughNonNull(globalApplicationDiscoveryQuery, nameof(globalApplicationDiscoveryQuery)))
        {
            // Copies the descriptor and the filter instead of sharing them, so a clone that is
            // changed does not affect its source; DeepClone and both Clone methods depend on this.
            _gdsEndpointDescriptor = new UAEndpointDescriptor(globalApplicationDiscoveryQuery.GdsEndpointDescriptor);
            _queryApplicationsFilter = new UAQueryApplicationsFilter(globalApplicationDiscoveryQuery.QueryApplicationsFilter);
        }

        /// <summary>
        /// <b>Constructor</b> for serialization.
        /// </summary>
        /// <param name="info"> Serialization information. </param>
        /// <param name="context"> Streaming context. </param>
        private UAGlobalApplicationDiscoveryQuery([NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names must match the ones written in GetObjectData; renaming either side
            // breaks reading of previously serialized data.
            _gdsEndpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>("GdsEndpointDescriptor");
            _queryApplicationsFilter = info.GetObjectNotNull<UAQueryApplicationsFilter>("QueryApplicationsFilter");
        }

        #region Operators

        /// <summary>
        /// Determines whether the two instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAGlobalApplicationDiscoveryQuery left,
            [CanBeNull] UAGlobalApplicationDiscoveryQuery right)
        {
            // The static object.Equals handles null and same-reference cases before it calls the
            // virtual Equals, so null == null is true and a null compared with an instance is
            // false.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two instances are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAGlobalApplicationDiscoveryQuery left,
            [CanBeNull] UAGlobalApplicationDiscoveryQuery right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Private or Protected Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Reads the namespace from the type's data contract, so the XML elements written and
            // read here use the same namespace as the base class elements.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        /// <summary>
        /// The default for a new instance, and also the value that the XML writer omits and the XML
        /// reader substitutes when the element is missing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAEndpointDescriptor DefaultGdsEndpointDescriptor
        {
            // Returns the shared Null descriptor; ShouldSerialize compares against it with Equals,
            // so any value equal to it is treated as unset.
            get { return UAEndpointDescriptor.Null; }
        }

        /// <summary>
        /// This default drives the constructors, the XML default handling and ShouldSerialize;
        /// changing it changes which stored XML values are considered missing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAQueryApplicationsFilter DefaultQueryApplicationsFilter
        {
            get { return UAQueryApplicationsFilter.Empty; }
        }

        #region Public Properties

        /// <summary>
        /// The endpoint descriptor of the Global Discover Server (GDS) that will be used
        /// for performing the discovery.
        /// </summary>
        /// 
        /// <remarks>
        /// The setter <b>must not</b> be called to a null reference, otherwise an exception is thrown.
        /// </remarks>
        /// 
        [System.ComponentModel.Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used " +
                                            "for performing the discovery.")]
        [DisplayName("GDS Endpoint Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAEndpointDescriptor))]
        [ValidValues(
            "BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public UAEndpointDescriptor GdsEndpointDescriptor
        {
            get { return _gdsEndpointDescriptor; }
            set
            {
                // Check at run-time
                Always.RequiresNotNull(value, nameof(value));

                // OK
                _gdsEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// A filter used to find servers that meet the specified criteria.
        /// </summary>
        /// 
        /// <remarks>
        /// The setter <b>must not</b> be called to a null reference, otherwise an exception is thrown.
        /// </remarks>
        /// 
        [System.ComponentModel.Description("A filter used to find servers that meet the specified criteria.")]
        [DisplayName("Query Applications Filter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAQueryApplicationsFilter))]
        [ValidValues(
            "BriviNex.EasyOpcFactory.UA.Discovery.UAQueryApplicationsFilterInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public UAQueryApplicationsFilter QueryApplicationsFilter
        {
            get { return _queryApplicationsFilter; }
            set
            {
                // Check at run-time
                Always.RequiresNotNull(value, nameof(value));

                // OK
                _queryApplicationsFilter = value;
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
            // Requires the exact runtime type, not just a compatible one, so a base class query
            // never equals this type even when the inherited fields match; this keeps equality
            // symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UAGlobalApplicationDiscoveryQuery) obj);
        }

        /// <summary>
        /// Determines whether the specified instance has an identical value to this instance.
        /// </summary>
        public bool Equals([CanBeNull] UAGlobalApplicationDiscoveryQuery? other)
        {
            if (other is null)
                return false;
            // The base comparison runs first, so the inherited fields take part in equality;
            // GetHashCode combines the same three parts to stay consistent with this.
            return base.Equals(other) &&
                   GdsEndpointDescriptor.Equals(other.GdsEndpointDescriptor) &&
                   QueryApplicationsFilter.Equals(other.QueryApplicationsFilter);
        }

        /// <inheritdoc />
        /// 
        public override int GetHashCode()
        {
            // Hashes the same fields that Equals compares. The multiply-then-XOR with 397 makes
            // the result depend on order: (b*397 ^ g)*397 ^ f. Overflow wraps silently in the
            // default unchecked context.
            return (base.GetHashCode()*397 ^ GdsEndpointDescriptor.GetHashCode())*397 ^ QueryApplicationsFilter.GetHashCode();
        }

        #endregion

        #region ICloneable implementation

        /// <inheritdoc />
        public override object Clone()
        {
            // Use a technique that does not call this 
            // (this method is a part of the interface, therefore interfaces
            // called on an instance of this class will see the most-derived
            // implementation of this method).
            return DeepClone();
        }

        #endregion

        #region ISerializable implementation

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The actual check
            Always.RequiresNotNull(info, nameof(info));

            // Base (does the actual ISerializable implementation for UAApplicationDiscoveryQuery)
            base.GetObjectData(info, context);

            // Add our values
            info.AddValue("GdsEndpointDescriptor", GdsEndpointDescriptor);
            // Writes under the key names that the serialization constructor reads; adding or
            // removing a key here needs the matching change there.
            info.AddValue("QueryApplicationsFilter", QueryApplicationsFilter);
        }

        #endregion

        #region ComTypes._UAGlobalApplicationDiscoveryQuery interface implementation

        // This is defined as an explicit implementation because COM does not allow hiding property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAGlobalApplicationDiscoveryQuery.DisplayString
        {
            // Exposes ToString to COM under a separate name.
            get { return ToString(); }
        }

        // This is defined as an explicit implementation because COM does not need CLS compliance.
        object _UAGlobalApplicationDiscoveryQuery.Clone()
        {
            // Use a technique that does not call this 
            // (this method is a part of the interface, therefore interfaces
            // called on an instance of this class will see the most-derived
            // implementation of this method).
            return DeepClone();
        }

        #endregion

        #region XML support

        /// <inheritdoc />
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements are read first because they come first in the stream (WriteXmlElement
            // writes them first); the element order here must match the writer.
            base.ReadXmlElement(reader);
            // A missing element yields the default; the assignment goes through the setter, so its
            // null check applies.
            GdsEndpointDescriptor = reader.DeserializeWithDefault("GdsEndpointDescriptor", XmlNs, DefaultGdsEndpointDescriptor);
            QueryApplicationsFilter = reader.DeserializeWithDefault("QueryApplicationsFilter", XmlNs, DefaultQueryApplicationsFilter);
        }

        /// <inheritdoc />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Omits the element when the value equals the default; the reader puts the default
            // back, so a round trip keeps the value.
            writer.SerializeWithDefault("GdsEndpointDescriptor", XmlNs, GdsEndpointDescriptor, DefaultGdsEndpointDescriptor);
            writer.SerializeWithDefault("QueryApplicationsFilter", XmlNs, QueryApplicationsFilter, DefaultQueryApplicationsFilter);
        }

        #endregion

        #region Private methods

        [NotNull]
        private UAGlobalApplicationDiscoveryQuery DeepClone()
        {
            // Goes through the copy constructor, so the result gets its own descriptor and filter.
            return new UAGlobalApplicationDiscoveryQuery(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region DataContract serialization support

        /// <summary>
        /// Reset and ShouldSerialize are found by name through reflection by designers and
        /// serializers, which is why they are private and have no callers in code.
        /// </summary>
        private void ResetGdsEndpointDescriptor()
        {
            GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
        }

        private bool ShouldSerializeGdsEndpointDescriptor()
        {
            // Uses value equality against the default, so a separate instance equal to Null is
            // also left unserialized.
            return !GdsEndpointDescriptor.Equals(DefaultGdsEndpointDescriptor);
        }

        private void ResetQueryApplicationsFilter()
        {
            QueryApplicationsFilter = DefaultQueryApplicationsFilter;
        }

        private bool ShouldSerializeQueryApplicationsFilter()
        {
            return !QueryApplicationsFilter.Equals(DefaultQueryApplicationsFilter);
        }
        #endregion

        // _UAGlobalApplicationDiscoveryQuery, System.Object interface implementation

        System.Type _UAGlobalApplicationDiscoveryQuery.GetType()
        {
            // Hands COM clients the real runtime type rather than the interface type.
            return base.GetType();
        }
    }
}
