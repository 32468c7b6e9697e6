using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Values that differentiate the OPC-UA clients.
    /// </summary>
    /// <remarks>
    /// This interface is designed for use only in scripting applications.
    /// </remarks>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Values that differentiate the OPC-UA clients.")]
    [Guid("D2A18F5C-6863-4B26-89ED-0D81F4A2B7C6")]
    [InterfaceKind(ComInterfaceKind.DispatchDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof (_Parameters))]
    // ReSharper disable once InconsistentNaming
    public interface _UASmartClientIsolator
    {
        /// <summary>
        /// The object members are repeated here so that COM and scripting clients can call them
        /// through the dual interface, which does not expose System.Object members on its own.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality is decided by the implementing object; a null argument is allowed by the
        /// annotation.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Callers that keep parameter bundles in hashed collections rely on this staying
        /// consistent with Equals.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Exposed for scripting hosts that cannot otherwise get at the runtime type of the object.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <remarks>
        /// This property returns the value of the <see cref="object.ToString()"/> method.
        /// </remarks>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // DispId 0 makes this the default member, so scripting hosts that convert the object
            // to a string get this value.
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
        /// A symbolic name of the current parameter combination if it has a standard name.
        /// Empty otherwise.
        /// </summary>
        /// <remarks>
        /// This read-write property allows to assign a symbolic name to an instance of
        /// the class if it is a standard parameter combinaion in the application,
        /// and get back the name to test if an existing instance is such a combination.
        /// This is especially useful in the parameterized context where parameter objects
        /// are passed to methods as whole units rather than through individual simpler parameters.
        /// </remarks>
        [NotNull]
        string StandardName
        {
            // The getter is never null even though the setter accepts null.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null is accepted here while the getter promises a non-null string.
            [CanBeNull]
            set;
        }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the discovery level.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UADiscoveryParameters DiscoveryParameters
        {
            // Assigning null is declared invalid and throws ArgumentNullException; the same holds
            // for the other parameter properties below.
            [Description("Contains parameters that influence the behavior of the component on the discovery level.")]
            get;
            // Replaces the whole discovery parameter object rather than changing its members one
            // by one.
            set;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the host level.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        UAHostParameters HostParameters
        {
            // Host-level settings are applied to every endpoint reached through this client.
            [Description("Contains parameters that influence the behavior of the component on the host level.")]
            get;
            // Null is rejected with ArgumentNullException.
            set;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the monitored item level.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        UAClientMonitoredItemParameters MonitoredItemParameters
        {
            // Defaults here apply to monitored items that do not set their own values.
            [Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
            get;
            // Null is rejected with ArgumentNullException.
            set;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the session level.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UASmartSessionParameters SessionParameters
        {
            // Session-level settings for sessions that the client creates.
            [Description("Contains parameters that influence the behavior of the component on the session level.")]
            get;
            // Null is rejected with ArgumentNullException.
            set;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the subscription level.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAClientSubscriptionParameters SubscriptionParameters
        {
            // Defaults here apply to subscriptions that the client creates.
            [Description("Contains parameters that influence the behavior of the component on the subscription level.")]
            get;
            // Null is rejected with ArgumentNullException.
            set;
        }
    }
}
