using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Utilities;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Forms.Browsing;

namespace BriviNex.EasyOpc.UA.Forms.Design
{
	/// <summary>
	/// Paints an icon next to an OPC-UA element type in property grids (the OPC-UA counterpart of
	/// <see cref="BriviNex.EasyOpc.Forms.Design.OpcElementTypeEditor"/>).
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class UAElementTypeEditor : FormsUITypeEditor
	{
		protected override bool UnsafeGetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		protected override void UnsafePaintValue(PaintValueEventArgs e)
		{
			Always.RequiresNotNull(e, "e");
			Bitmap bitmap = null;
			if (e.Value is UAElementType elementType)
			{
				switch (elementType)
				{
					case UAElementType.Host:
						bitmap = BitmapUtilities.FromIcon(Resources.Host);
						break;
					case UAElementType.Endpoint:
						bitmap = BitmapUtilities.FromIcon(Resources.Wheel);
						break;
					case UAElementType.Node:
						bitmap = BitmapUtilities.FromIcon(Resources.tag_blue);
						break;
					case UAElementType.Attribute:
						bitmap = BitmapUtilities.FromIcon(Resources.attributes_display);
						break;
				}
			}
			// Other values (and None) get the base painting.
			if (bitmap == null || e.Graphics == null)
			{
				base.UnsafePaintValue(e);
				return;
			}
			// A square of the cell's height, centred horizontally.
			Rectangle bounds = e.Bounds;
			bounds = new Rectangle(bounds.Left + (bounds.Width - bounds.Height) / 2, bounds.Top, bounds.Height, bounds.Height);
			bitmap.MakeTransparent();
			e.Graphics.DrawImage(bitmap, bounds);
		}
	}
}
