using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Drawing.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="Bitmap"/>.
    /// </summary>
    [ComVisible(false)]
    public static class BitmapExtension
    {
        /// <summary>
        /// Gets transparent color of the bitmap.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Color GetTransparentColor([NotNull] this Bitmap bitmap)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(bitmap, nameof(bitmap));

            // Preconditions
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(
                // ReSharper disable ConditionIsAlwaysTrueOrFalse -- Contracts restore original values, causing trigger
                (bitmap == null) ||
                (bitmap.Height >= 1));
            // ReSharper restore ConditionIsAlwaysTrueOrFalse

            return default(Color);
        }
    }
}
