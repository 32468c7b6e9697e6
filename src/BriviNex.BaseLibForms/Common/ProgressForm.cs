using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A modal form that runs the <see cref="DoWork"/> handlers on a background thread while it shows their progress,
    /// and closes when they finish: with <see cref="DialogResult.OK"/> when the work completes,
    /// <see cref="DialogResult.Cancel"/> when it is cancelled, and <see cref="DialogResult.Abort"/> when it fails (the
    /// failure is then in <see cref="Result"/>).
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class ProgressForm : Form
    {
        public ProgressForm()
        {
            Text = "Please Wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);

            _messageLabel = new Label { Location = new Point(12, 9), Size = new Size(336, 36), AutoEllipsis = true };
            ProgressBar = new ProgressBar { Location = new Point(12, 48), Size = new Size(336, 18) };
            _cancelButton = new Button { Text = "Cancel", Size = new Size(75, 23), Location = new Point(273, 76) };
            _cancelButton.Click += (sender, e) => RequestCancel();
            Controls.Add(_messageLabel);
            Controls.Add(ProgressBar);
            Controls.Add(_cancelButton);

            _worker.DoWork += (sender, e) => DoWork?.Invoke(this, e);
            _worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Raised (on a background thread) to do the work; a handler can set <see cref="CancelEventArgs.Cancel"/> to
        /// report that the work was cancelled.
        /// </summary>
        public event DoWorkEventHandler DoWork;

        /// <summary>
        /// Raised when the user asks to cancel the work.
        /// </summary>
        public event EventHandler Cancel;

        /// <summary>
        /// Gets the progress bar of the form.
        /// </summary>
        [NotNull]
        public ProgressBar ProgressBar { get; }

        /// <summary>
        /// Gets the outcome of the work, once it has finished; <b>null</b> before.
        /// </summary>
        [CanBeNull]
        public RunWorkerCompletedEventArgs Result { get; private set; }

        /// <summary>
        /// Gets or sets whether the Cancel button is shown.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowCancelButton
        {
            get => _cancelButton.Visible;
            set => _cancelButton.Visible = value;
        }

        /// <summary>
        /// Shows a progress message.
        /// </summary>
        public void SetProgress([CanBeNull] string message)
        {
            _messageLabel.Text = message ?? "";
        }

        /// <summary>
        /// Shows a progress message made of several lines.
        /// </summary>
        public void SetProgress([CanBeNull, ItemCanBeNull] string[] messageLines)
        {
            SetProgress(messageLines == null ? null : string.Join(Environment.NewLine, messageLines));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _worker.RunWorkerAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The form stays until the work has finished.
            if (_worker.IsBusy)
            {
                e.Cancel = true;
                RequestCancel();
            }
            base.OnFormClosing(e);
        }

        private void RequestCancel()
        {
            _cancelButton.Enabled = false;
            Cancel?.Invoke(this, EventArgs.Empty);
        }

        private void Worker_RunWorkerCompleted([NotNull] object sender, [NotNull] RunWorkerCompletedEventArgs e)
        {
            Result = e;
            DialogResult = e.Error != null ? DialogResult.Abort : e.Cancelled ? DialogResult.Cancel : DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _worker.Dispose();
            base.Dispose(disposing);
        }

        [NotNull]
        private readonly BackgroundWorker _worker = new BackgroundWorker();

        [NotNull]
        private readonly Label _messageLabel;

        [NotNull]
        private readonly Button _cancelButton;
    }
}
