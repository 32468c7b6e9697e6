using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Widgets.Licensing
{
    /// <summary>
    /// Provides licenses for controls (for evaluation and full editions).
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LicensingLicenseProvider : System.ComponentModel.LicenseProvider, System.IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingLicenseProvider"/> class that uses the specified
        /// provider of <see cref="ICommonLicensing"/>.
        /// </summary>
        public LicensingLicenseProvider([NotNull] System.Func<ICommonLicensing> getCommonLicensingFunc)
        {
            // Contract
            Always.RequiresNotNull(getCommonLicensingFunc, nameof(getCommonLicensingFunc));

            // The factory is stored but not called here; the first call to GetLicense invokes it,
            // so construction never starts or activates licensing.
            _getCommonLicensingFunc = getCommonLicensingFunc;
        }

        /// <summary>
        /// <i>Overridable.</i>
        /// Returns a new <see cref="T:System.ComponentModel.License"/>, specifying the instance that uses the license and a value that indicates whether a serial number can be obtained.
        /// </summary>
        /// <returns>
        /// If <i>allowExceptions</i> has been set to true and the type passed in has no recognized valid license, then an exception is raised in this method.
        /// If the value of <i>allowExceptions</i> is false and the type has no valid license, this method will recognize a design-time or run-time license context, and depending on the context will return the context-appropriate response.
        /// During design time, the method will return null.
        /// During run time, if there is a recognized license, an instance of the license object is returned. Otherwise, the method will return null.
        /// </returns>
        /// <param name="context" type="System.ComponentModel.LicenseContext">A <see cref="T:System.ComponentModel.LicenseContext"/> that specifies where you can use the licensed object; for example, design time or run time.</param>
        /// <param name="type" type="System.Type">A <see cref="T:System.Type"/> used to get a license via <see cref="T:System.ComponentModel.LicenseManager"/>.</param>
        /// <param name="instance">
        /// An object instantiated from the object type being licensed; or a <b>null</b> <see langword="Nothing"/> value if no instance is created.
        /// This parameter is required. A component can only have a license if it is isntantiated.
        /// If the object is not instantiated the method will raise an exception if no license exists.
        /// </param>
        /// <param name="allowExceptions">
        /// <b>true</b> to cause the method to throw a <see cref="T:System.ComponentModel.LicenseException"/> if no valid license for the type being requested is found; otherwise, false indicating that you do not care if a license for this object type is found via <see cref="M:System.ComponentModel.LicenseManager.CreateWithContext(System.Type,System.ComponentModel.LicenseContext)"/>.
        /// If a license can be found for the type being requested, this parameter is ignored by <see cref="M:System.ComponentModel.LicenseManager.CreateWithContext(System.Type,System.ComponentModel.LicenseContext)"/> and no exception is raised in that method.
        /// Do not raise an exception if this method returns a null reference (<see langword="Nothing"/> in Visual Basic), as this will cause <see cref="M:System.ComponentModel.LicenseManager.CreateWithContext(System.Type,System.ComponentModel.LicenseContext)"/> to raise an exception.
        /// </param>
        [Throws(typeof(System.ArgumentNullException))]
        [Throws(typeof(System.ObjectDisposedException))]
        public override System.ComponentModel.License? GetLicense(
            [NotNull] System.ComponentModel.LicenseContext context, System.Type type, [CanBeNull] object? instance, bool allowExceptions)
        {
            // Contract
            Always.RequiresNotNull(context, nameof(context));
            // The context, type, instance and allowExceptions values are not used to choose the
            // license; every call gets the same cached license.
            Always.RequiresNotNull(type, nameof(type));

            // State
            if (_disposed)
                throw new System.ObjectDisposedException(GetType().Name);

            // Return
            return GetLicense();
        }

        /// <summary>
        /// Performs the task associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup path; suppressing finalization is harmless because the
            // class declares no finalizer.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes this object, releasing the associated resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops, so the cached license is disposed at most once.
            if (!_disposed)
            {
                // Only the explicit Dispose path disposes the cached license; the licensing object
                // itself is not disposed here.
                if (disposing)
                {
                    // Free managed resources
                    _licensingLicense?.Dispose();
                }

                // Free unmanaged resources
                _disposed = true;
            }
        }

        /// <summary>
        /// Returns a <see cref="LicensingLicense"/> based on the providers of common licensing,
        /// activating them if needed.
        /// </summary>
        /// <seealso cref="ICommonLicensing.ActivateLicenses" />
        [NotNull]
        private LicensingLicense GetLicense()
        {
            // Serializes the one-time start, activation and license construction, so concurrent
            // callers never start the same licensing object twice and all receive the same license
            // instance.
            lock (_serialize)
            {
                // Once a licensing object has supplied data, later calls skip the factory and
                // return the cached license; the factory is therefore called at most once per
                // successful build.
                if (_commonLicensing is null)
                {
                    // Get common licensing
                    ICommonLicensing commonLicensing = _getCommonLicensingFunc();

                    // For some reason (maybe an exception thrown in its provider method), the ICommonLicensing object may already exist
                    // in _activatedCommonLicensingSet. So we'll start it and activate only if it does not.
                    if (!_activatedCommonLicensingSet.Contains(commonLicensing))
                    {
                        // Remember we've activated this
                        _activatedCommonLicensingSet.AddNew(commonLicensing);

                        // Start it up
                        commonLicensing.Start();

                        // Have the common licensing needed to activate the licenses
                        commonLicensing.ActivateLicenses();
                    }

                    // By now, we can ask for license information (which possibly have just been activated)
                    var licenseInfo = commonLicensing.GetLicenseInfo(LicensingContext.Empty);

                    // Build the resulting license
                    _licensingLicense = new LicensingLicense(licenseInfo, commonLicensing.LicenseIds);

                    // Remember the common licensing that provided the data; this is to avoid re-getting again
                    _commonLicensing = commonLicensing;
                }
                // Non-null here: either just built above, or built by an earlier call that also
                // set _commonLicensing.
                return _licensingLicense;
            }
        }

        /// <summary>
        /// Invariant constraints checker for the class.
        /// </summary>
        /// <remarks>
        /// There are no invariants checked by this method. All objects that comprise the state are either independent
        /// or too complex to be checked.
        /// </remarks>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Set only after the license has been built, so a failure part-way through leaves it null
        /// and the next call retries.
        /// </summary>
        [CanBeNull]
        private ILicensing _commonLicensing;

        private bool _disposed;

        [NotNull]
        private readonly System.Func<ICommonLicensing> _getCommonLicensingFunc;

        [CanBeNull]
        private LicensingLicense _licensingLicense;

        /// <summary>
        /// Compared by reference, so two distinct licensing objects that compare equal are still
        /// each started and activated; an object is added before Start, so if Start or
        /// ActivateLicenses throws it is not started again on retry.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private readonly System.Collections.Generic.HashSet<ICommonLicensing> _activatedCommonLicensingSet =
            new System.Collections.Generic.HashSet<ICommonLicensing>(ReferenceEqualityComparer<ICommonLicensing>.Default);

        [NotNull]
        private readonly object _serialize = new object();
    }
}
