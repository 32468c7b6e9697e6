/*
 * Overwrites the non-public Endpoints property of an OPC UA ServerBase through reflection. The
 * PropertyInfo is resolved once in a static initializer, which SdkServerGlobals can force to run
 * early.
 */
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class ServerBaseExtension
    {
        [NotNull]
        private static readonly PropertyInfo EndpointsPropertyInfo =
            typeof(ServerBase).GetRequiredProperty("Endpoints", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void SetEndpoints([NotNull] this ServerBase serverBase, [CanBeNull] [ItemNotNull] ReadOnlyList<EndpointDescription> endpoints)
        {
            EndpointsPropertyInfo.SetValue(serverBase, endpoints);
        }
    }
}
