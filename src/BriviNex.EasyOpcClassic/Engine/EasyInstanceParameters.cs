using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using Interfaces = BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    /// <remarks>
    /// Instance parameters are designed to directly influence the behavior of just one particular instance.
    /// Therefore, they are immediately read from their associated instance,
    /// and are not subject to any kind of stream operations.
    /// </remarks>
    [Serializable]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [DisplayName("Easy Instance Parameters")]
    [Guid("EC0CB623-B678-48A6-AE66-FC51E4D6B263")]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Interfaces._EasyInstanceParameters))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances(typeof(EasyInstanceParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyInstanceParameters : ComponentParameters, Interfaces._EasyInstanceParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyInstanceParameters" /> class.
        /// </summary>
        [ThrowsNothing]
        public EasyInstanceParameters() : base(withPlugins: true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyInstanceParameters" /> class using another
        /// <see cref="EasyInstanceParameters" /> object.
        /// </summary>
        /// <param name="instanceParameters">The instance parameters to copy from.</param>
        /// <exception cref="ArgumentNullException">
        /// <i>instanceParameters</i> is <see langword="null" />.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyInstanceParameters([NotNull] EasyInstanceParameters instanceParameters) : base(instanceParameters.PassThroughNonNull(nameof(instanceParameters)))
        {
            // The copy takes values rather than sharing state. The key is a string, so sharing its
            // reference is harmless.
            _enableCachePersistence = instanceParameters.EnableCachePersistence;
            _enableNativeClient = instanceParameters.EnableNativeClient;
            _enableNetApiClient = instanceParameters.EnableNetApiClient;
            _enableServiceClient = instanceParameters._enableServiceClient;
            _persistenceKey = instanceParameters.PersistenceKey;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyInstanceParameters" /> class with the possibility
        /// to allow or disallow adding plug-ins.
        /// </summary>
        /// <param name="withPlugins">If set to <see langword="true" />, the plug-ins collection will be created, (unless
        /// this .NET Framework version does not support plug-ins).</param>
        [ThrowsNothing]
        protected EasyInstanceParameters(bool withPlugins) : base(withPlugins)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyInstanceParameters" /> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        /// <exception cref="ArgumentNullException">when <i>info</i> is <see langword="null" /></exception>
        /// <exception cref="SerializationException">Argument access failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyInstanceParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The keys are the nameof property names, so they must match those written by
            // GetObjectData. Renaming a property changes its key and stops older serialized data
            // from loading.
            _enableCachePersistence = info.GetBoolean(nameof(EnableCachePersistence));
            _enableNativeClient = info.GetBoolean(nameof(EnableNativeClient));
            _enableNetApiClient = info.GetBoolean(nameof(EnableNetApiClient));
            _enableServiceClient = info.GetBoolean(nameof(EnableServiceClient));
            _persistenceKey = info.GetStringNotNull(nameof(PersistenceKey));
        }

        /// <summary>
        /// A default instance (for design-time purposes only).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyInstanceParameters Default { [ThrowsNothing] get => new EasyInstanceParameters(); }

        /// <summary>
        /// Determines whether two specified objects have the same value.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><see langword="true" /> if the objects are equal.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasyInstanceParameters left, [CanBeNull] EasyInstanceParameters right)
        {
            // The static object.Equals handles references that are both null or only one null
            // before it calls the virtual Equals, so neither operator throws on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified objects have different values.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><see langword="true" /> if the objects are not equal.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasyInstanceParameters left, [CanBeNull] EasyInstanceParameters right)
        {
            return !Equals(left, right);
        }

        #region Basic instance properties

        /// <summary>
        /// Infrastructure.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Infrastructure.")]
        [DisplayName("COM Pump Messages")]
        [DefaultValue(true)]
        [ThrowsNothing]
        public bool ComPumpMessages => true;

        /// <summary>
        /// Gets or sets the enabled state of cache persistence.
        /// </summary>
        /// <value>
        /// <para>&gt;</para>
        /// <para><see langword="true" /> Enable the client feature serializing cached data
        /// to a persistent location and restoring them when the client is started next time.
        /// </para>
        /// <para>&gt;</para>
        /// <para><see langword="false" /> (default) Disable the cache persistence feature.
        /// </para>
        /// </value>
        /// <threadsafety static="true" instance="false" />
        /// <seealso cref="PersistenceKey" />
        [Description("Determines whether information cached by the client will be persisted.")]
        [DisplayName("Enable Cache Persistence")]
        [DataMember]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(isSerializable: true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        public bool EnableCachePersistence
        {
            get => _enableCachePersistence;
            set
            {
                // Notifications are raised only on a real change, and the same guard is used by
                // every setter in this class.
                if (value == _enableCachePersistence)
                    return;

                _enableCachePersistence = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the enabled state of native client.
        /// </summary>
        /// <value>
        /// Gets or sets the enabled state of native client.
        /// </value>
        /// <threadsafety static="true" instance="false" />
        [Description("Determines whether the OPC client implemented in native code is enabled.")]
        [DisplayName("Enable Native Client")]
        [DataMember]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(isSerializable: true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        public bool EnableNativeClient
        {
            get => _enableNativeClient;
            set
            {
                if (value == _enableNativeClient)
                    return;

                _enableNativeClient = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the enabled state of OPC NET wrapper.
        /// </summary>
        /// <value>
        /// Gets or sets the enabled state of OPC NET wrapper.
        /// </value>
        /// <threadsafety static="true" instance="false" />
        [Description("Determines whether the client implemented using OPC NET API is enabled.")]
        [DisplayName("Enable NET API Client")]
        [DataMember]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(isSerializable: true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        public bool EnableNetApiClient
        {
            get => _enableNetApiClient;
            set
            {
                if (value == _enableNetApiClient)
                    return;

                _enableNetApiClient = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the enabled state of OPC Service.
        /// </summary>
        /// <value>
        /// Gets or sets the enabled state of OPC Service.
        /// </value>
        /// <threadsafety static="true" instance="false" />
        [Description("Determines whether the OPC client implemented through service provider is enabled.")]
        [DisplayName("Enable Service Client")]
        [DataMember]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(isSerializable: true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        public bool EnableServiceClient
        {
            get => _enableServiceClient;
            set
            {
                if (value == _enableServiceClient)
                    return;

                _enableServiceClient = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the persistence key.
        /// </summary>
        /// <value>
        /// Allows to separate persistent data for different instances
        /// of the object.
        /// </value>
        /// <exception cref="ArgumentNullException"><i>value</i> is <see langword="null" />.</exception>
        /// <threadsafety static="true" instance="false" />
        [Description("Allows to separate persistent data for different instances of the object.")]
        [DisplayName("Persistence Key")]
        [DefaultValue("")]
        [DataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(isSerializable: true)]
        [ValidValue("")]
        [ValidValue("SomePersistenceKey")]
        public string PersistenceKey
        {
            [ThrowsNothing] get => _persistenceKey;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected before the comparison, so _persistenceKey stays non-null
                // whenever it has been set through this property. Equals and GetHashCode call
                // methods on it.
                value.RequiresNotNull(nameof(value));
                // Assigning an unchanged value returns early, so no change notification is raised.
                if (value == _persistenceKey)
                    return;

                _persistenceKey = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// DisplayString for COM simply reuses ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string Interfaces._EasyInstanceParameters.DisplayString { [ThrowsNothing] get => ToString(); }

        #endregion

        #region Framework ComponentParameters implementation

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another value.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>
        /// A value indicating whether this instance is equal to <i>other</i>.
        /// </returns>
        [ThrowsNothing]
        public bool Equals([CanBeNull] EasyInstanceParameters other)
        {
            // Only null is filtered here. Type checks happen in the object overload, so calling
            // this overload directly with a derived instance compares values only.
            if (ReferenceEquals(null, other))
                return false;

            // The base values are compared first. PersistenceKey.Equals is ordinal and
            // case-sensitive, so keys that differ only in case count as different.
            return base.Equals(other) && EnableCachePersistence.Equals(other.EnableCachePersistence)
                   && EnableNativeClient.Equals(other.EnableNativeClient)
                   && EnableNetApiClient.Equals(other._enableNetApiClient)
                   && EnableServiceClient.Equals(other._enableServiceClient)
                   && PersistenceKey.Equals(other.PersistenceKey);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to the specified object.
        /// </summary>
        /// <param name="obj"> An <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        /// A value indicating whether this instance is equal to the specified object.
        /// </returns>
        /// <remarks>
        /// This method overrides the .NET method in order to allow type-safe comparison.
        /// </remarks>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so a derived instance never equals a base instance,
            // even when all of their values match.
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyInstanceParameters) obj);
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>
        /// The hash code of this instance.
        /// </returns>
        /// <remarks>
        /// This method overrides the .NET method in order to ensure equivalence of equal objects.
        /// </remarks>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The multiplications may wrap around int range, and unchecked keeps that wrap silent
            // even in a checked build.
            unchecked
            {
                // Only the base hash, EnableCachePersistence and PersistenceKey are mixed in.
                // Equal objects still hash alike because Equals compares all of these values. The
                // client flags are left out, so objects that differ only in those flags share a
                // hash. Worked example: with a base hash of 1 and cache persistence on (true
                // hashes to 1), 1 * 397 ^ 1 = 396, then 396 * 397 = 157212, which is finally XORed
                // with the key's hash.
                return (base.GetHashCode() * 397 ^ EnableCachePersistence.GetHashCode()) * 397 ^
                       PersistenceKey.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        /// <returns>
        /// Deep copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone returns object to fit the base signature. The copy produced has the same
            // runtime type only when it is called on this exact class.
            return DeepClone();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context for serialization.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is <see langword="null" />.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(System.Runtime.Serialization.SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            // The base class writes its values first, and the serialization constructor reads them
            // back through the base constructor. Both sides must keep the same key names.
            base.GetObjectData(info, context);
            info.AddValue(nameof(EnableCachePersistence), EnableCachePersistence);
            info.AddValue(nameof(EnableNativeClient), EnableNativeClient);
            info.AddValue(nameof(EnableNetApiClient), EnableNetApiClient);
            info.AddValue(nameof(EnableServiceClient), EnableServiceClient);
            info.AddValue(nameof(PersistenceKey), PersistenceKey);
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string Interfaces._EasyInstanceParameters.StandardName
        {
            // This forwards to the explicit _Parameters implementation, so COM callers and .NET
            // callers share the same StandardName storage.
            [ThrowsNothing] get => ((_Parameters)this).StandardName;
            [Throws(typeof(ArgumentException))] set => ((_Parameters) this).StandardName = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string Interfaces._EasyInstanceParameters.PersistenceKey
        {
            [ThrowsNothing] get => PersistenceKey;
            // COM callers may pass null. It is turned into an empty key here, so this path never
            // throws, while the public setter throws ArgumentNullException.
            [ThrowsNothing] set => PersistenceKey = value ?? "";
        }

        #region Automatic persistence implementation

#pragma warning disable S1144

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            reader.RequiresNotNull(nameof(reader));

            // The base elements are read first, and the elements below follow in the same order
            // that WriteXmlElement writes them. Any reordering must be made on both sides.
            base.ReadXmlElement(reader);
            // Each default given here must equal the one WriteXmlElement uses and the DefaultValue
            // attribute on the property. Otherwise a value equal to its default may not
            // round-trip. Assigning through the setters raises OnPropertyChanged for every value
            // that actually changes.
            EnableCachePersistence = reader.ReadElementContentAsBooleanWithDefault("EnableCachePersistence",
                XmlNs, false);
            EnableNativeClient = reader.ReadElementContentAsBooleanWithDefault("EnableNativeClient", XmlNs, true);
            EnableNetApiClient = reader.ReadElementContentAsBooleanWithDefault("EnableNetApiClient", XmlNs, true);
            EnableServiceClient = reader.ReadElementContentAsBooleanWithDefault("EnableServiceClient", XmlNs, false);
            PersistenceKey = reader.ReadElementContentAsStringWithDefault("PersistenceKey", XmlNs, "");
        }

        [ThrowsNothing]
        protected override void Reset(bool withPlugins)
        {
            base.Reset(withPlugins);
            // The key and the flags are restored to their defaults, the same values as the field
            // initializers.
            _persistenceKey = "";
            EnableCachePersistence = false;
            EnableNativeClient = true;
            EnableNetApiClient = true;
            EnableServiceClient = false;
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            writer.RequiresNotNull(nameof(writer));

            base.WriteXmlElement(writer);
            // The defaults are false, true, true, false and "" in that order, which matches the
            // readers in ReadXmlElement and the field initializers.
            writer.WriteElementStringAsBooleanWithDefault("EnableCachePersistence", XmlNs, EnableCachePersistence,
                false);
            writer.WriteElementStringAsBooleanWithDefault("EnableNativeClient", XmlNs, EnableNativeClient, true);
            writer.WriteElementStringAsBooleanWithDefault("EnableNetApiClient", XmlNs, EnableNetApiClient, true);
            writer.WriteElementStringAsBooleanWithDefault("EnableServiceClient", XmlNs, EnableServiceClient, false);
            writer.WriteElementStringWithDefault("PersistenceKey", XmlNs, PersistenceKey, "");
        }

        /// <summary>
        /// The namespace is resolved from this type's data contract on every access, and both XML
        /// readers and writers use it for every element.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs { [ThrowsNothing] get => this.DataContractStaticNamespace(); }

#pragma warning restore S1144

        #endregion

        // ReSharper disable UnusedMethodReturnValue.Local

        [NotNull]
        [ThrowsNothing]
        private EasyInstanceParameters DeepClone()
        {
            // This goes through the copy constructor, so any new field must also be copied there
            // to appear in clones.
            return new EasyInstanceParameters(this);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ReSharper restore UnusedMethodReturnValue.Local

        Type Interfaces._EasyInstanceParameters.GetType() => GetType();

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableCachePersistence;

        /// <summary>
        /// The initializers give the native and NET API clients a default of enabled, matching
        /// their DefaultValue(true) attributes. Changing one means updating the attribute and both
        /// XML methods as well.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNativeClient = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNetApiClient = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableServiceClient;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _persistenceKey;

        #endregion
    }
}
