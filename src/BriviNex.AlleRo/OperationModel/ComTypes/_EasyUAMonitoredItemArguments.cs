/*
 * Defines the COM-visible, IUnknown-based contract for the arguments used to subscribe to a
 * monitored item on an OPC-UA server. They cover where to connect, which node and attribute to
 * watch, which array elements to take, and how sampling and publishing run. The object members and
 * the state members come first, followed by the subscription inputs. Compiled COM clients bind by
 * slot order and Guid, so members must not be reordered or removed. The endpoint, node,
 * index-range, monitoring and subscription members are declared non-null, with null paired with
 * ArgumentNullException. A client therefore replaces these values with new objects and never
 * clears them.
 */
using System;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// COM wrapper for the <see cref="EasyUAMonitoredItemArguments"/> class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly including a callback method.")]
    [System.Runtime.InteropServices.Guid("751F09D0-7C37-4E42-8719-26471E33010B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAMonitoredItemArguments))]

    public interface _EasyUAMonitoredItemArguments
    {
        /// <summary>
        /// The object members are declared again so that COM clients can reach them through this
        /// interface.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToString();
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        System.Type GetType();
        /// <summary>
        /// DispId(0) marks this as the default member for dispatch-ID binding. The annotation ties
        /// it to object.ToString.
        /// </summary>
        [System.ComponentModel.Description("The display string for the current object.")]
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString { get; }
        /// <summary>
        /// Clone yields a plain object, and MemberwiseClone below yields the base
        /// OperationArguments type, so COM callers cast either result.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// State is a nullable settable property. SetState below also accepts a nullable object, as
        /// a method rather than a property assignment.
        /// </summary>
        [System.ComponentModel.Description("An arbitrary object associated with the Handle.")]
        [JetBrains.Annotations.CanBeNull]
        object State { get; set; }
        [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();
        [System.ComponentModel.Description("Sets an arbitrary object associated with the operation.")]
        void SetState([JetBrains.Annotations.CanBeNull] object state);

        /// <summary>
        /// The endpoint must not be null. Assigning null is paired with ArgumentNullException, so a
        /// subscription always names a connection target.
        /// </summary>
        [System.ComponentModel.Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor EndpointDescriptor { get; set; }
        [System.ComponentModel.Description("A descriptor of a node in a server's address space.")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor NodeDescriptor { get; set; }
        /// <summary>
        /// AttributeId has no null annotation or invalid-value marker, unlike the descriptor
        /// members around it.
        /// </summary>
        [System.ComponentModel.Description("Attribute Id. Identifies an attribute of a node.")]
        UAAttributeId AttributeId { get; set; }
        /// <summary>
        /// The list and its items must not be null, but these annotations do not forbid an empty
        /// list.
        /// </summary>
        [System.ComponentModel.Description("List of index ranges for individual array dimensions.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAIndexRangeList IndexRangeList { get; set; }
        /// <summary>
        /// AutoConditionRefresh and IsWeak are independent unannotated switches.
        /// _EasyUASubscriptionChangeArguments has AutoConditionRefresh but no IsWeak, so weakness
        /// cannot be changed through that contract.
        /// </summary>
        [System.ComponentModel.Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
        bool AutoConditionRefresh { get; set; }
        [System.ComponentModel.Description("Indicates whether this is a weak monitored item subscription that does not force the session to remain connected.")]
        bool IsWeak { get; set; }
        /// <summary>
        /// MonitoringParameters and SubscriptionParameters match, by name and type, the members of
        /// _EasyUASubscriptionChangeArguments, which carry replacement values for an existing
        /// subscription.
        /// </summary>
        [System.ComponentModel.Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAMonitoringParameters MonitoringParameters { get; set; }
        [System.ComponentModel.Description("Contains subscription parameters (such as the publishing interval).")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UASubscriptionParameters SubscriptionParameters { get; set; }

    }
}
