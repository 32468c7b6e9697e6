using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// <see cref="UITypeEditor"/> for editing multiline strings.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(false)]
    public class MultilineTextEditor : UITypeEditor
    {
        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        public MultilineTextEditor()
        {
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Read-only flag.
        /// </summary>
        public bool ReadOnly { get; set; }

        #endregion

        #region UITypeEditor Overrides

        /// <summary>
        /// Edits the value of the specified object using the editor style indicated by the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle(System.ComponentModel.ITypeDescriptorContext)"/> method.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="T:System.IServiceProvider"/> that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>
        /// The new value of the object. If the value of the object has not changed, this returns the same object it was passed.
        /// If no editing service is available, <c>null</c> is returned.
        /// </returns>
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [CanBeNull, SecuritySafeCritical]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Access the Property Browser's UITypeEditor editor service.
            if ((context != null) && (context.Instance != null) && (context.PropertyDescriptor != null) && (provider != null))
            {
                // Without the drop-down service no editor can be shown, and null is returned
                // instead of the value.
                IWindowsFormsEditorService editorService = provider.GetService<IWindowsFormsEditorService>();

                // Determine if it's allowed to use the multi-line edit mode.
                if (editorService != null)
                {
                    // Like in other editors in Windows Forms and in some presentation providers,
                    // we assume that the property data type (editable for automatic property grids)
                    // is assignable to the edited type. (For the implementer, this means instead of a
                    // string or other more-correct cast, use the value as string, as casting just verifies
                    // that the type is correct).
                    string valueString = value as string;
                    // Non-string values, including null, are returned unchanged without opening
                    // the drop-down.
                    if (valueString != null)
                    {
                        // A new text box is created for each edit, so EscapePressed always starts
                        // false, and it is disposed once the drop-down has closed.
                        using (MultilineTextBox textBox = new MultilineTextBox())
                        {
                            // We cannot rely on PropertyDescriptor.Attributes(Browsable.No) because it is often not available.
                            textBox.ReadOnly = context.PropertyDescriptor.IsReadOnly || ReadOnly;

                            // Assign the current string.
                            textBox.Text = valueString;

                            // Display the UI.
                            editorService.DropDownControl(textBox);

                            // Verify if the user has canceled the operation.
                            if ((!textBox.EscapePressed) && (!textBox.ReadOnly))
                            {
                                // No, not canceled, editable: Get a new string with the replaced characters.
                                value = textBox.Text;
                            }
                        }
                    }

                    // DropDownControl only returns after the drop-down closes, so the text read
                    // above is final. After Escape, or in a read-only box, the original value
                    // comes back; otherwise the edited text is returned even if identical.
                    return value;
                }
            }

            // This is reached when the context, its instance or descriptor, the provider or the
            // editor service is missing.
            return null;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,System.Object)"/> method.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SecuritySafeCritical]
        public override UITypeEditorEditStyle GetEditStyle([CanBeNull] ITypeDescriptorContext context)
        {
            // We use the drop-down styled editor to wrap the user control in.
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Gets a value indicating whether the drop-down editor can be resized by the user.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        public override bool IsDropDownResizable
        {
            // Lets the user enlarge the drop-down to read long text.
            [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
            [SecuritySafeCritical]
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Specialized text box for <see cref="MultilineTextEditor"/>.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
        private class MultilineTextBox : TextBox
        {
            public MultilineTextBox()
            {
                InitializeComponent();
            }

            private void InitializeComponent()
            {
                BorderStyle = BorderStyle.None;
                Multiline = true;
                ScrollBars = ScrollBars.Both;
            }

            [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
            [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
            [SecuritySafeCritical]
            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Only records Escape and still passes the key on to normal handling, so EditValue
                // can tell a cancel from a normal close.
                if (keyData == Keys.Escape)
                    EscapePressed = true;
                // Do not redefine the <c>DialogResult</c> property, it is really a read-only property implying the button click.
                return base.ProcessDialogKey(keyData);
            }

            [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
                MessageId = "0#")]
            protected override void OnVisibleChanged([NotNull] EventArgs e)
            {
                base.OnVisibleChanged(e);
                // The size is set only once the box is shown, using its current Width and Font.
                // Each wrapped line is counted as 1 to 8 lines.
                if (Visible)
                {
                    // Set the initial size of the control based on the number of lines available in the text.
                    MinimumSize = new Size(0, TextHeight(1, 8));
                }
            }

            /// <summary>
            /// Calculate the height of the current (wrapped) text, based on two min/max constraints. The height
            /// returned will be a minimum of minLines and a maximum of maxLines based on the number of lines containing
            /// text.
            /// </summary>
            /// <param name="minLines">Minimum number of lines tall that this function will return.</param>
            /// <param name="maxLines">Maximum number of lines tall that this function will return.</param>
            /// <returns>The height in pixels of the wrapped text.</returns>
            [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
                MessageId = "System.Windows.Forms.TextRenderer.MeasureText(System.String,System.Drawing.Font)")]
            private int TextHeight(int minLines, int maxLines)
            {
                if (Text == null)
                    return 0;

                // CRLF is normalised first, so a split on '\n' gives one entry per line without a
                // trailing '\r'. A lone '\r' does not count as a break.
                string text = Text.Replace("\r\n", "\n");
                string[] lines = text.Split(new [] { '\n' });
                int linesTotalHeight = 0;
                // The height of one line in the current font; it is the unit used for wrapped
                // lines.
                Size atomicSize = TextRenderer.MeasureText("A", Font);

                foreach (string line in lines)
                {
                    Size size = line == null ? new Size(0, 0) : TextRenderer.MeasureText(line, Font);
                    // A line that fits adds its own height plus one extra line height and is not
                    // clamped to minLines or maxLines.
                    if (size.Width < Width)
                        linesTotalHeight += size.Height + atomicSize.Height;
                    else
                    {
                        int numWordLines = (size.Width * (size.Height / atomicSize.Height)) / Width + 1;
                        if (numWordLines < minLines)
                            numWordLines = minLines;
                        if (numWordLines > maxLines)
                            numWordLines = maxLines;
                        linesTotalHeight += atomicSize.Height * numWordLines;
                    }
                }

                // The total is not clamped, so many short lines can add up past maxLines.
                return linesTotalHeight;
            }

            /// <summary>
            /// True if the user attempted to exit the dialog by pressing the escape key.
            /// </summary>
            public bool EscapePressed { get; private set; }
        }
    }
}
