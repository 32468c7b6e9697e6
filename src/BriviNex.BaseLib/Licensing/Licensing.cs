using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Licensing
{

/// --------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Licensing.
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// --------------------------------------------------------------------------------------------------------------------
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public class Licensing : LicensingRoot, ILicensing
{

    #region Constructors and destructors

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="secretBase">String used as a base for computing a secret key used in licensing.</param>
    /// <param name="componentName">Name of the licensing component to which this instance belongs.</param>
    /// <param name="licenseIds">IDs of licenses required.</param>
    /// <param name="licensedEntityInformation">Collection of information about the entity licenses are to be obtained
    /// for; used to match the license.</param>
    /// ----------------------------------------------------------------------------------------------------------------
    public Licensing([NotNull] string secretBase, [NotNull] string componentName,
        [ItemNotNull][NotNull] IEnumerable<string> licenseIds, [NotNull] LicensedEntityInformation licensedEntityInformation) :
        base(Always.PassThroughNonNull(secretBase, nameof(secretBase)))
    {
        // The base constructor has already checked secretBase; these checks reject empty strings
        // with this class's own messages.
        Always.Requires(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
        Always.Requires(!string.IsNullOrEmpty(componentName), "Licensing component name must be neither null nor empty.");
        Always.RequiresNotNull(licenseIds, nameof(licenseIds));
        Always.RequiresNotNull(licensedEntityInformation, nameof(licensedEntityInformation));

        ComponentName = componentName;
        _licenseIds = new StringSet(licenseIds);
        _licensedEntityInformation = licensedEntityInformation;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="secretBase">String used as a base for computing a secret key used in licensing.</param>
    /// <param name="componentName">Name of the licensing component to which this instance belongs.</param>
    /// <param name="licenseId">ID of the license required.</param>
    /// <param name="licensedEntityInformation">Collection of information about the entity licenses are to be obtained
    /// for; used to match the license.</param>
    /// ----------------------------------------------------------------------------------------------------------------
    public Licensing([NotNull] string secretBase, [NotNull] string componentName,
        [NotNull] string licenseId, [NotNull] LicensedEntityInformation licensedEntityInformation) :
        this(
        Always.PassThroughNonNull(secretBase, nameof(secretBase)),
        Always.PassThroughNonNull(componentName, nameof(componentName)),
        new[] {Always.PassThroughNonNull(licenseId, nameof(licenseId)),},
        Always.PassThroughNonNull(licensedEntityInformation, nameof(licensedEntityInformation)))
    {
        // The chained constructor has already run with these values. The new check is that
        // licenseId is not empty.
        Always.Requires(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
        Always.Requires(!string.IsNullOrEmpty(componentName), "Licensing component name must be neither null nor empty.");
        Always.Requires(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
    }

    #endregion

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Name of the component being controled by this.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [NotNull]
    public string ComponentName { get; }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Gets <see cref="LicensedEntityInformation"/> for the licensed entity.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [NotNull]
    public LicensedEntityInformation LicensedEntityInformation => _licensedEntityInformation;


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns whether licenses are activated, i.e., whether <see cref="ActivateLicenses"/> has successfully
    /// been called and the licenses have not been passivated since.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public bool AreLicensesActivated
    {
        // Activation state is exactly whether the dictionary is set; PassivateLicenses clears it.
        get { return LicenseDictionary != null; }
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Dictionary of IDs and instances of retrieved and verified licenses.
    /// Returns null if licenses were not succesfully retrieved yet.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [CanBeNull]
    [ElementsNotNull]
    public IReadOnlyDictionary<string, ILicense> LicenseDictionary
    {
        [JetBrains.Annotations.Pure]
        get { return _licenseDictionary; }
        // Accepts null (not activated) or a dictionary with no null values.
        private set { _licenseDictionary = Check.PassThroughNullOrAllNonNull(value, nameof(value)); }
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// License identifiers required by the licensed component.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public StringSet LicenseIds => _licenseIds;


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Obtain the licenses and activate the component.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public virtual bool ActivateLicenses()
    {
        // Is the licensing active?
        if (AreLicensesActivated)
            return true;

        var licenseDictionary = new Dictionary<string, ILicense>();

        // Obtain and verify required licenses one by one and store them in the local dictionary
        foreach (string licenseId in LicenseIds)
        {
            ILicense license;
            // InvokeLicense requires LicensingStarted, so Start must be called before
            // ActivateLicenses. IDs whose license cannot be invoked are left out, but activation
            // still succeeds, even with an empty dictionary.
            if (InvokeLicense(licenseId, LicensedEntityInformation, out license))
                licenseDictionary.AddNew(licenseId, license);
        }
        // Stored before the event fires, so handlers see AreLicensesActivated as true.
        LicenseDictionary = licenseDictionary;
        OnLicensesActivated();
        return true;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Check basic validity of the license data, especially the attribute(s) pertaining to the licensed entity.
    /// </summary>
    /// <param name="license">The license to check.</param>
    /// <param name="offendingDataField">Name of the data that made the license invalid.</param>
    /// <returns>True if the data is invalid; false if the data is still not enough to reject the license.</returns>
    /// ----------------------------------------------------------------------------------------------------------------
    public bool IsInvalidLicense(
        [NotNull] ILicense license,
        [CanBeNull] out string offendingDataField)
    {
        Always.RequiresNotNull(license, nameof(license));

        // True means invalid; false only means the data is not enough to reject the license.
        return license.IsInvalid(LicensedEntityInformation, out offendingDataField);
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Makes sure that previously obtained licenses are no more valid.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public virtual void PassivateLicenses()
    {
        // Is the licensing active?
        if (! AreLicensesActivated)
            return;

        // Release all licenses
        RevokeLicenses(LicenseDictionary.Values);
        // Cleared before the event fires, so handlers see AreLicensesActivated as false.
        // RevokeLicense requires LicensingStarted, so passivating after Stop throws.
        LicenseDictionary = null;
        OnLicensesPassivated();
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Starts the licensing engine.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public void Start()
    {
        // Makes the started-check and StartLicensing one step against concurrent Start and Stop
        // calls. StartLicensing would throw if already started.
        lock (_serialize)
        {
            if (! LicensingStarted)
                StartLicensing();
        }
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Stops the licensing engine.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public void Stop()
    {
        lock (_serialize)
        {
            // Checked under the lock because StopLicensing throws when licensing has not started.
            if (LicensingStarted)
                StopLicensing();
        }
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns the name of this licensing component.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public override string ToString()
    {
        // Quoted because this object is formatted into trace messages as {0}.
        return "\"" + ComponentName + "\"";
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Occurs when licensing gets activated (and its licenses loaded and verified).
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [field: NonSerialized]
    public event EventHandler LicensesActivated;


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Occurs after the component has been passivated.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [field: NonSerialized]
    public event EventHandler LicensesPassivated;


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Releases licenses.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    protected void RevokeLicenses(
        [NotNull] IEnumerable<ILicense> licenses)
    {
        Always.RequiresNotNull(licenses, nameof(licenses));

        foreach (ILicense license0 in licenses)
        {
            // Null entries are skipped.
            if (license0 != null)
            {
                // A foreach iteration variable cannot be passed by ref in C#. RevokeLicense nulls
                // only this copy, not the dictionary entry.
                ILicense license = license0; // needed by RevokeLicense
                RevokeLicense(ref license);
            }
        }
    }


    #region Protected fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private readonly LicensedEntityInformation _licensedEntityInformation;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    private IReadOnlyDictionary<string, ILicense> _licenseDictionary;

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// License identifiers required by the licensed component.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private readonly StringSet _licenseIds;

    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
// ReSharper disable InvocationIsSkipped
        Contract.Invariant(SecretBase != null);
        Contract.Invariant(ComponentName != null);
        Contract.Invariant(_licenseIds != null);
        Contract.Invariant(_licensedEntityInformation != null);
    }
// ReSharper restore InvocationIsSkipped


    private void OnLicensesActivated()
    {
        // ?. reads the delegate once, so a handler removed concurrently does not cause a call
        // through null.
        LicensesActivated?.Invoke(this, EventArgs.Empty);
    }


    private void OnLicensesPassivated()
    {
        LicensesPassivated?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Private fields

    /// <summary>
    /// This lock is separate from LicensingRoot's private lock of the same name; it only serializes
    /// Start and Stop.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();

    #endregion

}

}
