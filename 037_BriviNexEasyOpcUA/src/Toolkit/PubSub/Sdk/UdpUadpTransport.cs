using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Security;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Implements the UDP transport using the UADP transport protocol.
    /// </summary>
    [DisplayName("UDP UADP Transport")]
    internal class UdpUadpTransport: UadpTransport
    {
        #region Public constants

        /// <summary>
        /// Contains value of the "PreferIpv6" connection property when one is not specified in the network connection setting.
        /// </summary>
        public const bool DefaultPreferIpv6 = false;

        /// <summary>
        /// Specifies name of a connection property that governs
        /// whether name resolution should prefer IPv6 to IPv4 if it cannot be determined otherwise.
        /// Default is <see cref="DefaultPreferIpv6"/>
        /// that specifies preference of IPv4.
        /// The property value type is <see cref="bool"/>.
        /// </summary>
        public const string PreferIpv6PropertyName = "PreferIpv6";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="securityMethodsProvider"></param>
        /// <param name="securityKeyProviderControl"></param>
        /// <param name="dataTypeSchemaHeader"></param>
        /// <param name="pubSubConnectionData"></param>
        /// <param name="publishedDataSetDataCollection"></param>
        public UdpUadpTransport([NotNull] ITiming timing, [NotNull] ISecurityMethodsProvider securityMethodsProvider,
             [NotNull] ISecurityKeyProviderControl securityKeyProviderControl, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection)
            : base(Check.PassThroughNonNull(timing, nameof(timing)),
                  Check.PassThroughNonNull(securityMethodsProvider, nameof(securityMethodsProvider)),
                  Check.PassThroughNonNull(securityKeyProviderControl, nameof(securityKeyProviderControl)),
                  Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                  Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                  Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)))
        {
        }

        #endregion

        #region Super class overrides

        /// <summary>
        /// Gets the assembly-qualified name of the default message channel type.
        /// </summary>
        protected override string DefaultMessageChannelTypeName =>
            typeof(UdpClientMessageChannel).AssemblyQualifiedName ?? "";

        /// <summary>
        /// Determines the arguments for constructing the message channel.
        /// </summary>
        /// <param name="interfaceName"> Interface name.</param>
        /// <param name="urlString">  Url.</param>
        /// <param name="transportSettings"> Transport settings.</param>
        /// <param name="connectionPropertyMap"> Connection property map.</param>
        protected override ValueResult<object?[]?> GetMessageChannelConstructorArguments(string interfaceName, string urlString,
            DatagramConnectionTransportDataType transportSettings, PropertyMap connectionPropertyMap)
        {
            // A URL that fails to parse, has a scheme other than opc.udp, or cannot be resolved,
            // fails channel construction with that failure.
            var resolveUrlResult = ResolveUrlString(urlString, connectionPropertyMap);
            if (!resolveUrlResult.Succeeded)
                return ValueResult.FromFailed<object?[]?>(resolveUrlResult);
            var (address, port) = resolveUrlResult.Value;
            var ipEndPoint = new IPEndPoint(address, port);

            // For a multicast address the group to join is the address itself; unicast gets a null
            // list.
            List<IPAddress>? multicastInterfaceList = null;
            if (address.IsMulticast())
                multicastInterfaceList = new List<IPAddress> { address };

            // Receiving and sending are enabled only for the directions that have a sink or a
            // source.
            var allowReceive = DataSink != null;
            var allowSend = DataSource != null;

            // The order of these arguments must match the message channel constructor parameter
            // order.
            return ValueResult.Success<object?[]?>(new object?[] { interfaceName, ipEndPoint, multicastInterfaceList, allowReceive, allowSend });
        }

        /// <summary>
        /// Resolves the URL string into a network address and port.
        /// Called from <see cref="GetMessageChannelConstructorArguments"/>
        /// to obtain them as part of the message channel constructor arguments.
        /// </summary>
        /// <param name="urlString"> Url string.</param>
        /// <param name="connectionPropertyMap"> Connection property map.</param>
        [NotNull]
        protected virtual ValueResult<(IPAddress Address, int Port)> ResolveUrlString([NotNull] string urlString, [NotNull] PropertyMap connectionPropertyMap)
        {
            // Used when the URL names no port; Uri.Port is -1 only when the scheme has no known
            // default and no port is given.
            var defaultPort = 4840;

            var result = UriUtilities.TryNew(urlString, out var uri);
            if (result != null)
                return ValueResult.Failure<(IPAddress Address, int Port)>(result);

            if (!uri.HasScheme("opc.udp"))
            {
                var exception = new CustomException($"OPC-UA UDP UADP transport: The scheme in the URL (\"{uri}\") is not as expected (\"{"opc.udp"}\").");
                return ValueResult.Failure<(IPAddress Address, int Port)>(exception);
            }

            // The property is looked up under this namespace; when it is absent IPv4 is preferred.
            var preferIpv6 = connectionPropertyMap.GetBooleanWithDefault("http://brivinex.com/OpcUA/PubSub", PreferIpv6PropertyName, DefaultPreferIpv6);

            {
                // DnsSafeHost strips IPv6 brackets, and HostNameType tells whether the host is a
                // literal address or a DNS name to resolve.
                var resolveResult = IPAddressUtilities.TryResolve(uri.DnsSafeHost, uri.HostNameType, preferIpv6, out var ipAddress);
                if (resolveResult != null)
                    return ValueResult.Failure<(IPAddress Address, int Port)>(resolveResult);
                if (uri.Port != -1)
                    defaultPort = uri.Port;

                return ValueResult.Success((Address: ipAddress, Port: defaultPort));
            }
        }

        #endregion
    }
}
