/*
 * Forces the static constructors of the client-side extension and shim types to run when this
 * method is called, instead of on their first use.
 */
namespace BriviNex.EasyOpc.UA.Sdk;

internal static class SdkClientGlobals
{
    /// <summary>
    /// Repeated calls add nothing, because the runtime runs each class constructor at most once.
    /// </summary>
    public static void RunClassConstructors()
    {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.MonitoredItemExtension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.SessionExtension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Shims.SessionShim).TypeHandle);
    }
}
