/*
 * Windows Forms dialog that shows either one exception or a list of exceptions, one of them
 * selected at a time. Setting Exception or Exceptions replaces the shared _exceptions list and
 * switches SingleMode, which shows or hides the previous/next panel. Both setters then go through
 * SetIndex, which clamps the index before raising SelectedIndexChanged. ShowException puts the
 * exception into the property grid and fills the grid with one row per level of its InnerException
 * chain, and UpdateInnerException fills the type, target-site and help-link boxes from the
 * selected row. The constructor records the form settings left by InitializeComponent, and the
 * Reset/ShouldSerialize pairs treat those settings as the defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Win32;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// These attributes name tester types by assembly-qualified strings, so a rename or version
    /// change of that library means editing these strings by hand.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessageAttribute("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    internal class ExceptionForm : Form
    {
        /// <summary>
        /// ShowException sets this while it rebuilds the grid rows, and UpdateInnerException
        /// returns at once while it is true.
        /// </summary>
        private bool _innerExceptionListViewInitializing;
        private bool _labelColumnWidthInitialized;
        private bool _isInCellMouseEnter;

        /// <summary>
        /// These baselines are captured in the constructor after InitializeComponent. The Reset and
        /// ShouldSerialize methods compare against them, not against Form's own defaults.
        /// </summary>
        [CanBeNullAttribute]
        private readonly IButtonControl _initialAcceptButton;
        [CanBeNullAttribute]
        private readonly IButtonControl _initialCancelButton;
        private readonly bool _initialMaximizeBox;
        private readonly bool _initialMinimizeBox;
        private readonly Size _initialMinimumSize;
        private readonly Padding _initialPadding;
        private readonly bool _initialShowIcon;
        private readonly bool _initialShowInTaskbar;

#pragma warning disable CS8618 // The compiler is unable to analyze the code to confirm that field is set.
#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Backing list for both modes. In single mode it holds one element or none; in list mode
        /// it is the caller's own list instance. ObjectInvariant requires it to be non-null.
        /// </summary>
        [NotNullAttribute]
        private IList<Exception> _exceptions = new List<Exception>();
        /// <summary>
        /// Starts true to match the empty list, but this initializer does not go through the
        /// SingleMode setter, so exceptionControlPanel visibility is not updated from here.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool _singleMode = true;
        /// <summary>
        /// -1 means no selection. SetIndex leaves it at -1 only when the list is empty; otherwise
        /// it stays within 0..Count-1.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int _selectedIndex = -1;
        [CanBeNullAttribute]
        private IContainer? components;
        [NotNullAttribute]
        private PropertyGrid propertyGrid1;
        [NotNullAttribute]
        private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;
        [NotNullAttribute]
        private TabControl tabControl;
        [NotNullAttribute]
        private TabPage generalTabPage;
        [NotNullAttribute]
        private TabPage detailsTabPage;
        [NotNullAttribute]
        private Panel exceptionControlPanel;
        [NotNullAttribute]
        private Button nextExceptionButton;
        [NotNullAttribute]
        private ImageList imageList16;
        [NotNullAttribute]
        private Button previousExceptionButton;
        [NotNullAttribute]
        private Panel controlButtonsPanel;
        [NotNullAttribute]
        private Label selectedIndexLabel;
        [NotNullAttribute]
        private DataGridView dataGridView1;
        [NotNullAttribute]
        private Button closeButton;
        [NotNullAttribute]
        private Panel bottomButtonsPanel;
        [NotNullAttribute]
        private Button copyButton;
        [NotNullAttribute]
        private TableLayoutPanel tableLayoutPanel1;
        [NotNullAttribute]
        private Label typeLabel;
        [NotNullAttribute]
        private RichTextBox typeRichTextBox;
        [NotNullAttribute]
        private Label targetSiteNameLabel;
        [NotNullAttribute]
        private RichTextBox targetSiteNameRichTextBox;
        [NotNullAttribute]
        private Label helpLinkLabel;
        [NotNullAttribute]
        private RichTextBox helpLinkRichTextBox;
        /// <summary>
        /// ShowException adds row values by position as (Source, Message) and styles Cells[1], so
        /// these two columns must stay in this order.
        /// </summary>
        [NotNullAttribute]
        private DataGridViewRichTextBoxColumn Source;
        [NotNullAttribute]
        private DataGridViewRichTextBoxColumn Message;
#pragma warning restore IDE1006 // Naming Styles
#pragma warning restore CS8618 // The compiler is unable to analyze the code to confirm that field is set.

        ////# Constructor

        internal ExceptionForm()
        {
            InitializeComponent();

            // The snapshot must come after InitializeComponent so that the designer values become
            // the baseline: closeButton as both AcceptButton and CancelButton, and MaximizeBox,
            // MinimizeBox, ShowIcon and ShowInTaskbar all false.
            _initialAcceptButton = AcceptButton;
            _initialCancelButton = CancelButton;
            _initialMaximizeBox = MaximizeBox;
            _initialMinimizeBox = MinimizeBox;
            _initialMinimumSize = MinimumSize;
            _initialPadding = Padding;
            _initialShowIcon = ShowIcon;
            _initialShowInTaskbar = ShowInTaskbar;
        }

        ////# Properties

        [DescriptionAttribute("Gets or sets the button on the form that is clicked when the user presses the ENTER key.")]
        [CanBeNullAttribute]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new IButtonControl? AcceptButton
        {
            // Redeclared with new only to carry its own attributes; get and set go straight to
            // Form, so the behaviour is unchanged.
            get { return base.AcceptButton; }
            set { base.AcceptButton = value; }
        }

        [DescriptionAttribute("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [CanBeNullAttribute]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new IButtonControl? CancelButton
        {
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        [CategoryAttribute("Window Style")]
        [DescriptionAttribute("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        [CategoryAttribute("Window Style")]
        [DescriptionAttribute("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.")]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        [CategoryAttribute("Window Style")]
        [DescriptionAttribute("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.")]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool ShowIcon
        {
            get { return base.ShowIcon; }
            set { base.ShowIcon = value; }
        }

        [CategoryAttribute("Window Style")]
        [DescriptionAttribute("Gets or sets a value indicating whether the form is displayed in the Windows taskbar.")]
        [SuppressMessageAttribute("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set { base.ShowInTaskbar = value; }
        }

        /// <summary>
        /// The getter returns the first element only in single mode, so in list mode it is null
        /// even if Exceptions holds items. The setter replaces the list with a fresh one-element
        /// list, or an empty list for null, which leaves the index at 0 or -1.
        /// </summary>
        [CanBeNullAttribute]
        public Exception? Exception
        {
            get
            {
                if (!_singleMode)
                    return null;
                if (_exceptions.Count <= 0)
                    return null;
                return _exceptions[0];
            }
            set
            {
                _exceptions = value != null ? new List<Exception> { value } : new List<Exception>();
                SingleMode = true;
                SetIndex(0, true);
            }
        }

        [SuppressMessageAttribute("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [CanBeNullAttribute]
        public IList<Exception>? Exceptions
        {
            // The getter is null in single mode. The setter keeps the caller's list reference, so
            // later changes the caller makes appear here without any refresh. A null value falls
            // back to the Exception setter with an empty list, and SetIndex then runs a second
            // time with the same result.
            get
            {
                if (!_singleMode)
                    return _exceptions;
                return null;
            }
            set
            {
                if (value == null)
                    Exception = null;
                else
                {
                    _exceptions = value;
                    SingleMode = false;
                }
                SetIndex(0, true);
            }
        }

        /// <summary>
        /// The setter passes exceptionsChanged false, so SelectedIndexChanged runs only when the
        /// clamped value differs. With 3 items and index 2, setting 7 clamps to 2 and nothing is
        /// raised.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { SetIndex(value, false); }
        }

        public bool SingleMode
        {
            get { return _singleMode; }
            // SingleModeChanged runs on every set, even when the value is unchanged.
            private set
            {
                _singleMode = value;
                SingleModeChanged();
            }
        }

        public int InitialLabelColumnWidth { get; set; }

        [SuppressMessageAttribute("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public PropertySort PropertySort {
            [SecuritySafeCriticalAttribute]
            get { return propertyGrid1.PropertySort; }
            [SecuritySafeCriticalAttribute]
            set { propertyGrid1.PropertySort = value; }
        }

        public bool CopyCaptionToClipboard { get; set; }

        public bool DetectUrls { get; set; }

        public bool AutoSelectMessageAfterMouseEnter { get; set; }

        public void SetInitialLabelColumnWidthByMeasureLabel([LocalizationRequiredAttribute(false)][CanBeNullAttribute] string? measureLabel)
        {
            // Measures the text in pixels with the property grid's font and stores only the width
            // of the resulting Size; the height is ignored.
            InitialLabelColumnWidth = propertyGrid1.CreateGraphics().MeasureString(measureLabel, propertyGrid1.Font).ToSize().Width;
        }

        [SuppressMessageAttribute("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public void AddPropertyCustomOrderTab(bool readOnly, bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
        {
            // Forwards the four flags unchanged to the AddPropertyCustomOrderTab extension on
            // PropertyGrid.
            propertyGrid1.AddPropertyCustomOrderTab(readOnly, removePreviousTabs, removeToolbar, exceptionHResultAsHex);
        }

        ////# Designer stubs

        protected void ResetAcceptButton()
        {
            AcceptButton = _initialAcceptButton;
        }

        protected bool ShouldSerializeAcceptButton()
        {
            // This is a reference comparison, so AcceptButton is serialized only when it points to
            // a different control than the one InitializeComponent assigned.
            return !ReferenceEquals(AcceptButton, _initialAcceptButton);
        }

        protected void ResetCancelButton()
        {
            CancelButton = _initialCancelButton;
        }

        protected bool ShouldSerializeCancelButton()
        {
            return !ReferenceEquals(CancelButton, _initialCancelButton);
        }

        protected void ResetMaximizeBox()
        {
            MaximizeBox = _initialMaximizeBox;
        }

        protected bool ShouldSerializeMaximizeBox()
        {
            // Because InitializeComponent sets MaximizeBox to false, false counts as the default
            // here rather than Form's usual true. The same holds for MinimizeBox, ShowIcon and
            // ShowInTaskbar below.
            return !(MaximizeBox == _initialMaximizeBox);
        }

        protected void ResetMinimizeBox()
        {
            MinimizeBox = _initialMinimizeBox;
        }

        protected bool ShouldSerializeMinimizeBox()
        {
            return !(MinimizeBox == _initialMinimizeBox);
        }

        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        protected bool ShouldSerializeMinimumSize()
        {
            // Size and Padding are compared with their value equality operators.
            return MinimumSize != _initialMinimumSize;
        }

        protected void ResetPadding()
        {
            Padding = _initialPadding;
        }

        protected bool ShouldSerializePadding()
        {
            return Padding != _initialPadding;
        }

        protected void ResetShowIcon()
        {
            ShowIcon = _initialShowIcon;
        }

        protected bool ShouldSerializeShowIcon()
        {
            return !(ShowIcon == _initialShowIcon);
        }

        protected void ResetShowInTaskbar()
        {
            ShowInTaskbar = _initialShowInTaskbar;
        }

        protected bool ShouldSerializeShowInTaskbar()
        {
            return !(ShowInTaskbar == _initialShowInTaskbar);
        }

        private void copyButton_Click([NotNullAttribute]object sender, [NotNullAttribute]EventArgs e)
        {
            // Bound to copyButton.Click in InitializeComponent; the body checks both arguments
            // through ContractUtils.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ExceptionForm_Activated([NotNullAttribute]object sender, [NotNullAttribute]EventArgs e)
        {
            // Bound to the form's Activated event; the body checks sender and e through
            // ContractUtils.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Code Contracts object invariant requiring every designer-created control, and
        /// _exceptions, to be non-null. The attributes mark it for contract tooling; no code in the
        /// class calls it directly.
        /// </summary>
        [ContractInvariantMethodAttribute]
        [UsedImplicitlyAttribute]
        [SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(propertyGrid1 != null);
            Contract.Invariant(richTextBoxContextMenuStrip1 != null);
            Contract.Invariant(tabControl != null);
            Contract.Invariant(generalTabPage != null);
            Contract.Invariant(detailsTabPage != null);
            Contract.Invariant(exceptionControlPanel != null);
            Contract.Invariant(nextExceptionButton != null);
            Contract.Invariant(imageList16 != null);
            Contract.Invariant(previousExceptionButton != null);
            Contract.Invariant(controlButtonsPanel != null);
            Contract.Invariant(selectedIndexLabel != null);
            Contract.Invariant(dataGridView1 != null);
            Contract.Invariant(Source != null);
            Contract.Invariant(Message != null);
            Contract.Invariant(closeButton != null);
            Contract.Invariant(bottomButtonsPanel != null);
            Contract.Invariant(copyButton != null);
            Contract.Invariant(tableLayoutPanel1 != null);
            Contract.Invariant(typeLabel != null);
            Contract.Invariant(typeRichTextBox != null);
            Contract.Invariant(targetSiteNameLabel != null);
            Contract.Invariant(targetSiteNameRichTextBox != null);
            Contract.Invariant(helpLinkLabel != null);
            Contract.Invariant(helpLinkRichTextBox != null);
            Contract.Invariant(_exceptions != null);
        }

        ////# Additional code

        private void SingleModeChanged()
        {
            // The previous/next panel is visible only in list mode.
            exceptionControlPanel.Visible = !_singleMode;
        }

        private void previousExceptionButton_Click([NotNullAttribute]object sender, [NotNullAttribute]EventArgs e)
        {
            // Bound to previousExceptionButton.Click; the body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void nextExceptionButton_Click([NotNullAttribute]object sender, [NotNullAttribute]EventArgs e)
        {
            // Bound to nextExceptionButton.Click; the body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Clamps newIndex into range before storing it. With 3 items, 5 becomes 2, and -4 becomes
        /// -1 and then 0. With 0 items, 0 becomes -1 by the first rule and stays -1.
        /// exceptionsChanged forces the notification even when the index is unchanged, which the
        /// Exception and Exceptions setters need because the list behind that same index is new.
        /// </summary>
        private void SetIndex(int newIndex, bool exceptionsChanged)
        {
            int exceptionCount = _exceptions.Count;
            if (newIndex >= exceptionCount)
                newIndex = exceptionCount - 1;
            if (newIndex < -1)
                newIndex = -1;
            // -1 is allowed only for an empty list, so any non-empty list always has a selection.
            if (newIndex < 0 && exceptionCount > 0)
                newIndex = 0;
            if (exceptionsChanged || _selectedIndex != newIndex)
            {
                _selectedIndex = newIndex;
                SelectedIndexChanged();
            }
        }

        private void SelectedIndexChanged()
        {
            // SetIndex's clamping guarantees this precondition: the index is -1 or a valid
            // position in _exceptions.
            Contract.Requires(_selectedIndex < 0 || _selectedIndex < _exceptions.Count);
        }

        /// <summary>
        /// Puts the outermost exception into the property grid and rebuilds the grid with one row
        /// per nesting level, outermost at row 0. Passing null adds no rows and leaves the property
        /// grid empty, and UpdateInnerException then passes null to all three boxes.
        /// </summary>
        [SuppressMessageAttribute("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCriticalAttribute]
        private void ShowException([CanBeNullAttribute] Exception? exception)
        {
            // Assign the object to the PropertyGrid component
            propertyGrid1.SelectedObject = exception;

            // Show all exception levels
            _innerExceptionListViewInitializing = true;

            dataGridView1.Rows.Clear();
            // Follows InnerException until it reaches null, so a chain A -> B -> C gives rows 0, 1
            // and 2. Each row's Tag keeps the exception object so that UpdateInnerException can
            // read it back.
            for (Exception? aException = exception; aException != null; aException = aException.InnerException)
            {
                int index = dataGridView1.Rows.Add(aException.Source, aException.Message);
                dataGridView1.Rows[index].Tag = aException;
                // Cells[1] is the Message column. Wrapping lets long messages span several lines,
                // and the rows grow through AutoSizeRowsMode.DisplayedCells.
                DataGridViewCell? cell = dataGridView1.Rows[index].Cells[1];
                if (cell != null)
                {
                    DataGridViewCellStyle? style = cell.Style;
                    if (style != null)
                        style.WrapMode = DataGridViewTriState.True;
                }
            }

            // The flag must be cleared before the call below, or UpdateInnerException would return
            // without selecting row 0.
            _innerExceptionListViewInitializing = false;
            UpdateInnerException(true);
        }

        /// <summary>
        /// selectFirst selects row 0 only when no row is selected yet and at least one row exists.
        /// MultiSelect is false, so SelectedRows has at most one entry. Its Tag supplies the
        /// exception whose type full name, target-site method name and help link fill the three
        /// boxes; each gets null when nothing is selected.
        /// </summary>
        private void UpdateInnerException(bool selectFirst)
        {
            // Do nothing if still initializing
            if (_innerExceptionListViewInitializing)
                return;

            Exception? exception = null;

            if (selectFirst && dataGridView1.SelectedRows.Count == 0 && dataGridView1.Rows.Count > 0)
            {
                dataGridView1.Rows[0].Selected = true;
            }

            if (dataGridView1.SelectedRows.Count > 0)
            {
                DataGridViewRow? row = dataGridView1.SelectedRows[0];
                if (row != null)
                    exception = row.Tag as Exception;
            }

            typeRichTextBox.UpdateText(exception != null ? exception.GetType().FullName : null);
            // TargetSite is null for an exception that was never thrown, hence the separate check.
            targetSiteNameRichTextBox.UpdateText(exception != null && exception.TargetSite != null ? exception.TargetSite.Name: null);
            helpLinkRichTextBox.UpdateText(exception != null ? exception.HelpLink : null);
        }

        /// <summary>
        /// Derives the button states and the position label from _selectedIndex. With 3 items and
        /// index 0, previous is off, next is on, copy is on and the label reads 1/3. With an empty
        /// list the index is -1, so all three buttons are off and the label reads 0/0.
        /// </summary>
        private void UpdateButtons()
        {
            int exceptionCount = _exceptions.Count;

            previousExceptionButton.Enabled = (_selectedIndex > 0);
            nextExceptionButton.Enabled = (_selectedIndex < exceptionCount - 1);

            copyButton.Enabled = (_selectedIndex >= 0);

            // The "{0}/{1}" format is kept in Tag because Text is overwritten here; a missing Tag
            // gives an empty label.
            string? selectedFormat = selectedIndexLabel.Tag as string;
            selectedIndexLabel.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, selectedFormat ?? "", _selectedIndex + 1, exceptionCount);
        }

        private void dataGridView1_SelectionChanged([NotNullAttribute]object sender, [NotNullAttribute]EventArgs e)
        {
            // Bound to dataGridView1.SelectionChanged; the body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void dataGridView1_CellMouseEnter([NotNullAttribute]object sender, [NotNullAttribute]DataGridViewCellEventArgs e)
        {
            // Bound to dataGridView1.CellMouseEnter; the body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        [SecurityCriticalAttribute]
        private void HelpLinkRichTextBox_LinkClicked([NotNullAttribute]object sender, [NotNullAttribute]LinkClickedEventArgs e)
        {
            // Bound to helpLinkRichTextBox.LinkClicked, which is the only one of the three boxes
            // that leaves DetectUrls on. The body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void propertyGrid1_Paint([NotNullAttribute]object sender, [NotNullAttribute]PaintEventArgs e)
        {
            // Bound to propertyGrid1.Paint; the body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void dataGridView1_CellMouseDoubleClick([NotNullAttribute]object sender, [NotNullAttribute]DataGridViewCellMouseEventArgs e)
        {
            // Bound to dataGridView1.CellMouseDoubleClick; the body checks both arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList16 and richTextBoxContextMenuStrip1, which were created
            // with it. The other controls are disposed by base.Dispose through the Controls tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SecuritySafeCriticalAttribute]
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExceptionForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            propertyGrid1 = new PropertyGrid();
            exceptionControlPanel = new Panel();
            controlButtonsPanel = new Panel();
            selectedIndexLabel = new Label();
            previousExceptionButton = new Button();
            imageList16 = new ImageList(components);
            nextExceptionButton = new Button();
            tabControl = new TabControl();
            generalTabPage = new TabPage();
            dataGridView1 = new DataGridView();
            Source = new DataGridViewRichTextBoxColumn();
            richTextBoxContextMenuStrip1 = new RichTextBoxContextMenuStrip(components);
            Message = new DataGridViewRichTextBoxColumn();
            tableLayoutPanel1 = new TableLayoutPanel();
            typeLabel = new Label();
            typeRichTextBox = new RichTextBox();
            targetSiteNameLabel = new Label();
            targetSiteNameRichTextBox = new RichTextBox();
            helpLinkLabel = new Label();
            helpLinkRichTextBox = new RichTextBox();
            detailsTabPage = new TabPage();
            closeButton = new Button();
            copyButton = new Button();
            bottomButtonsPanel = new Panel();
            exceptionControlPanel.SuspendLayout();
            controlButtonsPanel.SuspendLayout();
            tabControl.SuspendLayout();
            generalTabPage.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            detailsTabPage.SuspendLayout();
            bottomButtonsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(propertyGrid1, "propertyGrid1");
            propertyGrid1.Name = "propertyGrid1";
            propertyGrid1.Paint += propertyGrid1_Paint;
            // 
            // exceptionControlPanel
            // 
            exceptionControlPanel.Controls.Add(controlButtonsPanel);
            resources.ApplyResources(exceptionControlPanel, "exceptionControlPanel");
            exceptionControlPanel.Name = "exceptionControlPanel";
            // 
            // controlButtonsPanel
            // 
            resources.ApplyResources(controlButtonsPanel, "controlButtonsPanel");
            controlButtonsPanel.Controls.Add(selectedIndexLabel);
            controlButtonsPanel.Controls.Add(previousExceptionButton);
            controlButtonsPanel.Controls.Add(nextExceptionButton);
            controlButtonsPanel.Name = "controlButtonsPanel";
            // 
            // selectedIndexLabel
            // 
            resources.ApplyResources(selectedIndexLabel, "selectedIndexLabel");
            selectedIndexLabel.Name = "selectedIndexLabel";
            selectedIndexLabel.Tag = "{0}/{1}";
            // 
            // previousExceptionButton
            // 
            resources.ApplyResources(previousExceptionButton, "previousExceptionButton");
            previousExceptionButton.ImageList = imageList16;
            previousExceptionButton.Name = "previousExceptionButton";
            previousExceptionButton.UseVisualStyleBackColor = true;
            previousExceptionButton.Click += previousExceptionButton_Click;
            // 
            // imageList16
            // 
            imageList16.ImageStream = (ImageListStreamer)resources.GetObject("imageList16.ImageStream");
            imageList16.TransparentColor = Color.Magenta;
            imageList16.Images.SetKeyName(0, "ArrowUpW7_16");
            imageList16.Images.SetKeyName(1, "ArrowDownW7_16");
            // 
            // nextExceptionButton
            // 
            resources.ApplyResources(nextExceptionButton, "nextExceptionButton");
            nextExceptionButton.ImageList = imageList16;
            nextExceptionButton.Name = "nextExceptionButton";
            nextExceptionButton.UseVisualStyleBackColor = true;
            nextExceptionButton.Click += nextExceptionButton_Click;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(generalTabPage);
            tabControl.Controls.Add(detailsTabPage);
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            // 
            // generalTabPage
            // 
            generalTabPage.Controls.Add(dataGridView1);
            generalTabPage.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(generalTabPage, "generalTabPage");
            generalTabPage.Name = "generalTabPage";
            generalTabPage.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Source, Message });
            resources.ApplyResources(dataGridView1, "dataGridView1");
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.CellMouseDoubleClick += dataGridView1_CellMouseDoubleClick;
            dataGridView1.CellMouseEnter += dataGridView1_CellMouseEnter;
            dataGridView1.SelectionChanged += dataGridView1_SelectionChanged;
            // 
            // Source
            // 
            Source.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Source.CellContextMenuStrip = richTextBoxContextMenuStrip1;
            dataGridViewCellStyle1.Padding = new Padding(3);
            Source.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(Source, "Source");
            Source.Name = "Source";
            Source.Resizable = DataGridViewTriState.True;
            Source.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // richTextBoxContextMenuStrip1
            // 
            richTextBoxContextMenuStrip1.HostingContainerControl = this;
            richTextBoxContextMenuStrip1.Name = "richTextBoxContextMenuStrip1";
            richTextBoxContextMenuStrip1.ShowCutItem = false;
            richTextBoxContextMenuStrip1.ShowDeleteItem = false;
            richTextBoxContextMenuStrip1.ShowPasteItem = false;
            resources.ApplyResources(richTextBoxContextMenuStrip1, "richTextBoxContextMenuStrip1");
            // 
            // Message
            // 
            Message.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Message.CellContextMenuStrip = richTextBoxContextMenuStrip1;
            dataGridViewCellStyle2.Padding = new Padding(3);
            Message.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(Message, "Message");
            Message.Name = "Message";
            Message.Resizable = DataGridViewTriState.True;
            Message.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(typeLabel, 0, 1);
            tableLayoutPanel1.Controls.Add(typeRichTextBox, 1, 1);
            tableLayoutPanel1.Controls.Add(targetSiteNameLabel, 0, 2);
            tableLayoutPanel1.Controls.Add(targetSiteNameRichTextBox, 1, 2);
            tableLayoutPanel1.Controls.Add(helpLinkLabel, 0, 3);
            tableLayoutPanel1.Controls.Add(helpLinkRichTextBox, 1, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // typeLabel
            // 
            resources.ApplyResources(typeLabel, "typeLabel");
            typeLabel.Name = "typeLabel";
            // 
            // typeRichTextBox
            // 
            typeRichTextBox.BackColor = SystemColors.Window;
            typeRichTextBox.BorderStyle = BorderStyle.None;
            typeRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
            typeRichTextBox.DetectUrls = false;
            resources.ApplyResources(typeRichTextBox, "typeRichTextBox");
            typeRichTextBox.Name = "typeRichTextBox";
            typeRichTextBox.ReadOnly = true;
            // 
            // targetSiteNameLabel
            // 
            resources.ApplyResources(targetSiteNameLabel, "targetSiteNameLabel");
            targetSiteNameLabel.Name = "targetSiteNameLabel";
            // 
            // targetSiteNameRichTextBox
            // 
            targetSiteNameRichTextBox.BackColor = SystemColors.Window;
            targetSiteNameRichTextBox.BorderStyle = BorderStyle.None;
            targetSiteNameRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
            targetSiteNameRichTextBox.DetectUrls = false;
            resources.ApplyResources(targetSiteNameRichTextBox, "targetSiteNameRichTextBox");
            targetSiteNameRichTextBox.Name = "targetSiteNameRichTextBox";
            targetSiteNameRichTextBox.ReadOnly = true;
            // 
            // helpLinkLabel
            // 
            resources.ApplyResources(helpLinkLabel, "helpLinkLabel");
            helpLinkLabel.Name = "helpLinkLabel";
            // 
            // helpLinkRichTextBox
            // 
            helpLinkRichTextBox.BackColor = SystemColors.Window;
            helpLinkRichTextBox.BorderStyle = BorderStyle.None;
            helpLinkRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
            resources.ApplyResources(helpLinkRichTextBox, "helpLinkRichTextBox");
            helpLinkRichTextBox.Name = "helpLinkRichTextBox";
            helpLinkRichTextBox.ReadOnly = true;
            helpLinkRichTextBox.LinkClicked += HelpLinkRichTextBox_LinkClicked;
            // 
            // detailsTabPage
            // 
            detailsTabPage.Controls.Add(propertyGrid1);
            resources.ApplyResources(detailsTabPage, "detailsTabPage");
            detailsTabPage.Name = "detailsTabPage";
            detailsTabPage.UseVisualStyleBackColor = true;
            // 
            // closeButton
            // 
            closeButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // copyButton
            // 
            resources.ApplyResources(copyButton, "copyButton");
            copyButton.Name = "copyButton";
            copyButton.UseVisualStyleBackColor = true;
            copyButton.Click += copyButton_Click;
            // 
            // bottomButtonsPanel
            // 
            bottomButtonsPanel.Controls.Add(copyButton);
            bottomButtonsPanel.Controls.Add(closeButton);
            resources.ApplyResources(bottomButtonsPanel, "bottomButtonsPanel");
            bottomButtonsPanel.Name = "bottomButtonsPanel";
            // 
            // $this
            // 
            AcceptButton = closeButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(tabControl);
            Controls.Add(exceptionControlPanel);
            Controls.Add(bottomButtonsPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExceptionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Activated += ExceptionForm_Activated;
            exceptionControlPanel.ResumeLayout(false);
            controlButtonsPanel.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            generalTabPage.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            detailsTabPage.ResumeLayout(false);
            bottomButtonsPanel.ResumeLayout(false);
            ResumeLayout(false);

        }

#endregion
    }
}
