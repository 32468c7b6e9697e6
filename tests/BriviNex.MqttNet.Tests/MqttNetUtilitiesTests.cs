using MQTTnet.Client;
using MQTTnet.Formatter;
using BriviNex.MqttNet;
using BriviNex.MqttNet.Utilities;
using Xunit;

namespace BriviNex.MqttNet.Tests
{
    public class MqttNetUtilitiesTests
    {
        [Fact]
        public void ResolvesTcpUrlIntoClientOptions()
        {
            var result = MqttNetUtilities.ResolveMqttClientOptions(new MqttClientConfiguration(),
                "mqtt://user:secret@broker.example:1884/?clientId=fromUrl&version=500", "fromArgument", false, null,
                new MqttNetConnectionState());

            Assert.True(result.Succeeded);
            var options = result.Value;
            var tcpOptions = Assert.IsType<MqttClientTcpOptions>(options.ChannelOptions);
            Assert.Equal("broker.example", tcpOptions.Server);
            Assert.Equal(1884, tcpOptions.Port);
            Assert.False(tcpOptions.TlsOptions.UseTls);
            Assert.Equal("fromUrl", options.ClientId);
            Assert.Equal(MqttProtocolVersion.V500, options.ProtocolVersion);
            Assert.False(options.CleanSession);
            Assert.Equal("user", options.Credentials.GetUserName(options));
        }

        [Fact]
        public void SecureSchemeTurnsTlsOnWithItsDefaultPort()
        {
            var result = MqttNetUtilities.ResolveMqttClientOptions(new MqttClientConfiguration(), "mqtts://broker.example",
                null, false, null, new MqttNetConnectionState());

            Assert.True(result.Succeeded);
            var tcpOptions = Assert.IsType<MqttClientTcpOptions>(result.Value.ChannelOptions);
            Assert.True(tcpOptions.TlsOptions.UseTls);
            Assert.Equal(8883, tcpOptions.Port);
            // Without a client ID, a persistent session is not possible.
            Assert.True(result.Value.CleanSession);
        }

        [Theory]
        [InlineData("mqtt://broker.example/topic", "should be empty")]
        [InlineData("mqtt:broker.example", "host component")]
        public void RefusesUrlWithoutHostOrWithPath(string urlString, string expectedMessagePart)
        {
            var result = MqttNetUtilities.ResolveMqttClientOptions(new MqttClientConfiguration(), urlString, "id", true, null,
                new MqttNetConnectionState());

            Assert.False(result.Succeeded);
            Assert.Contains(expectedMessagePart, result.Exception.Message);
        }
    }
}
