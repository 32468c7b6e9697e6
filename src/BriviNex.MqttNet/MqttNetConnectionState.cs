using BriviNex.BaseLib.Security.Internal;

namespace BriviNex.MqttNet;

/// <summary>
/// Encapsulates the MQTTnet workflow and state.
/// </summary>
public class MqttNetConnectionState
{
    /// <summary>
    /// A server certificate whose validation is being performed, when the certificate validation callback is called.
    /// </summary>
    public ValidateCertificateInput ValidateCertificateInput;
}
