/*
 * A Windows Forms dialog that lists exceptions, one row per base message, and opens an
 * ExceptionBox on the chosen one. The Exceptions setter stores the sequence and enables the
 * inspect button only when it holds at least one item. The Load handler fills the list view from
 * that sequence, so Exceptions must be set before the form is shown for rows to appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>Displays a list of exceptions.</summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ErrorListForm : Form
    {
        /// <summary>
        /// Backing store for Exceptions; the constructor and the null check in the setter keep it
        /// non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEnumerable<Exception> _exceptions;

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private ListView errorsListView;

        [NotNull]
        private Button inspectButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorListForm"/> class.
        /// </summary>
        public ErrorListForm()
        {
            this.InitializeComponent();
            // Assigned through the property, not the field, so the inspect button starts out
            // disabled.
            this.Exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>The sequence of exceptions to be displayed on the form.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("The sequence of exceptions to be displayed on the form.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IEnumerable<Exception> Exceptions
        {
            get
            {
                return _exceptions;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _exceptions = value;
                // Any() enumerates the sequence; a lazily evaluated sequence is run again at load
                // and on inspect.
                this.inspectButton.Enabled = _exceptions.Any();
            }
        }

        /// <exclude/>
        protected void ResetExceptions()
        {
            // The Windows Forms designer finds ResetExceptions and ShouldSerializeExceptions by
            // name; this writes the field directly, so inspectButton.Enabled is not touched.
            _exceptions = Enumerable.Empty<Exception>();
        }

        /// <exclude/>
        protected bool ShouldSerializeExceptions()
        {
            // The designer writes Exceptions to code only when it has items.
            return _exceptions.Any();
        }

        #region Event Handling

        private void ErrorListForm_Load(
            [NotNull] object sender,
            // ReSharper disable once UnusedParameter.Local
            [NotNull] EventArgs e)
        {
            // Rows are added in sequence order, so a row's index matches the exception's position
            // in the list later passed to ExceptionBox.
            foreach (Exception exception in this.Exceptions)
            {
                var listViewItem = new ListViewItem(exception.GetBaseMessage());
                this.errorsListView.Items.Add(listViewItem);
            }
        }

        private void inspectButton_Click(
            // ReSharper disable once UnusedParameter.Local
            [NotNull] object sender,
            // ReSharper disable once UnusedParameter.Local
            [NotNull] EventArgs e)
        {
            ListViewItem listViewItem = this.errorsListView.FocusedItem;
            // With no focused row the index falls back to 0, so the first exception is shown.
            int index = listViewItem == null ? 0 : listViewItem.Index;
            ExceptionBox.Show(this.Exceptions.ToList(), Resource1.ErrorListForm_InspectBox_Caption, index);
        }
        #endregion Event Handling

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// closeButton and label1 are locals owned by the Controls collection; closeButton is also
        /// CancelButton, so Escape clicks it and closes the form.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void InitializeComponent()
        {
            this.components = new Container();
            ColumnHeader columnHeader1;
            var resources = new ComponentResourceManager(typeof(ErrorListForm));
            this.errorsListView = new ListView();
            this.inspectButton = new Button();
            columnHeader1 = new ColumnHeader();
            var closeButton = new Button();
            var label1 = new Label();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = DialogResult.OK;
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
            this.errorsListView.Columns.AddRange(new ColumnHeader[] {
                columnHeader1});
            this.errorsListView.FullRowSelect = true;
            this.errorsListView.GridLines = true;
            this.errorsListView.Name = "errorsListView";
            this.errorsListView.UseCompatibleStateImageBehavior = false;
            this.errorsListView.View = View.Details;
            // 
            // inspectButton
            // 
            resources.ApplyResources(this.inspectButton, "inspectButton");
            this.inspectButton.Name = "inspectButton";
            this.inspectButton.UseVisualStyleBackColor = true;
            this.inspectButton.Click += new EventHandler(this.inspectButton_Click);
            // 
            // ErrorListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = closeButton;
            this.Controls.Add(this.inspectButton);
            this.Controls.Add(closeButton);
            this.Controls.Add(this.errorsListView);
            this.Controls.Add(label1);
            this.Name = "ErrorListForm";
            this.Load += new EventHandler(this.ErrorListForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
