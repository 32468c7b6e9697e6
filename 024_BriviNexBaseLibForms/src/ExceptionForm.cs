namespace BriviNex.BaseLib.Forms;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Contains a simple dialog box to display an exception or a collection thereof, including its inner exceptions.
/// </summary>
/// <remarks>
/// The form contains a tab control, with one tab showing a <see cref="T:System.Windows.Forms.PropertyGrid"/>
///   with appropriate items with a customized ordering, and another tab showing a view of general details
///   of the exceptions.
/// </remarks>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
[ComVisible(false)]
public class ExceptionForm : Form
{
    /// <summary>
    /// True while ShowException rebuilds the inner-exception rows.
    /// </summary>
    private bool _innerExceptionListViewInitializing;

    /// <summary>
    /// Makes the initial label column width a one-time setting, applied on the first paint.
    /// </summary>
    private bool _labelColumnWidthInitialized;

    /// <summary>
    /// Guards against re-entry while CellMouseEnter changes the current cell or starts an edit.
    /// </summary>
    private bool _isInCellMouseEnter;

    [CanBeNull]
    private IContainer components;

    [NotNull]
    private PropertyGrid propertyGrid1;

    [NotNull]
    private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;

    [NotNull]
    private TabControl tabControl;

    [NotNull]
    private TabPage generalTabPage;

    [NotNull]
    private TabPage detailsTabPage;

    [NotNull]
    private Panel exceptionControlPanel;

    [NotNull]
    private Button nextExceptionButton;

    [NotNull]
    private ImageList imageList16;

    [NotNull]
    private Button previousExceptionButton;

    [NotNull]
    private Panel controlButtonsPanel;

    [NotNull]
    private Label selectedIndexLabel;

    [NotNull]
    private DataGridView dataGridView1;

    [NotNull]
    private Button closeButton;

    [NotNull]
    private Panel bottomButtonsPanel;

    [NotNull]
    private Button copyButton;

    [NotNull]
    private TableLayoutPanel tableLayoutPanel1;

    [NotNull]
    private Label typeLabel;

    [NotNull]
    private RichTextBox typeRichTextBox;

    [NotNull]
    private Label targetSiteNameLabel;

    [NotNull]
    private RichTextBox targetSiteNameRichTextBox;

    [NotNull]
    private Label helpLinkLabel;

    [NotNull]
    private RichTextBox helpLinkRichTextBox;

    [NotNull]
    private DataGridViewRichTextBoxColumn Source;

    [NotNull]
    private DataGridViewRichTextBoxColumn Message;

    /// <summary>
    /// Never null; single mode holds zero or one item here.
    /// </summary>
    [NotNull]
    private IList<Exception> _exceptions = new List<Exception>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _singleMode = true;

    /// <summary>
    /// Stays -1 exactly when the list is empty; otherwise it is a valid index into it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _selectedIndex = -1;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    internal ExceptionForm()
    {
        this.InitializeComponent();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the <see cref="T:System.Exception"/> the dialog box is supposed to display.
    /// </summary>
    /// <value>
    /// The <see cref="T:System.Exception"/> the dialog box is supposed to display.
    /// </value>
    [CanBeNull]
    public Exception Exception
    {
        get
        {
            // In multiple mode this returns null even when exceptions are present, so callers must
            // read Exceptions instead.
            if (!this._singleMode)
            {
                return null;
            }
            return this._exceptions.Count > 0 ? this._exceptions[0] : null;
        }

        set
        {
            // A null exception leaves an empty list, which makes SetIndex set the index to -1 and
            // disables copying.
            this._exceptions = value is not null ? new List<Exception> { value } : new List<Exception>();
            this.SingleMode = true;
            this.SetIndex(0, true);
        }
    }

    /// <summary>
    /// Gets or sets the collection of <see cref="T:System.Exception"/> objects the dialog box is supposed to display.
    /// </summary>
    /// <value>
    /// The collection of <see cref="T:System.Exception"/> objects the dialog box is supposed to display.
    /// </value>
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [CanBeNull]
    public IList<Exception> Exceptions
    {
        get => this._singleMode ? null : this._exceptions;

        set
        {
            if (value is null)
            {
                // A null list falls back to single mode with an empty list, so both getters then
                // return null and the index becomes -1.
                this.Exception = null;
            }
            else
            {
                // The caller's list is kept as is, not copied, so changes made to it later show up
                // on the next index change.
                this._exceptions = value;
                this.SingleMode = false;
            }
            this.SetIndex(0, true);
        }
    }

    /// <summary>
    /// gets or sets the selected index; if there are no exceptions, the value is -1.
    /// </summary>
    /// <value>
    /// The selected index or -1 if there are no exceptions.
    /// </value>
    public int SelectedIndex
    {
        get => this._selectedIndex;
        set => this.SetIndex(value);
    }

    /// <summary>
    /// gets a value indicating whether the <see cref="Exception"/> property is used instead of the
    /// <see cref="Exceptions"/> property.
    /// </summary>
    /// <value>
    /// <b>true</b> if single exception is being used to display multiple exceptions; <b>false</b> if display of
    /// multiple exceptions is requested.
    /// </value>
    public bool SingleMode
    {
        get => this._singleMode;

        private set
        {
            this._singleMode = value;
            this.SingleModeChanged();
        }
    }

    /// <summary>
    /// Gets or sets the initial label column width.
    /// </summary>
    /// <value>
    /// The initial label column width.
    /// </value>
    /// <remarks>
    /// Property <see cref="P:InitialLabelColumnWidth"/> specifies the initial width of the label column
    /// in number of pixels. A value less than or equal to zero is ignored; it should be set before the form
    /// is shown.
    /// </remarks>
    public int InitialLabelColumnWidth { get; set; }

    /// <summary>
    /// Gets or sets the sort order of the properties in the property grid.
    /// </summary>
    /// <value>
    /// A <see cref="PropertySort"/> value indicating the order by which properties will be sorted in the
    /// property grid. Although the property grid may modify this value internally, the modifications will not be
    /// immediately reflected in the value of this property.
    /// </value>
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public PropertySort PropertySort
    {
        [SecuritySafeCritical]
        get => this.propertyGrid1.PropertySort;
        [SecuritySafeCritical]
        set => this.propertyGrid1.PropertySort = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the caption for a <see cref="T:System.Exception"/> being displayed will
    /// be included when copying it to the clipboard.
    /// </summary>
    /// <value>
    /// <b>true</b> to indicate that the caption will be included <b>false</b> otherwise.
    /// </value>
    public bool CopyCaptionToClipboard { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether clicking a link in the help link of the
    /// <see cref="T:System.Exception"/> being displayed opens it.
    /// </summary>
    /// <value>
    /// <b>true</b> to indicate that clicked links are opened;
    /// <b>false</b> otherwise.
    /// </value>
    public bool DetectUrls { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the message should be selected automatically after entering the
    /// cell area with the mouse pointer.
    /// </summary>
    /// <value>
    /// <b>true</b> to indicate that the message should be selected automatically after entering the
    /// cell area with the mouse pointer; <b>false</b> otherwise.
    /// </value>
    /// <remarks>
    /// Selecting the message is not always desirable, because it may accidentally remove existing
    /// selection.
    /// </remarks>
    public bool AutoSelectMessageAfterMouseEnter { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// Sets the initial width of the label column (the column which contains the names of the
    /// grid rows) by determining the width of a measuring string when rendered by default font.
    /// </summary>
    /// <param name="measureLabel">
    /// The measure label string to use for measuring the initial width of the label column.
    /// </param>
    public void SetInitialLabelColumnWidthByMeasureLabel([LocalizationRequired(false)] [CanBeNull] string measureLabel)
    {
        // The result is in pixels for the grid's font. It takes effect only if this is called
        // before the grid first paints.
        this.InitialLabelColumnWidth = this.propertyGrid1.CreateGraphics().MeasureString(measureLabel, this.propertyGrid1.Font).ToSize().Width;
    }

    /// <summary>
    /// Adds a tab for custom ordering of rows in the property grid.
    /// </summary>
    /// <param name="readOnly">if set to <c>true</c> [read only].</param>
    /// <param name="removePreviousTabs">if set to <c>true</c> [remove previous tabs].</param>
    /// <param name="removeToolbar">if set to <c>true</c> [remove tool bar of the property grid].</param>
    /// <param name="exceptionHResultAsHex">if set to <c>true</c> [exception H result as hexadecimal].</param>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
    public void AddPropertyCustomOrderTab(bool readOnly, bool removePreviousTabs, bool removeToolbar,
        bool exceptionHResultAsHex)
    {
        this.propertyGrid1.AddPropertyCustomOrderTab(readOnly, removePreviousTabs, removeToolbar,
            exceptionHResultAsHex);
    }

    #endregion

    private void copyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        string typeName = this.typeLabel.Text ?? "";
        // Removes a trailing colon from the label, so "Type:" becomes "Type" before it is paired
        // with the type name.
        if (typeName.EndsWith(":", StringComparison.CurrentCulture))
        {
            typeName = typeName.Substring(0, typeName.Length - 1);
        }

        // Limits how far the report expands: depth is capped at 100, Type objects and assemblies
        // are not expanded, and methods list only their declaring type and module.
        PropertyGridToStringOptions options = new PropertyGridToStringOptions
        {
            AutoExpand = true,
            MaximumLevel = 100,
            NotAllowedTypesToExpand = new List<Type> { typeof(Type) },
            NotAllowedTypeNamesToExpand = new List<string> { "RuntimeAssembly" },
            OnlyAllowedPropertyNames = new Dictionary<Type, IList<string>>
            {
                { typeof(MethodBase), new List<string> { "DeclaringType", "Module" } }
            }
        };

        string result =
            typeName.KeyValueToString(this.typeRichTextBox.Text) + Environment.NewLine
                 + this.propertyGrid1.PropertyGridToString(false, options);
        if (this.CopyCaptionToClipboard)
        {
            // The caption comes first, followed by a blank line.
            result = this.Text + Environment.NewLine + Environment.NewLine
                     + result;
        }
        ClipboardNoSTA.SetText(result);
    }

    private void ExceptionForm_Activated([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Make sure a default focus is there and there's no annoying border after the form is displayed.
        this.closeButton.Focus();
    }

    private void SingleModeChanged()
    {
        // The paging panel is shown only in multiple mode.
        this.exceptionControlPanel.Visible = !this._singleMode;
    }

    private void previousExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        this.SetIndex(this._selectedIndex - 1);
    }

    private void nextExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        this.SetIndex(this._selectedIndex + 1);
    }

    /// <summary>
    /// Clamps any request into range, so the paging buttons and SelectedIndex never need to check
    /// bounds. With 3 exceptions, 5 becomes 2 and -4 becomes 0; with none, every value becomes -1.
    /// </summary>
    private void SetIndex(int newIndex, bool exceptionsChanged = false)
    {
        // Calculate number of exceptions to be displayed; may be zero.
        int exceptionCount = this._exceptions.Count;

        // Calculate a legitimate new index
        if (newIndex >= exceptionCount)
        {
            newIndex = exceptionCount - 1;
        }
        if (newIndex < -1)
        {
            newIndex = -1;
        }
        if ((newIndex < 0) && (exceptionCount > 0))
        {
            newIndex = 0;
        }

        // When exceptions changed (such as from single to multiple), update is forced
        if (exceptionsChanged || (this._selectedIndex != newIndex))
        {
            this._selectedIndex = newIndex;
            this.SelectedIndexChanged();
        }
    }

    private void SelectedIndexChanged()
    {
        this.ShowException(this._selectedIndex >= 0 ? this._exceptions[this._selectedIndex] : null);
        this.UpdateButtons();
    }

    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SecuritySafeCritical]
    private void ShowException([CanBeNull] Exception exception)
    {
        // Our own inner-exception handling
        this.propertyGrid1.SelectedObject = exception;

        // Clearing and adding rows raises SelectionChanged; this flag makes UpdateInnerException
        // ignore those calls until the chain is complete.
        this._innerExceptionListViewInitializing = true;
        this.dataGridView1.Rows.Clear();
        for (Exception currentException = exception;
            currentException is not null;
            currentException = currentException.InnerException)
        {
            // Row n holds the exception n levels down the InnerException chain, with row 0 the
            // outermost. The double-click handler depends on this when it builds its property
            // path.
            int rowNumber =
                this.dataGridView1.Rows.Add(new object[] { currentException.Source, currentException.Message });
            this.dataGridView1.Rows[rowNumber].Tag = currentException;

            DataGridViewCell cell = this.dataGridView1.Rows[rowNumber].Cells[1];
            if (cell?.Style is not null)
            {
                cell.Style.WrapMode = DataGridViewTriState.True;
            }
        }
        this._innerExceptionListViewInitializing = false;
        // Runs once the grid is rebuilt, selecting the first row so the type, target site and help
        // link describe the outermost exception.
        this.UpdateInnerException(true);
    }

    private void UpdateInnerException(bool selectFirst)
    {
        if (this._innerExceptionListViewInitializing)
        {
            return;
        }
        Exception exception = null;
        if (selectFirst
            && (this.dataGridView1.SelectedRows.Count == 0)
            && (this.dataGridView1.Rows.Count > 0))
        {
            this.dataGridView1.Rows[0].Selected = true;
        }
        if (this.dataGridView1.SelectedRows.Count > 0)
        {
            DataGridViewRow selectedRow = this.dataGridView1.SelectedRows[0];
            if (selectedRow is not null)
            {
                exception = selectedRow.Tag as Exception;
            }
        }
        this.typeRichTextBox.UpdateText(exception?.GetType().FullName);
        this.targetSiteNameRichTextBox.UpdateText(exception?.TargetSite?.Name);
        this.helpLinkRichTextBox.UpdateText(exception?.HelpLink);
    }

    private void UpdateButtons()
    {
        int exceptionCount = this._exceptions.Count;
        this.previousExceptionButton.Enabled = this._selectedIndex > 0;
        // With no exceptions the index is -1, which turns off both paging buttons and the copy
        // button.
        this.nextExceptionButton.Enabled = this._selectedIndex < exceptionCount - 1;
        this.copyButton.Enabled = this._selectedIndex >= 0;

        // The Tag holds the "{0}/{1}" format set in InitializeComponent. Index 1 of 3 shows "2/3",
        // and an empty list shows "0/0".
        string tag = this.selectedIndexLabel.Tag as string ?? "";
        this.selectedIndexLabel.Text = string.Format(CultureInfo.CurrentCulture, tag, this._selectedIndex + 1,
            exceptionCount);
    }

    [SecurityCritical]
    private void HelpLinkRichTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
    {
        if (e.LinkText is null)
        {
            return;
        }
        // A link is opened only when DetectUrls is set; if not, clicking does nothing.
        if (this.DetectUrls)
        {
            Process.Start(e.LinkText);
        }
    }

    private void propertyGrid1_Paint([NotNull] object sender, [NotNull] PaintEventArgs e)
    {
        // This method is called from the Paint event of PropertyGrid. It needs to happen there, because
        // the GridItems are not yet populated soon enough when setting it earlier.
        if (!this._labelColumnWidthInitialized)
        {
            // Set before the width check, so the width is applied on the first paint only. A width
            // set after that first paint is never used.
            this._labelColumnWidthInitialized = true;
            if (this.InitialLabelColumnWidth > 0)
            {
                this.propertyGrid1.SetLabelColumnWidth(this.InitialLabelColumnWidth);
            }
        }
    }

    private void dataGridView1_SelectionChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        this.UpdateInnerException(false);
    }

    private void dataGridView1_CellMouseEnter([NotNull] object sender, [NotNull] DataGridViewCellEventArgs e)
    {
        if (!this.AutoSelectMessageAfterMouseEnter)
        {
            return;
        }
        if (this._isInCellMouseEnter)
        {
            return;
        }
        if (e.RowIndex < 0)
        {
            return;
        }
        if (e.ColumnIndex < 0)
        {
            return;
        }
        // Only rich text cells are handled, because the edit started below relies on their editor.
        DataGridViewRichTextBoxColumn column = this.dataGridView1.Columns[e.ColumnIndex] as DataGridViewRichTextBoxColumn;
        if (column is null)
        {
            return;
        }
        DataGridViewRichTextBoxCell cell = this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewRichTextBoxCell;
        if (cell is null)
        {
            return;
        }

        if (this.dataGridView1.CurrentCell is null || (this.dataGridView1.CurrentCell.RowIndex != e.RowIndex)
                                                   || (this.dataGridView1.CurrentCell.ColumnIndex != e.ColumnIndex))
        {
            // Setting the current cell and starting an edit can raise cell events again; this flag
            // stops the handler from running again until it is done.
            this._isInCellMouseEnter = true;
            this.dataGridView1.CurrentCell = this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        if (!this.dataGridView1.IsCurrentCellInEditMode)
        {
            DataGridViewCell currentCell = this.dataGridView1.CurrentCell;
            if (currentCell is not null)
            {
                this._isInCellMouseEnter = true;
                // Starts editing without selecting the whole text.
                this.dataGridView1.BeginEdit(false);
            }
        }
        this._isInCellMouseEnter = false;
    }

    // Double-clicking a row also selects it within the property grid.
    private void dataGridView1_CellMouseDoubleClick([NotNull] object sender, [NotNull] DataGridViewCellMouseEventArgs e)
    {
        int row = e.RowIndex;
        // Index 1 is the details tab that holds the property grid.
        this.tabControl.SelectTab(1);

        // Row 0 and the header row (-1) both select the first root item of the property grid
        // instead of a path.
        if (row <= 0)
        {
            GridItem root = this.propertyGrid1.GetRootItem();
            if (((root?.GridItems) is not null) && (root.GridItems.Count > 0)
                 && root.GridItems[0] is not null)
            {
                this.propertyGrid1.SetSelectedGridItem2(root.GridItems[0]);
            }
        }
        else
        {
            // Repeats "InnerException" once per level, so row 2 gives the path InnerException,
            // InnerException, which matches the grid's row order.
            List<string> path = new();
            for (int i = 0; i < row; i++)
            {
                path.Add("InnerException");
            }
            this.propertyGrid1.SetSelectedPath(path, true);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components is not null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Both paging buttons share imageList16, and both tabs show the exception
    /// chosen by SetIndex.
    /// </summary>
    [SecuritySafeCritical]
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ExceptionForm));
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        this.propertyGrid1 = new PropertyGrid();
        this.exceptionControlPanel = new Panel();
        this.controlButtonsPanel = new Panel();
        this.selectedIndexLabel = new Label();
        this.previousExceptionButton = new Button();
        this.imageList16 = new ImageList(this.components);
        this.nextExceptionButton = new Button();
        this.tabControl = new TabControl();
        this.generalTabPage = new TabPage();
        this.dataGridView1 = new DataGridView();
        this.Source = new DataGridViewRichTextBoxColumn();
        this.richTextBoxContextMenuStrip1 = new RichTextBoxContextMenuStrip(this.components);
        this.Message = new DataGridViewRichTextBoxColumn();
        this.tableLayoutPanel1 = new TableLayoutPanel();
        this.typeLabel = new Label();
        this.typeRichTextBox = new RichTextBox();
        this.targetSiteNameLabel = new Label();
        this.targetSiteNameRichTextBox = new RichTextBox();
        this.helpLinkLabel = new Label();
        this.helpLinkRichTextBox = new RichTextBox();
        this.detailsTabPage = new TabPage();
        this.closeButton = new Button();
        this.copyButton = new Button();
        this.bottomButtonsPanel = new Panel();
        this.exceptionControlPanel.SuspendLayout();
        this.controlButtonsPanel.SuspendLayout();
        this.tabControl.SuspendLayout();
        this.generalTabPage.SuspendLayout();
        ((ISupportInitialize)this.dataGridView1).BeginInit();
        this.tableLayoutPanel1.SuspendLayout();
        this.detailsTabPage.SuspendLayout();
        this.bottomButtonsPanel.SuspendLayout();
        this.SuspendLayout();
        //
        // propertyGrid1
        //
        resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
        this.propertyGrid1.Name = "propertyGrid1";
        this.propertyGrid1.Paint += this.propertyGrid1_Paint;
        //
        // exceptionControlPanel
        //
        this.exceptionControlPanel.Controls.Add(this.controlButtonsPanel);
        resources.ApplyResources(this.exceptionControlPanel, "exceptionControlPanel");
        this.exceptionControlPanel.Name = "exceptionControlPanel";
        //
        // controlButtonsPanel
        //
        resources.ApplyResources(this.controlButtonsPanel, "controlButtonsPanel");
        this.controlButtonsPanel.Controls.Add(this.selectedIndexLabel);
        this.controlButtonsPanel.Controls.Add(this.previousExceptionButton);
        this.controlButtonsPanel.Controls.Add(this.nextExceptionButton);
        this.controlButtonsPanel.Name = "controlButtonsPanel";
        //
        // selectedIndexLabel
        //
        resources.ApplyResources(this.selectedIndexLabel, "selectedIndexLabel");
        this.selectedIndexLabel.Name = "selectedIndexLabel";
        this.selectedIndexLabel.Tag = "{0}/{1}";
        //
        // previousExceptionButton
        //
        resources.ApplyResources(this.previousExceptionButton, "previousExceptionButton");
        this.previousExceptionButton.ImageList = this.imageList16;
        this.previousExceptionButton.Name = "previousExceptionButton";
        this.previousExceptionButton.UseVisualStyleBackColor = true;
        this.previousExceptionButton.Click += this.previousExceptionButton_Click;
        //
        // imageList16
        //
        this.imageList16.ImageStream = (ImageListStreamer)resources.GetObject("imageList16.ImageStream");
        this.imageList16.TransparentColor = Color.Magenta;
        this.imageList16.Images.SetKeyName(0, "ArrowUpW7_16");
        this.imageList16.Images.SetKeyName(1, "ArrowDownW7_16");
        //
        // nextExceptionButton
        //
        resources.ApplyResources(this.nextExceptionButton, "nextExceptionButton");
        this.nextExceptionButton.ImageList = this.imageList16;
        this.nextExceptionButton.Name = "nextExceptionButton";
        this.nextExceptionButton.UseVisualStyleBackColor = true;
        this.nextExceptionButton.Click += this.nextExceptionButton_Click;
        //
        // tabControl
        //
        this.tabControl.Controls.Add(this.generalTabPage);
        this.tabControl.Controls.Add(this.detailsTabPage);
        resources.ApplyResources(this.tabControl, "tabControl");
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        //
        // generalTabPage
        //
        this.generalTabPage.Controls.Add(this.dataGridView1);
        this.generalTabPage.Controls.Add(this.tableLayoutPanel1);
        resources.ApplyResources(this.generalTabPage, "generalTabPage");
        this.generalTabPage.Name = "generalTabPage";
        this.generalTabPage.UseVisualStyleBackColor = true;
        //
        // dataGridView1
        //
        this.dataGridView1.AllowUserToAddRows = false;
        this.dataGridView1.AllowUserToDeleteRows = false;
        this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
        this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Source, this.Message });
        resources.ApplyResources(this.dataGridView1, "dataGridView1");
        this.dataGridView1.MultiSelect = false;
        this.dataGridView1.Name = "dataGridView1";
        this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dataGridView1.CellMouseDoubleClick += this.dataGridView1_CellMouseDoubleClick;
        this.dataGridView1.CellMouseEnter += this.dataGridView1_CellMouseEnter;
        this.dataGridView1.SelectionChanged += this.dataGridView1_SelectionChanged;
        //
        // Source
        //
        this.Source.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        this.Source.CellContextMenuStrip = this.richTextBoxContextMenuStrip1;
        dataGridViewCellStyle1.Padding = new Padding(3);
        this.Source.DefaultCellStyle = dataGridViewCellStyle1;
        resources.ApplyResources(this.Source, "Source");
        this.Source.Name = "Source";
        this.Source.Resizable = DataGridViewTriState.True;
        this.Source.SortMode = DataGridViewColumnSortMode.NotSortable;
        //
        // richTextBoxContextMenuStrip1
        //
        this.richTextBoxContextMenuStrip1.HostingContainerControl = this;
        this.richTextBoxContextMenuStrip1.Name = "richTextBoxContextMenuStrip1";
        this.richTextBoxContextMenuStrip1.ShowCutItem = false;
        this.richTextBoxContextMenuStrip1.ShowDeleteItem = false;
        this.richTextBoxContextMenuStrip1.ShowPasteItem = false;
        resources.ApplyResources(this.richTextBoxContextMenuStrip1, "richTextBoxContextMenuStrip1");
        //
        // Message
        //
        this.Message.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.Message.CellContextMenuStrip = this.richTextBoxContextMenuStrip1;
        dataGridViewCellStyle2.Padding = new Padding(3);
        this.Message.DefaultCellStyle = dataGridViewCellStyle2;
        resources.ApplyResources(this.Message, "Message");
        this.Message.Name = "Message";
        this.Message.Resizable = DataGridViewTriState.True;
        this.Message.SortMode = DataGridViewColumnSortMode.NotSortable;
        //
        // tableLayoutPanel1
        //
        resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
        this.tableLayoutPanel1.Controls.Add(this.typeLabel, 0, 1);
        this.tableLayoutPanel1.Controls.Add(this.typeRichTextBox, 1, 1);
        this.tableLayoutPanel1.Controls.Add(this.targetSiteNameLabel, 0, 2);
        this.tableLayoutPanel1.Controls.Add(this.targetSiteNameRichTextBox, 1, 2);
        this.tableLayoutPanel1.Controls.Add(this.helpLinkLabel, 0, 3);
        this.tableLayoutPanel1.Controls.Add(this.helpLinkRichTextBox, 1, 3);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        //
        // typeLabel
        //
        resources.ApplyResources(this.typeLabel, "typeLabel");
        this.typeLabel.Name = "typeLabel";
        //
        // typeRichTextBox
        //
        this.typeRichTextBox.BackColor = SystemColors.Window;
        this.typeRichTextBox.BorderStyle = BorderStyle.None;
        this.typeRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
        this.typeRichTextBox.DetectUrls = false;
        resources.ApplyResources(this.typeRichTextBox, "typeRichTextBox");
        this.typeRichTextBox.Name = "typeRichTextBox";
        this.typeRichTextBox.ReadOnly = true;
        //
        // targetSiteNameLabel
        //
        resources.ApplyResources(this.targetSiteNameLabel, "targetSiteNameLabel");
        this.targetSiteNameLabel.Name = "targetSiteNameLabel";
        //
        // targetSiteNameRichTextBox
        //
        this.targetSiteNameRichTextBox.BackColor = SystemColors.Window;
        this.targetSiteNameRichTextBox.BorderStyle = BorderStyle.None;
        this.targetSiteNameRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
        this.targetSiteNameRichTextBox.DetectUrls = false;
        resources.ApplyResources(this.targetSiteNameRichTextBox, "targetSiteNameRichTextBox");
        this.targetSiteNameRichTextBox.Name = "targetSiteNameRichTextBox";
        this.targetSiteNameRichTextBox.ReadOnly = true;
        //
        // helpLinkLabel
        //
        resources.ApplyResources(this.helpLinkLabel, "helpLinkLabel");
        this.helpLinkLabel.Name = "helpLinkLabel";
        //
        // helpLinkRichTextBox
        //
        this.helpLinkRichTextBox.BackColor = SystemColors.Window;
        this.helpLinkRichTextBox.BorderStyle = BorderStyle.None;
        this.helpLinkRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
        resources.ApplyResources(this.helpLinkRichTextBox, "helpLinkRichTextBox");
        this.helpLinkRichTextBox.Name = "helpLinkRichTextBox";
        this.helpLinkRichTextBox.ReadOnly = true;
        this.helpLinkRichTextBox.LinkClicked += this.HelpLinkRichTextBox_LinkClicked;
        //
        // detailsTabPage
        //
        this.detailsTabPage.Controls.Add(this.propertyGrid1);
        resources.ApplyResources(this.detailsTabPage, "detailsTabPage");
        this.detailsTabPage.Name = "detailsTabPage";
        this.detailsTabPage.UseVisualStyleBackColor = true;
        //
        // closeButton
        //
        this.closeButton.DialogResult = DialogResult.Cancel;
        resources.ApplyResources(this.closeButton, "closeButton");
        this.closeButton.Name = "closeButton";
        this.closeButton.UseVisualStyleBackColor = true;
        //
        // copyButton
        //
        resources.ApplyResources(this.copyButton, "copyButton");
        this.copyButton.Name = "copyButton";
        this.copyButton.UseVisualStyleBackColor = true;
        this.copyButton.Click += this.copyButton_Click;
        //
        // bottomButtonsPanel
        //
        this.bottomButtonsPanel.Controls.Add(this.copyButton);
        this.bottomButtonsPanel.Controls.Add(this.closeButton);
        resources.ApplyResources(this.bottomButtonsPanel, "bottomButtonsPanel");
        this.bottomButtonsPanel.Name = "bottomButtonsPanel";
        //
        // ExceptionForm
        //
        this.AcceptButton = this.closeButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.exceptionControlPanel);
        this.Controls.Add(this.bottomButtonsPanel);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ExceptionForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Activated += this.ExceptionForm_Activated;
        this.exceptionControlPanel.ResumeLayout(false);
        this.controlButtonsPanel.ResumeLayout(false);
        this.tabControl.ResumeLayout(false);
        this.generalTabPage.ResumeLayout(false);
        ((ISupportInitialize)this.dataGridView1).EndInit();
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.detailsTabPage.ResumeLayout(false);
        this.bottomButtonsPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
