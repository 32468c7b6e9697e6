/*
 * Holds the per-instance settings of the client component: four flags that switch client
 * implementations and cache persistence on or off, a persistence key, and two plug-in collections.
 * The default and copy constructors run Reset first, but the serialization constructor does not.
 * Reset gets its plug-in defaults from two virtual properties, and the XML reader and writer use
 * the same properties as fallbacks and defaults. Values round-trip through binary serialization
 * (GetObjectData paired with the serialization constructor), through XML (WriteXmlElement paired
 * with ReadXmlElement) and through a COM interface. Flag and key setters raise PropertyChanged
 * only when the value changes, and equality compares all seven values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.Engine
{
#region Class EasyInstanceParameters

    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.Engine.ComTypes._EasyInstanceParameters))]
    [Designable]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [DisplayName("Easy Instance Parameters")]
    [Guid("EC0CB623-B678-48A6-AE66-FC51E4D6B263")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances(typeof(EasyInstanceParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyInstanceParameters : Parameters, ComTypes._EasyInstanceParameters, INotifyPropertyChanged
    {
    #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyInstanceParameters() : this(true)
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="instanceParameters">The instance from which properties are copied.</param>
        public EasyInstanceParameters([NotNull] EasyInstanceParameters instanceParameters) : this()
        {
            // this() has already run Reset(true), so every value set there is overwritten here.
            // The two collections are new collection objects built from the source's collections,
            // so the copy never holds the same collection reference as the source.
            _enableCachePersistence = instanceParameters.EnableCachePersistence;
            _enableNativeClient = instanceParameters.EnableNativeClient;
            _enableNetApiClient = instanceParameters.EnableNetApiClient;
            _enableServiceClient = instanceParameters._enableServiceClient;
            _persistenceKey = instanceParameters.PersistenceKey;
            _pluginConfigurations = new ConfigurationPartCollection(instanceParameters.PluginConfigurations);
            _pluginSetups = new PluginSetupCollection(instanceParameters.PluginSetups);
        }
 

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="withPlugins">True if plugins should be present, false otherwise.</param>
        protected EasyInstanceParameters(bool withPlugins)
        {
            // Virtual call from a constructor: an override of Reset runs before the derived
            // constructor body, so it must not rely on derived fields. The four flags are set
            // to the same values as their field initializers.
            Reset(withPlugins);
        }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        protected EasyInstanceParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Serialization
            _enableCachePersistence = info.GetBoolean("EnableCachePersistence");
            // Each key read here must match a name written in GetObjectData. A missing key makes
            // the SerializationInfo getter throw instead of falling back to a default.
            _enableNativeClient = info.GetBoolean("EnableNativeClient");
            _enableNetApiClient = info.GetBoolean("EnableNetApiClient");
            _enableServiceClient = info.GetBoolean("EnableServiceClient");
            _persistenceKey = info.GetStringNotNull("PersistenceKey");
            _pluginConfigurations = info.GetObjectNotNull<ConfigurationPartCollection>("PluginConfigurations");
            _pluginSetups = info.GetObjectNotNull<PluginSetupCollection>("PluginSetups");
        }
    #endregion


    #region Public static properties

        /// <summary>
        /// The default parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyInstanceParameters Default => new EasyInstanceParameters();

    #endregion

    #region Public static methods

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyInstanceParameters left, [CanBeNull] EasyInstanceParameters right)
        {
            // The static object.Equals returns true when both sides are null or the same
            // reference, and false when only one is null. Otherwise it calls the Equals(object)
            // override below, so the operator never throws on null operands.
            return Equals(left, right);
        }


        /// <summary>
        /// Non-equality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyInstanceParameters left, [CanBeNull] EasyInstanceParameters right)
        {
            // Defined as the exact negation of ==, so the two operators cannot disagree.
            return ! Equals(left, right);
        }

    #endregion


    #region Public properties

        /// <summary>
        /// Determines whether information cached by the client will be persisted.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        [Description("Determines whether information cached by the client will be persisted.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Enable Cache Persistence")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool EnableCachePersistence
        {
            get { return _enableCachePersistence; }
            set
            {
                // Assigning the value already held returns early, so PropertyChanged fires only on
                // an actual change; the next three flag setters follow the same pattern.
                if (value == _enableCachePersistence) return;
                _enableCachePersistence = value;
                OnPropertyChanged("EnableCachePersistence");
            }
        }


        /// <summary>
        /// Determines whether the OPC client implemented in native code is enabled.
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        [Description("Determines whether the OPC client implemented in native code is enabled.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Enable Native Client")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool EnableNativeClient
        {
            get { return _enableNativeClient; }
            set
            {
                if (value == _enableNativeClient) return;
                _enableNativeClient = value;
                OnPropertyChanged("EnableNativeClient");
            }
        }


        /// <summary>
        /// Determines whether the client implemented using OPC NET API is enabled.
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        [Description("Determines whether the client implemented using OPC NET API is enabled.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Enable NET API Client")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool EnableNetApiClient
        {
            get { return _enableNetApiClient; }
            set
            {
                if (value == _enableNetApiClient) return;
                _enableNetApiClient = value;
                OnPropertyChanged("EnableNetApiClient");
            }
        }


        /// <summary>
        /// Determines whether the OPC client implemented through service provider is enabled.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        [Description("Determines whether the OPC client implemented through service provider is enabled.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Enable Service Client")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool EnableServiceClient
        {
            get { return _enableServiceClient; }
            set
            {
                if (value == _enableServiceClient) return;
                _enableServiceClient = value;
                OnPropertyChanged("EnableServiceClient");
            }
        }


        /// <summary>
        /// Allows to separate persistent data for different instances of the object.
        /// </summary>
        /// <exception cref="ArgumentNullException"> The property value is a null reference.</exception>
        [DataMember]
        [DefaultValue("")]
        [Description("Allows to separate persistent data for different instances of the object.")]
        [DisplayName("Persistence Key")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValue("SomePersistenceKey")]
        public string PersistenceKey
        {
            get { return _persistenceKey; }
            set
            {
                // Null is rejected before the comparison, so the stored key stays non-null. An
                // equal string returns without raising PropertyChanged.
                Always.RequiresNotNull(value, nameof(value));
                if (value == _persistenceKey) return;
                _persistenceKey = value;
                OnPropertyChanged("PersistenceKey");
            }
        }


        /// <summary>
        /// Configurations of plug-ins for the client object instance.
        /// </summary>
        /// <exception cref="ArgumentNullException"> The property value is a null reference.</exception>
        [Description("Configurations of plug-ins for the client object instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Plug-in Configurations")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public ConfigurationPartCollection PluginConfigurations
        {
            [Pure]
            get { return _pluginConfigurations; }
            set
            {
                // Unlike the flag and key setters, this one replaces the reference without
                // comparing it or raising PropertyChanged. RefreshProperties.All makes a property
                // grid re-read every property after an edit instead.
                Always.RequiresAllNotNull(value, nameof(value));
                _pluginConfigurations = value;
            }
        }


        /// <summary>
        /// Dictionary of plug-in enabled flags, keyed by the plug-in name. Only for use with ConfigurationBinder.
        /// </summary>
        [Browsable(false)]
        [Description("Dictionary of plug-in enabled flags, keyed by the plug-in name. Only for use with ConfigurationBinder.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Plug-in Setup Enabled Dictionary")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [NotNull]
        [PropertyBehavior(false)]
        [XmlIgnore]
        public IDictionary<string, bool> PluginSetupEnabledDictionary
        {
            // A new dictionary is built on each read, so editing the returned dictionary does not
            // touch the setups. Two setups with the same Name would make ToDictionary throw
            // ArgumentException.
            get { return _pluginSetups.ToDictionary(setup => setup.Name, setup => setup.Enabled); }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Only existing setups are updated, and only their Enabled flag. Example: with
                // setups A (enabled) and B (enabled), assigning {B: false, C: true} leaves A
                // enabled, disables B and ignores C, because FindName finds no setup for it.
                foreach (var keyValuePair in value)
                {
                    PluginSetup setup = PluginSetups.FindName(keyValuePair.Key);
                    if (setup != null)
                        setup.Enabled = keyValuePair.Value;
                }
            }
        }


        /// <summary>
        /// Setups of plug-ins for the client object instance.
        /// </summary>
        /// <exception cref="ArgumentNullException"> The property value is a null reference.</exception>
        [Description("Setups of plug-ins for the client object instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Plug-in Setups")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public PluginSetupCollection PluginSetups
        {
            [Pure]
            get { return _pluginSetups; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                _pluginSetups = value;
            }
        }
    #endregion


    #region Public methods

        /// <summary>
        /// <see cref="Equals(object)" />
        /// </summary>
        public bool Equals([CanBeNull] EasyInstanceParameters other)
        {
            // Null is never equal. The key is compared with string ==, which compares the
            // characters. The two collections are compared through their own Equals, so collection
            // equality decides the last two terms.
            if (ReferenceEquals(null, other))
                return false;
            return (EnableCachePersistence == other.EnableCachePersistence) &&
                   (EnableNativeClient == other.EnableNativeClient) &&
                   (EnableNetApiClient == other._enableNetApiClient) &&
                   (EnableServiceClient == other._enableServiceClient) &&
                   (PersistenceKey == other.PersistenceKey) &&
                   PluginConfigurations.Equals(other.PluginConfigurations) &&
                   PluginSetups.Equals(other.PluginSetups);
        }


        /// <summary>
        /// <see cref="Object.Equals(Object)" />
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact runtime-type check means an instance of a derived class never equals an
            // EasyInstanceParameters, even with identical values. This keeps a.Equals(b) and
            // b.Equals(a) in agreement before the typed Equals runs.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((EasyInstanceParameters)obj);
        }


        /// <summary>
        /// <see cref="Object.GetHashCode()" />
        /// </summary>
        public override int GetHashCode()
        {
            // Only the cache persistence flag and the key feed the hash. Both are also compared by
            // Equals, so equal instances always get equal hashes, while instances differing only
            // in the other values share a hash. Example: flag true gives 0*397 ^ 1 = 1, then 1*397
            // ^ the key's hash.
            var result = 0;
            result = (result*397) ^ EnableCachePersistence.GetHashCode();
            result = (result*397) ^ PersistenceKey.GetHashCode();
            return result;
        }


        /// <summary>
        /// Resets the instance.
        /// </summary>
        public void Reset()
        {
            // The parameterless form always restores the plug-in collections from the virtual
            // defaults.
            Reset(true);
        }


        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // Delegates to the copy constructor, so the result is always of type
            // EasyInstanceParameters, even when called on an instance of a derived class.
            return DeepClone();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// ISerializable.GetObjectData
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own entries first, and the serialization constructor
            // passes info to the base constructor before reading the entries below.
            Always.RequiresNotNull(info, nameof(info));

            // let the base class do its work
            base.GetObjectData(info, context);

            // These seven names are the keys the serialization constructor reads back; renaming
            // one here without renaming it there breaks deserialization.
            info.AddValue("EnableCachePersistence", EnableCachePersistence);
            info.AddValue("EnableNativeClient", EnableNativeClient);
            info.AddValue("EnableNetApiClient", EnableNetApiClient);
            info.AddValue("EnableServiceClient", EnableServiceClient);
            info.AddValue("PersistenceKey", PersistenceKey);
            info.AddValue("PluginConfigurations", PluginConfigurations);
            info.AddValue("PluginSetups", PluginSetups);
        }

    #endregion

    #region Explicit interface implementations

        /// <summary>
        /// COM clients get the same text that ToString returns to .NET callers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyInstanceParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyInstanceParameters.StandardName
        {
            // The cast to the base COM interface reaches the base class's explicit StandardName
            // implementation, which a plain member access could not call.
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        string ComTypes._EasyInstanceParameters.PersistenceKey
        {
            get
            {
                return PersistenceKey;
            }
            set
            {
                // A null from a COM caller becomes an empty string here, so it is stored as ""
                // instead of reaching the public setter's null rejection.
                PersistenceKey = value ?? "";
            }
        }

        Type ComTypes._EasyInstanceParameters.GetType()
        {
            // base.GetType is the non-virtual object.GetType, so COM clients see the actual
            // runtime type, including a derived class.
            return base.GetType();
        }

    #endregion


    #region Protected properties

        /// <summary>
        /// Each read builds a new empty collection. A derived class can override this to supply
        /// default plug-in configurations, which Reset, ReadXmlElement, WriteXmlElement and the
        /// Reset/ShouldSerialize helpers then all use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        protected virtual ConfigurationPartCollection VirtualDefaultPluginConfigurations
        {
            get { return new ConfigurationPartCollection(); }
        }


        /// <summary>
        /// Same pattern as the configurations default: a fresh empty setup collection on each read,
        /// open to override.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        protected virtual PluginSetupCollection VirtualDefaultPluginSetups
        {
            get { return new PluginSetupCollection(); }
        }

    #endregion

    #region Protected methods

        /// <summary>
        /// CallerMemberName fills the name when it is omitted. The setters here pass it explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The null-conditional call reads the delegate once, so having no subscribers is a
            // no-op and a handler removed concurrently cannot cause a null call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <overloads>
        /// <summary>
        /// Reads Xml element from a reader or a string.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Reads Xml from the reader.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Let base class do its thing
            base.ReadXmlElement(reader);

            // Read our stuff
            EnableCachePersistence = reader.ReadElementContentAsBooleanWithDefault("EnableCachePersistence", XmlNs, false);
            // Elements are read in the same order WriteXmlElement writes them. Each fallback
            // argument equals the value Reset assigns. The assignments go through the setters, so
            // null checks apply and changed flags raise PropertyChanged.
            EnableNativeClient = reader.ReadElementContentAsBooleanWithDefault("EnableNativeClient", XmlNs, true);
            EnableNetApiClient = reader.ReadElementContentAsBooleanWithDefault("EnableNetApiClient", XmlNs, true);
            EnableServiceClient = reader.ReadElementContentAsBooleanWithDefault("EnableServiceClient", XmlNs, false);
            PersistenceKey = reader.ReadElementContentAsStringWithDefault("PersistenceKey", XmlNs, "");
            PluginConfigurations = reader.DeserializeWithDefault("PluginConfigurations", XmlNs, VirtualDefaultPluginConfigurations);
            PluginSetups = reader.DeserializeWithDefault("PluginSetups", XmlNs, VirtualDefaultPluginSetups);
        }


        /// <summary>
        /// With withPlugins false, both collections become empty regardless of any override of the
        /// virtual defaults. Going through the setters keeps the null checks, and during
        /// construction PropertyChanged has no subscribers yet.
        /// </summary>
        protected virtual void Reset(bool withPlugins)
        {
            // Both collections are assigned before the key and flags, and each assignment receives
            // a newly built collection rather than one shared with another instance.
            PluginConfigurations = withPlugins ? VirtualDefaultPluginConfigurations : new ConfigurationPartCollection();
            PluginSetups = withPlugins ? VirtualDefaultPluginSetups : new PluginSetupCollection();
            // Assigned directly, with no notification, to keep the non-null rule for the key. The
            // flags are restored to their documented defaults.
            _persistenceKey = "";
            EnableCachePersistence = false;
            EnableNativeClient = true;
            EnableNetApiClient = true;
            EnableServiceClient = false;
        }

        /// <overloads>
        /// <summary>
        /// Writes Xml element to a writer or a string.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Writes Xml to a writer.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Let base class do its thing
            base.WriteXmlElement(writer);

            // Write our stuff
            writer.WriteElementStringAsBooleanWithDefault("EnableCachePersistence", XmlNs, EnableCachePersistence, false);
            // The default passed as the last argument matches the fallback used in ReadXmlElement
            // for the same element name, so a value written with that default reads back
            // unchanged.
            writer.WriteElementStringAsBooleanWithDefault("EnableNativeClient", XmlNs, EnableNativeClient, true);
            writer.WriteElementStringAsBooleanWithDefault("EnableNetApiClient", XmlNs, EnableNetApiClient, true);
            writer.WriteElementStringAsBooleanWithDefault("EnableServiceClient", XmlNs, EnableServiceClient, false);
            writer.WriteElementStringWithDefault("PersistenceKey", XmlNs, PersistenceKey, "");
            // The default collections are built afresh from the virtual properties, so a derived
            // class's defaults are also what the reader falls back to.
            writer.SerializeWithDefault("PluginConfigurations", XmlNs, PluginConfigurations, VirtualDefaultPluginConfigurations);
            writer.SerializeWithDefault("PluginSetups", XmlNs, PluginSetups, VirtualDefaultPluginSetups);
        }
    #endregion


    #region Internal properties

        /// <summary>
        /// A constant with no setter; every instance reports true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool ComPumpMessages => true;

    #endregion


    #region Private properties

        /// <summary>
        /// Evaluated on each access from this type's data contract namespace. Both the reader and
        /// the writer use it, so element names are qualified the same way in both directions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyInstanceParameters>(this);

    #endregion

    #region Private methods

        [NotNull]
        private EasyInstanceParameters DeepClone()
        {
            // The copy constructor does the work, including building new collection objects from
            // this instance's collections.
            return new EasyInstanceParameters(this);
        }


        /// <summary>
        /// The body is empty, so no invariant is checked here.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region Serialization support

        /// <summary>
        /// Named by the component-model ResetX convention, so a designer or property grid can
        /// restore PluginConfigurations to the virtual default.
        /// </summary>
        private void ResetPluginConfigurations()
        {
            PluginConfigurations = VirtualDefaultPluginConfigurations;
        }


        private bool ShouldSerializePluginConfigurations()
        {
            // Named by the ShouldSerializeX convention. The current collection is compared with a
            // freshly built default through the collection type's != operator.
            return PluginConfigurations != VirtualDefaultPluginConfigurations;
        }


        private void ResetPluginSetups()
        {
            // Same convention for PluginSetups: resets to a newly built virtual default.
            PluginSetups = VirtualDefaultPluginSetups;
        }


        private bool ShouldSerializePluginSetups()
        {
            // Same convention as for the configurations, comparing against a freshly built default
            // setup collection.
            return PluginSetups != VirtualDefaultPluginSetups;
        }


        #endregion


        #endregion


    #region Private fields

        /// <summary>
        /// These initializers give the same defaults that Reset and the DefaultValue attributes
        /// state: cache persistence and service client off, native and NET API client on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableCachePersistence;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNativeClient = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNetApiClient = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableServiceClient;
        /// <summary>
        /// Starts as null. Reset, the copy constructor and the serialization constructor each
        /// assign it, and the public setter rejects null afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _persistenceKey;
        /// <summary>
        /// Both collections are assigned by every constructor, either directly or through Reset,
        /// and their setters reject null, so the getters can return the fields without checking.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        private ConfigurationPartCollection _pluginConfigurations;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        private PluginSetupCollection _pluginSetups;

    #endregion
    }

#endregion

}
