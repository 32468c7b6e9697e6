/*
 * Declares the dual COM interface that bundles five per-level parameter groups (discovery, host,
 * monitored item, session and subscription), whose combined values tell one OPC UA client
 * configuration apart from another. Callers get or replace each group as a whole object.
 * InvalidValue pairs null with ArgumentNullException on every group, so none is meant to be null.
 * The standard members at the top give COM clients the type, display text, copying and a standard
 * name for the whole combination.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Values that differentiate the OPC-UA clients.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UASmartClientIsolatorContract))]
    [Description("Values that differentiate the OPC-UA clients.")]
    [Guid("D2A18F5C-6863-4B26-89ED-0D81F4A2B7C6")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UASmartClientIsolator
    {
        /// <summary>
        /// Declared so COM clients, which see only interface members, can query the runtime type;
        /// CA1716 is suppressed because GetType is a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID zero makes this the default member for late-bound clients that use the
        /// object as a value.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The name covers the combination of all five groups; null may be assigned, but the getter
        /// is annotated never to return null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Each group setter takes a whole object, so a COM client changing one value can read the
        /// group, change it and assign it back.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UADiscoveryParameters DiscoveryParameters
        {
            [Description("Contains parameters that influence the behavior of the component on the discovery level.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAHostParameters HostParameters
        {
            [Description("Contains parameters that influence the behavior of the component on the host level.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAClientMonitoredItemParameters MonitoredItemParameters
        {
            [Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
            get;
            set;
        }

        /// <summary>
        /// The session group is typed UASmartSessionParameters, while the monitored-item and
        /// subscription groups use the UAClient parameter types.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UASmartSessionParameters SessionParameters
        {
            [Description("Contains parameters that influence the behavior of the component on the session level.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAClientSubscriptionParameters SubscriptionParameters
        {
            [Description("Contains parameters that influence the behavior of the component on the subscription level.")]
            get;
            set;
        }
    }
}
