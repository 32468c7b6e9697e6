using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Edits string values in a multiline text box shown as a drop-down.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class MultilineTextEditor : FormsUITypeEditor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MultilineTextEditor()
        {
        }

        #region Self-defined properties
        /// <summary>
        /// Gets or sets a value indicating whether the edited text is read-only.
        /// </summary>
        public bool ReadOnly { get; set; }
        #endregion

        /// <summary>
        /// Gets a value indicating whether the drop down dialog can be resized.
        /// </summary>
        /// <value><c>true</c> if this instance is drop down resizable; otherwise, <c>false</c>.</value>
        public override bool IsDropDownResizable
        {
            [SecuritySafeCritical]
            get => true;
        }

        /// <summary>
        /// Edits the specified value using the editor style provided by the <see cref="UITypeEditor.GetEditStyle()"/> method.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> instance that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The new value of the object.</returns>
        [CanBeNull]
        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // All three must be present, otherwise null is returned instead of the original value.
            if ((context?.Instance != null) && (context.PropertyDescriptor != null) && (provider != null))
            {
                IWindowsFormsEditorService edSvc = provider.GetService<IWindowsFormsEditorService>();
                if (edSvc != null)
                {
                    // Non-string values are returned unchanged, with no drop-down shown.
                    string stringValue = value as string;
                    if (stringValue != null)
                    {
                        using (var multilineTextBox = new MultilineTextBox())
                        {
                            // The box is read-only if either the property or this editor says so.
                            multilineTextBox.ReadOnly = context.PropertyDescriptor.IsReadOnly || ReadOnly;
                            multilineTextBox.Text = stringValue;

                            // Blocks until the drop-down closes.
                            edSvc.DropDownControl(multilineTextBox);

                            // Escape discards edits, and a read-only box never writes back, so the
                            // original value is returned in both cases.
                            if ((!multilineTextBox.EscapePressed) && !multilineTextBox.ReadOnly)
                                value = multilineTextBox.Text;
                        }
                    }
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="UITypeEditor.EditValue(IServiceProvider, object)"/> method.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <returns>The editing style supported by the type editor.</returns>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// A multiline-enhanced text box.
        /// </summary>
        private class MultilineTextBox : TextBox
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            public MultilineTextBox()
            {
                // Text box set up for multiline editing with no border and both scroll bars.
                InitializeComponent();
            }

            /// <summary>
            /// Initializes the component.
            /// </summary>
            private void InitializeComponent()
            {
                this.BorderStyle = BorderStyle.None;
                this.Multiline = true;
                ScrollBars = ScrollBars.Both;
            }

            /// <summary>
            /// Gets a value indicating whether the Escape key was pressed.
            /// </summary>
            /// <value><c>true</c> if escape was pressed; otherwise, <c>false</c>.</value>
            public bool EscapePressed { get; private set; }

            /// <summary>
            /// Processes a command key.
            /// </summary>
            /// <param name="keyData">One of the <see cref="Keys"/> values that represents the key to process.</param>
            /// <returns>
            /// <c>true</c> if the keystroke was processed and consumed by the control;
            /// otherwise, <c>false</c> to allow further processing.
            /// </returns>
            [SecuritySafeCritical]
            protected override bool ProcessDialogKey(Keys keyData)
            {
                // The flag is recorded, but the key still goes to the base handler so the
                // drop-down closes as usual.
                if (keyData == Keys.Escape)
                    EscapePressed = true;
                // Returning the base result keeps the normal dialog-key handling.
                return base.ProcessDialogKey(keyData);
            }

            /// <summary>
            /// Raises the <see cref="M:System.Windows.Forms.Control.VisibleChanged"/> event.
            /// </summary>
            /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
            protected override void OnVisibleChanged(EventArgs e)
            {
                base.OnVisibleChanged(e);
                if (Visible)
                {
                    // The height is recomputed every time the box becomes visible, using its
                    // current text and width. A minimum width of 0 leaves the width unconstrained.
                    MinimumSize = new Size(0, TextHeight(1, 8));
                }
            }

            /// <summary>
            /// Returns the height required for showing the current text.
            /// </summary>
            /// <param name="minLines">Minimum number of lines; used if the text is short.</param>
            /// <param name="maxLines">Maximum number of lines; used if the control would otherwise be too high.</param>
            /// <returns>The calculated text height, in pixels.</returns>
            private int TextHeight(int minLines, int maxLines)
            {
                // Empty text gives zero height.
                if (Text == null)
                    return 0;

                // Get all lines, split at the natural line feeds
                var lines = Text.Replace("\r\n", "\n").Split('\n');

                // Add the height of all lines
                int result = 0;
                // The height of a single "A" serves as the reference line height.
                var onelineSize = TextRenderer.MeasureText("A", Font);
                foreach (var oneline in lines)
                {
                    // Empty lines measure zero, so each adds just one reference line height.
                    var onelineActSize = string.IsNullOrEmpty(oneline) ? new Size(0, 0) : TextRenderer.MeasureText(oneline, Font);
                    // If this line is not too long for the Width ...
                    if (onelineActSize.Width < Width)
                    {
                        // ... count this as one added line.
                        result += onelineActSize.Height + onelineSize.Height;
                    }
                    else
                    {
                        // Count how many lines this actually occupies.
                        var actualLineCount = ((onelineActSize.Width) * (onelineActSize.Height / onelineSize.Height) / Width) + 1;
                        if (actualLineCount < minLines)
                            actualLineCount = minLines;
                        if (actualLineCount > maxLines)
                            actualLineCount = maxLines;
                        // Wrapped lines are counted in reference line heights, not in their
                        // measured height.
                        result += onelineSize.Height * actualLineCount;
                    }
                }
                // We are done.
                return result;
            }
        }
    }
}
