/*
 * Holds per-instance settings for an OPC UA client: a discovery host name, a model-caching switch
 * and a nested client mode object, on top of the state and plugin lists kept by the base
 * parameters class. Values come in through the constructors, the property setters, binary
 * serialization (the serialization constructor paired with GetObjectData) or XML (ReadXmlElement
 * paired with WriteXmlElement). Reset puts the values back to the same defaults those XML calls
 * are given. Equals and the copy constructor both cover the same three values plus the base state.
 * Static properties hand out fresh default instances, and the default plugin lists reach the base
 * class through the two virtual overrides.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Plugins.Optimizer;
using BriviNex.EasyOpc.UA.Plugins.ServerDtmp;
using BriviNex.BaseLib.Xml.Extensions;
using System.ComponentModel;
using System.Xml;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the %OPC-UA client component.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAClientInstanceParameters))]
    [ComVisible(true)]
    [Designable]
    [GuidAttribute("BC714148-D729-4F62-9D1E-BF4CF1950553")]
    [DisplayName("AlleRo Client Instance Parameters")]
    [Description("Contains parameters that influence the behavior of just this instance of the OPC-UA client component.")]
    [Instances(typeof(EasyUAClientInstanceParameters), ExceptMemberNames = new[] { "Interoperability", "OpcCompliance", "TestingInsecure" })]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUAClientInstanceParameters : ComponentParameters, ComTypes._EasyUAClientInstanceParameters
    {
        #region Constants
        // This host is the default named by the property attribute, passed to the XML reader and
        // writer, and applied by Reset, so changing it here moves all four together.
        public const string DefaultDiscoveryHost = "localhost";
        #endregion

        #region Fields
        // ReSharper disable NotAccessedField.Local
        // ReSharper disable InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string _discoveryHost;

        // The Mode setter stores the caller's object as given, so the caller keeps sharing it;
        // only the copy constructor builds a separate mode object.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private EasyUAClientMode _mode;
        // ReSharper restore InconsistentNaming
        // ReSharper restore NotAccessedField.Local
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientInstanceParameters"/> class.
        /// </summary>
        [ThrowsNothing]
        public EasyUAClientInstanceParameters()
            : base(true)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientInstanceParameters"/> class.
        /// </summary>
        /// <param name="instanceParameters">Instance parameters.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientInstanceParameters([NotNull] EasyUAClientInstanceParameters instanceParameters)
            : base(Always.PassThroughNonNull(instanceParameters, nameof(instanceParameters)))
        {
            Always.RequiresNotNull(instanceParameters, nameof(instanceParameters));
            _discoveryHost = instanceParameters.DiscoveryHost;
            EnableModelCaching = instanceParameters.EnableModelCaching;
            // A new mode object is built from the source's Mode, so the copy and the source do not
            // share one instance and a later change to one mode leaves the other alone.
            _mode = new EasyUAClientMode(instanceParameters.Mode);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientInstanceParameters"/> class.
        /// </summary>
        /// <param name="withPlugins">if set to <see langword="true"/>, create the <see cref="ComponentParameters.Plugins"/> object.</param>
        [ThrowsNothing]
        internal EasyUAClientInstanceParameters(bool withPlugins)
            : base(withPlugins)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientInstanceParameters"/> class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        private EasyUAClientInstanceParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys are the property names that GetObjectData adds; if one is missing from the
            // stored data, SerializationInfo throws a SerializationException.
            _discoveryHost = info.GetStringNotNull(nameof(DiscoveryHost));
            EnableModelCaching = info.GetBoolean(nameof(EnableModelCaching));
            _mode = info.GetObjectNotNull<EasyUAClientMode>(nameof(Mode));
        }

        #endregion

        #region Public Static Properties

        // Each read builds a new instance, so a caller can change the result without affecting
        // anything else that read this property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyUAClientInstanceParameters Default
        {
            [ThrowsNothing]
            get => new EasyUAClientInstanceParameters();
        }


        // Each read returns a newly built mode, so comparisons against it, as in
        // ShouldSerializeMode, must use value equality and not identity.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyUAClientMode DefaultMode
        {
            [ThrowsNothing]
            get => EasyUAClientMode.Default;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ItemNotNull]
        public static ConfigurationPartCollection DefaultPluginConfigurations
        {
            [ThrowsNothing]
            get
            {
                // A new collection is built on every call, holding five plugin parameter objects,
                // so callers can change it freely; the base class reaches it through
                // VirtualDefaultPluginConfigurations.
                var result = new ConfigurationPartCollection();
                result.Add(new UAComplexDataClientPluginParameters());
                result.Add(new UAOpcBinaryDtsParameters());
                result.Add(new UAOptimizerPluginParameters());
                result.Add(new UAXmlSchemaDtsParameters());
                result.Add(new UAServerDtmpPluginParameters());
                return result;
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ItemNotNull]
        public static PluginSetupCollection DefaultPluginSetups
        {
            [ThrowsNothing]
            get
            {
                // Six setups are added in this order: the first four enabled and the last two
                // disabled, and a new collection is built on every call.
                var result = new PluginSetupCollection();
                result.Add(new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataClient", true));
                result.Add(new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts", true));
                result.Add(new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAOptimizer", true));
                result.Add(new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAServerDtmp", true));
                result.Add(new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UATelemetry", false));
                result.Add(new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts", false));
                return result;
            }
        }


        // Interoperability, OpcCompliance and TestingInsecure each return a plain default-built
        // instance with the same content as Default, and the class attribute leaves these three
        // out of its instance listing.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyUAClientInstanceParameters Interoperability
        {
            [ThrowsNothing]
            get => new EasyUAClientInstanceParameters();
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyUAClientInstanceParameters OpcCompliance
        {
            [ThrowsNothing]
            get => new EasyUAClientInstanceParameters();
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyUAClientInstanceParameters TestingInsecure
        {
            [ThrowsNothing]
            get => new EasyUAClientInstanceParameters();
        }
        #endregion

        #region Public Operators
        // Static object.Equals handles nulls first: two nulls give true and one null gives false,
        // and only then is the overridden Equals called.
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasyUAClientInstanceParameters left, [CanBeNull] EasyUAClientInstanceParameters right) =>
            Equals(left, right);


        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasyUAClientInstanceParameters left, [CanBeNull] EasyUAClientInstanceParameters right) =>
            !Equals(left, right);

        #endregion

        #region Public Properties
        /// <summary>
        /// See <see cref="ComTypes._EasyUAClientInstanceParameters.ComPumpMessages"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DefaultValue(true), Description("Infrastructure."), DisplayName("COM Pump Messages")]
        [ThrowsNothing]
        public bool ComPumpMessages => true;


        /// <summary>
        /// See <see cref="ComTypes._EasyUAClientInstanceParameters.DiscoveryHost"/>.
        /// </summary>
        [DefaultValue(DefaultDiscoveryHost)]
        [Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
        [DisplayName("Discovery Host")]
        [Editor("BriviNex.BaseLib.Forms.Design.ComputerNameEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull, PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string DiscoveryHost
        {
            [Pure, ThrowsNothing]
            get => _discoveryHost;

            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected with ArgumentNullException, but an empty string is accepted and
                // stored.
                Always.RequiresNotNull(value, nameof(value));
                _discoveryHost = value;
            }
        }


        /// <summary>
        /// See <see cref="ComTypes._EasyUAClientInstanceParameters.EnableModelCaching"/>.
        /// </summary>
        [DefaultValue(true)]
        [Description("Enables caching of the model information.")]
        [DisplayName("Enable Model Caching")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValues(typeof(bool))]
        public bool EnableModelCaching { get; set; } = true;


        /// <summary>
        /// See <see cref="ComTypes._EasyUAClientInstanceParameters.Mode"/>.
        /// </summary>
        [Description("Specifies common parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Mode")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(EasyUAClientMode))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientModeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public EasyUAClientMode Mode
        {
            [Pure, ThrowsNothing]
            get => _mode;

            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected with ArgumentNullException; any other object is stored by
                // reference.
                Always.RequiresNotNull(value, nameof(value));
                _mode = value;
            }
        }

        #endregion

        #region Public Methods
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Because the class is sealed, this exact type test only rejects objects of other
            // types before the cast below.
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyUAClientInstanceParameters)obj);
        }


        [ThrowsNothing]
        public bool Equals([CanBeNull] EasyUAClientInstanceParameters other)
        {
            // ReSharper disable PossibleNullReferenceException
            if (ReferenceEquals(other, null))
                return false;
            // The base state is compared first, then the host with String.Equals (ordinal and
            // case-sensitive, so "LocalHost" and "localhost" differ), then the caching flag, then
            // Mode by value.
            return
                base.Equals(other) &&
                String.Equals(DiscoveryHost, other.DiscoveryHost) &&
                EnableModelCaching == other.EnableModelCaching &&
                Mode.Equals(other.Mode);
            // ReSharper restore PossibleNullReferenceException
        }


        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // EnableModelCaching is left out of the hash, which still gives equal objects
                // equal hashes; instances that differ only in that flag simply collide. Since
                // EasyUAClientMode always hashes to 0, the Mode step reduces to result * 397 ^ 0.
                int result = base.GetHashCode();
                result = (result * 397) ^ DiscoveryHost.GetHashCode();
                result = (result * 397) ^ Mode.GetHashCode();
                return result;
            }
        }


        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // With host "localhost" and an empty StandardName the result is
            // {DiscoveryHost="localhost"}; with StandardName "X" it becomes
            // {DiscoveryHost="localhost"} (X). The COM DisplayString returns this text.
            var standardName = StandardName;
            return $@"{{DiscoveryHost=""{DiscoveryHost}""}}" +
                (standardName.IsEmpty() ? "" : $" ({standardName})");
        }


        // The clone is built by the copy constructor, so it gets its own Mode object.
        [ThrowsNothing]
        public override object Clone() => DeepClone();


        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base class writes its values first; the three keys added after it are the names
            // the serialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue(nameof(DiscoveryHost), DiscoveryHost);
            info.AddValue(nameof(EnableModelCaching), EnableModelCaching);
            info.AddValue(nameof(Mode), Mode);
        }
        #endregion

        #region Private Methods
        #region Explicit "_EasyUAClientInstanceParameters" Implementations
        #region "_EasyUAClientInstanceParameters" Properties
        #region "_EasyUAClientInstanceParameters.DisplayString" Property Implementation
        /// <summary>Implementation of <see cref="BaseLib.ComTypes._Parameters.DisplayString"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._EasyUAClientInstanceParameters.DisplayString => ToString();
        #endregion

        #region "_EasyUAClientInstanceParameters.StandardName" Property Implementation
        /// <summary>Implementation of <see cref="BaseLib.ComTypes._Parameters.StandardName"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), IgnoreDataMember]
        string ComTypes._EasyUAClientInstanceParameters.StandardName
        {
            [ThrowsNothing]
            get => ((BaseLib.ComTypes._Parameters)this).StandardName;
            [Throws(typeof(ArgumentException))]
            set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
        }
        #endregion

        #region "_EasyUAClientInstanceParameters.DiscoveryHost" Property Implementation
        /// <summary>Implementation of <see cref="DiscoveryHost"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAClientInstanceParameters.DiscoveryHost
        {
            [ThrowsNothing]
            get => DiscoveryHost;
            // Null from a COM caller becomes an empty string, so the null check in the public
            // setter never throws on this path.
            [ThrowsNothing]
            set => DiscoveryHost = value ?? "";
        }
        #endregion
        #endregion
        #endregion
        #region Virtual Methods
        // The base class gets its default plugin lists through these two overrides, and each call
        // receives a freshly built collection.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        protected override ConfigurationPartCollection VirtualDefaultPluginConfigurations => DefaultPluginConfigurations;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        protected override PluginSetupCollection VirtualDefaultPluginSetups => DefaultPluginSetups;
        #endregion

        #region XML-Remoting Related Methods
        [Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException)), Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first and then the three fields, in the same order
            // WriteXmlElement writes them, because the reader only moves forward. Each call is
            // given the same default that Reset applies.
            base.ReadXmlElement(reader);
            DiscoveryHost = reader.ReadElementContentAsStringWithDefault(nameof(DiscoveryHost), XmlNs, DefaultDiscoveryHost);
            EnableModelCaching = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableModelCaching), XmlNs, true);
            Mode = reader.DeserializeWithDefault<EasyUAClientMode>(nameof(Mode), XmlNs, DefaultMode);
        }


        [ThrowsNothing]
        protected override void Reset(bool withPlugins)
        {
            // After the base reset, the three values are set to the ones named in the DefaultValue
            // attributes and used as XML defaults.
            base.Reset(withPlugins);
            DiscoveryHost = DefaultDiscoveryHost;
            EnableModelCaching = true;
            Mode = DefaultMode;
        }


        [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Each write gets the same default the matching read in ReadXmlElement uses, and the
            // order of the three writes must match the reads.
            writer.WriteElementStringWithDefault(nameof(DiscoveryHost), XmlNs, DiscoveryHost, DefaultDiscoveryHost);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableModelCaching), XmlNs, EnableModelCaching, true);
            writer.SerializeWithDefault(nameof(Mode), XmlNs, Mode, DefaultMode);
        }
        #endregion

        #region Other
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The namespace comes from the type's data contract, so reading and writing XML use
            // the same one.
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace<EasyUAClientInstanceParameters>(this);
        }


        // The copy constructor copies the base state, the host and the caching flag, and builds a
        // separate Mode.
        [ThrowsNothing]
        [NotNull]
        private EasyUAClientInstanceParameters DeepClone() => new EasyUAClientInstanceParameters(this);
        #endregion
        #endregion

        #region Invariants
        [UsedImplicitly, ThrowsNothing]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region "Mode" Property Support
        // The default is a newly built mode, so the reset value is not shared with any other
        // instance.
        [ThrowsNothing]
        private void ResetMode() => Mode = DefaultMode;


        // The != operator goes through Equals and compares by value. Because DefaultMode returns a
        // new object on each read, a reference test would always report a difference.
        [ThrowsNothing]
        private bool ShouldSerializeMode() => Mode != DefaultMode;


        Type ComTypes._EasyUAClientInstanceParameters.GetType() => GetType();
        #endregion
    }
}
