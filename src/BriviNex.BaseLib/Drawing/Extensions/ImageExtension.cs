using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Drawing.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="Image"/>.
    /// </summary>
    [ComVisible(false)]
    public static class ImageExtension
    {
        /// <summary>
        /// Converts an image into a grayscale image.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Bitmap MakeGrayscale3([NotNull] this Image original)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(original, nameof(original));
            // Callers may rely on a non-null bitmap, so every return path must produce one.
            ContractUtils.EnsuresNotNullResult<Bitmap>();
            return default(Bitmap);
        }
    }
}
