/*
 * Converts icons to bitmaps at a chosen size, reads an icon's available sizes through IcoInfo, and
 * rescales icons by drawing them onto a new bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Extensions
{

	[ComVisible(false)]
	public static class IconExtension
	{
		[NotNull]
		public static Bitmap ToBitmap([NotNull] this Icon icon, Size size)
		{
			Always.RequiresNotNull(icon, nameof(icon));

			// A new Icon is made at the requested size only when the dimensions differ, and it is
			// disposed in the finally block after its bitmap is taken.
			if (icon.Height != size.Height || icon.Width != size.Width)
			{
				Icon resizedIcon = null;
				try
				{
					resizedIcon = new Icon(icon, size.Width, size.Height);
					return resizedIcon.ToBitmap();
				}
				finally
				{
					resizedIcon?.Dispose();
				}
			}

			return icon.ToBitmap();
		}

		[NotNull]
		public static Size[] GetSizes([NotNull] this Icon icon)
		{
			Always.RequiresNotNull(icon, nameof(icon));

			return IcoInfo.GetSizes(icon);
		}

		[NotNull]
		public static Icon Resize([NotNull] this Icon icon, Size newSize)
		{
			Always.RequiresNotNull(icon, nameof(icon));

			// The icon is drawn stretched to fill the new bitmap with bicubic filtering, so an
			// icon with a different shape is distorted rather than padded.
			var bitmap = new Bitmap(newSize.Width, newSize.Height);
			using (var graphics = Graphics.FromImage(bitmap))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(icon.ToBitmap(), new Rectangle(Point.Empty, newSize));
			}

			// The bitmap's ToIcon returns an icon that owns its handle.
			return bitmap.ToIcon();
		}

	}

}
