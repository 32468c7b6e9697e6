using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("13AF6838-C205-49EE-84F5-D7C997C9D752")]
    [ContractClass(typeof(AEEventsSubscriptionArgumentsContract))]
    [Description("Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_OperationArguments))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _AEEventsSubscriptionArguments
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // Dispatch ID zero makes this the default member for late-bound COM callers.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// An arbitrary object associated with the operation.
        /// </summary>
        [CanBeNull]
        object State
        {
            // May be null; the object is passed through with the operation and is not interpreted.
            [Description("An arbitrary object associated with the operation.")]
            get;
            // This setter and SetState both assign the same state object.
            set;
        }

        /// <summary>
        /// Sets an arbitrary object associated with the operation.
        /// </summary>
        [Description("Sets an arbitrary object associated with the operation.")]
        void SetState([CanBeNull] object state);

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        ServerDescriptor ServerDescriptor
        {
            // This property is never null.
            [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }

        /// <summary>
        /// Subscription parameters to be used when the subscription is created.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        AESubscriptionParameters SubscriptionParameters
        {
            // These parameters apply when the subscription is created.
            [Description("Subscription parameters to be used when the subscription is created.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }

        /// <summary>
        /// When set, the subscription will automatically perform a Refresh after each successful connection to the server.
        /// </summary>
        [PropertyBehavior(true)]
        bool RefreshWhenActive
        {
            // PropertyBehavior(true) is applied to this flag.
            [Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")]
            get;
            // When true, a Refresh runs after each successful connection, so events are re-sent on
            // every reconnect.
            set;
        }
    }
}
