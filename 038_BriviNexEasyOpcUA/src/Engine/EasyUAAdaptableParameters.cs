using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Adaptable parameters for non-isolated OPC-UA client objects.
    /// </summary>
    [Serializable]
    [Description("Adaptable parameters for non-isolated OPC-UA client objects.")]
    [Designable]
    [Instances(typeof(EasyUAAdaptableParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyUAAdaptableParameters))]
    [Guid("8BF0C2BC-4A7B-401E-9A3F-4D09F4000A43")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [CLSCompliant(true)]
    // ReSharper disable once InheritdocConsiderUsage
    public sealed class EasyUAAdaptableParameters : UASmartClientIsolator, _EasyUAAdaptableParameters
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyUAAdaptableParameters()
        {
            // This runs after the base constructor, so SessionParameters and its acceptance policy
            // already exist when it is called.
            AddTrustedEndpointUrlStrings(SessionParameters.CertificateAcceptancePolicy);
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="discoveryParameters">Discovery parameters.</param>
        /// <param name="hostParameters">Host parameters.</param>
        /// <param name="sessionParameters">Session parameters.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="monitoredItemParameters">Monitored item parameters.</param>
        public EasyUAAdaptableParameters(
            [NotNull] UADiscoveryParameters discoveryParameters,
            [NotNull] UAHostParameters hostParameters,
            [NotNull] UASmartSessionParameters sessionParameters,
            [NotNull] UAClientSubscriptionParameters subscriptionParameters,
            [NotNull] UAClientMonitoredItemParameters monitoredItemParameters)
            : base(discoveryParameters, hostParameters, sessionParameters, subscriptionParameters, monitoredItemParameters)
        {
            // The base constructor has already received these arguments; the checks here enforce
            // the non-null contract for callers of this overload.
            ContractUtils.RequiresNotNull(discoveryParameters, "discoveryParameters");
            ContractUtils.RequiresNotNull(hostParameters, "hostParameters");
            ContractUtils.RequiresNotNull(sessionParameters, "sessionParameters");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            ContractUtils.RequiresNotNull(monitoredItemParameters, "monitoredItemParameters");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="adaptableParameters">Original parameters.</param>
        public EasyUAAdaptableParameters([NotNull] EasyUAAdaptableParameters adaptableParameters)
            : base(adaptableParameters)
        {
            ContractUtils.RequiresNotNull(adaptableParameters, "adaptableParameters");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The object that needs to be populated with serialization data.</param>
        /// <param name="context">Contains the source and destination of the serialized stream associated with the component.</param>
        /// <exception cref="System.ArgumentNullException"><c>info</c> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private EasyUAAdaptableParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }


        /// <summary>
        /// The default parameters.
        /// </summary>
        [Browsable(false)]
        [NotNull]
        public static EasyUAAdaptableParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                // A new instance is returned on every access, so presets are never shared.
                return new EasyUAAdaptableParameters();
            }
        }


        /// <summary>
        /// Parameters laxing OPC Foundation compliance requirements, in order to ease interoperability with non-compliant servers. They may however not be interoperable with all "compliant" servers, if the latter refuse to interoperate with non-compliant clients.
        /// </summary>
        [NotNull]
        public static EasyUAAdaptableParameters Interoperability
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                // The initializer replaces parts of a fully constructed default instance; any part
                // not listed, such as the host parameters, keeps its default.
                return new EasyUAAdaptableParameters
                    {
                        DiscoveryParameters = UADiscoveryParameters.Interoperability,
                        SessionParameters = UASmartSessionParameters.Default,
                        SubscriptionParameters = UAClientSubscriptionParameters.Interoperability,
                        MonitoredItemParameters = UAClientMonitoredItemParameters.Default,
                        EngineParameters = UAClientEngineParameters.Default,
                    };
            }
        }


        /// <summary>
        /// Parameters conforming to recommendations as specified by the OPC Foundation.
        /// </summary>
        [NotNull]
        public static EasyUAAdaptableParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                // Each part uses its own compliance preset; the host parameters are not listed and
                // keep their defaults.
                return new EasyUAAdaptableParameters
                    {
                        DiscoveryParameters = UADiscoveryParameters.OpcCompliance,
                        SessionParameters = UASmartSessionParameters.OpcCompliance,
                        SubscriptionParameters = UAClientSubscriptionParameters.OpcCompliance,
                        MonitoredItemParameters = UAClientMonitoredItemParameters.OpcCompliance,
                        EngineParameters = UAClientEngineParameters.OpcCompliance,
                    };
            }
        }


        /// <summary>
        /// Compares for equality.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// <c>True</c> if left is equal to right, otherwise <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyUAAdaptableParameters left, [CanBeNull]EasyUAAdaptableParameters right)
        {
            // Two null operands compare equal, and one null operand compares unequal.
            return Equals(left, right);
        }


        /// <summary>
        /// Compares for inequality.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// <c>True</c> if left is not equal to right, otherwise <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull]EasyUAAdaptableParameters left, [CanBeNull]EasyUAAdaptableParameters right)
        {
            return !Equals(left, right);
        }


        /// <summary>
        /// Determines whether the specified object is equal to this instance. Used by the operating system.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type check keeps equality symmetric; the class is sealed, so this only
            // rejects other types.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((EasyUAAdaptableParameters) obj);
        }


        /// <summary>
        /// Determines whether this instance is equal to the specified instance.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the parameters are equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyUAAdaptableParameters other)
        {
            // Null is rejected here because this public overload can be called directly, unlike
            // the protected ones in the other classes.
            if (other is null)
            {
                return false;
            }
            return base.Equals(other);
        }


        /// <summary>
        /// Serves as a hash function for this instance. Used by the operating system.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // There are no own fields, so the base hash is used, which keeps it consistent
                // with Equals.
                int result = base.GetHashCode();
                return result;
            }
        }


        /// <summary>
        /// Sets the parameter values to defaults.
        /// </summary>
        public new void Reset()
        {
            // The "new" modifier hides the base method instead of overriding it, so a call made
            // through a base-typed reference does not reach this method.
            base.Reset();
        }


        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }


        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The object that needs to be populated with serialization data. Must not be <c>null</c>.</param>
        /// <param name="context">Contains the source and destination of the serialized stream associated with the component.</param>
        /// <exception cref="System.ArgumentNullException"><c>info</c> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // There are no own members to add; the base writes all of the data.
            base.GetObjectData(info, context);
        }


        // ReSharper disable StyleCop.*

        string _EasyUAAdaptableParameters.DisplayString => ToString();
        // ReSharper restore StyleCop.*


        //----------------------------------------------------------------------


        /// <summary>
        /// Reads the parameters from an XML element represented by an <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
        }


        /// <summary>
        /// Writes the parameters to an XML element represented by an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
        }


        /// <summary>
        /// Place for adding endpoint URLs known to be trusted; currently adds none.
        /// </summary>
        private static void AddTrustedEndpointUrlStrings([NotNull] UACertificateAcceptancePolicy
            certificateAcceptancePolicy)
        {
            // The policy is validated even though nothing is added, so a null policy fails here.
            ContractUtils.RequiresNotNull(certificateAcceptancePolicy, "certificateAcceptancePolicy");
        }


        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        [NotNull]
        private new EasyUAAdaptableParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
            // Because the class is sealed, the copy always has the exact runtime type.
            return new EasyUAAdaptableParameters(this);
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// Explicit conversion to System.Type.
        /// </summary>
        Type _EasyUAAdaptableParameters.GetType()
        {
            return GetType();
        }
    }
}
