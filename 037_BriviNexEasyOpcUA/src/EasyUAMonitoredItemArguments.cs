/*
 * Holds the arguments for adding an OPC-UA monitored item. It extends the inherited endpoint,
 * node, monitoring and subscription settings with an optional change callback delegate. The
 * constructors pass their inputs to the base class and then set Callback in one of three ways:
 * from an explicit parameter, from another instance of this type, or not at all, which leaves it
 * null. Equality, hashing and custom serialization each extend the inherited behaviour by adding
 * Callback. So two instances that differ only in their callback are unequal, and the callback
 * travels through formatter serialization under the key "Callback". The Construct override runs
 * the base setup and then installs subscription parameters created by EasyUAEngine.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Describes arguments for the monitored item operation in OPC-UA (a "monitored item" is a subscribed node to which
    /// a single logical item, i.e. item with a type, is attached).
    /// </summary>
    /// <seealso cref="EasyUAClient.AddMonitoredItem(EasyUAMonitoredItemArguments)"/>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUAMonitoredItemArguments : UAMonitoredItemArguments
    {
        /// <summary>
        /// Callback method to be invoked for each significant monitored item change.
        /// </summary>
        [Description("A callback method to be invoked for each significant monitored item change.")]
        [XmlIgnore]
        [CanBeNull]
        public EventHandler<EasyUAMonitoredItemChangedEventArgs> Callback
        {
            // Auto-property with no validation, so null is allowed and means no per-item handler.
            // XmlIgnore keeps it out of XML serialization, while GetObjectData still writes it for
            // formatter-based serialization.
            get;
            set;
        }

        /// <seealso cref="object.Equals(object)"/>
        public override bool Equals(object obj)
        {
            // Null is never equal, and the same reference is always equal without comparing any
            // fields.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an instance of a derived class never equals
            // an instance of this class even when all shared fields match. This keeps Equals
            // symmetric between base and derived objects.
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail after the type check. The protected overload compares the
            // inherited state first and then Callback.
            return Equals((EasyUAMonitoredItemArguments)obj);
        }

        /// <seealso cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            // unchecked lets the multiplication wrap on overflow instead of throwing under a
            // checked build setting.
            unchecked
            {
                // Example: a base hash of 2 and a null Callback give (2 * 397) ^ 0 = 794. Any
                // field added to Equals must also be folded in here, so that equal objects keep
                // equal hashes.
                return (base.GetHashCode() * 397) ^ (Callback != null ? Callback.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize
        /// the target object.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        /// <seealso cref="ISerializable.GetObjectData"/>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Inherited data is written first. The "Callback" key used below must match the key
            // that the serialization constructor reads back.
            base.GetObjectData(info, context);
            // The delegate is stored as an object value, so it goes through the formatter together
            // with the rest of the state.
            info.AddValue("Callback", Callback);
        }

        /// <seealso cref="OperationArguments.Construct"/>
        protected override void Construct()
        {
            // The base setup runs first and the assignment comes afterwards. This way the
            // engine-created subscription parameters are what remain when Construct returns,
            // whatever the base assigned.
            base.Construct();
            SubscriptionParameters = EasyUAEngine.CreateSubscriptionParameters();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">another instance to compare with</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyUAMonitoredItemArguments other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Static object.Equals treats two null callbacks as equal and one null as unequal.
            // Otherwise delegate equality applies, which compares targets and invocation lists.
            return base.Equals(other) && Equals(Callback, other.Callback);
        }

        /// <summary>
        /// All initialization is left to the base constructor, and Callback starts null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments()
        {
        }

        /// <summary>
        /// Copy constructor. The base copies the inherited settings, then the same callback
        /// delegate reference is taken over from the source.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUAMonitoredItemArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");

            Callback = monitoredItemArguments.Callback;
        }

        /// <summary>
        /// Wraps existing base-class monitored item arguments and attaches a callback, which may be
        /// null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");

            Callback = callback;
        }

        /// <summary>
        /// Full form: callback, caller state, endpoint, node, monitoring and subscription
        /// parameters. Everything except the callback goes to the base constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");
            Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");

            Callback = callback;
        }

        /// <summary>
        /// Same as the full form but without subscription parameters, which are left to the
        /// matching base constructor overload.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");

            Callback = callback;
        }

        /// <summary>
        /// Only the endpoint and node are given. Monitoring and subscription settings come from the
        /// base constructor overload.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");

            Callback = callback;
        }

        /// <summary>
        /// Same as the full form but without a callback, so Callback stays null.
        /// </summary>
        public EasyUAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");
            Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");
        }

        /// <summary>
        /// Conversion constructors from less specific argument types carry no callback, so Callback
        /// stays null in each of them.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            Contract.Requires<ArgumentNullException>(operationArguments != null, "operationArguments");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(attributeArguments, subscriptionParameters, monitoringParameters)
        {
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");
            Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");
            Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");
        }

        /// <summary>
        /// This overload is chosen when the argument's compile-time type is the base class. Even if
        /// the runtime object is an EasyUAMonitoredItemArguments with a callback, the callback is
        /// not copied here, unlike in the copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Restores the value that GetObjectData stored under "Callback", read back through the
            // typed GetObject extension as the delegate type.
            Callback = info.GetObject<EventHandler<EasyUAMonitoredItemChangedEventArgs>>("Callback");
        }

        public static bool operator ==([CanBeNull] EasyUAMonitoredItemArguments left, [CanBeNull] EasyUAMonitoredItemArguments right)
        {
            // Static object.Equals returns true for two nulls and false for exactly one null
            // before it calls the virtual Equals. So neither operator throws on null operands.
            return Equals(left, right);
        }


        public static bool operator !=([CanBeNull] EasyUAMonitoredItemArguments left, [CanBeNull] EasyUAMonitoredItemArguments right)
        {
            return !Equals(left, right);
        }
    }
}
