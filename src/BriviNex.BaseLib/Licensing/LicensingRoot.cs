using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Licensing
{

/// --------------------------------------------------------------------------------------------------------------------
/// <summary>
/// A general licensing and license checking mechanism.
/// </summary>
/// <remarks>
/// Thread safety of individual methods is implemented at a certain level and will be fine-tuned as needed.
/// Be prepared for changes in the thread safety as new versions emerge.
/// Usually, thread safety of non-static methods have guarantees as to not interfering with each other; however, it
/// is not guaranteed that any of these methods are always mutually exclusive with respect to non-static members. 
/// Also, if one needs a longer sequence of calls to be atomic, then one must provide the mutual exclusion by
/// oneself, either by synchronizing the region between the calls, or by using <see cref="SyncRoot"/>.
/// Make sure that an assumed lock is short, since any pending object will block other actions. It is usually
/// safe to call methods that return object's properties, and usually
/// unsafe to call methods that create an object, call events, and create or destroy other objects.
/// Base class provides a thread-safety mandate for the derived classes.
/// </remarks>
/// <threadsafety static="true" instance="false"/>
/// --------------------------------------------------------------------------------------------------------------------
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public class LicensingRoot : Object2
{
    #region Constructors and destructors

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="secretBase">String used as a base for computing a secret key used in licensing.</param>
    /// ----------------------------------------------------------------------------------------------------------------
    public LicensingRoot([NotNull] string secretBase)
    {
        // The secret base must be non-empty; it is passed on to every license handler.
        Always.Requires(!String.IsNullOrEmpty(secretBase),
            "Secret base must be neither null nor empty.");

        SecretBase = secretBase;
    }

    #endregion
    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns whether licensing has already been started.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public bool LicensingStarted { get; private set; }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Licensing base string.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [NotNull]
// ReSharper disable once MemberCanBePrivate.Global
    public string SecretBase { get; }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Invokes the verified license with the specified ID, obtaining the licenses first if needed.
    /// </summary>
    /// <param name="licenseId">ID of the license to invoke.</param>
    /// <param name="licensedEntityInformation">Information about the licensed entity.</param>
    /// <param name="license">The verified license found, or null.</param>
    /// <returns>True if the license was found and invoked successfully; false otherwise.</returns>
    /// ----------------------------------------------------------------------------------------------------------------
    public virtual bool InvokeLicense([NotNull] string licenseId,
        [NotNull] LicensedEntityInformation licensedEntityInformation,
        [CanBeNull] out ILicense license)
    {
        Always.Requires(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
        Always.RequiresNotNull(licensedEntityInformation, nameof(licensedEntityInformation));
        // StartLicensing must have been called first.
        Always.RequiresState(LicensingStarted);

        // Trace API call:
        TraceSources.Licensing.Invoke.SafeTraceInformation(
            "Licensing {0} invoking license ID \"{1}\", {2}", this, licenseId,
            licensedEntityInformation);

        license = null;
        lock (_serialize)
        {
            // Licenses are obtained once, on the first call, for the entity information given
            // then. Later calls with other information use that cached result. A failed handler
            // request leaves the flag unset, so the next call tries again.
            if (!_licensesObtained)
            {
                // first time the licenses are being requested => obtain all of the available licenses
                if (!ObtainLicenses(licensedEntityInformation))
                {
                    TraceSources.Licensing.Invoke.SafeTraceInformation("Licensing {0} could not obtain licenses", this);
                    return false;
                }
            }
            // Find the verified license
            if (!_verifiedLicenseDictionary.TryGetValue(licenseId, out license))
            {
                TraceSources.Licensing.Invoke.SafeTraceInformation(
                    "Licensing {0} has not found verified license ID \"{1}\"", this, licenseId);
                return false;
            }
        }

        // Runs outside the lock.
        return license.Invoke();
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Releases the license.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public virtual void RevokeLicense(
        [CanBeNull] ref ILicense license)
    {
        Always.RequiresNotNull(license, nameof(license));
        Always.RequiresState(LicensingStarted);

        // The caller's variable is nulled so it no longer refers to the revoked license.
        license.Revoke();
        license = null;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Starts the licensing mechanism.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public void StartLicensing()
    {
        Always.RequiresState(! LicensingStarted);

        lock (_serialize)
        {
            LicensingStarted = true;
        }
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Stops the licensing mechanism (dispose of any resources).
    /// </summary>
    /// <remarks>
    /// Any licensed instance objects may become invalid when this method is called.
    /// </remarks>
    /// ----------------------------------------------------------------------------------------------------------------
    public void StopLicensing()
    {
        Always.RequiresState(LicensingStarted);
        lock (_serialize)
        {
            // Clears the cached results of ObtainLicenses.
            _verifiedLicenseDictionary.Clear();
            _droppedLicenseListDictionary.Clear();
            LicensingStarted = false;
        }
    }


    #region Protected methods


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Creates a license handler.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [NotNull]
    protected virtual LicenseHandler CreateLicenseHandler([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        // Every handler gets this object's SecretBase.
        return new LicenseHandler(name, SecretBase);
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Adds built-in licenses to the licensor passed as a parameter.
    /// </summary>
    /// <param name="builtInLicenseStore">Built-in license store to use.</param>
    /// ----------------------------------------------------------------------------------------------------------------
    protected virtual void DefineBuiltInLicenses(
        [NotNull] BuiltInLicenseStore builtInLicenseStore)
    {
        // The base only checks preconditions; overrides add the licenses.
        Always.RequiresNotNull(builtInLicenseStore, nameof(builtInLicenseStore));
        Always.RequiresState(LicensingStarted);
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Makes necessary license handler definitions, such as license stores.
    /// Parameters must already be assigned.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    protected virtual void DefineLicenseStores(
        [NotNull] LicenseHandler licenseHandler)
    {
        Always.RequiresNotNull(licenseHandler, nameof(licenseHandler));
        // Must run before the handler is requested; ObtainLicenses keeps that order.
        Always.Requires(! licenseHandler.Requested, "licenseHandler.Requested");

        Always.RequiresState(LicensingStarted);
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Gets a license list dropped by the license identified by defined by the specified ID.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [ItemNotNull, CanBeNull]
    protected List<ILicense> GetDroppedLicenseList([NotNull] string licenseId)
    {
        // May return null; only IDs seen by ObtainLicenses have entries.
        return _droppedLicenseListDictionary.Find(Always.PassThroughNonNull(licenseId, nameof(licenseId)));
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Obtain and verify licenses. 
    /// </summary>
    /// <returns>True if the license handler could be requested; false otherwise.</returns>
    /// ----------------------------------------------------------------------------------------------------------------
    protected virtual bool ObtainLicenses([NotNull] LicensedEntityInformation licensedEntityInformation)
    {
        Always.RequiresNotNull(licensedEntityInformation, nameof(licensedEntityInformation));
        // Monitor locks are reentrant, so this is safe when InvokeLicense already holds the lock.
        lock (_serialize)
        {
            // Create the instance of the license handlers
            var licenseHandler = CreateLicenseHandler(licensedEntityInformation.ComponentName);

            // Define license stores, handlers, etc.
            DefineLicenseStores(licenseHandler);

            // Make the license handler request all required resources, such as interface numbers.
            if (!licenseHandler.Request())
                return false;

            // Entered only after a successful Request, so the Release in finally always balances
            // it.
            try
            {
                // Let the caller add built-in licenses
                BuiltInLicenseStore builtInLicenseStore = licenseHandler.BuiltInLicenseStore;
                // A handler without a built-in store skips built-in licenses.
                if (builtInLicenseStore != null)
                    DefineBuiltInLicenses(builtInLicenseStore);

                // Loop for all the licenses available
                HashSet<string> licenseIds;
                licenseHandler.QueryAvailableLicenseIDs(out licenseIds);
                foreach (string licenseId in licenseIds)
                    // Store the valid licenses in the dictionary (for faster lookup) and invalid ones in a list
                {
                    List<ILicense> droppedLicenseList;
                    ILicense verifiedLicense;
                    if (licenseHandler.ObtainVerifiedLicense(licenseId,
                        licensedEntityInformation,
                        out droppedLicenseList,
                        out verifiedLicense))
                    {
                        // Only verified licenses are added here, while a dropped list is recorded
                        // for every ID, whether or not it verified.
                        _verifiedLicenseDictionary.AddNew(licenseId, verifiedLicense);
                    }
                    _droppedLicenseListDictionary.AddNew(licenseId, droppedLicenseList);
                }
            }
            finally
            {
                licenseHandler.Release();
                // Set in finally, so an exception part-way through still marks licenses as
                // obtained and keeps the partial results without retrying.
                _licensesObtained = true;
            }
        }
        return true;
    }


    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
// ReSharper disable InvocationIsSkipped
        Contract.Invariant(SecretBase != null);
// ReSharper restore InvocationIsSkipped
    }


    #endregion

    #region Private fields

    [NotNull][ElementsNotNull]
    private readonly Dictionary<string, List<ILicense>> _droppedLicenseListDictionary = new Dictionary<string, List<ILicense>>();
    [NotNull]
    private readonly object _serialize = new object();
    [NotNull][ElementsNotNull]
    private readonly Dictionary<string, ILicense> _verifiedLicenseDictionary = new Dictionary<string, ILicense>();
    private bool _licensesObtained;

    #endregion
}
}
