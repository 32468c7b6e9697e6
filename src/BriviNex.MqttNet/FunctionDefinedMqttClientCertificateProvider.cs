using MQTTnet.Client;

namespace BriviNex.MqttNet
{
    /// <summary>
    /// Provides MQTT client certificates by invoking a function.
    /// </summary>
    internal class FunctionDefinedMqttClientCertificateProvider : IMqttClientCertificatesProvider
    {
        /// <summary>
        /// A delegate that is executed by this service instance.
        /// </summary>
        private readonly System.Func<System.Security.Cryptography.X509Certificates.X509CertificateCollection>
            _getCertificatesFunction;

        /// <summary>
        /// Initializes a new instance of the FunctionDefinedMqttClientCertificateProvider class.
        /// </summary>
        /// <param name="getCertificatesFunction">The function that returns the client certificates.</param>
        public FunctionDefinedMqttClientCertificateProvider(
            System.Func<System.Security.Cryptography.X509Certificates.X509CertificateCollection> getCertificatesFunction)
        {
            // The function is stored, not called, so it runs again on every GetCertificates call
            // and each connection attempt sees whatever certificates it returns at that moment. It
            // is taken as given with no check, so a null function here fails only when
            // GetCertificates invokes it.
            _getCertificatesFunction = getCertificatesFunction;
        }

        /// <summary>
        /// Gets the client certificates.
        /// </summary>
        /// <returns>A collection of certificates.</returns>
        public System.Security.Cryptography.X509Certificates.X509CertificateCollection GetCertificates() =>
            _getCertificatesFunction.Invoke();
    }
}
