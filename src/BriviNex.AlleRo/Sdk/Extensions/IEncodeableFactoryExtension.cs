/*
 * Declares an extension method on IEncodeableFactory whose body is empty, so calling it leaves the
 * factory unchanged.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class IEncodeableFactoryExtension
    {
        #region Public extension methods

#pragma warning disable IDE0060
        public static void ExtendWithNewTypes([NotNull] this IEncodeableFactory encodeableFactory)
        {
#pragma warning restore IDE0060
        }
        #endregion
    }
#pragma warning restore 1591
}
