/*
 * Pairs an SDK application instance with the certificate validator used for HTTPS. Both are set
 * once in the constructor and exposed only through read-only getters.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    #region Using Directives

    using JetBrains.Annotations;

    #endregion

    // UAClientEngineRecord.
    internal class UAClientEngineRecord
    {
        /// <summary>
        /// The readonly fields make the record immutable after construction. Callers can rely on
        /// getting the same instance and validator every time they ask.
        /// </summary>
        [NotNull]
        private readonly Opc.Ua.Configuration.ApplicationInstance _sdkApplicationInstance;
        [NotNull]
        private readonly Opc.Ua.CertificateValidator _sdkHttpsCertificateValidator;

        public UAClientEngineRecord([NotNull] Opc.Ua.Configuration.ApplicationInstance sdkApplicationInstance, [NotNull] Opc.Ua.CertificateValidator sdkHttpsCertificateValidator)
        {
            _sdkApplicationInstance = sdkApplicationInstance;
            _sdkHttpsCertificateValidator = sdkHttpsCertificateValidator;
        }

        [NotNull]
        public Opc.Ua.Configuration.ApplicationInstance SdkApplicationInstance { [Pure] get { return _sdkApplicationInstance; } }

        [NotNull]
        public Opc.Ua.CertificateValidator SdkHttpsCertificateValidator { [Pure] get { return _sdkHttpsCertificateValidator; } }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
