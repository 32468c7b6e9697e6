using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Tickets;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Common implementation of a licensing mechanism handling licenses.
    /// </summary>
    [ContractClass(typeof(CommonLicensingContract))]
    [CLSCompliant(false)]
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public abstract partial class CommonLicensing : Licensing
    {
        /// <summary>
        /// Cached results exist only for LicensingContext.Default; other contexts are never stored
        /// here. Entries are keyed by context and never removed, so an entry is refreshed only by a
        /// later slow check.
        /// </summary>
        [NotNull]
        private readonly Dictionary<LicensingContext, CacheEntry> _cache = new Dictionary<LicensingContext, CacheEntry>();

        /// <summary>
        /// Keyed by caller type full name. Growth stops once ten callers are present; after that a
        /// new caller skips the caller-license path.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, ILicense> _callerLicenseDictionary = new Dictionary<string, ILicense>();

        /// <summary>
        /// The validity of licensing result is cached for this number of milliseconds.
        /// </summary>
        /// <remarks>
        /// <para>This constant defines the length of time the cached value of license validity is considered valid.</para>
        /// </remarks>
        public const int CheckInterval = 10000; // Allow at most one license check per 10 seconds

        /// <summary>
        /// Name of the native platform.
        /// </summary>
        public const string NativePlatform = "Native";

        /// <summary>
        /// Name of the .NET platform.
        /// </summary>
        public const string NetPlatform = "NET";

        /// <summary>
        /// Guards _cache writes and _callerLicenseDictionary during the slow check and during
        /// passivation. The cache read in CheckLicenseValidity takes no lock.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="secretBase">Secret key to be used for encryption instead of the default <see cref="LicensingSecret.Base"/>.</param>
        /// <param name="componentName">Component name.</param>
        /// <param name="licenseIds">List of license identifiers.</param>
        /// <param name="versionNumber">Version number of the component.</param>
        /// <param name="releaseDate">Release date of the component.</param>
        /// <param name="trialValidity">Duration of the trial period.</param>
        /// <param name="optionName">Name of the scheduler option, the name of the licenseable entity.</param>
        protected CommonLicensing([NotNull] string secretBase, [NotNull] string componentName,
            [NotNull] IEnumerable<string> licenseIds, long versionNumber, DateTime releaseDate, TimeSpan trialValidity,
            [NotNull] string optionName)
            : base(secretBase, componentName, licenseIds, new LicensedEntityInformation
            {
                VersionNumber = versionNumber,
                ReleaseDate = releaseDate.ToFileTimeUtc()
            })
        {
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(secretBase),
                "Secret base must be neither null nor empty.");
            // This rule and the secret base rule are repeated in the single-ID constructor, so
            // both entry points reject null or empty values.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(componentName),
                "Licensing component name must be neither null nor empty.");
            // ReSharper restore ExceptionNotDocumented
            ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
            ContractUtils.RequiresNotNull(optionName, "optionName");

            // OptionName must stay non-null because the object invariant checks it. An empty name
            // makes ValidateOptionName accept any license options text.
            OptionName = optionName;
            // This is kept as a DateTime so the trial and "future license" checks can use it. The
            // base class receives only its file-time UTC form.
            ReleaseDate = releaseDate;
            // A default (zero) TrialValidity means there is no trial. A failed check then returns
            // a plain "no license found" exception.
            TrialValidity = trialValidity;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="secretBase">Secret key to be used for encryption instead of the default <see cref="LicensingSecret.Base"/>.</param>
        /// <param name="componentName">Component name.</param>
        /// <param name="licenseId">License identifier used to get and set values to the license.</param>
        /// <param name="versionNumber">Version number of the component.</param>
        /// <param name="releaseDate">Release date of the component.</param>
        /// <param name="trialValidity">Duration of the trial period.</param>
        /// <param name="optionName">Name of the scheduler option, the name of the licensable entity.</param>
        protected CommonLicensing([NotNull] string secretBase, [NotNull] string componentName,
            [NotNull] string licenseId, long versionNumber, DateTime releaseDate, TimeSpan trialValidity,
            [NotNull] string optionName)
            : this(secretBase, componentName, new[] {licenseId}, versionNumber, releaseDate, trialValidity, optionName)
        {
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(componentName), "Licensing component name must be neither null nor empty.");
            // Only this overload rejects an empty ID. The enumerable overload checks only that the
            // sequence is non-null and does not check its items.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
            // ReSharper restore ExceptionNotDocumented
            ContractUtils.RequiresNotNull(optionName, "optionName");
        }

        /// <summary>
        /// Creates a trial license from the built-in license store.
        /// </summary>
        /// <param name="builtInStore">The built-in license store.</param>
        /// <param name="degradeDate">The degrade date.</param>
        /// <returns>The trial license.</returns>
        [NotNull]
        protected abstract ILicense MakeTrialLicense([NotNull] LicenseStore builtInStore, long degradeDate);

        /// <summary>
        /// Creates and returns a new key for <see cref="LicenseDictionary"/> for license information
        /// based on the license identifier (product version) and field name.
        /// </summary>
        /// <param name="licenseId">The licensee identifier.</param>
        /// <param name="fieldName">The name of the field within the specified license.</param>
        /// <returns>The new key.</returns>
        [NotNull]
        public static string MakeLicenseInfoKey([NotNull] string licenseId, [NotNull] string fieldName)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(licenseId));
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(fieldName));
            ContractUtils.EnsuresNotNullResult<string>();

            // Example: license ID "A" and field "Name" give "A.Name". This format is the key
            // layout used by GetLicenseInfo.
            return licenseId + "." + fieldName;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        protected static ILicense GetLicense([NotNull] IReadOnlyDictionary<string, ILicense> licenseDictionary,
            [NotNull] string licenseId)
        {
            ContractUtils.RequiresNotNull(licenseDictionary, "licenseDictionary");
            ContractUtils.RequiresNotNull(licenseId, "licenseId");
            ContractUtils.EnsuresNotNullResult<ILicense>();
            // ReSharper restore ExceptionNotDocumented

            ILicense license;
            // A missing ID gives a MockLicense, never null. The validity loop skips MockLicense
            // entries, so they never count as licensed.
            return licenseDictionary.TryGetValue(licenseId, out license)
                ? license
                : new MockLicense(licenseId);
        }

        [NotNull]
        private static LicensingException CreateLicensingException([NotNull] object instance,
            [NotNull] [LocalizationRequired(true)] string message)
        {
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(message, "message");
            ContractUtils.EnsuresNotNullResult<LicensingException>();
            // ReSharper restore ExceptionNotDocumented

            return new LicensingException(instance, message);
        }

        [NotNull]
        private static LicensingException CreateLicensingException(
            [NotNull] object instance, [NotNull] [LocalizationRequired(true)] string message,
            [CanBeNull] Exception innerException)
        {
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(message, "message");
            ContractUtils.EnsuresNotNullResult<LicensingException>();
            // ReSharper restore ExceptionNotDocumented

            return new LicensingException(instance, message, innerException);
        }

        [NotNull]
        private static string GetCurrentPlatform()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // A 4-byte pointer means a 32-bit process and maps to "Native"; a 64-bit process maps
            // to "NET". The result is compared with a license's Product field for generic trial
            // licenses.
            return IntPtr.Size == 4 ? NativePlatform : NetPlatform;
        }

        /// <summary>
        /// Name of the scheduler option that the licensed entity corresponds to.
        /// </summary>
        [NotNull]
        public string OptionName { get; private set; }

        /// <summary>
        /// Release date of the component.
        /// </summary>
        public DateTime ReleaseDate { get; private set; }

        /// <summary>
        /// Duration of the trial period.
        /// </summary>
        public TimeSpan TrialValidity { get; private set; }

        /// <summary>
        /// Checks license validity of the specified object. Does not throw an exception.
        /// </summary>
        /// <param name="instance">Object to be checked. Cannot be null.</param>
        /// <returns>The <see cref="LicensingException"/> structure describing the error.</returns>
        [CanBeNull]
        public LicensingException CheckLicenseValidity([NotNull] object instance)
        {
            ContractUtils.RequiresNotNull(instance, "instance");
            Contract.Requires<InvalidOperationException>(LicenseDictionary != null);

            return CheckLicenseValidity(instance, LicensingContext.Default);
        }

        /// <summary>
        /// Checks license validity of the specified object. Does not throw an exception.
        /// </summary>
        /// <param name="instance">Object to be checked. Cannot be null.</param>
        /// <param name="licensingContext"><see cref="LicensingContext"/> record to be used.</param>
        /// <returns>The <see cref="LicensingException"/> structure describing the error.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [CanBeNull]
        public LicensingException CheckLicenseValidity([NotNull] object instance,
            [NotNull] LicensingContext licensingContext)
        {
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");
            Contract.Requires<InvalidOperationException>(LicenseDictionary != null);

            // Only the default context uses the fast path. Every other context always runs the
            // full check.
            if (licensingContext == LicensingContext.Default)
            {
                // Query for an cached entry first, using the previously obtained context (performance reason)
                // This speeds up significantly a case when there is only one single entry, which is quite common case...
                if (_cache.TryGetValue(licensingContext, out var cacheEntry))
                {
                    // The check uses int tick arithmetic, so the difference stays correct when
                    // Environment.TickCount wraps. Example: last check at 5000 and now 14000 gives
                    // 9000, which is within the 10000 ms limit, so the cached result is returned.
                    // The cached result may be null, which means valid.
                    if (Environment.TickCount - cacheEntry.LastCheckTick <= CheckInterval)
                        return cacheEntry.LicensingException;
                }
            }

            // The caller name is passed in but not used; the shared LicenseDictionary is always
            // returned.
            IReadOnlyDictionary<string, ILicense> licenseDictionary = ObtainLicenseDictionary(instance.GetType().FullName);
            return CheckLicenseDictionaryValidity(licenseDictionary, instance, licensingContext);
        }

        /// <summary>
        /// Returns additional license information for the specified <see cref="LicensingContext"/>.
        /// </summary>
        /// <param name="licensingContext"><see cref="LicensingContext"/> record to be used.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public StringObjectDictionary GetLicenseInfo([NotNull] LicensingContext licensingContext)
        {
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");
            ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();

            // The argument only satisfies the non-null precondition; it has no effect on the
            // result.
            IReadOnlyDictionary<string, ILicense> combinedLicenseDictionary = ObtainLicenseDictionary("Dummy");

            var result = new StringObjectDictionary();
            foreach (KeyValuePair<string, ILicense> pair in combinedLicenseDictionary)
            {
                string licenseId = pair.Key;

                // A context with an option filter keeps only license IDs that match the filter.
                if (!LicenseIdIsInContext(licenseId, licensingContext))
                    continue;

                ILicense license = pair.Value;
                // Each license that passes adds five entries, keyed "<licenseId>.<field>".
                result[MakeLicenseInfoKey(licenseId, KnownLicenseInfoNames.Id)] = licenseId;
                result[MakeLicenseInfoKey(licenseId, KnownLicenseInfoNames.Version)] = license.Version;
                result[MakeLicenseInfoKey(licenseId, KnownLicenseInfoNames.Name)] = license.Name;
                result[MakeLicenseInfoKey(licenseId, KnownLicenseInfoNames.ValidityText)] = license.ValidityText;
                result[MakeLicenseInfoKey(licenseId, KnownLicenseInfoNames.OptionsText)] = license.OptionsText;
            }
            return result;
        }

        /// <summary>
        /// Validates the license of the calling component.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Throws(typeof(LicensingException))]
        public void ValidateLicense([NotNull] object instance, [NotNull] LicensingContext licensingContext)
        {
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");
            Contract.Requires<InvalidOperationException>(LicenseDictionary != null);

            // ReSharper disable once JoinNullCheckWithUsage
            var exception = CheckLicenseValidity(instance, licensingContext);
            // This throws the same exception object returned by the check. That object may come
            // from the cache and so may be shared.
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Raised when validation of a license is not succesful.
        /// Used mostly by debugging-enabled versions of licensable components.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler Invalid;

        /// <summary>
        /// Raised when validation of a license is successful.
        /// Used mostly by debugging-enabled versions of licensable components.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Valid;

        /// <summary>
        /// Allow the component to become passive and release large resources, while retaining
        /// its functionality and configuration.
        /// </summary>
        public override void PassivateLicenses()
        {
            // The caller licenses are revoked under the same lock used by the slow check, so
            // revocation cannot run alongside caller-license creation.
            base.PassivateLicenses();

            lock (_serialize)
            {
                RevokeLicenses(_callerLicenseDictionary.Values);
            }
        }

        /// <summary>
        /// Returns a value indicating whether license with specified license ID is within the specified <see cref="LicensingContext"/>.
        /// This function is provided as an extension point and can be overridden by specific implementations.
        /// </summary>
        protected virtual bool LicenseIdIsInContext([NotNull] string licenseId,
            [NotNull] LicensingContext licensingContext)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(licenseId));
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");

            // A null filter puts every ID in the context.
            return licensingContext.OptionNameFilter == null || licenseId.Is(licensingContext.OptionNameFilter);
        }

        /// <summary>
        /// Event trigger.
        /// Provide processing if the license is invalid (e.g. possibly invoke MessageBox for a desktop application).
        /// </summary>
        /// <param name="failureEventArgs">Event data.</param>
        protected virtual void OnInvalid([NotNull] FailureEventArgs failureEventArgs)
        {
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
            // No action done by default.
        }

        /// <summary>
        /// Event trigger. Raises event <see cref="Valid"/>.
        /// Provides processing if the license is valid. (e.g. possibly invoke MessageBox for a desktop application).
        /// </summary>
        protected virtual void OnValid()
        {
            Valid?.Invoke(this, EventArgs.Empty);
        }

        // ReSharper disable ExceptionNotDocumented
        /// <summary>
        /// Returns a value indicating whether the <see cref="OptionName"/> can be found (covered)
        /// in the specified license. This function is provided as a hook for specific licensing
        /// schemes. By default, the test is omitted.
        /// </summary>
        /// <param name="license">License data.</param>
        /// <param name="licensingContext"><see cref="LicensingContext"/> record to be used.</param>
        /// <returns>Return true if the validation is considered to be successful.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected virtual bool ValidateOptionName([NotNull] ILicense license,
            [NotNull] LicensingContext licensingContext)
        {
            ContractUtils.RequiresNotNull(license, "license");
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");

            // When a filter is set and this component's option does not match it, no license can
            // pass.
            if (licensingContext.OptionNameFilter != null && !OptionName.Is(licensingContext.OptionNameFilter))
                return false;

            // A license passes if its options text is "*", if this component has no option name,
            // or if its comma-separated list contains the option name.
            return license.OptionsText.Is("*") || String.IsNullOrEmpty(OptionName) ||
                   license.OptionsText.SplitOnCommaEquivalent().Any(item => item.Is(OptionName));
        }
        // ReSharper restore ExceptionNotDocumented

        [CanBeNull]
        private LicensingException CheckLicenseDictionaryValidity(
            [NotNull] IReadOnlyDictionary<string, ILicense> licenseDictionary, [NotNull] object instance,
            [NotNull] LicensingContext licensingContext)
        {
            ContractUtils.RequiresNotNull(licenseDictionary, "licenseDictionary");
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");

            var callerName = instance.GetType().FullName;
            int callerHashCode;

            // HIDE EXCEPTION ... this is an emergency exit. Do not throw...
            try
            {
                // GetHashCode on the instance is user code and may throw. Any exception becomes a
                // rejection, so this method does not throw for that reason.
                callerHashCode = instance.GetHashCode();
            }
            catch (Exception)
            {
                return CreateLicensingException(instance,
                    String.Format("No license found for \"{0}\" hash code (rejected).", callerName));
            }

            var pattern = licensingContext.OptionNameFilter == null
                ? "no license found"
                : String.Format("no license found for option \"{0}\"", licensingContext.OptionNameFilter);

            // The trailing {0} is filled later with product information. The doubled braces keep
            // it as a literal placeholder inside the interpolated string.
            pattern += $" (rejected, version {Version}, release date {ReleaseDate:u}){{0}}.";

            CacheEntry cacheEntry = null;
            string message;
            lock (_serialize)
            {
                // Only a success in the default context is written to the cache, so a non-default
                // success is checked again on every call.
                bool isDefaultCheckContext = licensingContext == LicensingContext.Default;

                // Test the dictionary first, using the previously obtained context (performance reason)
                // This suppresses the trial license detection.
                // Detect a licensed condition
                foreach (var pair in licenseDictionary)
                {
                    string licenseId = pair.Key;
                    var license = pair.Value;

                    // Filter on unreleased license
                    if (license is MockLicense)
                        continue;

                    // Filter in licenses of our caller - the whole purpose of the Server thing is to suppress
                    // license limitations (such as not running in IIS) for the Unsupported (metaserver) installation...
                    if (!(KnownLicenseIds.ActiveEnterpriseIds.Contains(licenseId) &&
                          !ValidateCallerName(license, instance.GetType().FullName)))
                    {
                        var licenseException = CheckLicenseValidity(licenseId, license, instance, licensingContext);
                        if (licenseException == null)
                        {
                            if (isDefaultCheckContext)
                            {
                                // Add to cache
                                _cache[licensingContext] = new CacheEntry(Environment.TickCount);
                            }
                            return null;
                        }
                    }
                }

                // The caller-license fallback runs only for the default context.
                if (licensingContext == LicensingContext.Default)
                {
                    // Now test the caller's license dictionary
                    if (cacheEntry == null)
                    {
                        // At ten caller entries, a caller that is not yet stored skips the
                        // fallback and goes straight to the trial or failure handling below.
                        if (_callerLicenseDictionary.Count < 10) // Don't think I'll ever need more than 10 callers... Protect against overflow.
                        {
                            ILicense license;
                            if (!_callerLicenseDictionary.TryGetValue(callerName, out license))
                            {
                                // The name and hash code together make up the bytes for that
                                // caller's ticket license. Only the first license built for each
                                // caller name is stored, so the hash code from the first call is
                                // the one used.
                                var hashCodeAsString = callerHashCode.ToHexStringWithPrefix();
                                byte[] callerNameAsBytes = Encoding.UTF8.GetBytes(callerName + hashCodeAsString);
                                license = new ProductTicketLicense(callerNameAsBytes, LicenseIdHelper.VersionLicenseId,
                                    1, 0, 1, 1000);
                                _callerLicenseDictionary[callerName] = license;
                            }

                            var exception = CheckLicenseValidity(callerName, license, instance, licensingContext);
                            // Add to cache, even though the exception may be non-null
                            cacheEntry = new CacheEntry(Environment.TickCount) { LicensingException = exception };
                            _cache[licensingContext] = cacheEntry;
                            if (exception == null)
                                return null;
                        }
                    }
                }

                // Unified processing for unreleased version, or
                // (Evaluation done, nothing found, or 10 caller name constraint exceeded)
                string productInformation = GetProductInformation();
                message = String.Format(pattern, productInformation);

                // With no trial configured, the caller gets a plain exception with no failure
                // reason set.
                if (TrialValidity == default)
                {
                    return CreateLicensingException(instance, message);
                }

                var builtInStore = new LicenseStore();
                // Additional license info (considering that it is a trial version)
                builtInStore.SetString(KnownLicenseInfoNames.OptionName, OptionName);
                builtInStore.SetString(KnownLicenseInfoNames.ValidityText,
                    cacheEntry?.LicensingException?.Message ?? "Always Valid");
                // This builds trial details: the evaluation validity runs to ReleaseDate plus
                // TrialValidity. The store is filled here but is not otherwise used before the
                // return.
                builtInStore.SetDateTime(KnownLicenseValueNames.ValidityDate, ReleaseDate.Add(TrialValidity));

                string name;
                FailureReason failureReason;
                // The failure reason comes from the caller-license check when one ran; otherwise
                // it defaults to NotFound.
                switch (cacheEntry?.LicensingException?.FailureReason)
                {
                    case FailureReason.TimedOut:
                        name = $"{Component.Name} Evaluation Timeout";
                        failureReason = FailureReason.TimedOut;
                        break;
                    case FailureReason.FutureLicenseError:
                        name = $"{Component.Name} Evaluation Timeout - Future License";
                        failureReason = FailureReason.FutureLicenseError;
                        break;
                    default:
                        name = $"{Component.Name} Evaluation Version";
                        failureReason = FailureReason.NotFound;
                        break;
                }
                builtInStore.SetString(KnownLicenseInfoNames.Name, name);

                return new LicensingException(this, message, innerException: null, failureReason: failureReason);
            }
        }

        [CanBeNull]
        private LicensingException CheckLicenseValidity([NotNull] string licenseId, [NotNull] ILicense license,
            [NotNull] object instance, [NotNull] LicensingContext licensingContext)
        {
            ContractUtils.RequiresNotNull(licenseId, "licenseId");
            ContractUtils.RequiresNotNull(license, "license");
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(licensingContext, "licensingContext");

            // Validation of options first (since we use the option name as a description too)
            if (!ValidateOptionName(license, licensingContext))
                return CreateLicensingException(instance, String.Format("Specified option is not present (rejected; license number {0})", licenseId));

            // Validate license version
            var programLicenseVersion = new LicenseVersion(licenseId);

            var licenseVersion = new LicenseVersion(license.Version);
            // The result's Build is compared with the minimum revision number below. What it holds
            // depends on LicenseVersion.SubtractRevisionNumber.
            licenseVersion.SubtractRevisionNumber(programLicenseVersion);

            var revisionNumber = licenseVersion.Build;
            if (revisionNumber < KnownVersionNumbers.LicenseExpandedMinimumRevisionNumber)
            {
                return CreateLicensingException(instance, String.Format("No valid license was found (rejected; license number {0})", licenseId));
            }

            if (KnownLicenseIds.GenericTrialIds.Contains(licenseId))
            {
                var product = license.Get<string>(KnownLicenseValueNames.Product);
                // A generic trial license with no Product field applies on any platform.
                if (product == null || product.Is(GetCurrentPlatform()))
                {
                    // We have to force a NOT FOUND exception to be thrown, to avoid fallback to 
                    // eventual Server license, which would let the process run forever.
                    // We will calculate our own validity time.
                    var validityDate = license.GetDateTime(KnownLicenseValueNames.ValidityDate);
                    var currentTimeUtc = DateTime.UtcNow;

                    // Check for timeout first
                    if (validityDate != default && validityDate <= currentTimeUtc)
                    {
                        return new LicensingException(instance, KnownStrings.EvaluationTimeOut, innerException: null, failureReason: FailureReason.TimedOut);
                    }

                    // Check for future license bug before the bug was fixed
                    var sinceRelease = currentTimeUtc - ReleaseDate;
                    if (FutureLicenseBugDetected(licenseId))
                    {
                        // Evaluation license should be valid for 12 hours in the past.
                        // ReSharper disable once PossibleNullReferenceException
                        var backTo = currentTimeUtc - new DateTime(Math.Min(validityDate.AddDays(2).Ticks, sinceRelease.Ticks));
                        if (backTo > TimeSpan.FromHours(12))
                        {
                            return new LicensingException(instance, KnownStrings.EvaluationFutureLicenseBug, innerException: null, failureReason: FailureReason.FutureLicenseError);
                        }
                    }

                    // Check for future license bug after the bug was fixed
                    var backTo2 = ReleaseDate - currentTimeUtc;
                    // A release date more than 23 minutes ahead of the current UTC time is treated
                    // as a clock set back, giving a future-license error.
                    if (backTo2 > TimeSpan.FromMinutes(23))
                    {
                        return new LicensingException(instance, KnownStrings.EvaluationFutureLicenseBug, innerException: null, failureReason: FailureReason.FutureLicenseError);
                    }
                    // Still Valid...
                    return null;
                }

                // A generic trial license for a different platform is rejected.
                return CreateLicensingException(instance, String.Format("No valid license was found (rejected; license number {0})", licenseId));
            }

            // Now the real validation!
            var licenseValidator = ThrowingLicenseValidating.ValidateLicense(license);
            var allowCashRegisterValidity = DateTime.UtcNow - ReleaseDate;

            // ReSharper disable once PossibleNullReferenceException
            var validityDateTime = license.GetDateTime(KnownLicenseValueNames.ValidityDate);
            if (validityDateTime != default(DateTime))
            {
                if (DateTime.UtcNow > validityDateTime)
                {
                    // alert alert alert - the deadline has passed
                    return CreateLicensingException(instance,
                        String.Format("License has expired (rejected; license number {0})", licenseId));
                }

                // System date has been pushed back beyond the beginning, which is not too logic
                if (validityDateTime - DateTime.UtcNow > allowCashRegisterValidity)
                {
                    return CreateLicensingException(instance,
                        String.Format("Invalid license expiration {0} (rejected; license number {1})",
                            validityDateTime, licenseId));
                }
            }
            else
            {
                // default(DateTime): No limit on license validity
            }

            return null;
        }

        [NotNull]
        private string GetProductInformation()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // This fills the {0} placeholder of the rejection message pattern.
            return String.Format("{0} {1}", Component.Name, DateHelper.ToRfc2822Date(ReleaseDate));
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_cache != null);
            Contract.Invariant(_callerLicenseDictionary != null);
            Contract.Invariant(_serialize != null);
            Contract.Invariant(OptionName != null);
        }

        /// <summary>
        /// Get cached data or slow but thorough search for the license.
        /// </summary>
        [NotNull]
        private IReadOnlyDictionary<string, ILicense> ObtainLicenseDictionary([NotNull] string callerName)
        {
            ContractUtils.RequiresNotNull(callerName, "callerName");
            Contract.Requires<InvalidOperationException>(LicenseDictionary != null);
            ContractUtils.EnsuresNotNullResult<IReadOnlyDictionary<string, ILicense>>();

            return LicenseDictionary;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool ValidateCallerName([NotNull] ILicense license, [NotNull] string callerName)
        {
            ContractUtils.RequiresNotNull(license, "license");
            ContractUtils.RequiresNotNull(callerName, "callerName");

            var callerNameList =
                license.GetString(KnownLicenseValueNames.CallerName).IfNull("").SplitOnCommaEquivalent();
            if (callerNameList.Any(item => item.Is("*")))
                return true;

            // This is a substring match, so an entry such as "Foo" matches any caller type name
            // that contains "Foo".
            return callerNameList.Any(item => callerName.Contains(item));
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool ValidatePlatform([NotNull] ILicense license, [NotNull] string platform)
        {
            ContractUtils.RequiresNotNull(license, "license");
            ContractUtils.RequiresNotNull(platform, "platform");

            var platformList = license.GetString(KnownLicenseValueNames.Product).IfNull("");
            // "*" accepts every platform; otherwise the value is compared with each
            // comma-separated item.
            if (platformList.Is("*"))
                return true;

            var split = platformList.SplitOnCommaEquivalent();
            return split.Any(item => platform.Is(item));
        }

        private class CacheEntry
        {
            public CacheEntry(int lastCheckTick)
            {
                LastCheckTick = lastCheckTick;
            }

            /// <summary>
            /// This holds Environment.TickCount, which is an int, so comparisons must use
            /// subtraction to stay correct across wraparound.
            /// </summary>
            public int LastCheckTick { get; set; }

            [CanBeNull]
            public LicensingException LicensingException { get; set; }
        }
    }
}
