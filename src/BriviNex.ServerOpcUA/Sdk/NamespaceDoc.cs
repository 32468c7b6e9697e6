/*
 * Holds the namespace placeholder and a hook that runs ServerBaseExtension's static initialization
 * on demand, so that its reflection lookup happens at that point.
 */
using System.Runtime.CompilerServices;
using BriviNex.EasyOpc.UA.Sdk.Extensions;



namespace BriviNex.EasyOpc.UA.Sdk
{

    internal class NamespaceDoc
    {

    }

    internal static class SdkServerGlobals
    {
        public static void RunClassConstructors()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ServerBaseExtension).TypeHandle);
        }
    }
}
