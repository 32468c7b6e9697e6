using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;


namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Settings bag exposed to COM and property grids. Every constructor and setter keeps all five
    /// parts non-null, so other members read them without null checks.
    /// </summary>
    [ComVisible(true)]
    [Guid("8708E22B-13A0-4D0C-B9FB-845BC0ABBBAE")]
    [ComDefaultInterface(typeof(ComTypes._UAClientAdaptableParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [Description("Values that differentiate the OPC-UA clients.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAClientAdaptableParameters))]
    [Designable]
    [DisplayName("OPC-UA Client Adaptable Parameters")]
    [CLSCompliant(true)]
    public class UAClientAdaptableParameters : Parameters, ComTypes._UAClientAdaptableParameters
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance (the default constructor).
        /// </summary>
        [ThrowsNothing]
        public UAClientAdaptableParameters()
        {
            // Reset assigns every part through its setter, so the parameterless constructor
            // establishes the non-null invariant before the constructor returns.
            Reset();
        }

        /// <summary>
        /// Initializes a new instance, allows to specify a value for all properties.
        /// </summary>
        /// <param name="discoveryParameters">The value to set the <see cref="DiscoveryParameters" /> property to.</param>
        /// <param name="hostParameters">The value to set the <see cref="HostParameters" /> property to.</param>
        /// <param name="sessionParameters">The value to set the <see cref="SessionParameters" /> property to.</param>
        /// <param name="subscriptionParameters">The value to set the <see cref="SubscriptionParameters" /> property to.</param>
        /// <param name="monitoredItemParameters">The value to set the <see cref="MonitoredItemParameters" /> property to.</param>
        /// <exception cref="ArgumentNullException">One of the arguments is a null reference
        /// (<i>Nothing</i> in Visual Basic).</exception>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitializedUponConstruction")]
        [Throws(typeof(ArgumentNullException))]
        public UAClientAdaptableParameters([NotNull] UADiscoveryParameters discoveryParameters,
            [NotNull] UAHostParameters hostParameters,
            [NotNull] UASmartClientSessionParameters sessionParameters, [NotNull] UAClientSubscriptionParameters subscriptionParameters,
            [NotNull] UAClientMonitoredItemParameters monitoredItemParameters
        )
        {
            // All five arguments are checked before any field is assigned. A null argument leaves
            // no partly initialized object behind.
            Always.RequiresNotNull(discoveryParameters, nameof(discoveryParameters));
            Always.RequiresNotNull(hostParameters, nameof(hostParameters));
            Always.RequiresNotNull(sessionParameters, nameof(sessionParameters));
            Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            Always.RequiresNotNull(monitoredItemParameters, nameof(monitoredItemParameters));

            // The given instances are stored as they are, not copied. Later changes made through
            // the caller's references show up in this object.
            _discoveryParameters = discoveryParameters;
            _hostParameters = hostParameters;
            _sessionParameters = sessionParameters;
            _subscriptionParameters = subscriptionParameters;
            _monitoredItemParameters = monitoredItemParameters;
        }

        /// <summary>
        /// Initializes a new instance, allows to specify a part of the properties.
        /// </summary>
        /// <param name="clientAdaptableParameters">The value to set the values of the properties to.</param>
        /// <exception cref="ArgumentNullException"><i>clientAdaptableParameters</i> is a null reference
        /// (<i>Nothing</i> in Visual Basic).</exception>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitializedUponConstruction")]
        [Throws(typeof(ArgumentNullException))]
        public UAClientAdaptableParameters([NotNull] UAClientAdaptableParameters clientAdaptableParameters)
            : base(Always.PassThroughNonNull(clientAdaptableParameters, nameof(clientAdaptableParameters)))
        {
            Always.RequiresNotNull(clientAdaptableParameters, nameof(clientAdaptableParameters));

            // Each part is rebuilt through its own copy constructor, so the new object shares no
            // part instance with the source. Clone depends on this for its deep-copy promise.
            _discoveryParameters = new UADiscoveryParameters(clientAdaptableParameters.DiscoveryParameters);
            _hostParameters = new UAHostParameters(clientAdaptableParameters.HostParameters);
            _monitoredItemParameters = new UAClientMonitoredItemParameters(clientAdaptableParameters.MonitoredItemParameters);
            _sessionParameters = new UASmartClientSessionParameters(clientAdaptableParameters.SessionParameters);
            _subscriptionParameters = new UAClientSubscriptionParameters(clientAdaptableParameters.SubscriptionParameters);
        }

        /// <summary>
        /// (Deserialization constructor) Initializes a new instance with values from a serialization stream.
        /// </summary>
        /// <param name="info">The serialization information and data used for deserialization.</param>
        /// <param name="context">The streaming context in which the serialization takes place.</param>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitializedUponConstruction")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAClientAdaptableParameters(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The null check inside the base call already runs before the base constructor. This
            // line repeats it within the body.
            Always.RequiresNotNull(info, nameof(info));

            // These keys must match the names written in GetObjectData. A renamed key makes
            // previously serialized data unreadable.
            _discoveryParameters = info.GetObjectNotNull<UADiscoveryParameters>("Discovery");
            _hostParameters = info.GetObjectNotNull<UAHostParameters>("Host");
            _monitoredItemParameters = info.GetObjectNotNull<UAClientMonitoredItemParameters>("MonitoredItem");
            _sessionParameters = info.GetObjectNotNull<UASmartClientSessionParameters>("Session");
            _subscriptionParameters = info.GetObjectNotNull<UAClientSubscriptionParameters>("Subscription");
        }

        #endregion

        #region Public Class Methods

        /// <summary>
        /// A fresh instance is built on every access. Callers may change the returned object
        /// without affecting other users of Default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAClientAdaptableParameters Default
        {
            [ThrowsNothing]
            get { return new UAClientAdaptableParameters(); }
        }

        #endregion

        #region Private/Internal Instance Fields

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UADiscoveryParameters _discoveryParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAHostParameters _hostParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAClientMonitoredItemParameters _monitoredItemParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UASmartClientSessionParameters _sessionParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAClientSubscriptionParameters _subscriptionParameters;

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Contains parameters that influence the behavior of the component
        /// on the discovery level.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        /// <remarks>
        /// This is a required property; if an attempt is made to set it to a null reference,
        /// the setter will throw the <see cref="ArgumentNullException" /> exception.
        /// </remarks>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UADiscoveryParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UADiscoveryParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DisplayName("Discovery Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the discovery level.")]
        public UADiscoveryParameters DiscoveryParameters
        {
            [Pure]
            [ThrowsNothing]
            get
            {
                return _discoveryParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // The setter stores the reference it receives. Two parameter objects given the
                // same part instance see each other's edits. Use Clone when independent copies are
                // needed.
                _discoveryParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component
        /// on the host level.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        /// <remarks>
        /// This is a required property; if an attempt is made to set it to a null reference,
        /// the setter will throw the <see cref="ArgumentNullException" /> exception.
        /// </remarks>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAHostParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAHostParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DisplayName("Host Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the host level.")]
        public UAHostParameters HostParameters
        {
            [Pure]
            [ThrowsNothing]
            get
            {
                return _hostParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _hostParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component
        /// on the monitored item level.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        /// <remarks>
        /// This is a required property; if an attempt is made to set it to a null reference,
        /// the setter will throw the <see cref="ArgumentNullException" /> exception.
        /// </remarks>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAClientMonitoredItemParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAClientMonitoredItemParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DisplayName("Monitored Item Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
        public UAClientMonitoredItemParameters MonitoredItemParameters
        {
            [Pure]
            [ThrowsNothing]
            get
            {
                return _monitoredItemParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _monitoredItemParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component
        /// on the session level.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        /// <remarks>
        /// This is a required property; if an attempt is made to set it to a null reference,
        /// the setter will throw the <see cref="ArgumentNullException" /> exception.
        /// </remarks>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UASmartClientSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UASmartClientSessionParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DisplayName("Session Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the session level.")]
        public UASmartClientSessionParameters SessionParameters
        {
            [Pure]
            [ThrowsNothing]
            get
            {
                return _sessionParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _sessionParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the subscription level.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        /// <remarks>
        /// This is a required property; if an attempt is made to set it to a null reference,
        /// the setter will throw the <see cref="ArgumentNullException" /> exception.
        /// </remarks>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAClientSubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAClientSubscriptionParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DisplayName("Subscription Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the subscription level.")]
        public UAClientSubscriptionParameters SubscriptionParameters
        {
            [Pure]
            get
            {
                return _subscriptionParameters;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _subscriptionParameters = value;
            }
        }

        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        #region Equals, GetHashCode, operator ==, operator !=

        /// <summary>
        /// (<b><see cref="Object.Equals(Object)" /> override.</b>)
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object;
        /// otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Comparing the exact runtime types means a subclass instance never equals a base
            // instance with the same parts. This keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAClientAdaptableParameters) obj);
        }

        /// <summary>
        /// (<b><see cref="Object.GetHashCode()" /> override.</b>)
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash folds in the base hash and then the five parts, multiplying by 397
                // between them. The unchecked block lets overflow wrap instead of throwing. It
                // must cover exactly the members Equals compares, or equal objects could hash
                // differently. Any part added to Equals must be added here too.
                return ((((base.GetHashCode() * 397 ^ DiscoveryParameters.GetHashCode()) * 397 ^ HostParameters.GetHashCode()) *
                    397 ^ MonitoredItemParameters.GetHashCode()) * 397 ^ SessionParameters.GetHashCode()) * 397 ^
                       SubscriptionParameters.GetHashCode();
            }
        }

        /// <summary>
        /// Determines whether two <see cref="UAClientAdaptableParameters" /> objects are equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><c>true</c> if the objects are equal; otherwise, <c>false</c>.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAClientAdaptableParameters left, [CanBeNull] UAClientAdaptableParameters right)
        {
            // The static object.Equals handles two nulls, one null and the same reference before
            // it calls the virtual Equals. The operator therefore never throws on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two <see cref="UAClientAdaptableParameters" /> objects are not equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><c>true</c> if the objects are not equal; otherwise, <c>false</c>.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAClientAdaptableParameters left, [CanBeNull] UAClientAdaptableParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Resets the values of all the properties to their default values.
        /// </summary>
        [ThrowsNothing]
        public void Reset()
        {
            // Each part is reset independently of the others, so the order of these calls carries
            // no dependency.
            ResetDiscoveryParameters();
            ResetHostParameters();
            ResetMonitoredItemParameters();
            ResetSessionParameters();
            ResetSubscriptionParameters();
        }

        /// <summary>
        /// (Implements the <see cref="ICloneable.Clone" /> method.)
        /// Creates and returns a deep copy (clone) of this object.
        /// The properties of the cloned object have the same value as the corresponding properties of the original object.
        /// </summary>
        /// <returns>A deep clone of the current instance.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The copy constructor performs the deep copy, so the clone and the original can be
            // edited separately.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// (Implements the <see cref="ISerializable.GetObjectData" /> method.)
        /// Populates a <see cref="SerializationInfo" /> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The serialization information and data used for deserialization of the object.</param>
        /// <param name="context">The streaming context in which the serialization takes place.</param>
        [SuppressMessage("ReSharper", "RedundantOverriddenMember")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key strings are the contract with the deserialization constructor. Keep both
            // lists identical.
            info.AddValue("Discovery", DiscoveryParameters);
            info.AddValue("Host", HostParameters);
            info.AddValue("MonitoredItem", MonitoredItemParameters);
            info.AddValue("Session", SessionParameters);
            info.AddValue("Subscription", SubscriptionParameters);
        }

        #endregion

        #region ComTypes._UAClientAdaptableParameters Members

        /// <summary>
        /// (Implements the <see cref="ComTypes._UAClientAdaptableParameters.DisplayString" /> property.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UAClientAdaptableParameters.DisplayString
        {
            // The COM display text is simply the ToString result.
            get { return ToString(); }
        }

        #endregion

        #region Other ComTypes._UAClientAdaptableParameters Members

        /// <summary>
        /// (Implements the <see cref="ComTypes._UAClientAdaptableParameters.StandardName" /> property.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAClientAdaptableParameters.StandardName
        {
            [ThrowsNothing]
            get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
            set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// The COM interface declares its own GetType, so it is implemented explicitly and returns
        /// the runtime type. A subclass reports its own type here, not this class.
        /// </summary>
        System.Type ComTypes._UAClientAdaptableParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Privates

        /// <summary>
        /// Determines whether the current <see cref="UAClientAdaptableParameters" /> is equal to
        /// the specified <see cref="UAClientAdaptableParameters" />.
        /// </summary>
        /// <param name="other">
        /// The <see cref="UAClientAdaptableParameters" /> to compare with the current
        /// <see cref="UAClientAdaptableParameters" />.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="UAClientAdaptableParameters" /> is equal to the
        /// current <see cref="UAClientAdaptableParameters" />; otherwise <c>false</c>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAClientAdaptableParameters other)
        {
            // Only the object Equals override calls this method, and it does so after checking for
            // null, same reference and exact type. A direct call with null throws.
            Always.RequiresNotNull(other, nameof(other));
            // Base state is compared first, so differences in the inherited members also make the
            // objects unequal.
            if (!base.Equals(other))
            {
                return false;
            }
            if (!DiscoveryParameters.Equals(other.DiscoveryParameters))
            {
                return false;
            }
            if (!HostParameters.Equals(other.HostParameters))
            {
                return false;
            }
            if (!MonitoredItemParameters.Equals(other.MonitoredItemParameters))
            {
                return false;
            }
            if (!SessionParameters.Equals(other.SessionParameters))
            {
                return false;
            }
            if (!SubscriptionParameters.Equals(other.SubscriptionParameters))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Serialization Implementation

        /// <summary>
        /// (Overrides the <see cref="Parameters.ReadXmlElement" /> method.)
        /// Reads a XML element from the reader (as part of the XML serialization implementation).
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // Each value goes through its property setter, so a null result is rejected. The
            // element names and their order mirror WriteXmlElement; keep the two methods in step.
            DiscoveryParameters = reader.DeserializeWithDefault("Discovery", XmlNs, UADiscoveryParameters.Default);
            HostParameters = reader.DeserializeWithDefault("Host", XmlNs, UAHostParameters.Default);
            MonitoredItemParameters = reader.DeserializeWithDefault("MonitoredItem", XmlNs, UAClientMonitoredItemParameters.Default);
            SessionParameters = reader.DeserializeWithDefault("Session", XmlNs, UASmartClientSessionParameters.Default);
            SubscriptionParameters = reader.DeserializeWithDefault("Subscription", XmlNs, UAClientSubscriptionParameters.Default);
        }

        /// <summary>
        /// (Overrides the <see cref="Parameters.WriteXmlElement" /> method.)
        /// Writes a XML element to the writer (as part of the XML serialization implementation).
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Each part is written together with its type's Default, under the same element name
            // ReadXmlElement expects.
            writer.SerializeWithDefault("Discovery", XmlNs, DiscoveryParameters, UADiscoveryParameters.Default);
            writer.SerializeWithDefault("Host", XmlNs, HostParameters, UAHostParameters.Default);
            writer.SerializeWithDefault("MonitoredItem", XmlNs, MonitoredItemParameters, UAClientMonitoredItemParameters.Default);
            writer.SerializeWithDefault("Session", XmlNs, SessionParameters, UASmartClientSessionParameters.Default);
            writer.SerializeWithDefault("Subscription", XmlNs, SubscriptionParameters, UAClientSubscriptionParameters.Default);
        }

        #endregion

        #region Implementation of Cloneable<T>

        [NotNull]
        [ThrowsNothing]
        private UAClientAdaptableParameters DeepClone()
        {
            return new UAClientAdaptableParameters(this);
        }

        #endregion

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region Local Configuration methods

        [ThrowsNothing]
        private void ResetDiscoveryParameters()
        {
            DiscoveryParameters = UADiscoveryParameters.Default;
        }

        /// <summary>
        /// The ShouldSerializeX and ResetX methods are private and are found by name through
        /// reflection by System.ComponentModel designers. Renaming either half of the pair, or the
        /// property, breaks that link.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeDiscoveryParameters()
        {
            // != compares by value, not by reference. A part holding default values is skipped by
            // the designer even when it is a different instance from Default.
            return DiscoveryParameters != UADiscoveryParameters.Default;
        }

        [ThrowsNothing]
        private void ResetHostParameters()
        {
            HostParameters = UAHostParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeHostParameters()
        {
            return HostParameters != UAHostParameters.Default;
        }

        [ThrowsNothing]
        private void ResetMonitoredItemParameters()
        {
            MonitoredItemParameters = UAClientMonitoredItemParameters.Default;
        }

        [ThrowsNothing]
        bool ShouldSerializeMonitoredItemParameters()
        {
            return MonitoredItemParameters != UAClientMonitoredItemParameters.Default;
        }

        [ThrowsNothing]
        private void ResetSessionParameters()
        {
            SessionParameters = UASmartClientSessionParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeSessionParameters()
        {
            return SessionParameters != UASmartClientSessionParameters.Default;
        }

        [ThrowsNothing]
        private void ResetSubscriptionParameters()
        {
            SubscriptionParameters = UAClientSubscriptionParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeSubscriptionParameters()
        {
            return SubscriptionParameters != UAClientSubscriptionParameters.Default;
        }

        #endregion
    }
}
