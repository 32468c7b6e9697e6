using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Contains subscription parameters (such as the publishing interval).
    /// </summary>
    [CLSCompliant(false)]
    [Guid("5D75AE7B-22D0-4777-894A-B355351B8417")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Parameters))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(_UASubscriptionParametersContract))]
    public interface _UASubscriptionParameters
    {
        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName { get; [param: CanBeNull] set; }

        /// <summary>
        /// Indicates the relative priority of the Subscription.
        /// </summary>
        byte Priority { get; set; }

        /// <summary>
        /// The publishing interval (in milliseconds). Defines the cyclic rate that the Subscription is requested
        /// to return Notifications to the Client.
        /// </summary>
        int PublishingInterval { get; set; }

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();
    }
}
