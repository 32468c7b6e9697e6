using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents a cache of a <see cref="IUAClientIsolator">client isolator</see>
    /// created with <see cref="EasyUAFactory.UseClientIsolator">AlleRoFactory.UseClientIsolator</see> method.
    /// </summary>
    [Instances(typeof(EasyUAAdaptableParameters))]
    [Instances("BriviNex.AlleRoFactory.EasyUAAdaptableParametersInstances, BriviNex.AlleRoFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUAAdaptableParameters : UASmartClientIsolator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAAdaptableParameters"/> class.
        /// </summary>
        public EasyUAAdaptableParameters()
            : base()
        {
            // The default constructor verifies that the session's certificate acceptance policy
            // exists. It throws if the base left the Session or its policy null.
            AddTrustedEndpointUrlStrings(Session.CertificateAcceptancePolicy);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAAdaptableParameters"/> class.
        /// </summary>
        /// <param name="discovery">Contents of the <see cref="Discovery"/> property.</param>
        /// <param name="host">Contents of the <see cref="Host"/> property.</param>
        /// <param name="session">Contents of the <see cref="Session"/> property.</param>
        /// <param name="subscription">Contents of the <see cref="Subscription"/> property.</param>
        /// <param name="monitoredItem">Contents of the <see cref="MonitoredItem"/> property.</param>

        public EasyUAAdaptableParameters(
            [NotNull] UADiscoveryParameters discovery,
            [NotNull] UAHostParameters host,
            [NotNull] UASmartSessionParameters session,
            [NotNull] UAClientSubscriptionParameters subscription,
            [NotNull] UAClientMonitoredItemParameters monitoredItem)
            :
            base(discovery, host, session, subscription, monitoredItem)
        {
            // The base constructor receives the arguments before these checks run. Each of the
            // five parameter objects is required.
            ContractUtils.RequiresNotNull(discovery, "discovery");
            ContractUtils.RequiresNotNull(host, "host");
            ContractUtils.RequiresNotNull(session, "session");
            ContractUtils.RequiresNotNull(subscription, "subscription");
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAAdaptableParameters"/> class.
        /// </summary>
        /// <param name="adaptableParameters">Another instance to copy from. Cannot be <b>null</b>.</param>

        public EasyUAAdaptableParameters([NotNull] EasyUAAdaptableParameters adaptableParameters)
            : base(adaptableParameters)
        {
            // Copying is left to the base constructor. This class adds no fields of its own to
            // copy.
            ContractUtils.RequiresNotNull(adaptableParameters, "adaptableParameters");
        }

        /// <summary>
        /// Gets the default instance of the <see cref="EasyUAAdaptableParameters"/> class.
        /// </summary>
        [NotNull]
        public static EasyUAAdaptableParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                // Each read builds a fresh instance, so callers may modify the returned object
                // without affecting later reads of Default.
                var parameters = new EasyUAAdaptableParameters();
                return parameters;
            }
        }

        /// <summary>
        /// Gets the default instance of the <see cref="EasyUAAdaptableParameters"/> class for interoperability purposes.
        /// </summary>
        [NotNull]
        public static EasyUAAdaptableParameters Interoperability
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                // Interoperability starts from the defaults and changes only the session timeout.
                var parameters = new EasyUAAdaptableParameters();
                // int.MaxValue milliseconds is 2,147,483,647 ms, about 24.8 days. This makes the
                // session timeout practically unlimited while staying within a 32-bit millisecond
                // count.
                parameters.Session.Timeout = TimeSpan.FromMilliseconds(int.MaxValue);
                return parameters;
            }
        }

        /// <summary>
        /// Gets the default instance of the <see cref="EasyUAAdaptableParameters"/> class for OPC Compliance purposes.
        /// </summary>
        [NotNull]
        public static EasyUAAdaptableParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                // Compliance settings disable monitoring on both the subscription and the
                // monitored item. They also set the queue size to 2 and turn off sending initial
                // values for event subscriptions. Each read returns a new object carrying these
                // values.
                var parameters = new EasyUAAdaptableParameters();
                parameters.Subscription.MonitoringMode = UAMonitoringMode.Disabled;
                parameters.MonitoredItem.QueueSize = 2;
                parameters.MonitoredItem.MonitoringMode = UAMonitoringMode.Disabled;
                parameters.EventSubscription.UseSendInitialValues = false;
                return parameters;
            }
        }

        /// <summary>
        /// Compares this instance to another object.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>

        public static bool operator ==([CanBeNull] EasyUAAdaptableParameters left, [CanBeNull] EasyUAAdaptableParameters right)
        {
            // Nulls are handled by the static object.Equals before the virtual Equals is reached.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares this instance to another object and determines their inequality.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>

        public static bool operator !=([CanBeNull] EasyUAAdaptableParameters left, [CanBeNull] EasyUAAdaptableParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
        ///     otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (object.ReferenceEquals(null, obj))
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast is valid because the exact runtime types were just compared. This means a
            // derived class never equals this class.
            return MembersEqual((EasyUAAdaptableParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash equals the base hash because this class adds no state. This keeps it
            // consistent with MembersEqual, which only defers to the base.
            int hashCode = base.GetHashCode();
            // No relevant members
            return hashCode;
        }

        /// <summary>
        /// Resets the state to "factory defaults."
        /// </summary>
        public new void Reset()
        {
            // This hides, and does not override, the base Reset. A call through a base-typed
            // reference therefore runs the base version directly, which gives the same outcome
            // because nothing is added here.
            base.Reset();
            // No members
        }

        /// <summary>
        /// Returns <see cref="Object.ToString"/> from the base class, except for the static default instance,
        /// when it returns the text "(Default)".
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // This compares by value through == and Equals against a freshly built default
            // instance. Any object whose settings match the defaults prints "(Default)", not only
            // the one returned by Default.
            if (this == Default) // Avoiding infinite recursion
                return "(Default)";
            else
                return base.ToString();
        }

        /// <summary>
        /// Clones the object (implements <see cref="ICloneable"/>).
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone's depth is whatever the base
            // copy constructor provides.
            return new EasyUAAdaptableParameters(this);
        }

        /// <summary>
        /// Compares two instances for parameter equality.
        /// </summary>
        /// <param name="other">Another instance to compare to. Cannot be <b>null</b>.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull]EasyUAAdaptableParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Equality rests entirely on the base members because this class declares none.
            return base.MembersEqual(other);
        }

#region Private methods

        /// <summary>
        /// This only checks the policy for null and adds nothing to it. Null throws here, during
        /// construction.
        /// </summary>
        private static void AddTrustedEndpointUrlStrings([NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy)
        {
            ContractUtils.RequiresNotNull(certificateAcceptancePolicy, "certificateAcceptancePolicy");
        }

        /// <summary>
        /// Code Contracts calls this method to check invariants. It is empty because this class
        /// holds no fields of its own.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

#endregion
    }
}
