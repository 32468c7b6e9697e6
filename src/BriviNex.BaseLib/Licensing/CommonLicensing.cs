/*
 * Runs the shared license checks for a licensed component on top of the base Licensing class.
 * Construction records the release date, trial validity and option expression. The overridden
 * hooks add a trial license that degrades at release date plus trial validity, plus resource
 * stores and, on Windows, a registry store. TryCheckLicenseValidity gets a caller's licenses
 * through ObtainLicenseDictionary, runs each one through caller, platform, option and field
 * checks, and caches the outcome for each licensing context so that calls within CheckInterval
 * ticks reuse it. One lock guards all cache and per-caller state, and notifications fire on the
 * first check or when the outcome or failure message changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Common licensing class.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
public abstract class CommonLicensing : Licensing, ICommonLicensing
{
    /// <summary>
    /// Supplied by each concrete component. The degrade date arrives as a UTC FILETIME computed in
    /// DefineBuiltInLicenses, and the returned license is put into the built-in store.
    /// </summary>
    [NotNull]
    protected abstract ILicense MakeTrialLicense([NotNull] LicenseStore builtInStore, long degradeDate);

    // Different enough to need separate processing.
    public const string NativePlatform = "Native";
    /// <summary>
    /// These platform tokens are matched against a license's PlatformRestrictions field, and
    /// GetCurrentPlatform picks the token the validity check uses.
    /// </summary>
    public const string NetFrameworkPlatform = "NETFramework";
    public const string NetPlatform = "NET";
    public const string NetStandardPlatform = "NETStandard";

    /// <summary>
    /// Interval of actual checking.
    /// </summary>
    public const int CheckInterval = 20000;

    /// <summary>
    /// Holds the last validity outcome for each licensing context together with the tick count of
    /// that check. A null exception in an entry means that check passed. It is read and written
    /// only under _serialize.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<LicensingContext, CacheEntry> _cache = [];

    /// <summary>
    /// Holds the licenses invoked for named callers, keyed by caller name. A caller whose
    /// invocation produced no license is still recorded, so InvokeLicense runs once per caller
    /// name.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<string, ILicense> _callerLicenseDictionary = [];

    /// <summary>
    /// One lock serves the cache, the caller-license dictionary and the validity check. Monitor
    /// locks are reentrant, so ObtainLicenseDictionary can take it again while
    /// TryCheckLicenseValidity already holds it.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Supplies the current UTC time for the days-to-degrade check in NotifyLicenseValid.
    /// </summary>
    [NotNull]
    private readonly ISystemClock _systemClock = DefaultSystemClock.Instance;

    /// <summary>
    /// Supplies the tick counts stored in cache entries and compared against CheckInterval.
    /// </summary>
    [NotNull]
    private readonly ITiming _timing = SystemTiming.Instance;

    /// <summary>
    /// Constructor.
    /// </summary>
    protected CommonLicensing(
        [NotNull] string secretBase,
        [NotNull] string componentName,
        [NotNull] string assumedComponentName,
        [ItemNotNull] [NotNull] IEnumerable<string> licenseIds,
        long versionNumber,
        DateTime releaseDate,
        TimeSpan trialValidity,
        [NotNull] string optionExpression,
        [NotNull] IServiceProvider serviceProvider) : base(
            Always.PassThroughNonNull(secretBase, nameof(secretBase)),
            Always.PassThroughNonNull(componentName, nameof(componentName)),
            Always.PassThroughNonNull(licenseIds, nameof(licenseIds)),
            new LicensedEntityInformation(componentName, versionNumber, releaseDate.ToFileTimeUtc())
            {
                AssumedComponentName = Always.PassThroughNonNull(assumedComponentName, nameof(assumedComponentName)),
            })
    {
        // The base call has already run PassThroughNonNull on these arguments, so these checks add
        // the non-empty rule: an empty secret base or component name fails here.
        Always.Requires(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
        Always.Requires(!string.IsNullOrEmpty(componentName), "Licensing component name must be neither null nor empty.");
        Always.RequiresNotNull(optionExpression, nameof(optionExpression));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        // The release date is kept here as a DateTime and is also handed to the base as a UTC
        // FILETIME inside LicensedEntityInformation, which GetProductInformation reads back.
        this.ReleaseDate = releaseDate;
        this.ServiceProvider = serviceProvider;
        this.TrialValidity = trialValidity;
        this.OptionExpression = optionExpression;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    protected CommonLicensing(
        [NotNull] string secretBase,
        [NotNull] string componentName,
        [NotNull] string licenseId,
        long versionNumber,
        DateTime releaseDate,
        TimeSpan trialValidity,
        [NotNull] string optionExpression,
        [NotNull] IServiceProvider serviceProvider) : this(
            Always.PassThroughNonNull(secretBase, nameof(secretBase)),
            Always.PassThroughNonNull(componentName, nameof(componentName)),
            string.Empty,
            [Always.PassThroughNonNull(licenseId, nameof(licenseId))],
            versionNumber,
            releaseDate,
            trialValidity,
            Always.PassThroughNonNull(optionExpression, nameof(optionExpression)),
            Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
        // Repeats the non-empty checks after the chained constructor has run and adds one for the
        // single license ID. That ID is wrapped in a one-element collection and paired with an
        // empty assumed component name.
        Always.Requires(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
        Always.Requires(!string.IsNullOrEmpty(componentName), "Licensing component name must be neither null nor empty.");
        Always.Requires(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
    }

    /// <summary>
    /// Option expression.
    /// </summary>
    [NotNull]
    public string OptionExpression { get; }

    /// <summary>
    /// Release date.
    /// </summary>
    public DateTime ReleaseDate { get; }

    /// <summary>
    /// Trial validity.
    /// </summary>
    public TimeSpan TrialValidity { get; }

    /// <summary>
    /// Obtains the license information.
    /// </summary>
    public StringObjectDictionary GetLicenseInfo(LicensingContext licensingContext)
    {
        // Builds a flat dictionary of every field of every license that applies to the caller,
        // dropped licenses included. It runs no validity check and does not touch the cache.
        Always.RequiresNotNull(licensingContext, nameof(licensingContext));

        var callerName = licensingContext.CallerName;

        var licenseInfo = new StringObjectDictionary();
        // An empty caller name yields the shared license dictionary, while a non-empty one yields
        // at most the caller's own license under the empty key.
        var licenseDictionary = this.ObtainLicenseDictionary(callerName);
        this.AddLicenseInfoElements(licenseDictionary, callerName, licenseInfo);
        return licenseInfo;
    }

    /// <summary>
    /// Common method of obtaining the licenses and validating them.
    /// </summary>
    public LicensingException TryCheckLicenseValidity(object instance, LicensingContext licensingContext)
    {
        // Returns null when the licenses pass and the licensing exception otherwise, leaving it to
        // callers whether to throw. Licenses must already be activated, as the state requirement
        // enforces.
        Always.RequiresNotNull(instance, nameof(instance));
        Always.RequiresNotNull(licensingContext, nameof(licensingContext));
        Always.RequiresState(this.AreLicensesActivated);

        lock (this._serialize)
        {
            // If the last check was less than specified interval away, do not re-check, and return the same result.
            // This is done because checking may be too time consuming (e.g., if there is a communication with the
            // licensing server), and typically this method gets called each time some property in many instances
            // gets set.
            var tickCount = _timing.GetTickCount64();
            // The licensing context is the cache key, so its equality decides whether two calls
            // share a cached result.
            this._cache.TryGetValue(licensingContext, out var cacheEntry);

            bool? isValidOld = null;
            string? messageOld = null;
            if (cacheEntry != null)
            {
                var lastCheckTick = cacheEntry.LastCheckTick;
                var cachedLicensingException = cacheEntry.LicensingException;
                // Within the interval the cached outcome is returned as it is, which is null for a
                // cached success, and no notification runs on this path.
                if (!TickCountUtilities.IsIntervalOver(lastCheckTick, CheckInterval, _timing.GetTickCount64()))
                {
                    return cachedLicensingException!;
                }

                // The previous outcome is kept so that notifications fire only on a change. With
                // no entry, isValidOld stays null, so the first check for a context always
                // notifies.
                isValidOld = cachedLicensingException == null;
                messageOld = cachedLicensingException?.Message;
            }

            // Fetched inside the lock, so a caller's license is invoked once even when calls run
            // concurrently.
            var licenseDictionary = this.ObtainLicenseDictionary(licensingContext.CallerName);

            string? licenseId;
            LicensingException? licensingException;
            // An empty dictionary arises for a named caller whose license invocation produced
            // nothing.
            if (licenseDictionary.Count == 0)
            {
                licensingException = CreateLicensingException(instance,
                    string.Format(CultureInfo.CurrentCulture, "Could not invoke a license for caller \"{0}\".", licensingContext.CallerName),
                    "BriviNex.{B8D4D8B8}");
                licenseId = null;
            }
            else
            {
                (licensingException, licenseId) = this.CheckLicenseDictionaryValidity(licenseDictionary, instance, licensingContext);
            }

            // The entry is created after the check, so an exception thrown during the check leaves
            // no entry and the next call checks again.
            if (cacheEntry == null)
            {
                cacheEntry = new CacheEntry(tickCount);
                this._cache.AddNew(licensingContext, cacheEntry);
            }

            // Both values are overwritten on every full check, so the interval restarts from the
            // tick read at the start of this call.
            cacheEntry.LicensingException = licensingException;
            cacheEntry.LastCheckTick = tickCount;

            var isValid = licensingException == null;
            // For example, a failure followed by a failure with the same message stays silent. A
            // failure with a different message, a first failure after a success, or a success
            // after a failure each notify.
            if (isValid != isValidOld || (!isValid && licensingException!.Message != messageOld))
            {
                // The overridable Notify method runs first and the event second, both while
                // _serialize is held, so event handlers run under the licensing lock.
                if (isValid)
                {
                    this.NotifyLicenseValid(licenseDictionary, licenseId!);
                    this.OnLicenseValid();
                }
                else
                {
                    this.NotifyLicenseInvalid(licensingException!);
                    this.OnLicenseInvalid(new FailureEventArgs(licensingException!));
                }
            }

            return licensingException!;
        }
    }

    /// <summary>
    /// The field target keeps the delegate field out of serialization, so subscribers are not
    /// serialized with the object.
    /// </summary>
    [field:NonSerialized]
    public event FailureEventHandler? LicenseInvalid;

    [field: NonSerialized]
    public event EventHandler? LicenseValid;

    /// <summary>
    /// Passivates all licenses obtained from this licensing.
    /// </summary>
    public override void PassivateLicenses()
    {
        // The base class passivates its own licenses first. The caller-specific licenses are then
        // revoked under the lock but stay in the dictionary.
        base.PassivateLicenses();

        lock (this._serialize)
        {
            this.RevokeLicenses(this._callerLicenseDictionary.Values);
        }
    }

    [NotNull]
    private IServiceProvider ServiceProvider { get; }

    /// <summary>
    /// Captured once by the static constructor and used only in the event log text written by
    /// NotifyLicenseInvalid.
    /// </summary>
    private static readonly int ProcessId;

    [NotNull]
    private static readonly string ProcessName;

    static CommonLicensing()
    {
        // The process name falls back to an empty string when the getter returns null.
        var process = Process.GetCurrentProcess();
        ProcessId = process.SafeGetId();
        ProcessName = process.SafeGetProcessName() ?? "";
    }

    #region Overridables

    /// <summary>
    /// Defines the built-in licenses.
    /// </summary>
    protected override void DefineBuiltInLicenses([NotNull] BuiltInLicenseStore builtInLicenseStore)
    {
        Always.RequiresNotNull(builtInLicenseStore, nameof(builtInLicenseStore));

        // Base definitions run first, so the trial license is added on top of them.
        base.DefineBuiltInLicenses(builtInLicenseStore);

        // Trial license
        var trialLicenseDegradeDate = (this.ReleaseDate + this.TrialValidity).ToFileTimeUtc();
        // For example, a 30-day trial validity gives a degrade date 30 days after the release
        // date, expressed as a UTC FILETIME.
        var trialLicense = this.MakeTrialLicense(builtInLicenseStore, trialLicenseDegradeDate);
        builtInLicenseStore.PutLicense(trialLicense);
    }

    /// <summary>
    /// Defines license stores.
    /// </summary>
    protected override void DefineLicenseStores([NotNull] LicenseHandler licenseHandler)
    {
        Always.RequiresNotNull(licenseHandler, nameof(licenseHandler));

        base.DefineLicenseStores(licenseHandler);

        // Resource licenses, if any
        var licensingResources = LicensingManagement.FindFiles(this.ComponentName);
        // Each lookup may return null, and then no store is added for it.
        if (licensingResources != null)
        {
            licenseHandler.AddResourceLicenseStores(licensingResources);
        }

        var managedResources = LicensingManagement.FindManagedResources(this.ComponentName);
        if (managedResources != null)
        {
            licenseHandler.AddResourceLicenseStores(managedResources);
        }

        // Registry license, if supported
        if (RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            // The registry store is added only on Windows, matching the SupportedOSPlatform
            // attribute on DefineRegistryLicenseStore.
            this.DefineRegistryLicenseStore(licenseHandler);
        }
    }

    /// <summary>
    /// Determines whether the specified license ID is in the specified context.
    /// </summary>
    protected virtual bool LicenseIdIsInContext([NotNull] string licenseId, [NotNull] LicensingContext licensingContext)
    {
        // An override that returns false for some IDs makes CheckLicenseDictionaryValidity skip
        // those licenses. The empty ID never reaches this method, because the caller
        // short-circuits on it first.
        Always.Requires(!string.IsNullOrEmpty(licenseId), nameof(licenseId));
        Always.RequiresNotNull(licensingContext, nameof(licensingContext));

        // By default, all licenses are in all contexts, but a particular component can reimplement to something
        // different
        return true;
    }

    /// <summary>
    /// Notifies of the license becoming invalid.
    /// </summary>
    protected virtual void NotifyLicenseInvalid([NotNull] LicensingException licensingException)
    {
        Always.RequiresNotNull(licensingException, nameof(licensingException));

        // The failure is written to the Windows event log as a warning, together with the process
        // name and ID captured at type initialization.
        if (RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            EventLogUtilities.TryWriteEntry("BriviNex-CommonLicensing",
                $"License validity check (process name \"{ProcessName}\", Id {ProcessId}) has failed: {licensingException.Message}",
                EventLogEntryType.Warning);
        }

        // The interaction service is resolved in two steps, first the interaction provider from
        // the service provider and then system interaction from it. A missing service at either
        // step turns the fault report into a no-op.
        var systemInteraction = (ISystemInteraction?)((IInteractionProvider?)this.ServiceProvider.GetService(typeof(IInteractionProvider)))?
            .GetService(typeof(ISystemInteraction));
        systemInteraction?.Fault(this.ServiceProvider,
            "'" + this.ComponentName + "' License Is Not Valid",
            licensingException);
    }

    /// <summary>
    /// Notifies of the license becoming valid.
    /// </summary>
    protected virtual void NotifyLicenseValid([ElementsNotNull] [NotNull] IReadOnlyDictionary<string, ILicense> licenseDictionary, [NotNull] string licenseId)
    {
        Always.RequiresAllNotNull(licenseDictionary, nameof(licenseDictionary));
        Always.RequiresNotNull(licenseId, nameof(licenseId));

        // The indexer throws when licenseId is absent. TryCheckLicenseValidity passes the same
        // dictionary that CheckLicenseDictionaryValidity iterated to produce the ID.
        var license = licenseDictionary[licenseId];

        // Check the expiration
        int daysToDegrade = license.DaysToDegrade(this._systemClock.UtcNow);
        // A license 0 to 60 days from degrading is reported as a fault; for example, 45 days gives
        // a title ending in "Will Stop In 45 Days". Values outside that range fall through to the
        // trial check.
        if (daysToDegrade >= 0 && daysToDegrade <= 60)
        {
            var systemInteraction = (ISystemInteraction?)((IInteractionProvider?)this.ServiceProvider.GetService(typeof(IInteractionProvider)))?
                .GetService(typeof(ISystemInteraction));
            systemInteraction?.Fault(this.ServiceProvider,
                $"'{this.ComponentName}' Will Stop In {daysToDegrade} Days",
                "A date-limited (trial) license is activated.\r\nProduct information follows. " +
                this.GetProductInformation() + "\r\nContext: " + this.GetContextInformation(licenseId));
        }
        else if (license.IsTrial())
        {
            var systemInteraction = (ISystemInteraction?)((IInteractionProvider?)this.ServiceProvider.GetService(typeof(IInteractionProvider)))?
                .GetService(typeof(ISystemInteraction));
            // A trial license more than 60 days from degrading, or with a negative
            // days-to-degrade, only produces a warning.
            systemInteraction?.Warning(this.ServiceProvider,
                "'" + this.ComponentName + "' Running On Trial License",
                "A trial-only license is activated.\r\nProduct information follows. " +
                this.GetProductInformation() + "\r\nContext: " + this.GetContextInformation(licenseId));
        }
    }

    /// <summary>
    /// Notifies subscribers of the <see cref="LicenseInvalid"></see> event that the validity check returned a result
    /// saying that the license is invalid.
    /// </summary>
    protected virtual void OnLicenseInvalid([NotNull] FailureEventArgs failureEventArgs)
    {
        Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));

        // When called from TryCheckLicenseValidity, subscribers run on the checking thread while
        // the licensing lock is held.
        LicenseInvalid?.Invoke(this, failureEventArgs);
    }

    /// <summary>
    /// Notifies subscribers of the <see cref="LicenseValid"></see> event that the validity check returned a result
    /// saying that the license is valid.
    /// </summary>
    protected virtual void OnLicenseValid()
    {
        LicenseValid?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Determines whether the specified option name is relevant in the specified licensing context.
    /// </summary>
    protected virtual bool ValidateOptionName([NotNull] ILicense license, [NotNull] LicensingContext licensingContext,
        [NotNull] string optionName)
    {
        // ValidateOptionExpression checks each option name from OptionExpression against the
        // license's OptionRestrictions field. An override can add context-specific rules.
        Always.RequiresNotNull(license, nameof(license));
        Always.RequiresNotNull(licensingContext, nameof(licensingContext));
        Always.RequiresNotNull(optionName, nameof(optionName));
        Always.Requires(!string.IsNullOrEmpty(optionName), nameof(optionName));

        // Is this option name restricted?
        var optionRestrictions = license.GetMultiStringField("OptionRestrictions");
        return TokenStrings.IsTokenAllowed(optionName, optionRestrictions);
    }


    #endregion

    #region Private Implementation

    /// <summary>
    /// Expands each license into licenseInfo, and a non-empty caller name replaces the empty key of
    /// a caller's own license. Dropped licenses follow their ID with a one-based suffix: ID "A"
    /// with two dropped licenses adds "A(Dropped1)" and "A(Dropped2)".
    /// </summary>
    private void AddLicenseInfoElements([ElementsNotNull] [NotNull] IReadOnlyDictionary<string, ILicense> licenseDictionary,
        [NotNull] string callerName, [NotNull] StringObjectDictionary licenseInfo)
    {
        foreach (var licenseKeyValuePair in licenseDictionary)
        {
            var licenseId = licenseKeyValuePair.Key;
            if (string.IsNullOrEmpty(licenseId))
            {
                licenseId = callerName;
            }

            var license = licenseKeyValuePair.Value;

            AddLicenseInfoElements(licenseId, license, licenseInfo);

            var droppedLicenseList = this.GetDroppedLicenseList(licenseId);
            // A null dropped-license list adds nothing.
            if (droppedLicenseList != null)
            {
                for (var licenseIndex = 0; licenseIndex < droppedLicenseList.Count; licenseIndex++)
                {
                    var droppedLicense = droppedLicenseList[licenseIndex];
                    AddLicenseInfoElements(FormattableString.Invariant($"{licenseId}(Dropped{licenseIndex + 1})"), droppedLicense, licenseInfo);
                }
            }
        }
    }

    /// <summary>
    /// The field kind drives conversion: a FILETIME boxed as ulong becomes a UTC DateTime,
    /// milliseconds boxed as uint become a TimeSpan, and other kinds are copied unchanged. First
    /// throws InvalidOperationException when a field has no matching definition, and the unboxing
    /// casts throw when the boxed type differs.
    /// </summary>
    private static void AddLicenseInfoElements([NotNull] string licenseId, [NotNull] ILicense license,
        [NotNull] StringObjectDictionary licenseInfo)
    {
        var dataFieldDefinitions = license.DataFieldDefinitions;

        foreach (var kvp in license.ValueDictionary)
        {
            var fieldName = kvp.Key;
            var key = LicensingCommon.MakeLicenseInfoKey(licenseId, fieldName);
            var value = kvp.Value;
            switch (dataFieldDefinitions.First(definition => definition.Name == fieldName).Kind)
            {
                case "time/filetime":
                    value = DateTime.FromFileTimeUtc((long)(ulong)value);
                    break;
                case "timespan/ms":
                    value = TimeSpan.FromMilliseconds((int)(uint)value);
                    break;
            }
            licenseInfo.AddNew(key, value);
        }
    }

    /// <summary>
    /// Overload with no inner exception.
    /// </summary>
    [NotNull]
    private static LicensingException CreateLicensingException([NotNull] object instance,
        [LocalizationRequired][NotNull] string message, [NotNull] string errorId)
    {
        return CreateLicensingException(instance, message, errorId, null);
    }

    [NotNull]
    private static LicensingException CreateLicensingException([NotNull] object instance,
        [LocalizationRequired][NotNull] string message, [NotNull] string errorId,
        [CanBeNull] Exception? innerException)
    {
        // The exception records the instance and its runtime type, then gets the given error ID,
        // which callers can match instead of the localized message.
        var licensingException = new LicensingException(instance.GetType(), instance, message, innerException);
        licensingException.SetErrorId(errorId);
        return licensingException;
    }

    /// <summary>
    /// Returns the NET token, so a license whose PlatformRestrictions exclude it fails the platform
    /// check.
    /// </summary>
    [NotNull]
    private static string GetCurrentPlatform()
    {
        return NetPlatform;
    }

    /// <summary>
    /// Returns the license the does not require the caller name.
    /// </summary>
    [NotNull]
    protected static ILicense GetLicense([ElementsNotNull] [NotNull] IReadOnlyDictionary<string, ILicense> licenseDictionary,
        [NotNull] string licenseId)
    {
        // Falls back to the empty key when licenseId is absent, so a caller-specific dictionary,
        // whose only key is empty, still resolves. The indexer throws if neither key exists.
        Always.RequiresAllNotNull(licenseDictionary, nameof(licenseDictionary));
        Always.RequiresNotNull(licenseId, nameof(licenseId));

        // Name property of Licensing attribute is defaulted to null if not specified, since we cannot tell the fact of
        // it being missing from the absent ones.
        var dictionaryKey = licenseDictionary.ContainsKey(licenseId) ? licenseId : string.Empty;
        return licenseDictionary[dictionaryKey];
    }

    /// <summary>
    /// Determines whether the caller name is allowed by the license.
    /// </summary>
    private bool ValidateCallerName([NotNull] ILicense license, [NotNull] string callerName)
    {
        // Is this caller allowed?
        var callerRestrictions = license.GetMultiStringField("CallerRestrictions");

        // Checks the caller name against the license's CallerRestrictions field. IsTokenAllowed
        // decides what an absent or empty field permits.
        return TokenStrings.IsTokenAllowed(callerName, callerRestrictions);
    }

    /// <summary>
    /// Options are joined by "&amp;&amp;", and every part must pass ValidateOptionName.
    /// "A&amp;&amp;B" checks A and then B and stops at the first rejection, while "A&amp;&amp;" or
    /// "A&amp;&amp;&amp;&amp;B" contain an empty part and fail outright.
    /// </summary>
    private bool ValidateOptionExpression([NotNull] ILicense license, [NotNull] LicensingContext licensingContext)
    {
        var optionExpression = this.OptionExpression;

        // Empty option expression = no validation
        if (optionExpression.IsEmpty())
        {
            // An empty expression skips option validation, so the license's OptionRestrictions are
            // not consulted.
            return true;
        }

        var optionNameArray = optionExpression.Split(new[] { "&&" }, StringSplitOptions.None);

        foreach (var optionName in optionNameArray)
        {
            if (string.IsNullOrEmpty(optionName))
            {
                return false;
            }
            if (!this.ValidateOptionName(license, licensingContext, optionName))
            {
                return false;
            }
        }

        // All OK
        return true;
    }

    /// <summary>
    /// Determines whether the license is valid for the specified platform.
    /// </summary>
    private bool ValidatePlatform([NotNull] ILicense license, [NotNull] string platform)
    {
        // Is this platform allowed?
        var platformRestrictions = license.GetMultiStringField("PlatformRestrictions");
        // The same token check as for callers, applied to PlatformRestrictions with the token from
        // GetCurrentPlatform.
        return TokenStrings.IsTokenAllowed(platform, platformRestrictions);
    }

    /// <summary>
    /// Checks validity of the licenses in the specified dictionary.
    /// </summary>
    private (LicensingException? LicensingException, string? ValidLicenseId) CheckLicenseDictionaryValidity(
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, ILicense> licenseDictionary,
        [NotNull] object instance, [NotNull] LicensingContext licensingContext)
    {
        // Tries licenses in the dictionary's enumeration order and returns the first one that
        // passes, together with its ID. Failures are collected with their IDs, and both lists stay
        // null until the first failure, so a null list afterwards means no license was in context.
        List<Exception>? exceptions = null;
        List<string>? exceptionsLicenseIds = null;

        foreach (var licenseKeyValuePair in licenseDictionary)
        {
            var licenseId = licenseKeyValuePair.Key;

            // For no licensing context, every license is considered,
            // otherwise for every licensing context every license is considered,
            // or for every licensing context there is a corresponding license.
            if (string.IsNullOrEmpty(licenseId) || this.LicenseIdIsInContext(licenseId, licensingContext))
            {
                // licenseId is a key of this dictionary, so GetLicense resolves it directly here.
                var license = GetLicense(licenseDictionary, licenseId);
                var licensingException = this.TryCheckLicenseValidity(licenseId, license, instance, licensingContext);
                if (licensingException == null)
                {
                    return (null, licenseId); // The licensing worked.
                }
                exceptions ??= [];
                exceptions.Add(licensingException);
                exceptionsLicenseIds ??= [];
                exceptionsLicenseIds.Add(licenseId);
            }
        }

        if (exceptions == null)
        {
            const string message = "No licenses available for validation in the current licensing context.";
            return (CreateLicensingException(instance, message, "BriviNex.{8258A29A}"), null); // No license available.
        }
        else
        {
            // A single failure is returned unwrapped, so its own message and error ID reach the
            // caller.
            if (exceptions.Count == 1)
            {
                // Return the existing licensing exception itself, don't wrap it
                return ((LicensingException)exceptions[0], null);
            }

            // For example, failures for A and B give the list "A", "B", each ID quoted, and the
            // individual exceptions become the inner aggregate exception.
            var exceptionsLicenseIdsList = string.Join(", ", exceptionsLicenseIds!.Select(s => "\"" + s + "\""));
            var message = string.Format(CultureInfo.CurrentCulture, "No license passed the validity check in the current " +
                "licensing context. Considered licenses were: {0}. The inner exception aggregates the validation results.",
                exceptionsLicenseIdsList);

            var aggregateException = AggregateExceptionUtilities.Create(exceptions);
            var licenseException = CreateLicensingException(instance, message, "BriviNex.{6D902AAB}", aggregateException);
            return (licenseException, null);
        }
    }

    /// <summary>
    /// Defines the registry license store.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private void DefineRegistryLicenseStore([NotNull] LicenseHandler licenseHandler)
    {
        // The registry store is keyed by component name and is added only from DefineLicenseStores
        // on Windows.
        var registryLicenseStore = new RegistryLicenseStore(this.ComponentName);
        licenseHandler.AddLicenseStore(registryLicenseStore);
    }

    /// <summary>
    /// Obtains the mapping of license IDs to licenses, creating a copy for callers having own licenses.
    /// </summary>
    /// <returns>
    /// The returned dictionary will always contain an entry with the empty string as the key
    /// (non-null licenses are assigned to callers that have own licenses).
    /// </returns>
    [NotNull]
    [ElementsNotNull]
    private IReadOnlyDictionary<string, ILicense> ObtainLicenseDictionary([NotNull] string callerName)
    {
        // Assembly licenses can have own licenses for various callers.
        if (!string.IsNullOrEmpty(callerName))
        {
            // A named caller gets a new dictionary on each call, holding at most its own license
            // under the empty key. That license is invoked once and cached under the lock.
            var returnDictionary = new Dictionary<string, ILicense>();
            // Look in the caller licenses first
            ILicense? callerLicense;
            lock (this._serialize)
            {
                if (!this._callerLicenseDictionary.TryGetValue(callerName, out callerLicense))
                {
                    // When InvokeLicense produces null, the null is cached too, so later calls
                    // return an empty dictionary, and the validity check reports that as a failure
                    // to invoke a license.
                    this.InvokeLicense(callerName, this.LicensedEntityInformation, out callerLicense);
                    this._callerLicenseDictionary.AddNew(callerName, callerLicense);
                }
            }
            if (callerLicense != null)
            {
                returnDictionary.AddNew(string.Empty, callerLicense);
            }
            return returnDictionary;
        }
        // With no caller name, the base class's shared license dictionary is returned as it is,
        // without copying.
        return this.LicenseDictionary;
    }

    /// <summary>
    /// Checks the license validity.
    /// </summary>
    [CanBeNull]
    private LicensingException? TryCheckLicenseValidity([NotNull] string licenseId, [NotNull] ILicense license, [NotNull] object instance, [NotNull] LicensingContext licensingContext)
    {
        // Check whether the caller is allowed to run
        var callerName = licensingContext.CallerName;
        // Checks run in a fixed order of caller, platform, option expression and then field
        // values, and the first failure decides the message and error ID. Each message ends with
        // product and context information.
        if (!this.ValidateCallerName(license, callerName))
        {
            return CreateLicensingException(instance,
                string.Format(CultureInfo.CurrentCulture, "Caller \"{1}\" not allowed in license \"{0}\". The license you are running does not allow the attempted usage. Obtain and install proper license to resolve this error.\r\nProduct information follows. {2}\r\nContext: {3}", licenseId, callerName, GetProductInformation(), this.GetContextInformation(licenseId)), "BriviNex.{550CDABA}");
        }

        // Check whether the platform is allowed.
        var platform = GetCurrentPlatform();
        if (!this.ValidatePlatform(license, platform))
        {
            return CreateLicensingException(instance,
                string.Format(CultureInfo.CurrentCulture, "Platform \"{1}\" not allowed in license \"{0}\". The license you are running does not allow use on the current platform. Obtain and install proper license to resolve this error.\r\nProduct information follows. {2}\r\nContext: {3}", licenseId, platform, GetProductInformation(), this.GetContextInformation(licenseId)), "BriviNex.{17DFFEC4}");
        }

        if (!ValidateOptionExpression(license, licensingContext))
        {
            return CreateLicensingException(instance,
                string.Format(CultureInfo.CurrentCulture,
                    "Option not allowed in license \"{0}\". The license you are running does not allow the use of the option invoked. Obtain and install proper license to resolve this error.\r\nProduct information follows. {1}\r\nContext: {2}", licenseId, GetProductInformation(), GetContextInformation(licenseId)), "BriviNex.{1EE1E3E7}");
        }

        // Check the field values
        if (!this.IsInvalidLicense(license, out var fieldNameWhereInvalid))
        {
            // Valid
            return null;
        }

        // Known field names get their own messages, and any other invalid field falls through to
        // the generic message that names it.
        switch (fieldNameWhereInvalid)
        {
            case "DegradeDate":
                return CreateLicensingException(instance,
                    string.Format(CultureInfo.CurrentCulture, "Not allowed to run by the license \"{0}\". You might be running a trial license, and the version of the software you are using is obsolete. To resolve this problem, a) obtain a recent version, or b) ask for an evaluation license key, or c) install a license valid for the current version.\r\nProduct information follows. {1}\r\nContext: {2}", licenseId,  GetProductInformation(), GetContextInformation(licenseId)), "BriviNex.{F60C1B8F}");
            case "RunTimeLimit":
                // The serial number is read as a DWORD and shown as unsigned, or as 0 when the
                // license has no SerialNumber field.
                return CreateLicensingException(instance,
                    string.Format(CultureInfo.CurrentCulture, "Run time is over the limit in license \"{0}\", serial number {1}. The license you are running (most likely trial version) does not provide valid data after certain time period expires. Note that after the component's process is simply restarted, valid data will be provided again. Obtain and install proper license to permanently resolve this error. You can ask for evaluation license key, if you need a longer run time for your tests.\r\nProduct information follows. {2}\r\nContext: {3}", licenseId, license.HasField("SerialNumber") ? (uint)(int)license.GetDWordField("SerialNumber") : 0u, GetProductInformation(), GetContextInformation(licenseId)), "BriviNex.{B46575FF}");
            case "NotAfter":
                return CreateLicensingException(instance,
                    string.Format(CultureInfo.CurrentCulture, "The license \"{0}\" is no longer valid. You might be running with an evaluation license limited by an absolute date that has already passed.\r\nProduct information follows. {1}\r\nContext: {2}", licenseId, GetProductInformation(), GetContextInformation(licenseId)), "BriviNex.{8B1F0D8A}");
        }
        return CreateLicensingException(instance,
            string.Format(CultureInfo.CurrentCulture, "License \"{0}\" is not valid, offending data field is \"{1}\".\r\nProduct information follows. {2}\r\nContext: {3}", licenseId, fieldNameWhereInvalid, GetProductInformation(), this.GetContextInformation(licenseId)), "BriviNex.{337FE05F}");
    }

    /// <summary>
    /// Returns an empty string when there is no dropped-license list. Two dropped licenses give "2
    /// dropped license(s); S/N x, S/N y (release date covered ...)." with the date part only where
    /// ReleaseDateCovered exists, and an empty list gives "0 dropped license(s)."
    /// </summary>
    [NotNull]
    private string GetContextInformation([NotNull] string licenseId)
    {
        var droppedLicenseList = this.GetDroppedLicenseList(licenseId);
        if (droppedLicenseList == null)
        {
            return "";
        }

        // Returns a string that contains the serial number, and, if any, "ReleaseDateCovered" value.
        string DroppedLicenseString(ILicense license)
        {
            var serialNumber = license.GetSerialNumber();
            var result = $"S/N {serialNumber}";
            if (license.HasField("ReleaseDateCovered"))
            {
                // The FILETIME is shown as a UTC short date in the current culture.
                var releaseDate = license.GetFileTimeField("ReleaseDateCovered");
                result += $" (release date covered {DateTime.FromFileTimeUtc(releaseDate):d})";
            }
            return result;
        }

        string result = $"{droppedLicenseList.Count} dropped license(s)";

        if (droppedLicenseList.Count > 0)
        {
            result += "; " + string.Join(", ", droppedLicenseList.Select(license => DroppedLicenseString(license)));
        }

        result += ".";
        return result;
    }

    /// <summary>
    /// The format arguments are out of order: placeholder 2, the version number, comes first in the
    /// text. The %d format on a TimeSpan prints only the whole days, so 30 days and 12 hours shows
    /// as 30.
    /// </summary>
    [NotNull]
    private string GetProductInformation()
    {
        return string.Format(CultureInfo.CurrentCulture,
            "Version number: {2}, component name: \"{0}\", license IDs: \"{1}\", release date: {3:d}, trial validity: {4:%d} days, option expression: \"{5}\".",
            this.ComponentName, string.Join(", ", this.LicenseIds), this.LicensedEntityInformation.VersionNumber,
            DateTime.FromFileTimeUtc(this.LicensedEntityInformation.ReleaseDate), this.TrialValidity,
            this.OptionExpression);
    }

    /// <summary>
    /// Marked as used implicitly. Debug.Assert runs only in debug builds and checks that the lock
    /// object exists.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(this._serialize != null);
    }


    #endregion

    /// <summary>
    /// Mutable cache record for one licensing context. LastCheckTick is set at creation and after
    /// every full check, and a null LicensingException means the last check succeeded.
    /// </summary>
    private class CacheEntry
    {
        public CacheEntry(long lastCheckTick)
        {
            this.LastCheckTick = lastCheckTick;
        }

        public long LastCheckTick { get; set; }

        [CanBeNull]
        public LicensingException? LicensingException { get; set; }
    }
}
