using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for Icon class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class IconExtension
    {
        /// <summary>
        /// Converts the Icon instance to a Bitmap instance using a specified size.
        /// </summary>
        /// <param name="icon">The Icon instance.</param>
        /// <param name="size">The desired size.</param>
        /// <returns>A Bitmap instance, representing the Icon instance.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Bitmap ToBitmap([NotNull] this Icon icon, Size size)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(icon, nameof(icon));

            // Contract ensures
            ContractUtils.EnsuresNotNullResult<Bitmap>();

            // The bitmap is returned to the caller, who must dispose it; only the Graphics is
            // disposed here.
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Clearing to transparent keeps the icon's transparent areas.
                graphics.Clear(Color.Transparent);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // The icon is stretched to the full requested size.
                graphics.DrawIcon(icon, new Rectangle(0, 0, size.Width, size.Height));
            }
            return bitmap;
        }
    }
}
