/*
 * Adds a generic form of IJsonDecoder.ReadEncodeable that supplies the type argument itself.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class IJsonDecoderExtension
    {
        #region Public extension methods

        [CanBeNull]
        public static TEncodeable ReadEncodeable<TEncodeable>([NotNull] this IJsonDecoder jsonDecoder, [CanBeNull] string fieldName) where TEncodeable : IEncodeable
        {
            // The untyped result is cast to TEncodeable, so a decoded object of another type
            // throws InvalidCastException.
            return (TEncodeable) jsonDecoder.ReadEncodeable(fieldName,
                typeof(TEncodeable), null);
        }
        #endregion
    }
#pragma warning restore 1591
}
