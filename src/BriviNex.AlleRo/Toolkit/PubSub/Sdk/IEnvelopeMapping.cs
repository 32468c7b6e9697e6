using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IEnvelopeMapping
    {
        /// <summary>
        /// Null return means success and encoded holds the result; otherwise encoded should not be
        /// used.
        /// </summary>
        [CanBeNull]
        Exception? TryEncodeVariant(Variant variant, out string? encoded);

        /// <summary>
        /// Compares two encoded forms by mapping rules instead of string equality; result is valid
        /// only when null is returned.
        /// </summary>
        [CanBeNull]
        Exception? TryEquals([NotNull] string encoded1, [NotNull] string encoded2, out bool result);
    }
}
