/*
 * Declares the dual COM interface for engine-wide client settings. These cover the application
 * identity (name, application URI, product URI, certificate subject), the certificate stores, the
 * configuration sources and the user-prompt switches. They also set the periods at which the
 * engine retries startup, checks for reconnections and cleans up unused sessions and
 * subscriptions. Several identity strings make their own values automatically when left empty, so
 * an empty string is a valid setting and not an error. The standard object members come first, and
 * DisplayString is the dispatch default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UASmartEngineParametersContract))]
    [Description("Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.")]
    [Guid("61307AAA-A0B0-400B-A24B-0BC60694B324")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_UAClientEngineParameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UASmartEngineParameters
    {
        /// <summary>
        /// Declared so COM clients can query the runtime type through the interface; CA1716 is
        /// suppressed because GetType is a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID zero makes DisplayString the default member for late-bound clients.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The copy is returned as object, so callers cast it before using its settings.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// This switch decides whether checking or creating the application certificate may stop to
        /// ask the user; UseParallelNotifier below decides whether such notifications share one
        /// common dialog.
        /// </summary>
        bool AllowCertificatePrompt
        {
            [Description("Determines whether the component can interact with the user when checking or creating an application instance certificate.")]
            get;
            set;
        }

        /// <summary>
        /// Both certificate-store strings accept null on set but are annotated never to return null
        /// on get.
        /// </summary>
        [NotNull]
        string ApplicationCertificateStore
        {
            [Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Hidden from property grids and IntelliSense and marked obsolete, so existing callers
        /// still compile but get a warning that points them to the application name setting.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NotNull]
        [Obsolete("It is strongly recommended to use the AplicationName property instead.")]
        string ApplicationCertificateSubject
        {
            [Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Empty means automatic: leaving ApplicationName, ApplicationUriString and
        /// ProductUriString all empty lets the component make all three, while setting only
        /// ApplicationName keeps the other two automatic.
        /// </summary>
        [NotNull]
        string ApplicationName
        {
            [Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// CA1056 is suppressed because the URI is exposed as a plain string, which COM clients can
        /// pass directly.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string ApplicationUriString
        {
            [Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")]
            get;
            [CanBeNull]
            set;
        }

        UAConfigurationSources ConfigurationSources
        {
            [Description("Determines the source of the UA configuration.")]
            get;
            set;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string ProductUriString
        {
            [Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// This delay covers re-initialization after a startup failure, unlike the session-level
        /// RetrialDelay, which covers reconnecting a session.
        /// </summary>
        int RetrialDelay
        {
            [Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// In milliseconds, so 5000 means the reconnection list is checked and processed every five
        /// seconds.
        /// </summary>
        int ReconnectionPeriod
        {
            [Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
            get;
            set;
        }

        [NotNull]
        string TrustedPeersCertificateStore
        {
            [Description("The store containing any trusted peer certificates.")]
            get;
            [CanBeNull]
            set;
        }

        bool UseParallelNotifier
        {
            [Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
            get;
            set;
        }

        /// <summary>
        /// Also in milliseconds, so 10000 means unused sessions and subscriptions are cleaned up
        /// every ten seconds.
        /// </summary>
        int GarbageCollectionPeriod
        {
            [Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
            get;
            set;
        }
    }
}
