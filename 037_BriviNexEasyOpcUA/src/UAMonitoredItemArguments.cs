using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Defines the arguments of a UA operation that accesses a monitored item on a given server.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UAMonitoredItemArgumentsConverter))]
    public class UAMonitoredItemArguments : UAAttributeArguments
    {
        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments()
        {
            // The base default constructor has already set the attribute defaults; this call adds
            // default subscription and monitoring parameters.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The user-defined state associated with data access operation.</param>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        /// <param name="monitoringParameters">Contains monitoring parameters.</param>
        /// <param name="subscriptionParameters">Contains subscription parameters.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments(object state, UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
            UAMonitoringParameters monitoringParameters, UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");
            Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");

            // Both parameter objects are stored by reference, not copied, so the caller's later
            // changes to them show here.
            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments(OperationArguments operationArguments)
            : base(operationArguments)
        {
            Contract.Requires<ArgumentNullException>(operationArguments != null, "operationArguments");

            Construct();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="attributeArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments(UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");

            // The attribute identifier and index range list come from the source, whose list is
            // copied by the base constructor. Only the subscription and monitoring parameters are
            // reset.
            Construct();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="attributeArguments">Another instance of the object to copy from.</param>
        /// <param name="subscriptionParameters">Contains subscription parameters.</param>
        /// <param name="monitoringParameters">Contains monitoring parameters.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments(UAAttributeArguments attributeArguments, UASubscriptionParameters subscriptionParameters,
            UAMonitoringParameters monitoringParameters)
            : base(attributeArguments)
        {
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");
            Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");
            Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");

            // The parameter objects are stored as given, while the base constructor copies the
            // attribute part. The result shares these parameters with the caller but not the index
            // range list.
            SubscriptionParameters = subscriptionParameters;
            MonitoringParameters = monitoringParameters;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="monitoredItemArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAMonitoredItemArguments(UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");

            // Both parameter objects are cloned, so editing the copy's parameters leaves the
            // source unchanged.
            SubscriptionParameters = new UASubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
            MonitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments(UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");

            Construct();
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Checks two instances for equality.
        /// </summary>
        /// <param name="left">The object on the left-hand side of the equality operator.</param>
        /// <param name="right">The object on the right-hand side of the equality operator.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public static bool operator == (UAMonitoredItemArguments left, UAMonitoredItemArguments right)
        {
            // Static Equals handles null operands and then dispatches to the virtual Equals
            // override.
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances for inequality.
        /// </summary>
        /// <param name="left">The object on the left-hand side of the inequality operator.</param>
        /// <param name="right">The object on the right-hand side of the inequality operator.</param>
        /// <returns>True if the objects are not equal, false otherwise.</returns>
        public static bool operator != (UAMonitoredItemArguments left, UAMonitoredItemArguments right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAMonitoredItemArguments(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The keys must match those written in GetObjectData. GetObjectNotNull keeps both
            // properties non-null after loading, as GetHashCode and Equals require.
            MonitoringParameters = info.GetObjectNotNull<UAMonitoringParameters>("MonitoringParameters");
            SubscriptionParameters = info.GetObjectNotNull<UASubscriptionParameters>("SubscriptionParameters");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Monitoring parameters.
        /// </summary>
        /// <value>Contains the sampling interval and filters.</value>
        [Category("Parameters")]
        [Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UAMonitoringParameters MonitoringParameters
        {
            get
            {
                return m_monitoringParameters;
            }
            set
            {
                // Null is rejected because GetHashCode and Equals call members on this value
                // without checking.
                Contract.Requires(value != null);

                m_monitoringParameters = value;
            }
        }

        /// <summary>
        /// Contains subscription parameters.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains subscription parameters (such as the publishing interval).")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UASubscriptionParameters SubscriptionParameters
        {
            get
            {
                return m_subscriptionParameters;
            }
            set
            {
                Contract.Requires(value != null);

                m_subscriptionParameters = value;
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                // The unchecked block lets the multiplication wrap around on overflow. The hashed
                // fields match the ones Equals compares, which keeps hash codes consistent with
                // equality.
                result = (result * 397) ^ MonitoringParameters.GetHashCode();
                result = (result * 397) ^ SubscriptionParameters.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so instances of different types never compare equal
            // even when every field matches.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAMonitoredItemArguments)obj);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param><param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param><exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The base data must be written first. The deserialization constructor reads these two
            // keys after the base constructor has restored its own fields.
            base.GetObjectData(info, context);
            info.AddValue("MonitoringParameters", MonitoringParameters);
            info.AddValue("SubscriptionParameters", SubscriptionParameters);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Constructor that assigns fields to their default values.
        /// </summary>
        protected virtual void Construct()
        {
            // This method is virtual and is called from constructors, so an override runs before
            // the overriding class's own constructor body. Such an override must not depend on
            // fields that constructor sets. Both properties must end up non-null.
            SubscriptionParameters = new UASubscriptionParameters();
            MonitoringParameters = new UAMonitoringParameters();
        }

        /// <summary>
        /// Checks whether the object is equal to another instance of the object.
        /// </summary>
        /// <param name="other">Another instance of the object to compare with.</param>
        /// <returns>True if the instances are equal; false otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals(UAMonitoredItemArguments other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // The parameters are compared with their own Equals, not by reference; the copy
            // constructor clones them, so a copy equals its source only if those Equals compare
            // contents.
            return (base.Equals(other) && MonitoringParameters.Equals(other.MonitoringParameters) && SubscriptionParameters.Equals(other.SubscriptionParameters));
        }

        #endregion

        #region Private Fields

        private UAMonitoringParameters m_monitoringParameters;
        private UASubscriptionParameters m_subscriptionParameters;

        #endregion
    }
}
