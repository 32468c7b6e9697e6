using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
/// <summary>
/// Provides methods for printing a <see cref="RichTextBox"/> control.
/// </summary>
internal static class RichTextBoxPrinter
{

    #region Nested types

    /// <summary>
    /// These structures mirror the native rich edit layouts field for field, so the field order
    /// must not change or EM_FORMATRANGE reads the wrong values.
    /// </summary>
    private struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    private struct CHARRANGE
    {
        public int cpMin;
        public int cpMax;
    }

    private struct FORMATRANGE
    {
        public IntPtr hdc;
        public IntPtr hdcTarget;
        public RECT rc;
        public RECT rcPage;
        public CHARRANGE chrg;
    }

    #endregion

    private const int WM_USER = 0x0400;
    /// <summary>
    /// EM_FORMATRANGE is WM_USER + 57, that is 0x0400 + 57 = 0x0439.
    /// </summary>
    private const int EM_FORMATRANGE = WM_USER + 57;

    /// <summary>
    /// Print bounds come in hundredths of an inch while EM_FORMATRANGE expects twips, and one inch
    /// is 1440 twips; for example 100 becomes 1440.
    /// </summary>
    private static int HundredthInchToTwips(int n) => (int)(n * 14.4);

    /// <summary>
    /// Prints a specified range of characters in the specified <see cref="RichTextBox"/> control
    /// using a specified <see cref="PrintPageEventArgs"/>.
    /// </summary>
    /// <param name="controlHandle">The handle of the <see cref="RichTextBox"/> control.</param>
    /// <param name="charFrom">The starting character index. </param>
    /// <param name="charTo">The ending character index.</param>
    /// <param name="e">The associated <see cref="PrintPageEventArgs" />.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BriviNex.BaseLib.Forms.NativeMethods.SendMessage(System.IntPtr,System.Int32,System.Int32,System.IntPtr)")]
    [System.Security.SecurityCritical]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public static int Print(IntPtr controlHandle, int charFrom, int charTo,
        [NotNull] PrintPageEventArgs e)
    {
        if (e.Graphics == null)
            return 0;

        var userMarginBounds = new RECT
        {
            Top = HundredthInchToTwips(e.MarginBounds.Top),
            Bottom = HundredthInchToTwips(e.MarginBounds.Bottom),
            Left = HundredthInchToTwips(e.MarginBounds.Left),
            Right = HundredthInchToTwips(e.MarginBounds.Right)
        };

        var physicalPageBounds = new RECT
        {
            Top = HundredthInchToTwips(e.PageBounds.Top),
            Bottom = HundredthInchToTwips(e.PageBounds.Bottom),
            Left = HundredthInchToTwips(e.PageBounds.Left),
            Right = HundredthInchToTwips(e.PageBounds.Right)
        };

        // The device context must be released before Graphics is used again, which happens after
        // the message is sent.
        var hdc = e.Graphics.GetHdc();

        // The same device context is used for rendering and for measuring.
        var formatRange = new FORMATRANGE
        {
            chrg = {cpMax = charTo, cpMin = charFrom},
            hdc = hdc,
            hdcTarget = hdc,
            rc = userMarginBounds,
            rcPage = physicalPageBounds
        };

        // The structure is copied to unmanaged memory because the message takes a pointer; the
        // buffer is freed right after the synchronous send.
        var formatRangeBuffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(formatRange));
        Marshal.StructureToPtr(formatRange, formatRangeBuffer, false);

        // A wParam of 1 renders the text, not just measures it. The result is the index of the
        // first character that did not fit, so callers can pass it as charFrom for the next page.
        int result = (int)Common.NativeMethods.SendMessage(controlHandle, EM_FORMATRANGE, 1, formatRangeBuffer);

        Marshal.FreeCoTaskMem(formatRangeBuffer);

        e.Graphics.ReleaseHdc(hdc);

        // Sending EM_FORMATRANGE with a null pointer releases the formatting information the
        // control cached.
        Common.NativeMethods.SendMessage(controlHandle, EM_FORMATRANGE, 0, IntPtr.Zero);

        return result;
    }

    /// <summary>
    /// Renders the specified <see cref="RichTextBox"/> control to an <see cref="Image"/>.
    /// </summary>
    /// <param name="control">The control to render.</param>
    /// <param name="width">Width of the image to create, in pixels.</param>
    /// <param name="height">Height of the image to create, in pixels.</param>
    /// <returns>The created image.</returns>
    [CanBeNull]
    [System.Security.SecuritySafeCritical]
    public static Image Print([NotNull] Control control, int width, int height)
    {
        Image image = null;

        try
        {
            image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                // Pixel sizes become hundredths of an inch using the bitmap's resolution; at 96
                // dpi, 960 pixels becomes 1000.
                width = (int) (width*100/image.HorizontalResolution);
                height = (int) (height*100/image.VerticalResolution);

                Rectangle physicalPageBounds = new Rectangle(0, 0, width, height);
                // Margins equal the page, so the text fills the whole image with no border.
                Rectangle userMarginBounds = new Rectangle(0, 0, width, height);

                PrintPageEventArgs args = new PrintPageEventArgs(graphics, physicalPageBounds, userMarginBounds, null);
                if (control.Text != null)
                    Print(control.Handle, 0, control.Text.Length, args);
            }
        }
        catch (Exception)
        {
            // The bitmap is disposed only on failure; on success the caller owns it.
            if (image != null)
                image.Dispose();
            throw;
        }
        return image;
    }
}

} // namespace BriviNex.BaseLib.Forms
