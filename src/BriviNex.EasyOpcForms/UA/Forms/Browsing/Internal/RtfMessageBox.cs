using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// A message box whose message is rich text (RTF), shown in a read-only rich text box of the given size.
    /// </summary>
    internal static class RtfMessageBox
    {
        /// <summary>
        /// Shows an informational message box with the given rich text message, and waits until the user closes it.
        /// </summary>
        /// <param name="owner">The owner window, or null.</param>
        /// <param name="clientSize">The size of the message area.</param>
        /// <param name="rtfMessage">The message, in RTF.</param>
        /// <param name="caption">The caption of the box.</param>
        public static void ShowInformation([CanBeNull] IWin32Window owner, Size clientSize, [NotNull] string rtfMessage,
            [NotNull] string caption)
        {
            using (var form = new Form())
            using (var richTextBox = new RichTextBox())
            using (var buttonPanel = new FlowLayoutPanel())
            using (var okButton = new Button())
            {
                form.Text = caption;
                form.Icon = SystemIcons.Information;
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.StartPosition = (owner is null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;

                richTextBox.ReadOnly = true;
                richTextBox.Dock = DockStyle.Fill;
                richTextBox.BorderStyle = BorderStyle.None;
                richTextBox.Rtf = rtfMessage;

                okButton.Text = "OK";
                okButton.DialogResult = DialogResult.OK;
                buttonPanel.FlowDirection = FlowDirection.RightToLeft;
                buttonPanel.Dock = DockStyle.Bottom;
                buttonPanel.AutoSize = true;
                buttonPanel.Controls.Add(okButton);

                form.Controls.Add(richTextBox);
                form.Controls.Add(buttonPanel);
                form.AcceptButton = okButton;
                form.CancelButton = okButton;
                form.ClientSize = new Size(clientSize.Width, clientSize.Height + okButton.Height + 12);

                form.ShowDialog(owner);
            }
        }
    }
}
