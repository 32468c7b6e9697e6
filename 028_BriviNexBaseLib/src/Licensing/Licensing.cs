/*
 * Binds a component name, a set of license IDs and the licensed-entity information to the
 * licensing machinery inherited from LicensingRoot. The multi-ID constructor is the main one. The
 * single-ID overload wraps its ID in a one-element array and chains to it. Start and Stop pass
 * straight through to StartLicensing and StopLicensing, so the base class's started and stopped
 * preconditions govern them. IsInvalidLicense hands the entity information to the license's own
 * IsInvalid check.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    /// <seealso cref="LicensingRoot"/>
    /// <seealso cref="LicensedEntityInformation"/>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        // By convention in .NET Framework (Intellisense...)
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public partial class Licensing : LicensingRoot, ILicensing
    {
        /// <summary>
        /// Entity information passed to every license validity check. The object invariant requires
        /// it to be non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly LicensedEntityInformation _licensedEntityInformation;

        /// <summary>
        /// The license IDs this component uses. The object invariant requires it to be non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly StringSet _licenseIds;

        /// <summary>
        /// Read-only map from string keys to licenses. It may be null, so readers must handle that
        /// case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IReadOnlyDictionary<string, ILicense> _licenseDictionary;

        #region Constructors

        /// <summary>
        /// Validates the secret base and component name as non-empty, and the ID sequence and
        /// entity information as non-null. The sequence's contents are not checked here.
        /// </summary>
        public Licensing([NotNull] string secretBase, [NotNull] string componentName,
            [NotNull] IEnumerable<string> licenseIds,
            [NotNull] LicensedEntityInformation licensedEntityInformation)
            : base(secretBase)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(secretBase),
                "Secret base must be neither null nor empty.");
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(componentName),
                "Licensing component name must be neither null nor empty.");
            ContractUtils.RequiresNotNull(licenseIds, nameof(licenseIds));
            ContractUtils.RequiresNotNull(licensedEntityInformation, nameof(licensedEntityInformation));
        }

        /// <summary>
        /// Adds a check that the single ID is non-empty, because the chained constructor only
        /// checks that its sequence is non-null.
        /// </summary>
        public Licensing([NotNull] string secretBase, [NotNull] string componentName, [NotNull] string licenseId,
            [NotNull] LicensedEntityInformation licensedEntityInformation)
            : this(secretBase, componentName, new string[] {licenseId}, licensedEntityInformation)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(secretBase),
                "Secret base must be neither null nor empty.");
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(componentName),
                "Licensing component name must be neither null nor empty.");
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(licenseId),
                "License ID must be neither null nor empty.");
            ContractUtils.RequiresNotNull(licensedEntityInformation, nameof(licensedEntityInformation));
        }

        #endregion

        [NotNull]
        public string ComponentName { get; private set; }

        /// <summary>
        /// On success, offendingDataField names the check that failed. Example with License: if
        /// NotAfter is nonzero and the current UTC file time is at or past it, the result is true
        /// with "NotAfter". A valid license gives false and null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool IsInvalidLicense([NotNull] ILicense license, [CanBeNull] out string offendingDataField)
        {
            NoContract.RequiresNotNull(license, nameof(license));

            return license.IsInvalid(LicensedEntityInformation, out offendingDataField);
        }

        /// <summary>
        /// StartLicensing requires that licensing has not already started, so a second Start
        /// without a Stop fails its precondition.
        /// </summary>
        public void Start()
        {
            StartLicensing();
        }

        /// <summary>
        /// StopLicensing requires that licensing has started, so Stop before Start fails its
        /// precondition.
        /// </summary>
        public void Stop()
        {
            StopLicensing();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected void RevokeLicenses([NotNull] IEnumerable<ILicense> licenses)
        {
            // Only the sequence is checked for null; its elements are not checked.
            ContractUtils.RequiresNotNull(licenses, nameof(licenses));
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_licensedEntityInformation != null);
            Contract.Invariant(_licenseIds != null);
            // The component name must stay non-empty for the whole lifetime of the object.
            Contract.Invariant(!string.IsNullOrEmpty(ComponentName));
        }
    }
}
