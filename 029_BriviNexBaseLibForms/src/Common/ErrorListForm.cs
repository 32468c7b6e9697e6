using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='ApiDoc.xml' path='doc/class[@name="ErrorListForm"]/*'/>
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class ErrorListForm : Form
    {
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<Exception> _exceptions;

        [CanBeNull]
        private readonly IButtonControl _initialCancelButton;

        private readonly Size _initialMinimumSize;

        private readonly FormStartPosition _initialStartPosition;

        [CanBeNull]
        private readonly string _initialText;

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private ListView errorsListView;

        [NotNull]
        private Button inspectButton;

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.CancelButton"]/*'/>
        [Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [CanBeNull]
        public new IButtonControl CancelButton
        {
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.Exceptions"]/*'/>
        [Description("The sequence of exceptions to be displayed on the form.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IEnumerable<Exception> Exceptions
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<Exception>>();
                return default(IEnumerable<Exception>);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.StartPosition"]/*'/>
        [Localizable(true)]
        [Category("Layout")]
        [Description("Gets or sets the starting position of the form at run time.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new FormStartPosition StartPosition
        {
            get { return base.StartPosition; }
            set { base.StartPosition = value; }
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ResetCancelButton"]/*'/>
        protected void ResetCancelButton()
        {
            CancelButton = _initialCancelButton;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ShouldSerializeCancelButton"]/*'/>
        protected bool ShouldSerializeCancelButton()
        {
            return !ReferenceEquals(CancelButton, _initialCancelButton);
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ResetMinimumSize"]/*'/>
        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ShouldSerializeMinimumSize"]/*'/>
        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ResetStartPosition"]/*'/>
        protected void ResetStartPosition()
        {
            StartPosition = _initialStartPosition;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ShouldSerializeStartPosition"]/*'/>
        protected bool ShouldSerializeStartPosition()
        {
            return StartPosition != _initialStartPosition;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ResetText"]/*'/>
        protected void ResetText()
        {
            Text = _initialText;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ErrorListForm.ShouldSerializeText"]/*'/>
        protected bool ShouldSerializeText()
        {
            return Text != _initialText;
        }

        private void ErrorListForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void inspectButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

#if CONTRACTS_FULL // Contract class invariants

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
// ReSharper disable HeuristicUnreachableCode
// ReSharper disable ConditionIsAlwaysTrueOrFalse
            Contract.Invariant(errorsListView != null);
            Contract.Invariant(inspectButton != null);
// ReSharper restore ConditionIsAlwaysTrueOrFalse
// ReSharper restore HeuristicUnreachableCode
            Contract.Invariant(_exceptions != null);
        }

#endif // Contract class invariants

        private void ResetExceptions()
        {
            _exceptions = Enumerable.Empty<Exception>();
        }

        private bool ShouldSerializeExceptions()
        {
            return _exceptions.Any();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ColumnHeader desCol;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorListForm));
            this.errorsListView = new System.Windows.Forms.ListView();
            this.inspectButton = new System.Windows.Forms.Button();
            desCol = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Button closeButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // columnHeader1
            //
            resources.ApplyResources(desCol, "columnHeader1");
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
            this.errorsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            desCol});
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
