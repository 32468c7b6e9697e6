/*
 * Declares the dual COM interface for engine-wide heuristics of the OPC UA client. These include
 * certificate acceptance for OPC UA and HTTPS, where the configuration comes from, the discovery
 * server endpoint, user interaction, debugger detection, and the periods and limits for
 * reconnecting and cleaning up unused sessions and subscriptions. Like the session-level
 * interfaces, it redeclares the object members and offers Clone, Reset and StandardName.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.")]
    [Guid("61307AAA-A0B0-400B-A24B-0BC60694B324")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_UAClientEngineParameters))]
    // ReSharper disable once ArrangeNamespaceBody
    public interface _UASmartEngineParameters
    {
        /// <summary>
        /// Declaration order fixes each member's vtable slot under this Guid, so inserting or
        /// moving members changes the layout that early-bound clients use.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member for late-bound automation clients.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            [CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// Assigning null to this policy is declared to throw ArgumentNullException.
        /// HttpsCertificateAcceptancePolicy, by contrast, is annotated as nullable.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            [Description("Determines which server certificates are accepted.")]
            get;
            set;
        }

        UAConfigurationSources ConfigurationSources
        {
            [Description("Determines the source of the UA configuration.")]
            get;
            set;
        }

        /// <summary>
        /// Per its description, Positive forces the behavior for an attached debugger and Negative
        /// forces the behavior without one. This is what selects the Debug variants of the session
        /// timeouts and keep-alive intervals.
        /// </summary>
        Sign DebuggerDetectionOverride
        {
            [Description("If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointDescriptor GdsEndpointDescriptor
        {
            [Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
            get;
            set;
        }

        /// <summary>
        /// This delay applies when the engine starts up after a serious failure, not when a session
        /// reconnects. The session interfaces have their own RetrialDelay for that.
        /// </summary>
        int RetrialDelay
        {
            [Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
            get;
            set;
        }

        int ReconnectionPeriod
        {
            [Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAUserInteractionParameters UserInteractionParameters
        {
            [Description("Contains parameters that influence the interaction of the component with the user.")]
            get;
            set;
        }

        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        /// <summary>
        /// The HTTPS policy sits beside UseCustomHttpsCertificateValidation, which chooses between
        /// the component's own checks and the system default rules.
        /// </summary>
        [CanBeNull]
        UACertificateAcceptancePolicy HttpsCertificateAcceptancePolicy
        {
            [Description("Determines which HTTPS server certificates are accepted.")]
            get;
            set;
        }

        bool UseCustomHttpsCertificateValidation
        {
            [Description("Determines whether the certificates used for HTTPS communication will be validated by the component, or using the system default rules.")]
            get;
            set;
        }

        /// <summary>
        /// Both setters below are declared to throw ArgumentOutOfRangeException.
        /// GarbageCollectionPeriod is in milliseconds, while MaximumDormantSessions is a count of
        /// sessions.
        /// </summary>
        int GarbageCollectionPeriod
        {
            [Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        int MaximumDormantSessions
        {
            [Description("Maximum number of sessions that can be kept in the dormant state.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
    }
}
