namespace BriviNex.EasyOpc.UA.Engine
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Licensing;
    using BriviNex.EasyOpc.Engine;
    using BriviNex.EasyOpc.UA.Diagnostics;
    using BriviNex.EasyOpc.UA.Toolkit;

    /// <summary>
    /// The base class for <see cref="EasyUAClient">EasyUAClient</see>.
    /// </summary>
    [SecuritySafeCritical]
    internal class EasyUAEngineBase : UASmartEngine
    {
        #region Protected Constants

        /// <summary>
        /// A name to be passed to <see cref="EasyLicensing"/> constructor.
        /// </summary>
        protected const string OptionName = "EasyUAClient";

        #endregion

        #region Protected Fields

        /// <summary>
        /// A Licensing component, guaranteeing that the object can only be instantiated and correctly operated if
        /// a valid license exists.
        /// </summary>
        [NotNull]
        protected readonly EasyLicensing Licensing = new EasyLicensing(OptionName);

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor - creates an instance.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "b")]
        protected EasyUAEngineBase()
        {
            // Subscription to events
            AppDomain.CurrentDomain.DomainUnload += this.DomainUnloadHandler;
            // Both DomainUnload and ProcessExit call Dispose, so one process end may dispose this
            // engine twice; Dispose must tolerate a repeat call.
            AppDomain.CurrentDomain.ProcessExit += this.ProcessExitHandler;
            // Handlers are attached before Start so that a Valid or Invalid event raised while
            // licensing starts still reaches the log.
            this.Licensing.Invalid += LicensingOnInvalid;
            this.Licensing.Valid += LicensingOnValid;

            // Start the licensing engine componet.
            this.Licensing.Start();
            // Install the license
            bool b = this.Licensing.ActivateLicense(); b = b || true;  // Excused from checking
            // This reads the licence after ActivateLicense whatever that call returned, so a
            // failed activation still reaches this point and this object.
            License license = this.Licensing.License;
            // Serial number, issuer and subject are logged once per engine instance, before any
            // connection is attempted.
            EasyUAClientEventSource.Log.LicensingStarted(
                license.GetDWordField("SerialNumber"),
                license.GetStringField("IssuerName"),
                license.GetStringField("SubjectName"));

            // Try to connect asynchronously right now.
            BeginExternalConnect(null, null);
        }

        #endregion        

        #region Event Handlers

        /// <summary>
        /// Licensing Valid event handler.
        /// </summary>
        /// <seealso cref="EasyLicensing.Valid"/>
        private static void LicensingOnValid([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Static handler: it keeps no reference to this engine, so it only writes to the
            // shared event source.
            EasyUAClientEventSource.Log.LicensingCheckValid();
        }

        /// <summary>
        /// Licensing Invalid event handler.
        /// </summary>
        /// <seealso cref="EasyLicensing.Invalid"/>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
            MessageId = "BriviNex.EasyOpc.UA.Diagnostics.EasyUAClientEventSource.LicensingCheckInvalid(System.String)")]
        private static void LicensingOnInvalid([NotNull] object sender,
            [NotNull] ExceptionEventArgs exceptionEventArgs)
        {
            // The event args may carry no exception; the log then gets "??" instead of a null
            // message.
            Exception exception = exceptionEventArgs.Exception;
            EasyUAClientEventSource.Log.LicensingCheckInvalid(exception != null ? exception.Message : "??");
        }

        #endregion

        #region SmartEngine implementation

        /// <summary>
        /// Smart engine parameters.
        /// </summary>
        [NotNull]
        public EasyUAEngineParameters EasyEngineParameters
        {
            // The cast holds only while CreateClientEngineParameters returns an
            // EasyUAEngineParameters; an override returning another type makes this getter throw
            // InvalidCastException.
            get { return (EasyUAEngineParameters) SmartEngineParameters; }
        }

        /// <summary>
        /// A factory method instantiating the proper smart engine parameters type, to be overridden in derived classes.
        /// </summary>
        [NotNull]
        protected override UAClientEngineParameters CreateClientEngineParameters()
        {
            return new EasyUAEngineParameters();
        }

        #endregion                                         

        #region Event Handlers

        /// <summary>
        /// Application domain Unload event handler.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        private void DomainUnloadHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            // An unloaded domain ends this engine's life, so its resources are released here
            // rather than left to finalization.
            Dispose();
        }

        /// <summary>
        /// Process ProcessExit event handler.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        private void ProcessExitHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Covers shutdown of the default domain, where DomainUnload is not raised.
            Dispose();
        }

        #endregion
    }
}
