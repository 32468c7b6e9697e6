using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Implements basic functionality for ILicensor interface.
    /// </summary>
    [ComVisible(false)]
    public abstract class AbstractLicensor : System.IDisposable, ILicensor
    {
        #region Construction

        /// <summary>
        /// General constructor. Should be called by all the derived classes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractLicensor()
        {
            // Starts as an empty string so the secret is never null; the call goes through the
            // virtual setter.
            SecretBase = "";
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AbstractLicensor()
        {
            // The finalizer passes false so only unmanaged cleanup would run.
            Dispose(false);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// IDisposable interface implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        public void Dispose()
        {
            // Finalization is suppressed inside Dispose(bool) rather than here.
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// Flag if the object was disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Counts successful requests; it never goes below zero.
        /// </summary>
        private int _requestCount;

        /// <summary>
        /// Gets the number of licence instances found valid
        /// </summary>
        public int RequestCount
        {
            get
            {
                return _requestCount;
            }
        }

        #region ILicensor Members

        /// <summary>
        /// Verifies the license using an application-specific secret.
        /// </summary>
        /// <param name="license">The license to verify</param>
        /// <param name="parameters">The verification algorithm parameters</param>
        /// <returns>True if the license is valid, false otherwise</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public abstract bool VerifyLicense(ILicense license, out byte[] parameters);

        /// <summary>
        /// Gets or sets the application-specific secret.
        /// Has an empty string ("") by default.
        /// </summary>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public string SecretBase { get; set; }

        /// <summary>
        /// Requests for new license instance.
        /// </summary>
        /// <returns>True if the license is valid, false otherwise</returns>
        public bool Request()
        {
            // Only the first request runs Prepare; later ones succeed without checking again. A
            // failed first Prepare leaves the count at 0, so the next request tries again.
            bool valid = _requestCount == 0 ? Prepare() : true;
            // The counter is not guarded against threads, so two concurrent first requests can
            // both run Prepare.
            if (valid) _requestCount++;
            return valid;
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Prepires the license access. Child class should override it to specify access operations.
        /// </summary>
        protected abstract bool Prepare();

        /// <summary>
        /// Unprepires the license access. Child class should override it to specify access operations.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unprepare")]
        protected abstract void Unprepare();

        /// <summary>
        /// Destructor implementation. 
        /// </summary>
        /// <param name="disposing">False if called from GC</param>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!_disposed)
            {
                // Note disposing has been done.
                _disposed = true;

                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Suppress finalization
                    System.GC.SuppressFinalize(this);
                }
            }
        }

        #endregion

        /// <summary>
        /// Code Contracts checks the count invariant after each public method.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The invariant is that the request count is never negative.
            System.Diagnostics.Contracts.Contract.Invariant(_requestCount >= 0);
        }
    }
}
