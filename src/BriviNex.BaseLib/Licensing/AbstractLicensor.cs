using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Licensing
{

/// --------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Abstract class for licensing components.
/// </summary>
/// <remarks>
/// Derived classes can assume that any above-specified methods will have no impact on the locks of the
/// other side (if any), this object will use; therefore, lock-free implementation always suffices.
/// In other words, if a locking condition is caused by a cause originating within such above-specified method,
/// then this condition will also appear in the single-threaded execution with the same inputs. The implication is
/// that if the derived class uses locks, then those locks should only be used for internal operations and when
/// always released at the end of above-specified methods.
/// </remarks>
/// <threadsafety static="true" instance="false"/>
/// --------------------------------------------------------------------------------------------------------------------
[ComVisible(false)]
[Designable(false)]
public abstract class AbstractLicensor : DisposableObject, ILicensor
{
    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Number of license instance objects that currently requested licensor utilization.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public int RequestCount { get { return _requestCount; } }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// String used as a base for the secret key generation.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [InvalidValue(null, typeof(ArgumentNullException))]
// ReSharper disable MemberCanBeProtected.Global
    public string SecretBase
// ReSharper restore MemberCanBeProtected.Global
    {
        // Starts as a non-null value, so the invariant holds before the setter is ever used.
        get { return _secretBase; }
        set
        {
            // Null is rejected here, so ObjectInvariant's rule that the secret base is never null
            // always holds.
            Always.RequiresNotNull(value, nameof(value));

            _secretBase = value;
        }
    }


    #region Methods

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Makes a license, i.e, "fills" this object with license data, based on the provided parameters.
    /// </summary>
    /// <param name="parameters">Array of bytes designating license parameters</param>
    /// <param name="license">Object on which to operate.</param>
    /// <returns>True for success, false otherwise.</returns>
    /// <remarks>
    /// Presumes 'this' object is empty (NOT in use).
    /// 'license' is assumed to be empty and will be "filled" with license data.
    /// </remarks>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    [Throws(typeof(ObjectDisposedException))]
    public abstract bool MakeLicense(byte[] parameters, ILicense license);


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Verifies the specified license.
    /// </summary>
    /// <param name="license">Object on which to operate.</param>
    /// <param name="parameters">License parameter array filled on exit if successful.</param>
    /// <returns>True if the verification was successful, false otherwise.</returns>
    /// <remarks>
    /// Presumes 'license' is full, i.e., license data is already inside.
    /// 'this' object and 'parameters' will contain license decrypted data.
    /// </remarks>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    [Throws(typeof(ObjectDisposedException))]
    public abstract bool VerifyLicense(ILicense license, out byte[] parameters);


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Releases the licensor component from utilization.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [Throws(typeof(ObjectDisposedException))]
    public void Release()
    {
        // A Release without a matching successful Request fails here, so the request count never
        // goes below zero.
        Always.RequiresState(RequestCount >= 1);
        DisposeGuard(() =>
        {
            // Only the transition from 1 to 0 calls Unprepare, so nested requests share one
            // Prepare/Unprepare pair.
            _requestCount--;
            if (_requestCount == 0) Unprepare();
        });
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Request the licensor component for utilization.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [Throws(typeof(ObjectDisposedException))]
    public bool Request()
    {
        // The count is never negative because Release checks before decrementing.
        Always.RequiresState(RequestCount >= 0);
        return DisposeGuard(() =>
        {
            // Prepare runs only on the transition from 0 to 1. If it fails, the count stays at 0,
            // so the next Request tries Prepare again.
            bool result = (_requestCount == 0) ? Prepare() : true;
            // The count rises only on success. A caller whose Request returned false must not call
            // Release, or the check in Release fails.
            if (result) _requestCount++;
            return result;
        });
    }

    #endregion

    #region Protected methods

    #region Running state changes

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Prepares the licensing component for making/verifying licenses.
    /// This method gets called before the first request is made.
    /// </summary>
    /// <returns>True for success; false if unsuccessful.</returns>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    protected abstract bool Prepare();


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Prepares the component for shutdown (disposal). This method gets called after the last
    /// request has been released.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    protected abstract void Unprepare();

    #endregion

    #endregion

    #region Private methods

    /// <summary>
    /// Invariant: the secret base is never null. The field initializer and the setter's null check
    /// keep it so.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
// ReSharper disable InvocationIsSkipped
        Contract.Invariant(_secretBase != null);
// ReSharper restore InvocationIsSkipped
    }

    #endregion

    #region Constructors and destructors
    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    protected AbstractLicensor()
    {
    }
    #endregion
    #region Run-time state
    /// <summary>
    /// Number of the requests since object creation. It is non-zero if the subject object is requested for licensing.
    /// </summary>
    private int _requestCount;

    /// <summary>
    /// This string will be used for seeding a secret number used in licensing. 
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _secretBase = "";
    #endregion
}

}
