/*
 * Holds Win32 layout structures and the EM_FORMATRANGE message number used to format a range of
 * rich text, plus a conversion from hundredths of an inch to twips. Neither Print overload uses
 * them in the code shown. The page overload checks its event arguments and returns 0; the image
 * overload checks the control and returns null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    internal static class RichTextBoxPrinter
    {
        // ReSharper disable InconsistentNaming
#pragma warning disable SA1310  // Field names must not contain underscore
#pragma warning disable SA1600  // Elements must be documented

        private const int WM_USER = 0x400;
        /// <summary>
        /// This works out to 0x400 + 57, which is 0x439.
        /// </summary>
        private const int EM_FORMATRANGE = WM_USER + 57;

        /// <summary>
        /// The field order left, top, right, bottom matches the native RECT, which is needed for
        /// the struct's layout to match when marshaled.
        /// </summary>
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        private struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }


        /// <summary>
        /// The field order mirrors the native FORMATRANGE; reordering the fields would change the
        /// marshaled layout.
        /// </summary>
        private struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        }

        // ReSharper restore InconsistentNaming

        private static int HundredthInchToTwips(int n)
        {
            // One inch is 1440 twips, so a hundredth of an inch is 14.4 twips. The cast truncates:
            // 100 becomes 1440, and 7 becomes 100.8, then 100.
            return (int)(n * 14.4);
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BriviNex.BaseLib.Forms.Common.NativeMethods.SendMessage(System.IntPtr,System.Int32,System.Int32,System.IntPtr)")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BriviNex.BaseLib.Forms.NativeMethods.SendMessage(System.IntPtr,System.Int32,System.Int32,System.IntPtr)")]
        public static int Print(IntPtr controlHandle, int charFrom, int charTo, [NotNull] PrintPageEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));

            // The return value is always 0.
            return 0;
        }

        [CanBeNull]
        [SecuritySafeCritical]
        public static Image Print([NotNull] Control control, int width, int height)
        {
            ContractUtils.RequiresNotNull(control, nameof(control));

            // The return value is always null.
            return null;
        }
    }
}
