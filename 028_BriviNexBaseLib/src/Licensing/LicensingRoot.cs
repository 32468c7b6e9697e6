/*
 * Base class for licensing that holds the secret base, a string-keyed dictionary of verified
 * licenses, a lock object and a started flag. StartLicensing and StopLicensing form a pair that
 * the LicensingStarted flag keeps in alternation. DefineBuiltInLicenses and DefineLicenseStores
 * are virtual hooks for derived classes, and both are valid only while licensing has started.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class LicensingRoot
    {
        [NotNull]
        private readonly Dictionary<string, ILicense> _verifiedLicenseDictionary = new Dictionary<string, ILicense>();

        /// <summary>
        /// Lock object; the object invariant keeps it non-null.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        private bool _licensesObtained;

        #region Constructors

        /// <summary>
        /// Under runtime contract checking, a null or empty secret base throws ArgumentException.
        /// </summary>
        public LicensingRoot([NotNull] string secretBase)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(secretBase),
                "Secret base must be neither null nor empty.");
        }

        #endregion

        public bool LicensingStarted { get; private set; }

        [NotNull]
        public string SecretBase { get; private set; }

        #region Public methods

        public void StartLicensing()
        {
            // Throws InvalidOperationException if licensing has already started.
            Contract.Requires<InvalidOperationException>(!LicensingStarted);
        }

        public void StopLicensing()
        {
            Contract.Requires<InvalidOperationException>(LicensingStarted);
        }

        #endregion

        /// <summary>
        /// The hook needs a non-null built-in store and started licensing, otherwise
        /// ArgumentNullException or InvalidOperationException.
        /// </summary>
        protected virtual void DefineBuiltInLicenses([NotNull] BuiltInStore builtInStore)
        {
            ContractUtils.RequiresNotNull(builtInStore, nameof(builtInStore));
            Contract.Requires<InvalidOperationException>(LicensingStarted);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected virtual void DefineLicenseStores([NotNull] LicenseHandler licenseHandler)
        {
            ContractUtils.RequiresNotNull(licenseHandler, nameof(licenseHandler));
            // The handler must have no outstanding request, matching the rule in LicenseHandler
            // that stores can only be added while Requested is false.
            Contract.Requires<ArgumentException>(!licenseHandler.Requested);
            Contract.Requires<InvalidOperationException>(LicensingStarted);
        }

        #region Private methods

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serialize != null);
            Contract.Invariant(_verifiedLicenseDictionary != null);
            // The secret base must remain non-empty at all times.
            Contract.Invariant(!string.IsNullOrEmpty(SecretBase));
        }

        #endregion
    }
}
