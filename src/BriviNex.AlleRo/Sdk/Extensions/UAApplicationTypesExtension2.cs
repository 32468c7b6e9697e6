using System;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.BaseLib.Extensions.Internal;
// ReSharper disable CheckNamespace
// ReSharper disable once UnusedType.Global
namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions for UAApplicationTypes.
    /// </summary>
    internal static class UAApplicationTypesExtension2
    {
        /// <summary>
        /// Returns the enumeration constant that is equivalent to the specified application type.
        /// </summary>
        public static ApplicationType ToSdkApplicationType(this UAApplicationTypes applicationType)
        {
            // Only the four single values map; any other value, such as an undefined cast or
            // combined flags, is rejected rather than approximated.
            switch (applicationType)
            {
                case UAApplicationTypes.Server:
                    return ApplicationType.Server;
                case UAApplicationTypes.Client:
                    return ApplicationType.Client;
                case UAApplicationTypes.ClientOrServer:
                    return ApplicationType.ClientAndServer;
                case UAApplicationTypes.DiscoveryServer:
                    return ApplicationType.DiscoveryServer;
                default:
                    // The error id tags this failure so it can be told apart from other argument
                    // errors.
                    throw (new ArgumentException("The specified OPC UA application types do not represent a valid combination.",
                        nameof(applicationType)).SetErrorId("BriviNex.{1607FDD5}"));
            }
        }
    }
}
