/*
 * Defines the COM-visible, IUnknown-based contract for arguments that change an existing monitored
 * item subscription. The subscription is identified by an int Handle, and the arguments carry new
 * monitoring parameters, new subscription parameters and the auto-refresh switch. The annotation
 * names _HandleArguments as the source of the members, and the object and state members come
 * first. Compared with _EasyUAMonitoredItemArguments, it keeps the parameter objects and
 * AutoConditionRefresh. It has no endpoint, node, attribute, index range or IsWeak, so none of
 * these can be changed through it. Compiled clients depend on the order and the Guid.
 */
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// COM wrapper for the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Contains arguments describing how the OPC-UA monitoring item subscription should be changed.")]
    [System.Runtime.InteropServices.Guid("1B51E462-0760-4A19-8BDA-21AB5A5BA428")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_HandleArguments))]
    public interface _EasyUASubscriptionChangeArguments
    {
        /// <summary>
        /// The object members are declared again so COM clients can reach them through this
        /// interface.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToString();
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();
        /// <summary>
        /// This is annotated as never throwing but possibly returning null.
        /// </summary>
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        System.Type GetType();
        /// <summary>
        /// DispId(0) marks the default dispatch member, tied by annotation to object.ToString.
        /// </summary>
        [System.ComponentModel.Description("The display string for the current object.")]
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString { get; }
        /// <summary>
        /// Clone returns a plain object, and MemberwiseClone below returns the base
        /// OperationArguments type, so both results need a cast.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// State is nullable. SetState below also accepts a nullable object, in method form.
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
        /// Handle is a plain int with no range annotation, the same key type the monitored item
        /// arguments dictionary uses. Nothing in this contract excludes zero or negative values.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the integer handle that is an argument to the operation.")]
        int Handle { get; set; }
        /// <summary>
        /// This is the only switch carried over from the subscribe arguments. IsWeak has no
        /// counterpart here.
        /// </summary>
        [System.ComponentModel.Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
        bool AutoConditionRefresh { get; set; }
        [System.ComponentModel.Description("Contains new monitoring parameters (such as the sampling interval, and optional data change filter).")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        UAMonitoringParameters MonitoringParameters
        {
            // The getter has no throw annotation; only the setter below is marked.
            get;
            // Assigning null is declared to raise ArgumentNullException, matching the InvalidValue
            // marker, so the monitoring parameters cannot be cleared to null.
            [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
            set;
        }
        /// <summary>
        /// SubscriptionParameters follows the same non-null rule as MonitoringParameters.
        /// </summary>
        [System.ComponentModel.Description("Contains new subscription parameters (such as the publishing interval).")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        UASubscriptionParameters SubscriptionParameters
        {
            get;
            // Assigning null is declared to raise ArgumentNullException, so a change request
            // always carries subscription parameters.
            [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
            set;
        }
    }
}
