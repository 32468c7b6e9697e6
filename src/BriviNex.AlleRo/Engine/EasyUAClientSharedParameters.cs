using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.Engine
{
    // ReSharper disable RedundantCommaInArrayInitializer

    /// <summary>
    /// Parameters that are always shared by all instances of the OPC-UA client component.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyUAClientSharedParameters))]
    [Description("Parameters that are always shared by all instances of the OPC-UA client component.")]
    [DisplayName("AlleRo Client Shared Parameters")]
    [Guid("F77A673B-9C49-4511-BDA8-97CA0DD1F48F")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"
        )]
    [Instances(typeof(EasyUAClientSharedParameters),
        ExceptMemberNames = new[]
        {
            "Interoperability",
        })]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUAClientSharedParameters : ComponentParameters, _EasyUAClientSharedParameters
    {
        // ==========================================================================
        // Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>Nothing is thrown from this constructor.</remarks>
        public EasyUAClientSharedParameters()
            : this(withPlugins: true)
        {
        }

        /// <summary>
        /// Constructor that takes an instance of <see cref="EasyUAClientEngineParameters"/>.
        /// </summary>
        /// <param name="engineParameters">The instance of <see cref="EasyUAClientEngineParameters"/>.</param>
        /// <exception cref="ArgumentNullException">Value is a null reference.</exception>
        public EasyUAClientSharedParameters([NotNull] EasyUAClientEngineParameters engineParameters)
            : this()
        {
            Always.RequiresNotNull(engineParameters, nameof(engineParameters));

            // The chained parameterless constructor runs first, so the caller's instance replaces
            // whatever engine parameters it set up. The reference is stored as is, so later
            // changes to that instance show through here.
            _engineParameters = engineParameters;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="sharedParameters">An instance from which to copy values.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sharedParameters"/> is a null reference.</exception>
        public EasyUAClientSharedParameters([NotNull] EasyUAClientSharedParameters sharedParameters)
            : base(Always.PassThroughNonNull(sharedParameters, nameof(sharedParameters)))
        {
            // The engine parameters are copied rather than shared, so changing the copy's engine
            // settings never alters the source. Clone relies on this to give an independent
            // object.
            _engineParameters = new EasyUAClientEngineParameters(sharedParameters.EngineParameters);
        }

        /// <summary>
        /// Constructor that takes a flag determining whether plug-ins should be included in the instantiation.
        /// </summary>
        /// <param name="withPlugins"><b>true</b> if plug-ins should be included in the instantiation; <b>false</b> otherwise.</param>
        /// <remarks>Nothing is thrown from this constructor.</remarks>
        internal EasyUAClientSharedParameters(bool withPlugins) : base(withPlugins)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is a null reference.</exception>
        /// <exception cref="SerializationException">A problem happened with the deserialization process.</exception>
        private EasyUAClientSharedParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The "Engine" key must match the one written in GetObjectData. If the entry is
            // missing or null, deserialization fails instead of leaving the field null.
            _engineParameters = info.GetObjectNotNull<EasyUAClientEngineParameters>("Engine");
        }

        // ==========================================================================
        // Default values

        /// <summary>
        /// Default parameter values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyUAClientSharedParameters Default
        {
            // A new instance is returned on every access, so callers may change the result without
            // affecting other users of Default.
            get { return new EasyUAClientSharedParameters(); }
        }

        /// <summary>
        /// Default plug-in configurations.
        /// </summary>
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ConfigurationPartCollection DefaultPluginConfigurations
        {
            get
            {
                // A new collection is built on every access, so changes a caller makes to it are
                // never seen elsewhere.
                ConfigurationPartCollection defaultPluginConfigurations = new ConfigurationPartCollection();

                defaultPluginConfigurations.Add(new ConsoleInteractionParameters());
                defaultPluginConfigurations.Add(new WindowsFormsInteractionParameters());

                return defaultPluginConfigurations;
            }
        }

        /// <summary>
        /// Default plug-in setups.
        /// <para>Note: Central plug-ins are not mentioned here, since they are loaded always and not by setup.</para>
        /// </summary>
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PluginSetupCollection DefaultPluginSetups
        {
            get
            {
                // A new collection is built on every access. Both default plug-ins are added with
                // the flag set to true.
                PluginSetupCollection defaultPluginSetups = new PluginSetupCollection();
               
                defaultPluginSetups.Add(new PluginSetup(
                    "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction", true));
                defaultPluginSetups.Add(new PluginSetup(
                    "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction", true));

                return defaultPluginSetups;
            }
        }

        /// <summary>
        /// Parameters that guarantee compliance with OPC specifications.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUAClientSharedParameters OpcCompliance
        {
            // The object initializer runs after the constructor and replaces the default engine
            // parameters with the compliance preset.
            get { return new EasyUAClientSharedParameters { EngineParameters = EasyUAClientEngineParameters.OpcCompliance }; }
        }

        /// <summary>
        /// Parameters that are optimized for testing with both strict and loose OPC servers and tools.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUAClientSharedParameters Interoperability
        {
            // This preset is built exactly like Default.
            get { return new EasyUAClientSharedParameters(); }
        }

        /// <summary>
        /// Parameters that are useful for testing purposes.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUAClientSharedParameters TestingInsecure
        {
            // The object initializer replaces the default engine parameters with the insecure
            // testing preset.
            get { return new EasyUAClientSharedParameters { EngineParameters = EasyUAClientEngineParameters.TestingInsecure }; }
        }

        // ==========================================================================
        // EqualOperator

        /// <summary>
        /// Returns a Boolean value indicating whether two instances of the type
        /// are equal in value.
        /// </summary>
        /// <param name="left">The first object to be compared.</param>
        /// <param name="right">The second object to be compared.</param>
        /// <returns><b>true</b> if <i>left</i> is equal to <i>right</i>; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] EasyUAClientSharedParameters left, [CanBeNull] EasyUAClientSharedParameters right)
        {
            // Equals handles null on either side, so the operator accepts two nulls and returns
            // true for them.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns a Boolean value indicating whether two instances of the type
        /// are not equal in value.
        /// </summary>
        /// <param name="left">The first object to be compared.</param>
        /// <param name="right">The second object to be compared.</param>
        /// <returns><b>true</b> if <i>left</i> is not equal to <i>right</i>; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] EasyUAClientSharedParameters left, [CanBeNull] EasyUAClientSharedParameters right)
        {
            // This is the negation of the equality operator, so null handling is the same.
            return !Equals(left, right);
        }

        // ==========================================================================
        // Default values for properties

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyUAClientEngineParameters DefaultEngineParameters
        {
            get
            {
                EasyUAClientEngineParameters defaultEngineParameters = EasyUAClientEngineParameters.Default;
                // The default engine parameters used by this class differ from
                // EasyUAClientEngineParameters.Default. They also carry the extra trusted endpoint
                // URL strings.
                AddTrustedEndpointUrlStrings(defaultEngineParameters.CertificateAcceptancePolicy);
                return defaultEngineParameters;
            }
        }

        private static void AddTrustedEndpointUrlStrings([NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy)
        {
            // A StringSet is used so the union with the built-in list holds each endpoint string
            // only once. Running this again on a policy that already has the entries adds no
            // duplicates.
            StringSet trustedEndpointUrlStrings = new StringSet(certificateAcceptancePolicy.TrustedEndpointUrlStrings);
            trustedEndpointUrlStrings.AddRange(EasyUADefinitions.TrustedEndpointUrlStringsAdd);
            // The collection is replaced as a whole rather than edited in place. The policy
            // therefore receives a new StringCollection built from the merged set.
            certificateAcceptancePolicy.TrustedEndpointUrlStrings = new StringCollection(trustedEndpointUrlStrings.ToList());
        }

        // ==========================================================================
        // Properties

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the engine (global) level.
        /// </summary>
        [DataMember]
        [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Engine Parameters")]
        [PropertyBehavior(hasDefaultCreationMethod: true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAClientEngineParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUAClientEngineParameters EngineParameters
        {
            [Pure]
            get { return _engineParameters; }
            set
            {
                // Rejecting null keeps the field non-null for Equals, GetHashCode and
                // serialization, all of which dereference it without checking.
                Always.RequiresNotNull(value, nameof(value));

                _engineParameters = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAClientEngineParameters _engineParameters;

        // ==========================================================================
        // Equals

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required. Because the class is sealed, the cast below cannot
            // fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyUAClientSharedParameters)obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        public bool Equals([CanBeNull] EasyUAClientSharedParameters other)
        {
            if (other is null)
                return false;
            // Both the base-class state and the engine parameters must match for the objects to be
            // equal.
            return
                base.Equals(other) &&
                EngineParameters.Equals(other.EngineParameters);
        }

        // ==========================================================================
        // GetHashCode

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"></see>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before the XOR keeps the base hash and the engine hash from
                // cancelling each other out. unchecked lets the product wrap on overflow instead
                // of throwing. The hash uses the same two parts as Equals, so equal objects hash
                // alike.
                return base.GetHashCode() * 397 ^ EngineParameters.GetHashCode();
            }
        }

        // ==========================================================================
        // Cloning

        /// <summary>
        /// Creates an independent copy of the object.
        /// </summary>
        /// <returns>An independent copy of the object.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which also copies the engine parameters.
            return DeepClone();
        }

        // ==========================================================================
        // GetObjectData

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Written after the base data, under the same "Engine" key that the deserialization
            // constructor reads.
            info.AddValue("Engine", EngineParameters);
        }

        // ==========================================================================
        // _EasyUAClientSharedParameters implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientSharedParameters.DisplayString
        {
            // The COM display string is the same as the text from ToString.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _EasyUAClientSharedParameters.StandardName
        {
            // These delegate to the _Parameters implementation, so both COM interfaces read and
            // write the same name.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyUAClientSharedParameters.GetType()
        {
            return GetType();
        }

        // ==========================================================================
        // Virtual interface implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override ConfigurationPartCollection VirtualDefaultPluginConfigurations
        {
            // The base class gets the plug-in defaults through this override. Each read builds a
            // fresh collection.
            get { return DefaultPluginConfigurations; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override PluginSetupCollection VirtualDefaultPluginSetups
        {
            // As with the configurations, each read builds a fresh collection of setups.
            get { return DefaultPluginSetups; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // An absent "Engine" element gives EasyUAClientEngineParameters.Default. Assigning
            // through the property keeps the null check in force.
            EngineParameters = reader.DeserializeWithDefault("Engine", XmlNs, EasyUAClientEngineParameters.Default);
        }

        protected override void Reset(bool withPlugins)
        {
            base.Reset(withPlugins);
            // The base state is reset first, then the engine parameters are set to a freshly built
            // default.
            ResetEngineParameters();
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element is written only when it differs from
            // EasyUAClientEngineParameters.Default, which is the same fallback ReadXmlElement
            // uses.
            writer.SerializeWithDefault("Engine", XmlNs, EngineParameters, EasyUAClientEngineParameters.Default);
        }

        // ==========================================================================
        // Support methods

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The XML namespace comes from the object's data contract, so reading and writing use
            // the same namespace.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        private EasyUAClientSharedParameters DeepClone()
        {
            // The copy constructor passes this instance to the base class and copies the engine
            // parameters, so nothing mutable is shared with the clone.
            return new EasyUAClientSharedParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ==========================================================================
        // Reset functions

        private void ResetEngineParameters()
        {
            // Each call builds a new default instance, so resetting never shares engine parameters
            // between objects.
            EngineParameters = DefaultEngineParameters;
        }

        // ==========================================================================
        // ShouldSerializeXxx functions

        private bool ShouldSerializeEngineParameters()
        {
            // The comparison is against the defaults that include the extra trusted endpoints.
            // Engine parameters left as set by ResetEngineParameters therefore count as unchanged.
            return EngineParameters != DefaultEngineParameters;
        }
    }
}
