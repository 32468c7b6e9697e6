/*
 * Wraps an inner EasyUA client for licensing, taking its main license check from a function the
 * caller supplies and reporting no licensing exception for any named option.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.UA.Implementation
{
    internal class FunctionLicensingEasyUAClient : LicensingEasyUAClient
    {
        /// <summary>
        /// Invoked afresh on each license check, and whatever exception it returns is handed back
        /// unchanged.
        /// </summary>
        [NotNull]
        private readonly System.Func<LicensingException> _checkLicenseFunction;

        public FunctionLicensingEasyUAClient
        (
            [NotNull] IEasyUAClient innerClient,
            [NotNull] System.Func<LicensingException> checkLicenseFunction
        )
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            _checkLicenseFunction = checkLicenseFunction;
        }

        protected override LicensingException CheckLicense()
        {
            return _checkLicenseFunction.Invoke();
        }

        /// <summary>
        /// Returns null for every option name, so option checks here never produce a licensing
        /// exception.
        /// </summary>
        protected override LicensingException?
            CheckLicenseOption(string optionName)
        {
            return null;
        }

        #region Object invariant

        // ReSharper disable InconsistentNaming
#pragma warning disable 169

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            
        }

#pragma warning restore 169
// ReSharper restore InconsistentNaming

        #endregion
    }
}
