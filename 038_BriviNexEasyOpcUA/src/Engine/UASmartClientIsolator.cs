/*
 * Bundles five parameter objects (discovery, host, session, subscription and monitored item) into
 * one value that can be compared, hashed, cloned and persisted as a unit. The constructors fill
 * the five backing fields directly or by reference from another instance, and every other member
 * reads them back through the matching properties. Equality and hashing cover exactly those five
 * members, so two instances with equal parameters are interchangeable as keys. Binary
 * serialization writes them under fixed names and the deserialization constructor reads the same
 * names. XML persistence and the designer Reset and ShouldSerialize methods measure each member
 * against its type's Default.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains settings that determine the scope of AlleRo Client (<see cref="UASmartClient"/>) operations and instances.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UASmartClientIsolator))]
    [ComVisible(true)]
    [Description("Values that differentiate the OPC-UA clients.")]
    [BaseLib.Annotations.Designable]
    [Guid("8708E22B-13A0-4D0C-B9FB-845BC0ABBBAE")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UASmartClientIsolatorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UASmartClientIsolator))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase",
        Justification = "Designer created code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class UASmartClientIsolator : Parameters, ComTypes._UASmartClientIsolator
    {
        #region Private fields

        /// <summary>
        /// Backing fields for the five public properties; the protected Equals reads these
        /// directly, while hashing, cloning and serialization go through the properties, which
        /// return the same values unchanged.
        /// </summary>
        private UADiscoveryParameters _discoveryParameters;
        private UAHostParameters _hostParameters;
        private UAClientMonitoredItemParameters _monitoredItemParameters;
        private UASmartSessionParameters _sessionParameters;
        private UAClientSubscriptionParameters _subscriptionParameters;

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartClientIsolator()
        {
            // The five fields start out null, and this constructor relies on the overridable Reset
            // to give them values; GetHashCode and DeepClone dereference every property, so each
            // must be non-null before those are called.
            this.Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASmartClientIsolator"/> class,
        /// using the specified subscription parameters.
        /// </summary>
        /// <param name="discoveryParameters">Default scope definition for discovery level operations.</param>
        /// <param name="hostParameters">Default scope definition for host level operations.</param>
        /// <param name="sessionParameters">Default scope definition for session level operations.</param>
        /// <param name="subscriptionParameters">Default scope definition for subscription level operations.</param>
        /// <param name="monitoredItemParameters">Default scope definition for monitored item level operations.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartClientIsolator([NotNull] UADiscoveryParameters discoveryParameters,
            [NotNull] UAHostParameters hostParameters, [NotNull] UASmartSessionParameters sessionParameters,
            [NotNull] UAClientSubscriptionParameters subscriptionParameters,
            [NotNull] UAClientMonitoredItemParameters monitoredItemParameters)
        {
            // All five arguments are checked before any field is assigned, so a null argument
            // throws without leaving a half-filled instance.
            ContractUtils.RequiresNotNull(discoveryParameters, nameof(discoveryParameters));
            ContractUtils.RequiresNotNull(hostParameters, nameof(hostParameters));
            ContractUtils.RequiresNotNull(sessionParameters, nameof(sessionParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            ContractUtils.RequiresNotNull(monitoredItemParameters, nameof(monitoredItemParameters));

            // The objects are stored by reference, not cloned, so later changes made through the
            // caller's references show up in this instance.
            this.DiscoveryParameters = discoveryParameters;
            this.HostParameters = hostParameters;
            this.MonitoredItemParameters = monitoredItemParameters;
            this.SessionParameters = sessionParameters;
            this.SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASmartClientIsolator"/> class,
        /// copying the specified clientIsolator.
        /// </summary>
        /// <param name="clientIsolator">Instance to copy from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartClientIsolator([NotNull] UASmartClientIsolator clientIsolator)
        {
            // Argument tests
            ContractUtils.RequiresNotNull(clientIsolator, nameof(clientIsolator));
            // Additionally states as a contract precondition that the source's DiscoveryParameters
            // is non-null.
            System.Diagnostics.Contracts.Contract.Requires(clientIsolator.DiscoveryParameters != null);

            // Properties
            this.DiscoveryParameters = clientIsolator.DiscoveryParameters;
            // Each property is copied by reference, so the new instance shares all five parameter
            // objects with clientIsolator; use Clone when an independent copy is needed.
            this.HostParameters = clientIsolator.HostParameters;
            this.MonitoredItemParameters = clientIsolator.MonitoredItemParameters;
            this.SessionParameters = clientIsolator.SessionParameters;
            this.SubscriptionParameters = clientIsolator.SubscriptionParameters;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UASmartClientIsolator([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already run with info by this point, so this check only
            // guards the reads below.
            ContractUtils.RequiresNotNull(info, nameof(info));

            // The key names here must match those written in GetObjectData; renaming a key on one
            // side only breaks reading of data serialized with the other name.
            this.DiscoveryParameters = (UADiscoveryParameters)info.GetValue("Discovery", typeof(UADiscoveryParameters));
            this.HostParameters = (UAHostParameters)info.GetValue("Host", typeof(UAHostParameters));
            this.MonitoredItemParameters = (UAClientMonitoredItemParameters)info.GetValue("MonitoredItem", typeof(UAClientMonitoredItemParameters));
            this.SessionParameters = (UASmartSessionParameters)info.GetValue("Session", typeof(UASmartSessionParameters));
            this.SubscriptionParameters = (UAClientSubscriptionParameters)info.GetValue("Subscription", typeof(UAClientSubscriptionParameters));
        }

        /// <summary>
        /// Gets the default settings.
        /// </summary>
        [NotNull]
        public static UASmartClientIsolator Default
        {
            // Builds a fresh instance on every access, so callers may change the result without
            // affecting anyone else, at the cost of allocating five new parameter objects each
            // time.
            get
            {
                ContractUtils.EnsuresNotNullResult<UASmartClientIsolator>();
                // Arguments are passed in constructor order (discovery, host, session,
                // subscription, monitored item), which differs from the order the properties are
                // assigned inside that constructor.
                return new UASmartClientIsolator(new UADiscoveryParameters(), new UAHostParameters(), new UASmartSessionParameters(),
                    new UAClientSubscriptionParameters(), new UAClientMonitoredItemParameters());
            }
        }

        /// <summary>
        /// Determines whether a specified instance of <see cref="UASmartClientIsolator"/> is equal to another specified instance of <see cref="UASmartClientIsolator"/>.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>True if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] UASmartClientIsolator left, [CanBeNull] UASmartClientIsolator right)
        {
            // The static object.Equals returns true when both sides are the same reference or both
            // are null, false when only one is null, and otherwise calls the virtual
            // Equals(object) below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UASmartClientIsolator"/> are not equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>True if <paramref name="left"/> and <paramref name="right"/> are not equal; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] UASmartClientIsolator left, [CanBeNull] UASmartClientIsolator right)
        {
            // Defined as the exact negation of the == operator, so the two can never both be true
            // for the same pair.
            return !Equals(left, right);
        }

        #region Public instance properties

        /// <summary>
        /// Default scope definition for discovery level operations.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component on the discovery level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Discovery Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UADiscoveryParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UADiscoveryParameters))]
        [PropertyBehavior(true)]
        public UADiscoveryParameters DiscoveryParameters
        {
            // Marked pure so contract and analysis tools treat the getter as free of side effects.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this._discoveryParameters; }

            // The setter stores the value as given, including null, and raises no change
            // notification.
            set { this._discoveryParameters = value; }
        }

        /// <summary>
        /// Default scope definition for host level operations.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component on the host level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Host Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAHostParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAHostParameters))]
        [PropertyBehavior(true)]
        public UAHostParameters HostParameters
        {
            // Marked pure so contract and analysis tools treat the getter as free of side effects.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this._hostParameters; }

            // Stores the value as given; no validation happens here.
            set { this._hostParameters = value; }
        }

        /// <summary>
        /// Default scope definition for monitored item level operations.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Monitored Item Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAClientMonitoredItemParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAClientMonitoredItemParameters))]
        [PropertyBehavior(true)]
        public UAClientMonitoredItemParameters MonitoredItemParameters
        {
            // Marked pure so contract and analysis tools treat the getter as free of side effects.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this._monitoredItemParameters; }

            // Stores the value as given; no validation happens here.
            set { this._monitoredItemParameters = value; }
        }

        /// <summary>
        /// Default scope definition for session level operations.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component on the session level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Session Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UASmartSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UASmartSessionParameters))]
        [PropertyBehavior(true)]
        public UASmartSessionParameters SessionParameters
        {
            // Marked pure so contract and analysis tools treat the getter as free of side effects.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this._sessionParameters; }

            // Stores the value as given; no validation happens here.
            set { this._sessionParameters = value; }
        }

        /// <summary>
        /// Default scope definition for subscription level operations.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component on the subscription level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Subscription Parameters")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAClientSubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAClientSubscriptionParameters))]
        [PropertyBehavior(true)]
        public UAClientSubscriptionParameters SubscriptionParameters
        {
            // Marked pure so contract and analysis tools treat the getter as free of side effects.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this._subscriptionParameters; }

            // Stores the value as given; no validation happens here.
            set { this._subscriptionParameters = value; }
        }
        #endregion

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="UASmartClientIsolator"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="UASmartClientIsolator"/>.</param>
        /// <returns>True if the specified <see cref="Object"/> is equal to the current Object; otherwise, false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal, which also keeps the GetType call below from running
            // on null.
            if (ReferenceEquals(null, obj))
                return false;
            // Same reference short-circuits to true without comparing the five members.
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain UASmartClientIsolator even when all five members match.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast is safe after the type check and hands off to the member-by-member
            // comparison.
            return Equals((UASmartClientIsolator)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>A hash code for the current <see cref="Object"/>.</returns>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap on overflow instead of throwing, even when the
            // project is compiled with overflow checking.
            unchecked
            {
                // Each step multiplies the running value by 397 and XORs in the next member's
                // hash, so member order matters; with hashes 1 then 2, the steps give (0*397)^1 =
                // 1 and then (1*397)^2 = 399.
                int hashCode = 0;
                // Hashes the same five members that Equals compares, so equal instances get equal
                // hash codes; a null member throws here.
                hashCode = (hashCode * 397) ^ this.DiscoveryParameters.GetHashCode();
                hashCode = (hashCode * 397) ^ this.HostParameters.GetHashCode();
                hashCode = (hashCode * 397) ^ this.MonitoredItemParameters.GetHashCode();
                hashCode = (hashCode * 397) ^ this.SessionParameters.GetHashCode();
                hashCode = (hashCode * 397) ^ this.SubscriptionParameters.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>A new <see cref="Object"/> that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Returns a deep copy, unlike the copy constructor, which shares the parameter
            // objects.
            return this.DeepClone();
        }

        /// <summary>
        /// When implemented in a derived class, sets a <see cref="SerializationInfo"/> with all the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object to populate with data.</param>
        /// <param name="context">The destination for this serialization (see <see cref="StreamingContext"/>).</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Throws for a null info before the base class writes anything.
            NoContract.RequiresNotNull(info, nameof(info));

            // Continue serializing
            base.GetObjectData(info, context);
            // These five key names are the ones the deserialization constructor reads back; keep
            // both lists in step.
            info.AddValue("Discovery", this.DiscoveryParameters);
            info.AddValue("Host", this.HostParameters);
            info.AddValue("MonitoredItem", this.MonitoredItemParameters);
            info.AddValue("Session", this.SessionParameters);
            info.AddValue("Subscription", this.SubscriptionParameters);
        }

        #endregion

        #region _ClientIsolator Members

        /// <summary>
        /// The COM display text is the same as the .NET ToString result.
        /// </summary>
        string ComTypes._UASmartClientIsolator.DisplayString => this.ToString();

        /// <summary>
        /// Exposes the StandardName of the base Parameters COM interface under this class's own COM
        /// interface.
        /// </summary>
        string ComTypes._UASmartClientIsolator.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Forwards to the base interface implementation, so both interfaces read and write
                // the same value.
                return ((BaseLib.ComTypes._Parameters)this).StandardName;
            }

            set
            {
                ((BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Determines whether the specified <see cref="UASmartClientIsolator"/> is equal to the current one.
        /// </summary>
        /// <param name="other">The other <see cref="UASmartClientIsolator"/> to be tested.</param>
        /// <returns>True if <paramref name="other"/> are equal; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UASmartClientIsolator other)
        {
            // Argument tests
            ContractUtils.RequiresNotNull(other, nameof(other));

            // The static Equals makes two null members compare equal and a null against a non-null
            // compare unequal, then defers to each member type's own Equals.
            if ( !Equals(this._discoveryParameters, other._discoveryParameters) )
                return false;
            // Comparison stops at the first member that differs; the order affects only speed, not
            // the result.
            if ( !Equals(this._hostParameters, other._hostParameters) )
                return false;
            // Same null-tolerant comparison for the monitored item parameters.
            if ( !Equals(this._monitoredItemParameters, other._monitoredItemParameters) )
                return false;
            // Same null-tolerant comparison for the session parameters.
            if ( !Equals(this._sessionParameters, other._sessionParameters) )
                return false;
            // Same null-tolerant comparison for the subscription parameters.
            if ( !Equals(this._subscriptionParameters, other._subscriptionParameters) )
                return false;

            // It's a match!
            return true;
        }

        /// <summary>
        /// ReadXmlElement and WriteXmlElement are the overridable XML hooks of the Parameters base;
        /// the base content is handled first in both directions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read before the five child elements, matching the order in which
            // WriteXmlElement emits them.
            base.ReadXmlElement(reader);
            // Each element is looked up under the XmlNs namespace, with the type's Default
            // supplied as the fallback value; the element order here mirrors WriteXmlElement and
            // must stay in step with it.
            this.DiscoveryParameters = reader.DeserializeWithDefault<UADiscoveryParameters>("Discovery", this.XmlNs, UADiscoveryParameters.Default);
            this.HostParameters = reader.DeserializeWithDefault<UAHostParameters>("Host", this.XmlNs, UAHostParameters.Default);
            this.MonitoredItemParameters = reader.DeserializeWithDefault<UAClientMonitoredItemParameters>("MonitoredItem", this.XmlNs, UAClientMonitoredItemParameters.Default);
            this.SessionParameters = reader.DeserializeWithDefault<UASmartSessionParameters>("Session", this.XmlNs, UASmartSessionParameters.Default);
            this.SubscriptionParameters = reader.DeserializeWithDefault<UAClientSubscriptionParameters>("Subscription", this.XmlNs, UAClientSubscriptionParameters.Default);
        }

        /// <summary>
        /// Writes base content, then the five child elements in the same order that ReadXmlElement
        /// expects.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The type's Default is passed alongside the current value so the helper can compare
            // the two when writing.
            writer.SerializeWithDefault("Discovery", this.XmlNs, this.DiscoveryParameters, UADiscoveryParameters.Default);
            writer.SerializeWithDefault("Host", this.XmlNs, this.HostParameters, UAHostParameters.Default);
            writer.SerializeWithDefault("MonitoredItem", this.XmlNs, this.MonitoredItemParameters, UAClientMonitoredItemParameters.Default);
            writer.SerializeWithDefault("Session", this.XmlNs, this.SessionParameters, UASmartSessionParameters.Default);
            writer.SerializeWithDefault("Subscription", this.XmlNs, this.SubscriptionParameters, UAClientSubscriptionParameters.Default);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Namespace shared by every child element read and written above, so both directions
        /// resolve the same qualified names.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // A fixed constant, identical for every instance.
                return Globals.XmlConstants.V1TargetNamespace;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Performs the copy behind Clone; only the five parameter objects are cloned, all other
        /// fields come over as they are.
        /// </summary>
        [NotNull]
        private UASmartClientIsolator DeepClone()
        {
            // Declares a non-null result; MemberwiseClone always returns an object, so the result
            // below is never null.
            ContractUtils.EnsuresNotNullResult<UASmartClientIsolator>();
            // MemberwiseClone copies base-class fields as well, including the five references,
            // which are then replaced with copies.
            UASmartClientIsolator result = (UASmartClientIsolator)this.MemberwiseClone();
            // Because of the as cast, the property becomes null if Clone returns an object of
            // another type, rather than throwing.
            result.DiscoveryParameters = this.DiscoveryParameters.Clone() as UADiscoveryParameters;
            result.HostParameters = this.HostParameters.Clone() as UAHostParameters;
            result.MonitoredItemParameters = this.MonitoredItemParameters.Clone() as UAClientMonitoredItemParameters;
            result.SessionParameters = this.SessionParameters.Clone() as UASmartSessionParameters;
            result.SubscriptionParameters = this.SubscriptionParameters.Clone() as UAClientSubscriptionParameters;
            return result;
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region Designer support

        /// <summary>
        /// The ResetName and ShouldSerializeName pairs are found by name through reflection by
        /// System.ComponentModel, so renaming a property requires renaming its pair; private
        /// visibility is enough for that lookup.
        /// </summary>
        private void ResetDiscoveryParameters()
        {
            // Reassigns the property to its type's Default value.
            this.DiscoveryParameters = UADiscoveryParameters.Default;
        }

        /// <summary>
        /// Uses the != operator of the parameter type against its Default; the property is
        /// persisted only when it differs.
        /// </summary>
        private bool ShouldSerializeDiscoveryParameters() => this.DiscoveryParameters != UADiscoveryParameters.Default;

        /// <summary>
        /// Designer reset for HostParameters, paired with the method below.
        /// </summary>
        private void ResetHostParameters()
        {
            this.HostParameters = UAHostParameters.Default;
        }

        /// <summary>
        /// Persist HostParameters only when it differs from UAHostParameters.Default.
        /// </summary>
        private bool ShouldSerializeHostParameters() => this.HostParameters != UAHostParameters.Default;

        /// <summary>
        /// Designer reset for MonitoredItemParameters, paired with the method below.
        /// </summary>
        private void ResetMonitoredItemParameters()
        {
            this.MonitoredItemParameters = UAClientMonitoredItemParameters.Default;
        }

        /// <summary>
        /// Persist MonitoredItemParameters only when it differs from its Default.
        /// </summary>
        private bool ShouldSerializeMonitoredItemParameters() => this.MonitoredItemParameters != UAClientMonitoredItemParameters.Default;

        /// <summary>
        /// Designer reset for SessionParameters, paired with the method below.
        /// </summary>
        private void ResetSessionParameters()
        {
            this.SessionParameters = UASmartSessionParameters.Default;
        }

        /// <summary>
        /// Persist SessionParameters only when it differs from its Default.
        /// </summary>
        private bool ShouldSerializeSessionParameters() => this.SessionParameters != UASmartSessionParameters.Default;

        /// <summary>
        /// Designer reset for SubscriptionParameters, paired with the method below.
        /// </summary>
        private void ResetSubscriptionParameters()
        {
            this.SubscriptionParameters = UAClientSubscriptionParameters.Default;
        }

        /// <summary>
        /// Persist SubscriptionParameters only when it differs from its Default.
        /// </summary>
        private bool ShouldSerializeSubscriptionParameters() => this.SubscriptionParameters != UAClientSubscriptionParameters.Default;

        #endregion

        #endregion

        /// <summary>
        /// Gives COM clients the runtime type through the interface.
        /// </summary>
        Type ComTypes._UASmartClientIsolator.GetType()
        {
            // Inside an explicit interface implementation, this.GetType() binds to object.GetType
            // and not back to this method, so there is no recursion.
            return this.GetType();
        }
    }
}
