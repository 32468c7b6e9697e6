using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Base of the singleton implementation of <see cref="IEasyUAEngine"/>.
    /// </summary>
    [SecuritySafeCritical]
    internal class EasyUAEngineBase : UASmartEngine
    {
        /// <summary>
        /// Configuration option name.
        /// </summary>
        protected const string OptionName = "EasyUAClient";

        /// <summary>
        /// Licensing object used by the Engine.
        /// </summary>
        [NotNull]
        protected readonly EasyLicensing Licensing;

        #region Private methods

        /// <summary>
        /// Handler for the licensing check succeeding. Both arguments are required non-null, as for
        /// any standard event raise.
        /// </summary>
        private static void LicensingOnValid([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Handler for a failed licensing check. It needs the event arguments to carry the
        /// exception that describes the failure.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.EasyOpc.UA.Diagnostics.EasyUAClientEventSource.LicensingCheckInvalid(System.String)")]
        private static void LicensingOnInvalid([NotNull] object sender, [NotNull] ExceptionEventArgs exceptionEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(exceptionEventArgs, nameof(exceptionEventArgs));
            // This is written as "null or has Exception" so it only constrains Exception when
            // arguments are present. The missing-argument case is reported by the null check just
            // above it.
            Contract.Requires<ArgumentException>((exceptionEventArgs == null) || (exceptionEventArgs.Exception != null));
        }

        #endregion

        /// <summary>
        /// Parameters used at engine initialization.
        /// </summary>
        [NotNull]
        public EasyUAEngineParameters EasyEngineParameters
        {
            // In code contract terms, callers may rely on this property never returning null.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
                return default(EasyUAEngineParameters);
            }
        }

        /// <summary>
        /// Creates client engine parameters.
        /// </summary>
        [NotNull]
        protected override UAClientEngineParameters CreateClientEngineParameters()
        {
            // Overrides must honor the non-null result, because the base engine builds its client
            // engine from these parameters.
            ContractUtils.EnsuresNotNullResult<UAClientEngineParameters>();
            return default(UAClientEngineParameters);
        }

        #region Private methods

        /// <summary>
        /// Only the sender is checked. The suppression records that the event arguments are
        /// intentionally left unvalidated.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        private void DomainUnloadHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
        }

        /// <summary>
        /// As with domain unload, only the sender is checked. Process exit may pass arguments that
        /// carry no information.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        private void ProcessExitHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
        }

        /// <summary>
        /// Checked by the contracts rewriter after each public member. Licensing is readonly, so it
        /// must be assigned during construction.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(Licensing != null);
        }

        #endregion
    }
}
