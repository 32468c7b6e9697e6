using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Multi-line string editor for a property grid.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class MultilineTextEditor : UITypeEditor
    {
        #region Public methods

        /// <summary>
        /// Declared explicitly so the security attributes can be applied to the constructor.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public MultilineTextEditor()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Determines whether the value can be edited using this editor.
        /// </summary>
        public bool ReadOnly { get; set; }

        #endregion

        #region Overrides

        /// <inheritdoc />
        [CanBeNull]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
        {
            // Error checking
            if ((context == null) || (context.Instance == null) || (context.PropertyDescriptor == null) || (provider == null))
                return default;

            // Get editor service
            var editorService = provider.GetService<IWindowsFormsEditorService>();
            // Without the editor service no drop-down can be shown, so nothing is returned in
            // place of the value.
            if (editorService == null)
                return default;

            // Only string values are edited; any other value is returned unchanged.
            if (value is string stringValue)
            {
                // Create our "drop down" control, with initial properties
                using var multilineTextBox = new MultilineTextBox();
                // The box is read-only when either the property itself or this editor is
                // read-only.
                multilineTextBox.ReadOnly = context.PropertyDescriptor.IsReadOnly || ReadOnly;
                multilineTextBox.Text = stringValue;
                // Open it as a drop-down window
                editorService.DropDownControl(multilineTextBox);
                // When closed, get changed value from the control

                if (!multilineTextBox.EscapePressed)
                {
                    // Escape and read-only both keep the original value; only an editable box
                    // closed without Escape yields its text.
                    if (!multilineTextBox.ReadOnly)
                    {
                        value = multilineTextBox.Text;
                    }
                }
            }

            // When a string was not edited, the original value is returned so the grid sees no
            // change.
            return value;
        }

        /// <inheritdoc />
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            // The editor always opens as a drop-down below the grid cell.
            return UITypeEditorEditStyle.DropDown;
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        public override bool IsDropDownResizable
        {
            // Lets the user resize the drop-down to fit long text.
            [SecuritySafeCritical]
            [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
            get { return true; }
        }

        #endregion

        #region Helper classes

        /// <summary>
        /// Borderless multi-line box with both scroll bars that remembers whether Escape closed it.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
        private class MultilineTextBox : TextBox
        {
            #region Public Instance Methods

            public MultilineTextBox()
            {
                InitializeComponent();
            }

            #endregion

            #region Private Instance Methods

            private void InitializeComponent()
            {
                BorderStyle = BorderStyle.None;
                Multiline = true;
                ScrollBars = ScrollBars.Both;
            }

            #endregion

            #region Public Instance Properties

            /// <summary>
            /// Escape key was pressed.
            /// </summary>
            public bool EscapePressed { get; private set; }

            #endregion

            #region Overrides

            /// <inheritdoc />
            [SecuritySafeCritical]
            [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
            [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Escape is recorded before the base handling closes the drop-down, so EditValue
                // can discard the edit.
                if (keyData ==Keys.Escape)
                    EscapePressed = true;
                return base.ProcessDialogKey(keyData);
            }

            /// <inheritdoc />
            [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
            protected override void OnVisibleChanged(EventArgs e)
            {
                // The minimum size is reset each time the box is shown, sized for between one and
                // eight lines of the current text.
                base.OnVisibleChanged(e);

                if (Visible)
                    MinimumSize
                        = new Size(0, TextHeight(1, 8));
            }

            #endregion

            #region Helper methods

            /// <summary>
            /// Returns a pixel height for the text, capping wrapped lines to minLines..maxLines;
            /// returns 0 for null text.
            /// </summary>
            [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.TextRenderer.MeasureText(System.String,System.Drawing.Font)")]
            private int TextHeight(int minLines, int maxLines)
            {
                // Calculates height from TextBox text: for multiline textbox
                // minLines - minimum textbox lines number: textbox always has minLins lines, even if its text has less lines.
                // maxLines - maximum lines number, the textbox will have scroll bar if text has more lines.

                if (Text == null)
                    return 0;

                // Split textbox text to text lines
                var textLines = Text.Replace("\r\n", "\n").Split(new[] { '\n' });

                // Calculate height of textbox from number of text lines
                var height = 0;

                // Height of empty line
                var size = TextRenderer.MeasureText("A", Font);

                // Sum up height of all text lines (considering word wrap so each our text line equals to all word wrapped lines)
                foreach (var l in textLines)
                {
                    // Empty lines measure as zero, so they add only the reference line height
                    // below.
                    var sz = string.IsNullOrEmpty(l) ? new Size(0, 0) : TextRenderer.MeasureText(l, Font);

                    // A line narrower than the box adds its own height plus one reference line
                    // height.
                    if (sz.Width < Width)
                    {
                        // The extra reference height gives each short line a spacing margin.
                        height += (sz.Height + size.Height);
                    }
                    else
                    {
                        // Word wrapping
                        var lines = (sz.Width * (sz.Height / size.Height)) / Width + 1;

                        // Only wrapped lines are clamped; short lines are never limited by
                        // maxLines.
                        if (lines < minLines) lines = minLines;
                        if (lines > maxLines) lines = maxLines;
                        
                        // Example: text measured at width 500 in a 200-pixel box with one line of
                        // height gives 500/200+1 = 3 lines, times the reference height.
                        height += (size.Height * lines);
                    }
                }
                // Summed over all lines; the result can exceed maxLines times the line height when
                // many lines are present.
                return height;
            }

            #endregion
        }

        #endregion
    }
}
