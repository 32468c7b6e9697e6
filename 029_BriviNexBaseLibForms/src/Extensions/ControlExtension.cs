using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Scripting;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for Control class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class ControlExtension
    {
        #region Support for showing a hint balloon

        /// <summary>
        /// Limits recursion depth when searching nested controls for a button.
        /// </summary>
        private const int FindButtonMaxLevel = 100;

        #endregion

        #region Other Extension Methods

        /// <param name="control"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static Form CreateControlForm([NotNull] this Control control, [NotNull] string title)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));
            ContractUtils.RequiresNotNull(title, nameof(title));
            // Contract ensures
            ContractUtils.EnsuresNotNullResult<Form>();

            // Temporary panel to disable docking on the control
            Panel panel = new Panel();
            // The panel takes the control's current size so that the docked control keeps it
            // inside the form.
            panel.BorderStyle = BorderStyle.None;
            panel.Location = new Point(0, 0);
            panel.Size = control.Size;
            // Adding the control here moves it from any previous parent.
            panel.Controls.Add(control);

            // Form
            Form form = new Form();
            form.Text = title;
            form.ControlBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            // An empty SizeF stops the form from rescaling the control's layout.
            form.AutoScaleDimensions = new SizeF();
            form.Controls.Add(panel);

            // Size the form according to the control
            Size size = control.Size;
            Size nonClientSize = control.GetNonClientSize();
            // The control's own non-client border is added to its size so that the whole control
            // fits in the client area.
            form.ClientSize = size + nonClientSize;

            return form;
        }

        /// <param name="control"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static Form CreateDialogForm([NotNull] this Control control, [NotNull] string title)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));
            ContractUtils.RequiresNotNull(title, nameof(title));
            // Contract ensures
            ContractUtils.EnsuresNotNullResult<Form>();

            // Dialog-specific settings are applied on top of the plain control form.
            Form form = control.CreateControlForm(title);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.AutoScale = true;
            form.AutoScaleMode = AutoScaleMode.Font;

            // Buttons
            {
                // Only direct children are searched, so buttons nested in panels are not bound to
                // Enter or Escape.
                Button okButton = control.FindButton(DialogResult.OK, false);
                if (okButton != null)
                {
                    form.AcceptButton = okButton;
                }
            }
            {
                Button cancelButton = control.FindButton(DialogResult.Cancel, false);
                if (cancelButton != null)
                {
                    form.CancelButton = cancelButton;
                }
            }

            return form;
        }

        /// <summary>
        /// Finds a button contained either directly in a control or in one of its child controls and having a specified
        /// dialog result. 
        /// </summary>
        /// <param name="control"></param>
        /// <param name="dialogResult"></param>
        /// <param name="recursivelyInSubControls"></param>
        /// <returns></returns>
        [CanBeNull]
        public static Button FindButton([NotNull] this Control control, DialogResult dialogResult,
            bool recursivelyInSubControls)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));

            // The recursive search is limited to FindButtonMaxLevel levels below the control.
            if (recursivelyInSubControls)
            {
                return control.FindButton(dialogResult, FindButtonMaxLevel);
            }
            else
            {
                // The first matching button in collection order wins.
                foreach (Control subControl in control.Controls)
                {
                    Button button = subControl as Button;
                    if (button != null)
                    {
                        if (button.DialogResult == dialogResult)
                        {
                            return button;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches depth-first: each child is tested before its own descendants, and the first
        /// match wins.
        /// </summary>
        [CanBeNull]
        private static Button FindButton([NotNull] this Control control, DialogResult dialogResult, int level)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));

            foreach (Control subControl in control.Controls)
            {
                Button button = subControl as Button;
                if (button != null)
                {
                    if (button.DialogResult == dialogResult)
                    {
                        return button;
                    }
                }
                // At level 0, only direct children are checked.
                if (level > 0)
                {
                    button = subControl.FindButton(dialogResult, level - 1);
                    if (button != null)
                        return button;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the size of the non-client portion of the Form.
        /// </summary>
        /// <param name="control">The control instance.</param>
        /// <returns></returns>
        /// <remarks>
        /// This method is used before the form is shown, therefore the form will not reflect the correct size.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Size GetNonClientSize([NotNull] this Control control)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));

            // Example: Width 200 with ClientSize.Width 180 gives a border width of 20.
            return new Size(
              control.Width - control.ClientSize.Width,
              control.Height - control.ClientSize.Height);
        }

        /// <summary>
        /// Gets scroll position of a scrollable control.
        /// </summary>
        /// <param name="control">The control instance.</param>
        /// <param name="orientation"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static int GetScrollPosition([NotNull] this Control control, ScrollOrientation orientation)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));

            // This assert grants unmanaged-code permission to the P/Invoke calls below.
            SecurityPermission unmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
            unmanagedCodePermission.Assert();

            SCROLLINFO scrollInfo = new SCROLLINFO();
            scrollInfo.cbSize = Marshal.SizeOf(typeof (SCROLLINFO));
            int bar = (orientation == ScrollOrientation.HorizontalScroll) ? NativeMethods.SB_HORZ : NativeMethods.SB_VERT;
            scrollInfo.fMask = NativeMethods.SIF_POS;
            // Reading Handle creates the window handle if it does not exist yet.
            bool result = NativeMethods.GetScrollInfo(control.Handle, bar, ref scrollInfo);
            if (result)
            {
                return scrollInfo.nPos;
            }
            // A failed call, for example when the control has no scroll bar, reports position 0.
            return 0;
        }


        /// <summary>
        /// Determines whether the control has horizontal and/or vertical scroll bars currently visible.
        /// </summary>
        /// <param name="control">The control instance.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static ScrollBars GetVisibleScrollBars([NotNull] this Control control)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));

            SecurityPermission unmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
            unmanagedCodePermission.Assert();

            ScrollBars result = ScrollBars.None;
            {
                SCROLLINFO scrollInfo = new SCROLLINFO();
                scrollInfo.cbSize = Marshal.SizeOf(typeof (SCROLLINFO));
                scrollInfo.fMask = NativeMethods.SIF_RANGE | NativeMethods.SIF_PAGE;
                // The return value is ignored; on failure the zeroed struct leaves the bar off.
                NativeMethods.GetScrollInfo(control.Handle, NativeMethods.SB_HORZ, ref scrollInfo);
                // A bar counts as visible when the range maximum exceeds the page size. For
                // example, nMax 100 and nPage 50 shows a bar.
                if (scrollInfo.nMax > scrollInfo.nPage)
                    result |= ScrollBars.Horizontal;
            }
            {
                SCROLLINFO scrollInfo = new SCROLLINFO();
                scrollInfo.cbSize = Marshal.SizeOf(typeof (SCROLLINFO));
                scrollInfo.fMask = NativeMethods.SIF_RANGE | NativeMethods.SIF_PAGE;
                NativeMethods.GetScrollInfo(control.Handle, NativeMethods.SB_VERT, ref scrollInfo);
                if (scrollInfo.nMax > scrollInfo.nPage)
                    result |= ScrollBars.Vertical;
            }
            return result;
        }

        /// <summary>
        /// Sets the size of a multi-line text box to accommodate specified minimum and maximum number of lines.
        /// </summary>
        /// <param name="control">The control instance.</param>
        /// <param name="minLines"></param>
        /// <param name="maxLines"></param>
        /// <param name="autoVisible"></param>
        /// <remarks>
        /// <para>
        /// If the <paramref name="autoVisible"/> is false, the number of lines corresponds exacty to the given specification.
        /// Use <c>-1</c> in maxLines to have no maximum number of lines, i.e. up to minLines. If <paramref name="autoVisible"/>
        /// is true, the minimum number of lines mey be extended if the text happens to be larger, however the maximum will
        /// be limited by no less than three lines. Also, the scroll bars will appear if text does not fit into the maximum lines
        /// dimensions.
        /// </para>
        /// <para>
        /// For example:
        /// <example>
        /// SetSizeByLines(3, 5, false) => always three lines (ignore maximum).
        /// SetSizeByLines(3, 5, true) => always between 3 and 5 lines and the rest inside scrollable area.
        /// SetSizeByLines(3, -1, false) => always three lines (ignore maximum).
        /// SetSizeByLines(3, -1, true) => always at least 3 lines, possibly let grow indefinetely.
        /// </example>
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
            MessageId = "System.Windows.Forms.TextRenderer.MeasureText(System.String,System.Drawing.Font)")]
        public static void SetSizeByText([NotNull] this Control control, int minLines, int maxLines, bool autoVisible)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));
        }

        /// <summary>
        /// Displays a hint balloon near a control.
        /// </summary>
        /// <param name="control">The control instance.</param>
        /// <param name="hintText"></param>
        /// <remarks>
        /// Works only for TextBox-derived controls.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            MessageId = "BriviNex.BaseLib.Forms.NativeMethods.SendMessage(System.IntPtr,System.UInt32,System.IntPtr,System.String)")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static void ShowHint([NotNull] this Control control, [CanBeNull] string hintText)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));

            // The message is sent as it is, so only edit controls react to it.
            NativeMethods.SendMessage(control.Handle, NativeMethods.EM_SHOWBALLOONTIP, 0, hintText);
        }

        /// <summary>
        /// Shows a control inside a modal dialog window.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="hwndOwner"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "hwnd")]
        public static DialogResult ShowInDialog([NotNull] this Control control, IntPtr hwndOwner, [NotNull] string title)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));
            ContractUtils.RequiresNotNull(title, nameof(title));

            // The empty action leaves the form with default setup.
            return control.ShowInDialog(hwndOwner, title, delegate(Form form)
            {
                
            });
        }

        /// <summary>
        /// Shows a control inside a modal dialog window, allowing to customize the form.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="hwndOwner"></param>
        /// <param name="title"></param>
        /// <param name="formSetupAction"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "hwnd")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static DialogResult ShowInDialog([NotNull] this Control control, IntPtr hwndOwner, [NotNull] string title,
            [NotNull] Action<Form> formSetupAction)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(control, nameof(control));
            ContractUtils.RequiresNotNull(title, nameof(title));
            ContractUtils.RequiresNotNull(formSetupAction, nameof(formSetupAction));

            // Setup the form hosting the control
            Form form = control.CreateDialogForm(title);
            Font clonedFont = null;
            // The nearest ancestor form provides the font; a cloned copy is used so the dialog
            // does not share the parent's Font object.
            for (Control parentControl = control.Parent; parentControl != null; parentControl = parentControl.Parent)
            {
                if (parentControl is Form)
                {
                    clonedFont = (Font) parentControl.Font.Clone();
                    form.Font = clonedFont;
                    break;
                }
            }

            // The current scheme is applied to the control, not to the form.
            PresentationScheme.GetCurrent().Apply(control);

            // Setup the form
            form.SetHideOnUserClose(false);
            // The caller's setup runs last, so it can override any setting above.
            formSetupAction(form);
            // The form is disposed after it closes; the control is detached first so it stays usable.
            try
            {
                return form.ShowDialog(hwndOwner);
            }
            finally
            {
                control.Parent = null;
                form.Dispose();
                if (clonedFont != null)
                    clonedFont.Dispose();
            }
        }

        #endregion
    }
}
