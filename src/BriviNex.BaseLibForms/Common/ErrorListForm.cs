/*
 * Shows a dialog that lists one row per exception, using each exception's base message, and has an
 * Inspect button that opens all of them in a multi-exception box. The constructor runs the
 * designer setup first. It then records CancelButton, MinimumSize, StartPosition and Text as the
 * defaults that the Reset/ShouldSerialize pairs compare against. The Exceptions setter enables
 * Inspect only when the sequence has items. The Load handler fills the list from that same
 * sequence, so Exceptions must be assigned before the form is shown for rows to appear.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A form that presents a list of exceptions that occurred.
    /// </summary>
    [ComVisible(false)]
    [Annotations.Designable]
    [DisplayName("Error List Form")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ErrorListForm : Form
    {
        public ErrorListForm()
        {
            this.InitializeComponent();

            // These snapshots are taken after InitializeComponent, so values set there, such as
            // CancelButton being closeButton, count as the unchanged defaults.
            this._initialCancelButton = this.CancelButton;
            this._initialMinimumSize = this.MinimumSize;
            this._initialStartPosition = this.StartPosition;
            this._initialText = this.Text;

            // This assignment goes through the setter, which touches inspectButton, so it must
            // come after InitializeComponent; it leaves Inspect disabled.
            this.Exceptions = Array.Empty<Exception>();
        }

        [Description("The sequence of exceptions to be displayed on the form.")]
        [DisplayName("Exceptions")]
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public System.Collections.Generic.IEnumerable<Exception> Exceptions
        {
            get => this._exceptions;
            set
            {
                // Null is rejected here, in line with the InvalidValue attribute that expects
                // ArgumentNullException.
                Always.RequiresNotNull(value, nameof(value));

                // The sequence is stored as given, not copied. Any(), the Load loop and ToList()
                // in the click handler each enumerate it again, so a lazy sequence is evaluated up
                // to three times.
                this._exceptions = value;
                this.inspectButton.Enabled = this._exceptions.Any();
            }
        }

        [Category("Layout")]
        [Localizable(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets or sets the starting position of the form at run time.")]
        [DisplayName("Start Position")]
        public new FormStartPosition StartPosition
        {
            get => base.StartPosition;
            set => base.StartPosition = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [DisplayName("Cancel Button")]
        [CanBeNull]
        public new IButtonControl CancelButton
        {
            get => base.CancelButton;
            set => base.CancelButton = value;
        }

        #region Value data member manipulation

        protected void ResetCancelButton()
        {
            this.CancelButton = this._initialCancelButton;
        }

        protected bool ShouldSerializeCancelButton()
        {
            // Only a different object counts as a change, because the comparison is by reference.
            return !ReferenceEquals(this.CancelButton, this._initialCancelButton);
        }

        protected void ResetMinimumSize()
        {
            this.MinimumSize = this._initialMinimumSize;
        }

        protected bool ShouldSerializeMinimumSize()
        {
            return this.MinimumSize != this._initialMinimumSize;
        }

        protected void ResetStartPosition()
        {
            this.StartPosition = this._initialStartPosition;
        }

        protected bool ShouldSerializeStartPosition()
        {
            return this.StartPosition != this._initialStartPosition;
        }

        protected void ResetText()
        {
            this.Text = this._initialText;
        }

        protected bool ShouldSerializeText()
        {
            return this.Text != this._initialText;
        }

        #endregion

        private void ErrorListForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Rows are appended in enumeration order, which lets a row's index line up with the
            // same exception's position in ToList() during the click.
            foreach (var exception in this.Exceptions)
            {
                var listViewItem = new ListViewItem(exception.GetBaseMessage());
                this.errorsListView.Items.Add(listViewItem);
            }
        }

        private void inspectButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // With no focused row the box starts at the first exception. Focusing the third row
            // passes 2.
            var index = this.errorsListView.FocusedItem?.Index ?? 0;
            ExceptionBox.ShowMultiple(this, this.Exceptions.ToList(), Resource1.ErrorListForm_InspectBox_Caption, index);
        }

        #region Invariant checking

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Serialization manipulation

        private void ResetExceptions()
        {
            // This writes the field directly and bypasses the setter, so inspectButton.Enabled
            // keeps whatever value it had before.
            this._exceptions = Array.Empty<Exception>();
        }

        private bool ShouldSerializeExceptions()
        {
            // An empty sequence matches the constructor's default, so Exceptions is serialized
            // only when it holds at least one item.
            return this._exceptions.Any();
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Collections.Generic.IEnumerable<Exception> _exceptions;
        [CanBeNull]
        private readonly IButtonControl _initialCancelButton;
        private readonly Size _initialMinimumSize;
        private readonly FormStartPosition _initialStartPosition;
        [CanBeNull]
        private readonly string _initialText;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer container owns the components created in InitializeComponent, and
                // it is released only on explicit disposal.
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private ListView errorsListView;
        [NotNull]
        private Button inspectButton;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorListForm));
            this.errorsListView = new System.Windows.Forms.ListView();
            this.inspectButton = new System.Windows.Forms.Button();
            var errorMessageColumnHeader = new System.Windows.Forms.ColumnHeader();
            var closeButton = new System.Windows.Forms.Button();
            var label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            resources.ApplyResources(errorMessageColumnHeader, "columnHeader1");
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // errorsListView
            // 
            resources.ApplyResources(this.errorsListView, "errorsListView");
            this.errorsListView.Columns.AddRange(new[] { errorMessageColumnHeader});
            this.errorsListView.FullRowSelect = true;
            this.errorsListView.GridLines = true;
            this.errorsListView.Name = "errorsListView";
            this.errorsListView.UseCompatibleStateImageBehavior = false;
            this.errorsListView.View = System.Windows.Forms.View.Details;
            // 
            // inspectButton
            // 
            resources.ApplyResources(this.inspectButton, "inspectButton");
            this.inspectButton.Name = "inspectButton";
            this.inspectButton.UseVisualStyleBackColor = true;
            this.inspectButton.Click += new System.EventHandler(this.inspectButton_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = closeButton;
            this.Controls.Add(this.inspectButton);
            this.Controls.Add(closeButton);
            this.Controls.Add(this.errorsListView);
            this.Controls.Add(label1);
            this.Name = "ErrorListForm";
            this.Load += new System.EventHandler(this.ErrorListForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
