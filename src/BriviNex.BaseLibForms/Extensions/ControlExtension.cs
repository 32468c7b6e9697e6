using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Utilities;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for <seealso cref="Control"/>.
    /// </summary>
    [ComVisible(false)]
    public static class ControlExtension
    {
        /// <summary>
        /// Depth limit used by FindDescendantButton for sub-controls; each level below the direct
        /// children uses one unit.
        /// </summary>
        private const int FindButtonMaximumDepth = 100;

        /// <summary>
        /// Message asking a list view for the edit control of the label being edited; sent by
        /// ShowHint.
        /// </summary>
        private const uint LvmGetEditControl = 0x1018;

        private const uint TvmGetEditControl = 0x110F;

        private const uint EmSetCueBanner = 0x1501;

        /// <summary>
        /// Creates a generic form for a <seealso cref="Control"/>.
        /// </summary>
        /// <param name="control">The control to be placed on the form.</param>
        /// <param name="title">The title to be set for the form.</param>
        [NotNull]
        public static Form CreateControlForm([NotNull] this Control control, [NotNull] string title)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));

            return CreateControlForm(control, title, DialogResult.OK);
        }

        /// <summary>
        /// Creates a generic form for a <seealso cref="Control"/>.
        /// </summary>
        /// <param name="control">The control to be placed on the form.</param>
        /// <param name="title">The title to be set for the form.</param>
        /// <param name="defaultResult"> The result to be assumed if no other value is to be calculated.</param>
        [NotNull]
        public static Form CreateControlForm([NotNull] this Control control, [NotNull] string title, DialogResult defaultResult)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));

            // Both searches run on the control before it is placed on the form, so only buttons
            // inside it are found; either may be null.
            Button acceptButton = control.FindDescendantAcceptButton(defaultResult);
            Button cancelButton = control.FindDescendantCancelButton();

            // With a cancel button, Escape goes to it; CloseOnEscapeKey is enabled only when none
            // was found, so Escape still closes the form.
            var controlForm = new Common.KryptonForm2
            {
                AcceptButton = acceptButton,
                CancelButton = cancelButton,
                CloseOnEscapeKey = (cancelButton == null),
                StartPosition = FormStartPosition.CenterParent,
                Text = title
            };

            // Read before the form is resized; border and caption do not change with the resize.
            // Example: form 300x200 with client 284x161 gives 16x39.
            Size ncSize = controlForm.GetNonClientSize();
            // The form changes by the gap between control and client area, so the client area ends
            // up exactly the control's size. Example: control 400x300, client 284x161 grows the
            // form by 116x139.
            Size controlDeltaSize = control.Size - controlForm.ClientSize;
            controlForm.Size += controlDeltaSize;

            // The limits are given for the control, so the non-client size is added to make them
            // form limits.
            controlForm.MinimumSize = control.MinimumSize + ncSize;
            // An empty MaximumSize means unlimited and must stay empty; adding the non-client size
            // would turn it into a small real limit.
            controlForm.MaximumSize = control.MaximumSize.IsEmpty
                ? Size.Empty
                : SizeUtilities.ClampedAdd(control.MaximumSize, ncSize);

            // Docking comes after sizing the form to the control, so filling keeps the initial
            // size and later follows form resizes.
            control.Dock = DockStyle.Fill;
            controlForm.Controls.Add(control);

            // Only an OK result runs validation; if a child fails, closing is cancelled and the
            // dialog stays open. Cancel and other results close without validating.
            controlForm.FormClosing += delegate(object sender, FormClosingEventArgs args)
            {
                if (controlForm.DialogResult == DialogResult.OK)
                {
                    // ReSharper disable once InvertIf
                    if (!controlForm.ValidateChildren())
                    {
                        args.Cancel = true;
                    }
                }
            };

            return controlForm;
        }

        /// <summary>
        /// Creates a dialog form with control <paramref name="title"/> and default result button specified by
        /// <paramref name="defaultResult"/>. The result buttons displayed and have their result values specified
        /// by <paramref name="dialogResults"/>.
        /// </summary>
        [NotNull]
        public static Form CreateDialogForm([NotNull] this Control control, [NotNull] string title,
            [NotNull] IEnumerable<DialogResult> dialogResults, DialogResult defaultResult)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(dialogResults, nameof(dialogResults));

            // Duplicates collapse; only OK and Cancel are looked at, and other results in the list
            // get no button.
            var hashSessionResult = new HashSet<DialogResult>(dialogResults);

            // Instantiate wrapping control
            var dialogControl = new DialogControl
            {
                DisplayCancelButton = hashSessionResult.Contains(DialogResult.Cancel),
                DisplayOkButton = hashSessionResult.Contains(DialogResult.OK)
            };

            dialogControl.Control = control;

            // The form is built around the wrapper, so the accept and cancel searches also see the
            // wrapper's own buttons, and defaultResult picks the accept button among them.
            Form form = dialogControl.CreateControlForm(title, defaultResult);
            // CancelButton is taken from the wrapper directly, replacing whatever the search
            // found.
            form.CancelButton = dialogControl.CancelButtonControl;

            return form;
        }

        /// <summary>
        /// Disables the visual styles.
        /// </summary>
        public static void DisableVisualStyles([NotNull] this Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Reading Handle creates the window if it does not exist yet, so this also works
            // before the control is shown.
            NativeMethods.SetWindowTheme(control.Handle, "", "");
        }

        /// <summary>
        /// Finds ancestor container control.
        /// </summary>
        [CanBeNull]
        public static ContainerControl FindAncestorContainerControl([NotNull] this Control control)
        {
            // Returns the control itself when it is a ContainerControl.
            return
                (ContainerControl) FindAncestorControl(Always.PassThroughNonNull(control, nameof(control)),
                    c => c is ContainerControl);
        }

        /// <summary>
        /// Finds ancestor control.
        /// </summary>
        [CanBeNull]
        public static Control FindAncestorControl([NotNull] this Control control,
            [NotNull] Predicate<Control> predicate)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(predicate, nameof(predicate));

            // The control itself is tested first, so a match on the starting control wins over any
            // parent.
            do
            {
                if (predicate(control))
                    return control;

                control = control.Parent;
            } while (control != null);

            return null;
        }

        /// <summary>
        /// Finds ancestor or owning control.
        /// </summary>
        [CanBeNull]
        public static Control FindAncestorOrOwningControl([NotNull] this Control control,
            [NotNull] Predicate<Control> predicate)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(predicate, nameof(predicate));

            do
            {
                if (predicate(control))
                    return control;

                // A top-level form has no parent, so the walk continues through its owner; this
                // lets a lookup from an owned dialog reach the owner's chain. It ends at a form
                // with neither.
                control = control.Parent ?? (control as Form)?.Owner;
            } while (control != null);

            return null;
        }

        /// <summary>
        /// Finds descendant button having the lowest TabOrder with DialogResult property set to the specified
        /// <paramref name="defaultResult"/>.
        /// </summary>
        [CanBeNull]
        public static Button FindDescendantAcceptButton([NotNull] this Control control, DialogResult defaultResult)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Unlike FindDescendantButton, the control itself is never tested, and the depth is
            // unbounded.
            return (Button) FindDescendantControl(control, c => c is Button button && button.DialogResult == defaultResult);
        }

        /// <summary>
        /// Finds descendant button having the lowest TabOrder with DialogResult property set to the specified value.
        /// </summary>
        [CanBeNull]
        public static Button FindDescendantButton([NotNull] this Control control, DialogResult dialogResult,
            bool recursivelyInSubControls)
        {
            Always.RequiresNotNull(control, nameof(control));

            // The control itself counts as a match here.
            if (IsButtonWithDialogResult(control))
            {
                return (Button) control;
            }

            // Depth 0 limits the search to direct children.
            return (Button) FindDescendantControl(control, IsButtonWithDialogResult,
                recursivelyInSubControls ? FindButtonMaximumDepth : 0);

            bool IsButtonWithDialogResult(Control c) => c is Button button && button.DialogResult == dialogResult;
        }

        /// <summary>
        /// Finds descendant button having the lowest TabOrder with DialogResult property set to
        /// <seealso cref="DialogResult.Cancel"/>
        /// </summary>
        [CanBeNull]
        public static Button FindDescendantCancelButton([NotNull] this Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            return (Button) FindDescendantControl(control, c => c is Button button && button.DialogResult == DialogResult.Cancel);
        }

        /// <summary>
        /// Finds a descendant <see cref="Control"/> that satisfies a specified condition.
        /// </summary>
        [CanBeNull]
        public static Control FindDescendantControl([NotNull] this Control control, [NotNull] Predicate<Control> predicate)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(predicate, nameof(predicate));

            // Int32.MaxValue makes the depth limit unreachable in practice, so the whole tree is
            // searched.
            return control.FindDescendantControl(predicate, Int32.MaxValue);
        }

        /// <summary>
        /// Finds a descendant <see cref="Control"/> that satisfies a specified condition.
        /// </summary>
        [CanBeNull]
        public static Control FindDescendantControl([NotNull] this Control control, [NotNull] Predicate<Control> predicate,
            int maximumDepth)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(predicate, nameof(predicate));
            // Negative depth is rejected; 0 means direct children only.
            Always.Requires<ArgumentOutOfRangeException>(maximumDepth >= 0, nameof(maximumDepth));

            // All direct children are tested before any is descended into, so a direct child wins
            // over a deeper match. Order is the Controls collection order.
            Control local = control.Controls.Cast<Control>().FirstOrDefault(c => predicate(c));

            if (local != null)
            {
                return local;
            }

            if (maximumDepth == 0)
            {
                return null;
            }

            // Example: depth 1 tests children and grandchildren; the recursive calls receive 0 and
            // stop there.
            maximumDepth--;

            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (object item in control.Controls)
            {
                // The whole subtree of one child is searched before moving to the next child.
                local = FindDescendantControl((Control) item, predicate, maximumDepth);

                if (local != null)
                {
                    return local;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a runtime service provider object for the <paramref name="control"/>.
        /// </summary>
        [CanBeNull]
        public static IServiceProvider FindRuntimeServiceProvider([NotNull] this Control control)
        {
            return
                Always.PassThroughNonNull(control, nameof(control))
                    .FindRuntimeServiceScope()
                    ?.ServiceProvider;
        }

        /// <summary>
        /// Finds a runtime service scope for the <paramref name="control"/>.
        /// </summary>
        [CanBeNull]
        public static IServiceScope FindRuntimeServiceScope([NotNull] this Control control)
        {
            // First control in the parent and owner chain that implements IServiceScope, including
            // the control itself; null if none.
            return
                (IServiceScope)
                Always.PassThroughNonNull(control, nameof(control)).FindAncestorOrOwningControl(c => c is IServiceScope);
        }

        /// <summary>
        /// Returns the non-client size of the <paramref name="control"/>.
        /// </summary>
        public static Size GetNonClientSize([NotNull] this Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            return control.Size - control.ClientSize;
        }

        /// <summary>
        /// Gets scroll position.
        /// </summary>
        public static int GetScrollPosition([NotNull] this Control control, ScrollOrientation orientation)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Any orientation other than horizontal is treated as vertical.
            bool isVertical = (orientation != ScrollOrientation.HorizontalScroll);

            NativeMethods.SCROLLINFO si = new NativeMethods.SCROLLINFO
            {
                fMask = NativeMethods.ScrollInfoFlags.SIF_POS
            };

            if (NativeMethods.GetScrollInfo(control.Handle, isVertical ? NativeMethods.SB_VERT : NativeMethods.SB_HORZ,
                si))
            {
                return si.nPos;
            }

            // -1 reports that GetScrollInfo failed, not a real position.
            return -1;
        }

        /// <summary>
        /// Gets scroll track position.
        /// </summary>
        public static int GetScrollTrackPosition([NotNull] this Control control, ScrollOrientation orientation)
        {
            Always.RequiresNotNull(control, nameof(control));

            bool isVertical = (orientation != ScrollOrientation.HorizontalScroll);

            // The track position is the thumb position while it is dragged, which can differ from
            // nPos until the drag ends.
            NativeMethods.SCROLLINFO si = new NativeMethods.SCROLLINFO
            {
                fMask = NativeMethods.ScrollInfoFlags.SIF_TRACKPOS
            };

            if (NativeMethods.GetScrollInfo(control.Handle, isVertical ? NativeMethods.SB_VERT : NativeMethods.SB_HORZ,
                si))
            {
                return si.nTrackPos;
            }

            return -1;
        }

        /// <summary>
        /// Gets the set of visible scroll bars.
        /// </summary>
        // See https://stackoverflow.com/questions/463208/detecting-the-presence-of-scrollbars-c-sharp
        public static ScrollBars GetVisibleScrollBars([NotNull] this Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Reads the native window style bits, so the result reflects the window itself, not a
            // ScrollBars property of the control.
            uint style = NativeMethods.GetWindowLong(control.Handle, NativeMethods.GWL_STYLE);
            bool horizontalScrollBestVisible = (style & NativeMethods.WS_HSCROLL) != 0;
            bool verticalScrollBestVisible = (style & NativeMethods.WS_VSCROLL) != 0;
            if (horizontalScrollBestVisible)
            {
                return verticalScrollBestVisible ? ScrollBars.Both : ScrollBars.Horizontal;
            }
            return verticalScrollBestVisible ? ScrollBars.Vertical : ScrollBars.None;
        }

        /// <summary>
        /// Moves the control by a given relative value.
        /// </summary>
        public static void MoveBy([NotNull] this Control control, int dx, int dy)
        {
            Always.RequiresNotNull(control, nameof(control));

            // No bounds check; the location may become negative or leave the parent.
            control.Location = new Point(control.Location.X + dx, control.Location.Y + dy);
        }

        /// <summary>
        /// Sets control size
        /// </summary>
        /// <param name="control">The control</param>
        /// <param name="minLines">Minimum lines shown</param>
        /// <param name="maxLines">Maximum lines shown</param>
        /// <param name="autoVisible">Automatically shows control if visible</param>
        public static void SetSizeByText([NotNull] this Control control, int minLines, int maxLines, bool autoVisible)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Adjust size
            if (autoVisible)
            {
                // With autoVisible, null text hides the control and leaves its size unchanged.
                if (control.Text == null)
                {
                    control.Visible = false;
                    return;
                }

                control.Visible = true;
            }

            // Height of one line in the control's font, the unit for all heights below.
            Size oneLine = TextRenderer.MeasureText("A", control.Font);
            Size currLine = control.Text == null ? new Size(0, 0) : TextRenderer.MeasureText(control.Text, control.Font);
            // Text narrower than the control fits on one line: height is that line plus one extra
            // line; minLines and maxLines are not applied here.
            if (currLine.Width < control.Width)
            {
                control.Height = currLine.Height + oneLine.Height;
                return;
            }

            // Text width times its line count, divided by control width, gives wrapped lines, plus
            // two spare. Example: text 500x15, line height 15, control width 200 gives 500*1/200+2
            // = 4 lines. Integer division rounds down.
            int lineCount = currLine.Width * (currLine.Height / oneLine.Height) / control.Width + 2;
            if (lineCount < minLines)
                lineCount = minLines;
            if (lineCount > maxLines)
                lineCount = maxLines;

            // The count lies between minLines and maxLines; if minLines exceeds maxLines, maxLines
            // wins.
            control.Height = oneLine.Height * lineCount;
        }

        /// <summary>
        /// Shows a cue banner hint in the edit control of a ListView or TreeView, or in the control itself otherwise.
        /// </summary>
        public static void ShowHint([NotNull] this Control control, [CanBeNull] string hintText)
        {
            Always.RequiresNotNull(control, nameof(control));

            IntPtr editHandle;
            // ReSharper disable once InvertIf
            if (control is ListView)
            {
                // A list view has an edit control only while a label is being edited; otherwise
                // the handle is zero and no hint is set.
                editHandle = NativeMethods.SendMessage(control.Handle, LvmGetEditControl,
                    IntPtr.Zero, IntPtr.Zero);
            }
            else if (control is TreeView)
            {
                editHandle = NativeMethods.SendMessage(control.Handle, TvmGetEditControl,
                    IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // Other controls receive the cue banner on their own window.
                editHandle = control.Handle;
            }

            if (editHandle != IntPtr.Zero)
            {
                // wParam 1 keeps the hint shown while the control has focus; a null hintText is
                // passed on as is.
                NativeMethods.SendMessage(editHandle, EmSetCueBanner, (IntPtr) 1, hintText);
            }
        }

        /// <summary>
        /// Shows the <paramref name="control"/> as part of a form in a dialog with
        /// editor service <paramref name="hwndOwner"/> and <paramref name="title"/>.
        /// </summary>
        public static DialogResult ShowInDialog([NotNull] this Control control,
            [CanBeNull] IWindowsFormsEditorService hwndOwner,
            [NotNull] string title, [NotNull] IEnumerable<DialogResult> dialogResults, DialogResult defaultResult)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(dialogResults, nameof(dialogResults));

            // Passes a setup action that does nothing.
            return control.ShowInDialog(hwndOwner, title, dialogResults, defaultResult, delegate { });
        }

        /// <summary>
        /// Shows the <paramref name="control"/> as part of a form in a dialog with the <paramref name="hwndOwner"/> handle,
        /// title <paramref name="title"/>, dialog result buttons provided by <paramref name="dialogResults"/>,
        /// and default result button specified by<paramref name="defaultResult"/>.
        /// </summary>
        public static DialogResult ShowInDialog([NotNull] this Control control, IntPtr hwndOwner,
            [NotNull] string title, [NotNull] IEnumerable<DialogResult> dialogResults, DialogResult defaultResult,
            [NotNull] Action<Form> formSetupAction)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(dialogResults, nameof(dialogResults));
            Always.RequiresNotNull(formSetupAction, nameof(formSetupAction));

            using Form form = control.CreateDialogForm(title, dialogResults, defaultResult);
            // The setup action runs after the form is built and before it is shown, so it can
            // override anything set on it.
            formSetupAction(form);
            return form.ShowDialog(hwndOwner);
        }

        /// <summary>
        /// Shows the <paramref name="control"/> as part of a form in a dialog with the <paramref name="owner"/> window,
        /// title <paramref name="title"/>, dialog result buttons provided by <paramref name="dialogResults"/>,
        /// and default result button specified by<paramref name="defaultResult"/>.
        /// </summary>
        public static DialogResult ShowInDialog([NotNull] this Control control, [CanBeNull] IWin32Window owner,
            [NotNull] string title, [NotNull] IEnumerable<DialogResult> dialogResults, DialogResult defaultResult,
            [NotNull] Action<Form> formSetupAction)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(dialogResults, nameof(dialogResults));
            Always.RequiresNotNull(formSetupAction, nameof(formSetupAction));

            using Form form = control.CreateDialogForm(title, dialogResults, defaultResult);
            formSetupAction(form);
            return form.ShowDialog(owner);
        }

        /// <summary>
        /// Shows the <paramref name="control"/> as part of a form in a dialog with
        /// editor service <paramref name="windowsFormsEditorService"/>, title <paramref name="title"/>,
        /// dialog result buttons provided by <paramref name="dialogResults"/>,
        /// and default result button specified by<paramref name="defaultResult"/>.
        /// </summary>
        public static DialogResult ShowInDialog([NotNull] this Control control,
            [CanBeNull] IWindowsFormsEditorService windowsFormsEditorService, [NotNull] string title,
            [NotNull] IEnumerable<DialogResult> dialogResults, DialogResult defaultResult,
            [NotNull] Action<Form> formSetupAction)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(dialogResults, nameof(dialogResults));
            Always.RequiresNotNull(formSetupAction, nameof(formSetupAction));

            // ReSharper disable once InvertIf
            if (windowsFormsEditorService == null)
            {
                // Without an editor service the dialog is shown with no owner window.
                return ShowInDialog(control, (IWin32Window) null, title, dialogResults, defaultResult, formSetupAction);
            }

            using Form form = control.CreateDialogForm(title, dialogResults, defaultResult);
            formSetupAction(form);
            // With a service, the form is shown through it instead of Form.ShowDialog.
            return windowsFormsEditorService.ShowDialog(form);
        }

        /// <summary>
        /// Suspends drawing of the specified control.
        /// </summary>
        public static void SuspendDrawing([NotNull] this Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Must be paired with ResumeDrawing; while suspended the control does not repaint.
            NativeMethods.SendMessage(control.Handle, NativeMethods.WM_SETREDRAW, IntPtr.Zero,
                IntPtr.Zero);
        }

        /// <summary>
        /// Resumes drawing of the specified control and forces redrawing.
        /// </summary>
        public static void ResumeDrawing([NotNull] this Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            NativeMethods.SendMessage(control.Handle, NativeMethods.WM_SETREDRAW, (IntPtr) 1, IntPtr.Zero);
            // Re-enabling redraw does not repaint what changed meanwhile, so Refresh forces it.
            control.Refresh();
        }

        /// <summary>
        /// Makes the <paramref name="control"/> to be kept always to the upper-right of the <paramref name="masterControl"/>,
        /// as the master control is being moved and/or resized.
        /// </summary>
        public static void KeepToUpperRightOf([NotNull] this Control control, [NotNull] Control masterControl)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(masterControl, nameof(masterControl));

            // Shared by the handlers below: disposed stops all work for good, inFixLocation stops
            // re-entry.
            bool disposed = false;
            bool inFixLocation = false;

            void FixLocation()
            {
                if (disposed) return;
                if (inFixLocation) return;
                try
                {
                    // Setting Location raises LocationChanged, which calls FixLocation again; the
                    // flag makes that call a no-op.
                    inFixLocation = true;

                    // Right and Top are in each control's parent coordinates, so alignment holds
                    // only when both share a parent. Example: master Right 500, control Width 120
                    // gives X 380; a control wider than the master's Right is pinned at X 0.
                    var point = new Point(Math.Max(masterControl.Right - control.Width, 0),
                        masterControl.Top);

                    control.Location = point;
                }
                finally
                {
                    inFixLocation = false;
                }
            }

            void OnControlSizeChanged(object sender, EventArgs e)
            {
                FixLocation();
            }

            void OnMasterControlSizeChanged(object sender, EventArgs e)
            {
                FixLocation();
            }

            // Disposing either control detaches every handler from both, so neither keeps the
            // other referenced; the flag makes the second disposal a no-op.
            void OnControlDisposed(object sender, EventArgs e)
            {
                if (disposed) return;
                disposed = true;

                control.SizeChanged -= OnControlSizeChanged;
                control.LocationChanged -= OnControlLocationChanged;
                control.Disposed -= OnControlDisposed;

                masterControl.SizeChanged -= OnMasterControlSizeChanged;
                masterControl.LocationChanged -= OnMasterControlLocationChanged;
                masterControl.Disposed -= OnMasterControlDisposed;
            }

            void OnControlLocationChanged(object sender, EventArgs e)
            {
                FixLocation();
            }

            void OnMasterControlLocationChanged(object sender, EventArgs e)
            {
                FixLocation();
            }

            void OnMasterControlDisposed(object sender, EventArgs e)
            {
                OnControlDisposed(sender, e);
            }

            control.SizeChanged += OnControlSizeChanged;
            control.LocationChanged += OnControlLocationChanged;
            control.Disposed += OnControlDisposed;

            masterControl.SizeChanged += OnMasterControlSizeChanged;
            masterControl.LocationChanged += OnMasterControlLocationChanged;
            masterControl.Disposed += OnMasterControlDisposed;

            // Align once now; the handlers only react to later changes.
            FixLocation();
        }

        /// <summary>
        /// Makes the <paramref name="control"/> height to be always
        /// the <paramref name="masterControl"/> height plus a specified <paramref name="delta"/>,
        /// as the master control is being resized.
        /// </summary>
        public static void KeepHeightOf([NotNull] this Control control, [NotNull] Control masterControl, int delta = 0)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(masterControl, nameof(masterControl));

            bool disposed = false;
            bool inFixHeight = false;

            void FixHeight()
            {
                if (disposed) return;
                if (inFixHeight) return;
                try
                {
                    // Example: master Height 100, delta -4 gives 96; delta may be negative.
                    int controlHeight = masterControl.Height + delta;

                    // ReSharper disable once InvertIf
                    if (control.Height != controlHeight)
                    {
                        // Set only when a change is needed; the Size assignment below raises
                        // SizeChanged, which re-enters FixHeight.
                        inFixHeight = true;

                        // MinimumSize is honored with Size assignment – which is not what we want, would be too complicated
                        // to honor—so we also modify the MinimumSize if necessary.
                        if (!control.MinimumSize.IsEmpty)
                        {
                            var minimumSize = control.MinimumSize;
                            if (minimumSize.Height != controlHeight)
                            {
                                minimumSize = control.MinimumSize;
                                minimumSize.Height = controlHeight;
                                control.MinimumSize = minimumSize;
                            }
                        }

                        // Width is kept; only the height follows the master.
                        control.Size = new Size(control.Width, controlHeight);
                    }
                }
                finally
                {
                    inFixHeight = false;
                }
            }

            void OnControlSizeChanged(object sender, EventArgs e)
            {
                FixHeight();
            }

            void OnMasterControlSizeChanged(object sender, EventArgs e)
            {
                FixHeight();
            }

            void OnControlDisposed(object sender, EventArgs e)
            {
                if (disposed) return;
                disposed = true;

                control.SizeChanged -= OnControlSizeChanged;
                control.Disposed -= OnControlDisposed;

                masterControl.SizeChanged -= OnMasterControlSizeChanged;
                masterControl.Disposed -= OnMasterControlDisposed;
            }

            void OnMasterControlDisposed(object sender, EventArgs e)
            {
                OnControlDisposed(sender, e);
            }

            control.SizeChanged += OnControlSizeChanged;
            control.Disposed += OnControlDisposed;

            masterControl.SizeChanged += OnMasterControlSizeChanged;
            masterControl.Disposed += OnMasterControlDisposed;

            FixHeight();
        }

        /// <summary>
        /// Keeps the <paramref name="control" /> positioned horizontally such that its left edge is aligned
        /// to the left edge of the <paramref name="alignmentControl" />, plus a specified <paramref name="delta" />.
        /// If a <paramref name="parentControl" /> is not <see langword="null" />, its location and visibility
        /// changes also cause the <paramref name="control" /> to be re-positioned.
        /// </summary>
        public static void KeepVertical([NotNull] this Control control, [NotNull] Control alignmentControl,
            [CanBeNull] Control parentControl, int delta)
        {
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(alignmentControl, nameof(alignmentControl));

            bool disposed = false;
            bool inProcessing = false;

            void DoWork()
            {
                // Hidden controls are skipped; alignment is redone through VisibleChanged once
                // both are visible.
                if (disposed) return;
                if (inProcessing) return;
                if (!alignmentControl.Visible) return;
                if (!control.Visible) return;
                if (!alignmentControl.Visible) return;

                try
                {
                    // Screen coordinates are compared, so the two controls may have different
                    // parents.
                    var alignmentControlPoint = alignmentControl.PointToScreen(Point.Empty);
                    var controlPoint = control.PointToScreen(Point.Empty);

                    // ReSharper disable once InvertIf
                    if (alignmentControlPoint.X != controlPoint.X - delta)
                    {
                        inProcessing = true;
                        var newPoint = control.Location;
                        // The screen offset is added to the control's own Location, turning it
                        // into parent coordinates. Example: alignment at screen X 300, control at
                        // 280, delta 10: Location.X grows by 30, putting the control at 310.
                        newPoint.X = control.Location.X + alignmentControlPoint.X - controlPoint.X + delta;
                        control.Location = newPoint;
                    }
                }
                finally
                {
                    inProcessing = false;
                }
            }

            void OnControlVisibleChanged(object sender, EventArgs e)
            {
                DoWork();
            }

            void OnControlLocationChanged(object sender, EventArgs e)
            {
                DoWork();
            }

            void OnControlDisposed(object sender, EventArgs e)
            {
                if (disposed) return;
                disposed = true;

                control.LocationChanged -= OnControlLocationChanged;
                control.VisibleChanged -= OnControlVisibleChanged;
                control.Disposed -= OnControlDisposed;

                alignmentControl.LocationChanged -= OnAlignmentControlLocationChanged;
                alignmentControl.VisibleChanged -= OnAlignmentControlVisibleChanged;
                alignmentControl.Disposed -= OnAlignmentControlDisposed;

                if (!ReferenceEquals(parentControl, null))
                {
                    parentControl.LocationChanged -= OnParentControlLocationChanged;
                    parentControl.VisibleChanged -= OnParentControlVisibleChanged;
                    parentControl.Disposed -= OnParentControlDisposed;
                }
            }

            void OnAlignmentControlLocationChanged(object sender, EventArgs e)
            {
                DoWork();
            }

            void OnAlignmentControlVisibleChanged(object sender, EventArgs e)
            {
                DoWork();
            }

            void OnAlignmentControlDisposed(object sender, EventArgs e)
            {
                OnControlDisposed(sender, e);
            }

            void OnParentControlLocationChanged(object sender, EventArgs e)
            {
                DoWork();
            }

            void OnParentControlVisibleChanged(object sender, EventArgs e)
            {
                DoWork();
            }

            void OnParentControlDisposed(object sender, EventArgs e)
            {
                OnControlDisposed(sender, e);
            }

            control.LocationChanged += OnControlLocationChanged;
            control.VisibleChanged += OnControlVisibleChanged;
            control.Disposed += OnControlDisposed;

            alignmentControl.LocationChanged += OnAlignmentControlLocationChanged;
            alignmentControl.VisibleChanged += OnAlignmentControlVisibleChanged;
            alignmentControl.Disposed += OnAlignmentControlDisposed;

            // The optional parent only adds triggers; its position is not used in the calculation,
            // and its disposal also detaches everything.
            if (!ReferenceEquals(parentControl, null))
            {
                parentControl.LocationChanged += OnParentControlLocationChanged;
                parentControl.VisibleChanged += OnParentControlVisibleChanged;
                parentControl.Disposed += OnParentControlDisposed;
            }

            DoWork();
        }
    }
}
