/*
 * Runs the static constructors of MemoryCache and the core encoder, decoder, application-instance
 * and certificate-validator extension types, in the listed order. Their static initialization
 * therefore happens when this method is called rather than at first use.
 */
namespace BriviNex.EasyOpc.UA.Sdk;

internal static class SdkCoreGlobals
{
    /// <summary>
    /// Each class constructor runs at most once, so repeated calls do nothing further.
    /// </summary>
    public static void RunClassConstructors()
    {
        // If a class constructor throws, RunClassConstructor raises a TypeInitializationException,
        // and the types later in the list are not initialized by this call.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Microsoft.Extensions.Caching.Memory.MemoryCache).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.ApplicationInstanceExtension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.BinaryDecoderExtension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.BinaryEncoderExtension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.CertificateValidatorExtension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.JsonDecoder2Extension).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BriviNex.EasyOpc.UA.Sdk.Extensions.JsonEncoder2Extension).TypeHandle);
    }
}
