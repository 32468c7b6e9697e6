/*
 * Wraps an inner client so that its license check is a function the caller supplies. The general
 * check returns whatever that function returns, and every named option check returns null.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.UA.Implementation
{
    internal class FunctionDefinedLicensingEasyUAClient : LicensingEasyUAClient
    {
        public FunctionDefinedLicensingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] Func<LicensingException> checkLicenseFunction)
            : base(Check.PassThroughNonNull<IEasyUAClient>(innerClient, nameof(innerClient)))
        {
            _checkLicenseFunction = checkLicenseFunction;

        }

        protected override LicensingException TryCheckLicense()
        {
            // The function runs again on each call, so its result can differ from one check to the
            // next.
            return _checkLicenseFunction();
        }

        protected override LicensingException TryCheckLicenseOption(string optionName)
        {
            // The option name is ignored, so every option gets the same null answer.
            return null;
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        [NotNull]
        private readonly Func<LicensingException> _checkLicenseFunction;

    }

}
