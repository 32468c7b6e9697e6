/*
 * Shows an application's trusted certificates in a read-only grid and acts as the view for a
 * presenter. The constructor creates UAManageTrustedCertificatesPresenter over the binding
 * source's list. User actions go to the presenter, and the presenter calls back through the
 * explicit IUAManageTrustedCertificatesView members to show dialogs, errors and command states.
 * One method builds the command items; they are placed once on a side panel and built again for
 * every right-click menu. Each click handler reads its target certificate from the Tag of the
 * strip that owns the item. Cell formatting colors rows by trust status and validity dates, and
 * the initial sort and column sizing wait until the control is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation;

/// <summary>
/// UI Control to manage the trusted certificates and application's trust lists.
/// </summary>
[BriviNex.BaseLib.Annotations.Designable]
[System.ComponentModel.DisplayName("OPC-UA Manage Trusted Certificates Control")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class UAManageTrustedCertificatesControl : System.Windows.Forms.UserControl, IUAManageTrustedCertificatesView
{
    #region Construction and Destruction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAManageTrustedCertificatesControl()
    {
        // Creates every designer field used below, including the binding source, the grid and
        // menuPanel, which receives the side panel.
        InitializeComponent();

        // Must follow InitializeComponent, because the presenter is handed the binding source's
        // list, which does not exist before then.
        this.Presenter = new UAManageTrustedCertificatesPresenter(this, trustedCertificateInfoBindingSource1.TrustedCertificateInfoBindingList);
        // The presenter property is get-only, so this single subscription covers the control's
        // lifetime. The handler re-raises the event as this control's own StoreContentsChanged.
        this.Presenter.StoreContentsChanged += PresenterOnStoreContentsChanged;

        // The side panel fills menuPanel, which sits at the top of rightPanel and is anchored on
        // all four sides, so the panel grows with the control's height.
        _toolStripMenuPanel = new BriviNex.BaseLib.Forms.Browsing.Parts.ToolStripMenuPanel
        {
            Dock = System.Windows.Forms.DockStyle.Fill,
            TabStop = true,
            Visible = true,
        };
        menuPanel.Controls.Add(_toolStripMenuPanel);
        // Puts the side panel at the front of menuPanel's z-order, which is the order docking uses
        // to lay out children.
        _toolStripMenuPanel.BringToFront();
        // The same builder supplies the context menu, so the side panel and the right-click menu
        // offer the same commands.
        var toolStripMenuItemList = CreateToolStripMenuItemList();
        // The side panel's Tag is still null here, so every certificate command returns without
        // effect until the presenter calls RefreshCommands. Until then, the items also keep their
        // default enabled state.
        _toolStripMenuPanel.Items.AddRange(toolStripMenuItemList.ToArray());
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Value of the control data.
    /// </summary>
    [System.ComponentModel.Description("Value of the control data.")]
    [System.ComponentModel.DisplayName("Value")]
    [System.ComponentModel.DefaultValue(null)]
    [JetBrains.Annotations.CanBeNull]
    public BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication? Value
    {
        // The control keeps no copy of the value; both accessors go straight to the presenter.
        get => this.Presenter.ClientServerApplication;
        // Reading Value returns whatever the presenter holds, so a value set here can be read back
        // only as the presenter keeps it.
        set => this.Presenter.ClientServerApplication = value;
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Occurs when the store contents has changed.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Occurs when the store contents has changed.")]
    [System.ComponentModel.DisplayName("Store Contents Changed")]
    [field: NonSerialized]
    public event EventHandler? StoreContentsChanged;

    #endregion

    #region Explicit Interface Implementations of IUAManageTrustedCertificatesView

    /// <summary>
    /// BindingSource.Current is null when the list is empty, and the cast passes that null on.
    /// </summary>
    TrustedCertificateInfo IUAManageTrustedCertificatesView.CurrentTrustedCertificateInfo =>
        (TrustedCertificateInfo) trustedCertificateInfoBindingSource1.Current;

    /// <summary>
    /// The button starts hidden (the designer sets Visible to false), and clicking it calls
    /// Presenter.More. The presenter alone decides when it appears.
    /// </summary>
    bool IUAManageTrustedCertificatesView.MoreVisible
    {
        // Set-only, so the control never reports this state back to the presenter.
        set => moreKryptonButton.Visible = value;
    }

    string? IUAManageTrustedCertificatesView.RefreshViewError
    {
        set
        {
            // The icon is placed to the left of the button, which is anchored at the panel's right
            // edge. A null or empty value removes the error icon.
            errorProvider.SetIconAlignment(refreshViewButton, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            errorProvider.SetError(refreshViewButton, value);
        }
    }

    string IUAManageTrustedCertificatesView.SharedStores
    {
        // The label shows the text exactly as the presenter formats it. The value goes through the
        // non-null check before it becomes the label text.
        set => sharedStoresValueLabel.Text = BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(value, "value");
    }

    string IUAManageTrustedCertificatesView.SharedStoresInstruction
    {
        // Uses balloonToolTip, which the designer configures as a balloon with short delays, so
        // the instruction pops up quickly while the pointer is over the shared stores value.
        set => balloonToolTip.SetToolTip(sharedStoresValueLabel, value);
    }

    /// <summary>
    /// The presenter can update the controls while this control is hidden. Sorting and auto-sizing
    /// are then deferred until it becomes visible, where OnVisibleChanged checks
    /// _onShowContinuation and runs them once.
    /// </summary>
    void IUAManageTrustedCertificatesView.AfterUpdateControls()
    {
        // Sorting and auto-sizing a hidden grid is postponed. RefreshControlsOnShow runs at once
        // only when the control can already be seen.
        if (this.Visible)
        {
            // Runs the sort by Name and the column resize immediately, so the grid shows the
            // presenter's updated rows in their final layout.
            RefreshControlsOnShow();
        }
        else
        {
            // Only a flag is kept, so several updates while hidden still lead to a single refresh
            // when the control is shown.
            _onShowContinuation = true;
        }
    }

    /// <summary>
    /// The store's own import UI runs with this control as its owner, and its bool result is passed
    /// on to the presenter unchanged.
    /// </summary>
    bool IUAManageTrustedCertificatesView.ImportCertificate(BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore) =>
        pkiStore.UIImportCertificate(this);

    /// <summary>
    /// For action(), makes sure that the original sorting is applied once the action is done.
    /// </summary>
    void IUAManageTrustedCertificatesView.PreserveSorting(Action action)
    {
        // Backup the sorting information in the grid. This is easier that re-doing it
        var sortedColumn = kryptonDataGridView1.SortedColumn;
        // Both values are read before the action runs, because an action that reloads the list can
        // leave the grid unsorted.
        var sortOrder = kryptonDataGridView1.SortOrder;

        // Invoke the action itself
        action();

        // Restore the original sorting in the grid
        if ((sortedColumn is not null) && (sortOrder != System.Windows.Forms.SortOrder.None))
        {
            // SortOrder is mapped to ListSortDirection. For example, a grid sorted descending on
            // Valid To before the action is sorted descending on Valid To again afterwards.
            // Nothing is re-sorted when no column was sorted.
            kryptonDataGridView1.Sort
            (
                sortedColumn,
                sortOrder == System.Windows.Forms.SortOrder.Ascending ?
                    System.ComponentModel.ListSortDirection.Ascending :
                    System.ComponentModel.ListSortDirection.Descending
            );
        }
    }

    /// <summary>
    /// Returns Reject whenever the Reject command ran, whatever the dialog result. Returns Remove
    /// only for Yes. Cancel, closing the dialog and every other result give Cancel.
    /// </summary>
    UAManageTrustedCertificatesPresenter.DeleteAction IUAManageTrustedCertificatesView.PromptForDeleteAction(bool isRejected, string subjectSimpleName)
    {
        // Stays null when the certificate is already rejected, and the null check further down
        // then keeps the command off the dialog.
        BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonTaskDialogCommand? rejectButton = null;
        // Base text of the dialog body. The paragraph about rejecting is appended only for
        // certificates that are not rejected.
        var content = "This action cannot be reversed.";
        // Captured by the Execute lambda, so it can be set while the dialog is still showing and
        // read after it closes.
        var rejectCertificate = false;
        // A certificate that is already rejected is offered only a plain delete. Rejecting it
        // again would change nothing.
        if (!isRejected)
        {
            content += "\n\n" +
                "If you are not sure, you can Reject the certificate instead. The effect on the trust will be the same, but " +
                "the rejected certificate status can be changed to Trusted or Issuer again easily.";
            // The command is created only for certificates that are not rejected, and its image
            // and text come from this assembly's resources.
            rejectButton = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonTaskDialogCommand
            {
                Image = Resource1.arrow_right_green,
                Text = "Reject Certificate",
            };
            // The command's own dialog result is not used. This flag is the only signal that
            // Reject was chosen.
            rejectButton.Execute += (_, _) => rejectCertificate = true;
        }

        System.Windows.Forms.DialogResult result;
        // The dialog is disposed as soon as ShowDialog returns. Only its result and the captured
        // flag are used after that.
        using (var dialog = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonTaskDialog())
        {
            // Lets the user close the window without pressing a button. That result is neither Yes
            // nor Reject, so it maps to Cancel.
            dialog.AllowDialogClose = true;
            // Yes is the only button that leads to Remove. Cancel, like any other result, leads to
            // Cancel.
            dialog.CommonButtons = BriviNex.BaseLib.Forms.Krypton.Toolkit.TaskDialogButtons.Yes | BriviNex.BaseLib.Forms.Krypton.Toolkit.TaskDialogButtons.Cancel;
            dialog.Content = content;
            // The error icon signals that the delete cannot be undone, as the content text says.
            dialog.Icon = System.Windows.Forms.MessageBoxIcon.Error;
            // The subject name is inserted as given. An empty name produces empty quotes in the
            // question.
            dialog.MainInstruction = "Do you really want to delete the certificate for \"" + subjectSimpleName + "\"?";
            dialog.WindowTitle = "PKI Certificate Delete Confirmation";
            if (rejectButton is not null)
            {
                // Added as a command button next to the Yes and Cancel common buttons.
                dialog.CommandButtons.Add(rejectButton);
            }
            // Shown modally with this control as owner. The call blocks until the user chooses or
            // closes the dialog.
            result = dialog.ShowDialog(this);
        }
        // Checked before the dialog result, so choosing Reject takes precedence even if the dialog
        // returned another result.
        if (rejectCertificate)
        {
            return UAManageTrustedCertificatesPresenter.DeleteAction.Reject;
        }

        // For example, clicking Yes gives Remove, while clicking Cancel or closing the window
        // gives Cancel.
        return result == System.Windows.Forms.DialogResult.Yes ? UAManageTrustedCertificatesPresenter.DeleteAction.Remove : UAManageTrustedCertificatesPresenter.DeleteAction.Cancel;
    }

    /// <summary>
    /// The presenter calls this to point the side panel at a certificate. It may pass null when
    /// nothing is selected, which disables the certificate commands through the Tag check in the
    /// handlers.
    /// </summary>
    void IUAManageTrustedCertificatesView.RefreshCommands(TrustedCertificateInfo? trustedCertificateInfo)
    {
        // The menu item click handlers read the target certificate from their owner's Tag. Storing
        // it here makes the panel's commands act on this certificate. A null Tag makes every
        // handler return without doing anything.
        _toolStripMenuPanel.Tag = trustedCertificateInfo;
        // The same routine as the context menu sets each tagged item's enabled and checked state
        // from the presenter for this certificate.
        this.UpdateToolStripItemList(trustedCertificateInfo, _toolStripMenuPanel.Items.Cast<System.Windows.Forms.ToolStripItem>().ToList());
    }

    /// <summary>
    /// Delegates to the application's trust-list UI with this control as owner and the given GDS
    /// endpoint, and returns the bool result to the presenter.
    /// </summary>
    bool IUAManageTrustedCertificatesView.RefreshTrustLists(BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication application, UAEndpointDescriptor gdsEndpointDescriptor) =>
        application.UIRefreshTrustLists(this, gdsEndpointDescriptor, false, true);

    /// <summary>
    /// Shows a single exception in an error box owned by this control, under the given title.
    /// </summary>
    void IUAManageTrustedCertificatesView.ShowError(string title, Exception exception) =>
        BriviNex.BaseLib.Forms.Common.ErrorBox.ShowException(this, title, exception);

    /// <summary>
    /// The library decides whether the list is shown as one exception or as several. The box is
    /// owned by this control.
    /// </summary>
    void IUAManageTrustedCertificatesView.ShowExceptionList(IReadOnlyList<Exception> exceptionList) =>
        BriviNex.BaseLib.Forms.Common.ExceptionBox.ShowOneOrMultiple(this, exceptionList);

    /// <summary>
    /// Lets the presenter run an action on the thread that owns this control. ISynchronizeInvoke is
    /// used only when the caller is on another thread.
    /// </summary>
    void IUAManageTrustedCertificatesView.Synchronize(System.Action action) =>
        ((System.ComponentModel.ISynchronizeInvoke) this).InvokeIfRequired(action);

    /// <summary>
    /// Captures the current item by reference and, after the action, moves the position back to
    /// wherever that item now sits. The position is left as the action set it when nothing was
    /// selected or the item is no longer in the list.
    /// </summary>
    void IUAManageTrustedCertificatesView.TryPreservePosition(Action action)
    {
        // Captured before the action by reference, not by index, because the action may rebuild or
        // reorder the list.
        var currentCertificateInfo = (TrustedCertificateInfo) trustedCertificateInfoBindingSource1.Current;

        // The action runs even when nothing is selected. Only the restore step below is skipped in
        // that case.
        action();

        if (currentCertificateInfo is null)
        {
            return;
        }

        // The index is looked up again because the action may have reordered, replaced or removed
        // items.
        var index = trustedCertificateInfoBindingSource1.IndexOf(currentCertificateInfo);
        // IndexOf returns -1 when the captured item is no longer in the list. That happens when
        // the action removed it or replaced it with a different object.
        if (index < 0)
        {
            return;
        }

        // Setting the currency manager's position also moves the grid selection, which raises
        // SelectionChanged.
        trustedCertificateInfoBindingSource1.CurrencyManager.Position = index;
    }
    #endregion

    /// <inheritdoc />
    protected override void OnVisibleChanged([JetBrains.Annotations.NotNull] EventArgs e)
    {
        // Use the base method
        base.OnVisibleChanged(e);

        // Finish the process that has been postponed earlier
        if (this.Visible && _onShowContinuation)
        {
            // Clear the flag before refreshing so that later visibility changes do not repeat the
            // deferred sort and resize.
            _onShowContinuation = false;
            this.RefreshControlsOnShow();
        }
    }

    #region Private Properties

    /// <summary>
    /// Created once in the constructor and never replaced. The view members, the click handlers and
    /// Value all reach the presenter through this property.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    internal UAManageTrustedCertificatesPresenter Presenter { get; }

    #endregion

    #region Private Fields

    /// <summary>
    /// Set only by AfterUpdateControls while hidden; cleared when the deferred refresh runs on
    /// show.
    /// </summary>
    private bool _onShowContinuation;

    /// <summary>
    /// The side panel of commands. Its Tag holds the certificate the panel's commands act on, set
    /// by RefreshCommands and null before the first call.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private readonly BriviNex.BaseLib.Forms.Browsing.Parts.ToolStripMenuPanel _toolStripMenuPanel;

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds new item objects on every call, because a ToolStripItem belongs to one owner strip.
    /// It is called once for the side panel and once for each context menu request.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    private System.Collections.Generic.IReadOnlyList<System.Windows.Forms.ToolStripItem> CreateToolStripMenuItemList()
    {
        // Order in this list is display order: status label, three trust-state items, Delete,
        // Inspect and View, two imports, then the operations label and Refresh Trust Lists.
        var result = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();

        // Legend
        var statusLabel = new System.Windows.Forms.ToolStripLabel
        {
            Text = @"Trust Status:",
        };
        // Derives a bold font from the label's default font, so the heading follows the strip's
        // font family and size.
        statusLabel.Font = new(statusLabel.Font, System.Drawing.FontStyle.Bold);
        result.Add(statusLabel);

        // The Tag strings are the command keys passed to Presenter.GetCommandEnabled and
        // GetCommandChecked, so they must match the names the presenter expects.
        var trustedItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Image = BriviNex.EasyOpc.Properties.Resources.tick,
            Tag = "Trusted",
            Text = @"&Trusted",
        };
        // The handler reads the certificate from the item's Owner Tag, so this item works in the
        // side panel and in a context menu alike.
        trustedItem.Click += trustedToolStripMenuItem_Click;
        result.Add(trustedItem);

        var issuerItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Image = BriviNex.EasyOpc.Properties.Resources.tick_circle,
            Tag = "Issuer",
            Text = @"&Issuer",
        };
        issuerItem.Click += issuerToolStripMenuItem_Click;
        result.Add(issuerItem);

        var rejectedItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Image = BriviNex.EasyOpc.Properties.Resources.slash,
            Tag = "Rejected",
            Text = @"&Rejected",
        };
        rejectedItem.Click += rejectedToolStripMenuItem_Click;
        result.Add(rejectedItem);

        // Separator
        result.Add(new System.Windows.Forms.ToolStripSeparator());

        var deleteItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Image = BriviNex.EasyOpc.Properties.Resources.Delete1,
            Tag = "Delete",
            Text = @"&Delete",
        };
        deleteItem.Click += deleteToolStripMenuItem_Click;
        result.Add(deleteItem);

        // Separator
        result.Add(new System.Windows.Forms.ToolStripSeparator());

        // Inspect has no image. It opens a generic value viewer for the certificate info object.
        var inspectItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Tag = "Inspect",
            Text = @"In&spect...",
        };
        inspectItem.Click += inspectToolStripMenuItem_Click;
        result.Add(inspectItem);

        var viewItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Image = BriviNex.EasyOpc.Properties.Resources.Certificate_16x,
            Tag = "View",
            Text = @"&View...",
        };
        viewItem.Click += viewToolStripMenuItem_Click;
        result.Add(viewItem);

        // Separator
        result.Add(new System.Windows.Forms.ToolStripSeparator());

        // The import handlers ignore the owner's Tag, so they work even when no certificate is
        // selected. Their Tag only feeds the enabled state from the presenter.
        var importTrustedItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Tag = "ImportTrusted",
            Text = @"Import Trusted...",
        };
        importTrustedItem.Click += importTrustedToolStripMenuItem_Click;
        result.Add(importTrustedItem);

        var importIssuerItem = new System.Windows.Forms.ToolStripMenuItem
        {
            Tag = "ImportIssuer",
            Text = @"Import Issuer...",
        };
        importIssuerItem.Click += importIssuerToolStripMenuItem_Click;
        result.Add(importIssuerItem);

        // Separator
        result.Add(new System.Windows.Forms.ToolStripSeparator());

        var operationsLabel = new System.Windows.Forms.ToolStripLabel
        {
            Text = @"CM Operations:",
        };
        // Built from statusLabel.Font, which is already bold by now, so this heading is bold as
        // well.
        operationsLabel.Font = new(statusLabel.Font, System.Drawing.FontStyle.Bold);
        result.Add(operationsLabel);

        // This item gets no Tag, so UpdateToolStripItemList leaves it enabled whatever the
        // selection. The presenter's result is discarded.
        var refreshTrustListsItem = new System.Windows.Forms.ToolStripMenuItem(
            "Refresh &Trust Lists",
            Browsing.Internal.Resource1._1_108.ToBitmap(),
            (_, _) => BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.Ignore(this.Presenter.RefreshTrustLists()))
        {
            // The tooltip is the only explanation of this command. The item carries no Tag, so the
            // presenter never disables it.
            ToolTipText = "Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.",
        };
        result.Add(refreshTrustListsItem);

        // Returned as a read-only list. The callers copy it with ToArray when adding the items to
        // a strip.
        return result;
    }

    private void deleteToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        // Owner is the side panel or the context menu, depending on where the item was clicked.
        var trustedCertificateInfo = (TrustedCertificateInfo) ((System.Windows.Forms.ToolStripMenuItem) sender).Owner?.Tag;
        // Null when the owner strip has no certificate, for example the side panel before
        // RefreshCommands, or an item with no owner.
        if (trustedCertificateInfo is null)
        {
            return;
        }
        // The presenter's result is discarded. The presenter itself asks for confirmation through
        // PromptForDeleteAction.
        BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.Ignore(this.Presenter.Delete(trustedCertificateInfo));
    }

    /// <summary>
    /// Calls the presenter without a certificate, because imports add new entries rather than act
    /// on the selected one.
    /// </summary>
    private void importIssuerToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e) =>
        this.Presenter.ImportIssuer();

    private void importTrustedToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e) =>
        this.Presenter.ImportTrusted();

    private void inspectToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        var trustedCertificateInfo = (TrustedCertificateInfo) ((System.Windows.Forms.ToolStripMenuItem) sender).Owner?.Tag;
        if (trustedCertificateInfo is null)
        {
            return;
        }

        // Uses the runtime service provider found from this control. When none is found, the null
        // provider is used, so the viewer still opens.
        BriviNex.BaseLib.Forms.Interaction.WindowsFormsInteractionProvider.UserDriven.ViewValue
        (
            this.FindRuntimeServiceProvider() ?? BriviNex.BaseLib.Internal.NullServiceProvider.Instance,
            trustedCertificateInfo,
            "Inspect Certificate",
            false
        );
    }

    /// <summary>
    /// Same Owner-Tag lookup as the other certificate commands. A null Tag simply skips the
    /// presenter call.
    /// </summary>
    private void issuerToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        var trustedCertificateInfo = (TrustedCertificateInfo) ((System.Windows.Forms.ToolStripMenuItem) sender).Owner?.Tag;
        if (trustedCertificateInfo is not null)
        {
            // The presenter changes the status. The grid refresh and the new command states come
            // back through the view members.
            this.Presenter.Issuer(trustedCertificateInfo);
        }
    }

    private void kryptonDataGridView1_CellContextMenuStripNeeded([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventArgs e)
    {
        // A new menu is created on every request, so the Tag and item states never carry over from
        // an earlier row.
        var menu = new System.Windows.Forms.ContextMenuStrip();
        var rowIndex = e.RowIndex;
        // Read from the binding source, the same list the grid is bound to, so row indices match
        // list indices.
        var rowCount = this.trustedCertificateInfoBindingSource1.Count;
        // A right-click on the header row or outside the data rows gives an index outside the
        // list. Those clicks still get a menu, but it is empty.
        if ((0 <= rowIndex) && (rowIndex < rowCount))
        {
            // The row's own item is used, not Current, so right-clicking an unselected row still
            // targets that row.
            var trustedCertificateInfo = (TrustedCertificateInfo) this.trustedCertificateInfoBindingSource1[rowIndex];
            // Set the Tag before the items are added. Clicks resolve the certificate through the
            // item's Owner, which for these items is this context menu.
            menu.Tag = trustedCertificateInfo;
            // A fresh item list is built for each menu, so its enabled and checked states belong
            // to the clicked row rather than the current selection.
            var toolStripItemList = this.CreateToolStripMenuItemList();
            this.UpdateToolStripItemList(trustedCertificateInfo, toolStripItemList);
            menu.Items.AddRange(toolStripItemList.ToArray());
        }
        // Assigned even when it stays empty. The grid then shows an empty menu for header clicks.
        e.ContextMenuStrip = menu;
    }

    private void kryptonDataGridView1_SelectionChanged([JetBrains.Annotations.NotNull] object? sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        // Current can be null here, and the presenter receives that null when nothing is selected.
        var trustedCertificateInfo = (TrustedCertificateInfo) trustedCertificateInfoBindingSource1.Current;
        // The presenter decides the command states and calls RefreshCommands back, which updates
        // the side panel's Tag.
        this.Presenter.SelectionChanged(trustedCertificateInfo);
    }

    /// <summary>
    /// Validity is judged by NotBefore and NotAfter against local DateTime.Now. Both the local and
    /// the UTC date columns use these two values.
    /// </summary>
    private void kryptonDataGridView1_CellFormatting([JetBrains.Annotations.NotNull] object? sender, [JetBrains.Annotations.NotNull] System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
    {
        // Colors to highlight validity periods
        var warningColor = System.Drawing.Color.DarkOrange;
        // Caution marks a certificate that expires within one month, and warning marks one that
        // has expired or is not yet valid.
        var cautionColor = System.Drawing.Color.DarkTurquoise;

        var rowIndex = e.RowIndex;
        var columnIndex = e.ColumnIndex;
        var cellStyle = e.CellStyle;
        var rowCount = this.trustedCertificateInfoBindingSource1.Count;
        // Guards against header cells, whose row index is -1, and any index beyond the bound list.
        if ((0 <= rowIndex) && (rowIndex < rowCount))
        {
            var trustedCertificateInfo = (TrustedCertificateInfo) this.trustedCertificateInfoBindingSource1[rowIndex];

            // Read once and used for both the gray text and the status image below.
            var trustStatus = trustedCertificateInfo.TrustStatus;
            // Revoked or rejected rows are grayed. The date-column colors below are applied later
            // and override the gray in those cells.
            if (trustStatus.HasFlag(CertificateTrustStatus.Revoked) || trustStatus.HasFlag(CertificateTrustStatus.Rejected))
            {
                // Sets only this cell's formatting style, so the gray applies cell by cell across
                // the row.
                cellStyle.ForeColor = System.Drawing.Color.Gray;
            }

            // If main trusted certificate?
            if (trustedCertificateInfo.IsDefault)
            {
                // A new bold font is built from the cell's current font each time a cell of the
                // default certificate is formatted.
                cellStyle.Font = new(cellStyle.Font, System.Drawing.FontStyle.Bold);
            }

            // DateTime-to-highlight columns
            var column = kryptonDataGridView1.Columns[columnIndex];
            // Each date has a local and a UTC column, and both columns are colored from the same
            // NotBefore value.
            var isValidFromColumn = (column == this.notBeforeKryptonDataGridViewTextBoxColumn) || (column == this.notBeforeUtcKryptonDataGridViewTextBoxColumn);
            // Likewise, both Valid To columns are colored from the same NotAfter value.
            var isValidToColumn = (column == this.notAfterKryptonDataGridViewTextBoxColumn) || (column == this.notAfterUtcKryptonDataGridViewTextBoxColumn);
            if (isValidFromColumn || isValidToColumn)
            {
                // Read once per cell, so the From and To checks for that cell use the same
                // instant.
                var now = System.DateTime.Now;
                // A certificate whose validity has not started yet is flagged only in the Valid
                // From columns.
                if (isValidFromColumn && (now < trustedCertificateInfo.NotBefore))
                {
                    // For example, a certificate whose NotBefore is tomorrow shows its Valid From
                    // cells in dark orange.
                    cellStyle.ForeColor = warningColor;
                }
                if (isValidToColumn)
                {
                    // AddMonths(-1) is a calendar month, so on 31 March the caution window starts
                    // on the last day of February.
                    var notAfter = trustedCertificateInfo.NotAfter;
                    // Past NotAfter gives warning; within one month before it gives caution. A
                    // certificate expiring in 20 days shows caution, one expiring in 40 days keeps
                    // its normal color, and one that expired yesterday shows warning.
                    if (now > notAfter)
                    {
                        cellStyle.ForeColor = warningColor;
                    }
                    else if (now > notAfter.AddMonths(-1))
                    {
                        cellStyle.ForeColor = cautionColor;
                    }
                }
            }

            // Trust status image in the Trust Status column
            if (column == this.trustStatusDataGridViewTextBoxAndImageColumn)
            {
                // Trusted takes precedence over every other flag, and Trusted together with Issuer
                // gets its own image. Revoked ranks above Rejected. A status with none of these
                // flags leaves the cell's image unchanged.
                var imageIndex = -1;
                if (trustStatus.HasFlag(CertificateTrustStatus.Trusted))
                {
                    // For example, Trusted with Issuer gives 4, Trusted alone gives 0, and Issuer
                    // with Rejected gives 1, because Issuer is tested before Rejected.
                    imageIndex = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Issuer) ? 4 : 0;
                }
                else if (trustStatus.HasFlag(CertificateTrustStatus.Issuer))
                {
                    imageIndex = 1;
                }
                else if (trustStatus.HasFlag(CertificateTrustStatus.Revoked))
                {
                    imageIndex = 2;
                }
                else if (trustStatus.HasFlag(CertificateTrustStatus.Rejected))
                {
                    imageIndex = 3;
                }

                if (imageIndex >= 0)
                {
                    // The index refers to the order of imageList1 set in InitializeComponent.
                    // Reordering that list changes which status shows which image.
                    using var sourceImage = imageList1.Images[imageIndex];
                    // The image list entry is copied into a Bitmap so that it can be turned into a
                    // transparent icon.
                    using var sourceBitmap = new System.Drawing.Bitmap(sourceImage);
                    using var icon = sourceBitmap.ToTransparentIcon();
                    // ToBitmap creates a new bitmap that the cell keeps, while the intermediate
                    // icon and bitmap are disposed when this block ends.
                    var image = icon.ToBitmap();
                    // The cast relies on the trust status column creating
                    // DataGridTextBoxAndImageCell cells.
                    var imageCell = (BriviNex.BaseLib.Forms.Common.DataGridTextBoxAndImageCell) kryptonDataGridView1.Rows[rowIndex].Cells[columnIndex];
                    var previousImage = imageCell.Image;
                    imageCell.Image = image;
                    // The old image is disposed after the new one is set, so repeated formatting
                    // of the same cell keeps only one image alive.
                    previousImage?.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Reached only while the presenter keeps the button visible through MoreVisible.
    /// </summary>
    private void moreKryptonButton_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e) =>
        this.Presenter.More();

    /// <summary>
    /// The event is re-raised with this control as sender, so subscribers see the control rather
    /// than the presenter.
    /// </summary>
    private void PresenterOnStoreContentsChanged([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e) =>
        this.StoreContentsChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Sorts by Name ascending and sizes the columns to their content. The trust status column
    /// keeps its designer width. The organizational unit, country, state and locality columns
    /// ignore their headers, so short values keep those columns narrow.
    /// </summary>
    private void RefreshControlsOnShow()
    {
        // Initial sorting
        kryptonDataGridView1.Sort(this.subjectSimpleNameKryptonDataGridViewTextBoxColumn, System.ComponentModel.ListSortDirection.Ascending);

        // Automatically set column widths
        kryptonDataGridView1.AutoResizeColumns(column =>
        {
            // For example, the Trust Status column keeps its width of 110, Country sizes to its
            // values without its header, and Name sizes to its header and values.
            return
                column == trustStatusDataGridViewTextBoxAndImageColumn
                    ? System.Windows.Forms.DataGridViewAutoSizeColumnMode.None
                    : (column == organizationalUnitKryptonDataGridViewTextBoxColumn || column == countryKryptonDataGridViewTextBoxColumn || column == stateKryptonDataGridViewTextBoxColumn || column == localityKryptonDataGridViewTextBoxColumn
                        ? System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader
                        : System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells);
        });
    }

    /// <summary>
    /// Reloads through the presenter. A failure reaches the user through RefreshViewError, which
    /// places an error icon next to this button.
    /// </summary>
    private void refreshViewButton_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e) =>
        this.Presenter.Refresh();

    /// <summary>
    /// Same lookup pattern as Trusted. A null Tag leaves the certificate unchanged.
    /// </summary>
    private void rejectedToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        var trustedCertificateInfo = (TrustedCertificateInfo) ((System.Windows.Forms.ToolStripMenuItem) sender).Owner?.Tag;
        if (trustedCertificateInfo is null)
        {
            return;
        }
        // Sets Rejected directly, without the confirmation that Delete shows.
        this.Presenter.Rejected(trustedCertificateInfo);
    }

    /// <summary>
    /// Same lookup pattern as the other certificate commands. A null Tag ends the handler before
    /// the presenter is called.
    /// </summary>
    private void trustedToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        var trustedCertificateInfo = (TrustedCertificateInfo) ((System.Windows.Forms.ToolStripMenuItem) sender).Owner?.Tag;
        if (trustedCertificateInfo is null)
        {
            return;
        }
        // The presenter applies the Trusted status to the certificate taken from the owner strip.
        this.Presenter.Trusted(trustedCertificateInfo);
    }

    /// <summary>
    /// Only items whose Tag is a command key are updated. Labels, separators and the Refresh Trust
    /// Lists item have no Tag, so they are never disabled or checked. A non-string Tag would make
    /// the cast below throw.
    /// </summary>
    private void UpdateToolStripItemList([JetBrains.Annotations.CanBeNull] TrustedCertificateInfo? trustedCertificateInfo, [JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<System.Windows.Forms.ToolStripItem> toolStripItemList)
    {
        // Runs over every item, including labels and separators, which drop out at the Tag check.
        foreach (var toolStripItem in toolStripItemList)
        {
            // Tags are the command keys set in CreateToolStripMenuItemList, such as "Trusted" or
            // "ImportIssuer".
            string? commandTag = (string?) toolStripItem.Tag;
            if (commandTag is not null)
            {
                // The certificate may be null, and the presenter decides what each command allows
                // then.
                toolStripItem.Enabled = this.Presenter.GetCommandEnabled(trustedCertificateInfo, commandTag);
                if (toolStripItem is System.Windows.Forms.ToolStripMenuItem toolStripMenuItem)
                {
                    // Only menu items can show a check mark. For example, the presenter can check
                    // the item that matches the certificate's current status.
                    toolStripMenuItem.Checked = this.Presenter.GetCommandChecked(trustedCertificateInfo, commandTag);
                }
            }
        }
    }

    /// <summary>
    /// Opens the standard certificate dialog for the certificate found through the owner strip's
    /// Tag.
    /// </summary>
    private void viewToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        var trustedCertificateInfo = (TrustedCertificateInfo) ((System.Windows.Forms.ToolStripMenuItem) sender).Owner?.Tag;
        if (trustedCertificateInfo is null)
        {
            return;
        }

        // Get the certificate that can be displayed
        var x509Certificate2 = trustedCertificateInfo.Certificate as System.Security.Cryptography.X509Certificates.X509Certificate2;
        // The certificate may be of another type. In that case the as cast gives null and no
        // dialog is shown.
        if (x509Certificate2 is not null)
        {
            // The control's handle is the owner window, so the certificate dialog is modal to this
            // control's window.
            System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate(x509Certificate2, this.Handle);
        }
    }

    #endregion

    #region Control Disposal

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Disposes the designer's container, which holds the tooltips, image list, error provider
        // and binding source created with it.
        if (disposing && (components is not null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(UAManageTrustedCertificatesControl));
        var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        this.kryptonDataGridView1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridView();
        this.subjectSimpleNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.publicKeyTypeStringKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.notBeforeKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.notAfterKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.issuerKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.issuerSimpleNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.subjectKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.organizationKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.organizationalUnitKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.localityKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.stateKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.countryKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.archivedKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.friendlyNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.notAfterUtcKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.publicKeySizeKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.rawDataStringKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.subjectDnsNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.serialNumberKryptonDataGridViewTextBoxColumn = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
        this.thumbprintKryptonDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.trustStatusDataGridViewTextBoxAndImageColumn = new BriviNex.BaseLib.Forms.Common.DataGridViewTextBoxAndImageColumn();
        this.trustedCertificateInfoBindingSource1 = new UATrustedCertificateInfoBindingSource(this.components);
        this.rightPanel = new System.Windows.Forms.Panel();
        this.statusPanel = new System.Windows.Forms.Panel();
        this.moreKryptonButton = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonButton();
        this.sharedStoresValueLabel = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.refreshViewButton = new System.Windows.Forms.Button();
        this.menuPanel = new System.Windows.Forms.Panel();
        this.gridPanel = new System.Windows.Forms.Panel();
        this.staticToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.balloonToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        ((System.ComponentModel.ISupportInitialize) (this.kryptonDataGridView1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this.trustedCertificateInfoBindingSource1)).BeginInit();
        this.rightPanel.SuspendLayout();
        this.statusPanel.SuspendLayout();
        this.gridPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this.errorProvider)).BeginInit();
        this.SuspendLayout();
        // 
        // kryptonDataGridView1
        // 
        this.kryptonDataGridView1.AllowUserToAddRows = false;
        this.kryptonDataGridView1.AllowUserToDeleteRows = false;
        this.kryptonDataGridView1.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        this.kryptonDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        this.kryptonDataGridView1.AutoGenerateColumns = false;
        this.kryptonDataGridView1.ColumnHeadersHeight = 25;
        this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.trustStatusDataGridViewTextBoxAndImageColumn,
            this.subjectSimpleNameKryptonDataGridViewTextBoxColumn,
            this.publicKeyTypeStringKryptonDataGridViewTextBoxColumn,
            this.notBeforeKryptonDataGridViewTextBoxColumn,
            this.notAfterKryptonDataGridViewTextBoxColumn,
            this.issuerKryptonDataGridViewTextBoxColumn,
            this.issuerSimpleNameKryptonDataGridViewTextBoxColumn,
            this.subjectKryptonDataGridViewTextBoxColumn,
            this.organizationKryptonDataGridViewTextBoxColumn,
            this.organizationalUnitKryptonDataGridViewTextBoxColumn,
            this.localityKryptonDataGridViewTextBoxColumn,
            this.stateKryptonDataGridViewTextBoxColumn,
            this.countryKryptonDataGridViewTextBoxColumn,
            this.archivedKryptonDataGridViewTextBoxColumn,
            this.certificateAuthorityKryptonDataGridViewTextBoxColumn,
            this.friendlyNameKryptonDataGridViewTextBoxColumn,
            this.hasPrivateKeyKryptonDataGridViewTextBoxColumn,
            this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn,
            this.issuerDnsNameKryptonDataGridViewTextBoxColumn,
            this.issuerEmailNameKryptonDataGridViewTextBoxColumn,
            this.issuerUpnNameKryptonDataGridViewTextBoxColumn,
            this.issuerUrlNameKryptonDataGridViewTextBoxColumn,
            this.notAfterUtcKryptonDataGridViewTextBoxColumn,
            this.notBeforeUtcKryptonDataGridViewTextBoxColumn,
            this.publicKeySizeKryptonDataGridViewTextBoxColumn,
            this.rawDataStringKryptonDataGridViewTextBoxColumn,
            this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn,
            this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn,
            this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn,
            this.subjectDnsNameKryptonDataGridViewTextBoxColumn,
            this.subjectEmailNameKryptonDataGridViewTextBoxColumn,
            this.subjectUpnNameKryptonDataGridViewTextBoxColumn,
            this.subjectUrlNameKryptonDataGridViewTextBoxColumn,
            this.serialNumberKryptonDataGridViewTextBoxColumn,
            this.thumbprintKryptonDataGridViewTextBoxColumn});
        this.kryptonDataGridView1.DataSource = this.trustedCertificateInfoBindingSource1;
        this.kryptonDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.kryptonDataGridView1.Location = new System.Drawing.Point(3, 3);
        this.kryptonDataGridView1.Name = "kryptonDataGridView1";
        this.kryptonDataGridView1.ReadOnly = true;
        this.kryptonDataGridView1.RowHeadersVisible = false;
        this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
        this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        this.kryptonDataGridView1.RowTemplate.Height = 19;
        this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.kryptonDataGridView1.Size = new System.Drawing.Size(644, 381);
        this.kryptonDataGridView1.TabIndex = 0;
        this.kryptonDataGridView1.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.kryptonDataGridView1_CellContextMenuStripNeeded);
        this.kryptonDataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.kryptonDataGridView1_CellFormatting);
        this.kryptonDataGridView1.SelectionChanged += new System.EventHandler(this.kryptonDataGridView1_SelectionChanged);
        // 
        // subjectSimpleNameKryptonDataGridViewTextBoxColumn
        // 
        this.subjectSimpleNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SubjectSimpleName";
        this.subjectSimpleNameKryptonDataGridViewTextBoxColumn.HeaderText = "Name";
        this.subjectSimpleNameKryptonDataGridViewTextBoxColumn.Name = "subjectSimpleNameKryptonDataGridViewTextBoxColumn";
        this.subjectSimpleNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectSimpleNameKryptonDataGridViewTextBoxColumn.Width = 68;
        // 
        // publicKeyTypeStringKryptonDataGridViewTextBoxColumn
        // 
        this.publicKeyTypeStringKryptonDataGridViewTextBoxColumn.DataPropertyName = "PublicKeyTypeString";
        this.publicKeyTypeStringKryptonDataGridViewTextBoxColumn.HeaderText = "Public Key Type";
        this.publicKeyTypeStringKryptonDataGridViewTextBoxColumn.Name = "publicKeyTypeStringKryptonDataGridViewTextBoxColumn";
        this.publicKeyTypeStringKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        // 
        // notBeforeKryptonDataGridViewTextBoxColumn
        // 
        this.notBeforeKryptonDataGridViewTextBoxColumn.DataPropertyName = "NotBefore";
        this.notBeforeKryptonDataGridViewTextBoxColumn.HeaderText = "Valid From";
        this.notBeforeKryptonDataGridViewTextBoxColumn.Name = "notBeforeKryptonDataGridViewTextBoxColumn";
        this.notBeforeKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.notBeforeKryptonDataGridViewTextBoxColumn.Width = 92;
        // 
        // notAfterKryptonDataGridViewTextBoxColumn
        // 
        this.notAfterKryptonDataGridViewTextBoxColumn.DataPropertyName = "NotAfter";
        this.notAfterKryptonDataGridViewTextBoxColumn.HeaderText = "Valid To";
        this.notAfterKryptonDataGridViewTextBoxColumn.Name = "notAfterKryptonDataGridViewTextBoxColumn";
        this.notAfterKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.notAfterKryptonDataGridViewTextBoxColumn.Width = 76;
        // 
        // issuerKryptonDataGridViewTextBoxColumn
        // 
        this.issuerKryptonDataGridViewTextBoxColumn.DataPropertyName = "Issuer";
        this.issuerKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer";
        this.issuerKryptonDataGridViewTextBoxColumn.Name = "issuerKryptonDataGridViewTextBoxColumn";
        this.issuerKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerKryptonDataGridViewTextBoxColumn.Visible = false;
        this.issuerKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // issuerSimpleNameKryptonDataGridViewTextBoxColumn
        // 
        this.issuerSimpleNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "IssuerSimpleName";
        this.issuerSimpleNameKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer Name";
        this.issuerSimpleNameKryptonDataGridViewTextBoxColumn.Name = "issuerSimpleNameKryptonDataGridViewTextBoxColumn";
        this.issuerSimpleNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerSimpleNameKryptonDataGridViewTextBoxColumn.Width = 101;
        // 
        // subjectKryptonDataGridViewTextBoxColumn
        // 
        this.subjectKryptonDataGridViewTextBoxColumn.DataPropertyName = "Subject";
        this.subjectKryptonDataGridViewTextBoxColumn.HeaderText = "Subject";
        this.subjectKryptonDataGridViewTextBoxColumn.Name = "subjectKryptonDataGridViewTextBoxColumn";
        this.subjectKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectKryptonDataGridViewTextBoxColumn.Visible = false;
        this.subjectKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // organizationKryptonDataGridViewTextBoxColumn
        // 
        this.organizationKryptonDataGridViewTextBoxColumn.DataPropertyName = "Organization";
        this.organizationKryptonDataGridViewTextBoxColumn.HeaderText = "Organization";
        this.organizationKryptonDataGridViewTextBoxColumn.Name = "organizationKryptonDataGridViewTextBoxColumn";
        this.organizationKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.organizationKryptonDataGridViewTextBoxColumn.Width = 5;
        // 
        // organizationalUnitKryptonDataGridViewTextBoxColumn
        // 
        this.organizationalUnitKryptonDataGridViewTextBoxColumn.DataPropertyName = "OrganizationalUnit";
        this.organizationalUnitKryptonDataGridViewTextBoxColumn.HeaderText = "Organizational Unit";
        this.organizationalUnitKryptonDataGridViewTextBoxColumn.Name = "organizationalUnitKryptonDataGridViewTextBoxColumn";
        this.organizationalUnitKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.organizationalUnitKryptonDataGridViewTextBoxColumn.Width = 5;
        // 
        // localityKryptonDataGridViewTextBoxColumn
        // 
        this.localityKryptonDataGridViewTextBoxColumn.DataPropertyName = "Locality";
        this.localityKryptonDataGridViewTextBoxColumn.HeaderText = "Locality";
        this.localityKryptonDataGridViewTextBoxColumn.Name = "localityKryptonDataGridViewTextBoxColumn";
        this.localityKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.localityKryptonDataGridViewTextBoxColumn.Width = 5;
        // 
        // stateKryptonDataGridViewTextBoxColumn
        // 
        this.stateKryptonDataGridViewTextBoxColumn.DataPropertyName = "State";
        this.stateKryptonDataGridViewTextBoxColumn.HeaderText = "State";
        this.stateKryptonDataGridViewTextBoxColumn.Name = "stateKryptonDataGridViewTextBoxColumn";
        this.stateKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.stateKryptonDataGridViewTextBoxColumn.Width = 5;
        // 
        // countryKryptonDataGridViewTextBoxColumn
        // 
        this.countryKryptonDataGridViewTextBoxColumn.DataPropertyName = "Country";
        this.countryKryptonDataGridViewTextBoxColumn.HeaderText = "Country";
        this.countryKryptonDataGridViewTextBoxColumn.Name = "countryKryptonDataGridViewTextBoxColumn";
        this.countryKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.countryKryptonDataGridViewTextBoxColumn.Width = 5;
        // 
        // archivedKryptonDataGridViewTextBoxColumn
        // 
        this.archivedKryptonDataGridViewTextBoxColumn.DataPropertyName = "Archived";
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.NullValue = false;
        this.archivedKryptonDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
        this.archivedKryptonDataGridViewTextBoxColumn.FalseValue = null;
        this.archivedKryptonDataGridViewTextBoxColumn.HeaderText = "Archived";
        this.archivedKryptonDataGridViewTextBoxColumn.IndeterminateValue = null;
        this.archivedKryptonDataGridViewTextBoxColumn.Name = "archivedKryptonDataGridViewTextBoxColumn";
        this.archivedKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.archivedKryptonDataGridViewTextBoxColumn.TrueValue = null;
        this.archivedKryptonDataGridViewTextBoxColumn.Visible = false;
        // 
        // certificateAuthorityKryptonDataGridViewTextBoxColumn
        // 
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn.DataPropertyName = "CertificateAuthority";
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn.HeaderText = "Certificate Authority";
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn.Name = "certificateAuthorityKryptonDataGridViewTextBoxColumn";
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn.Visible = false;
        this.certificateAuthorityKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // friendlyNameKryptonDataGridViewTextBoxColumn
        // 
        this.friendlyNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "FriendlyName";
        this.friendlyNameKryptonDataGridViewTextBoxColumn.HeaderText = "Friendly Name";
        this.friendlyNameKryptonDataGridViewTextBoxColumn.Name = "friendlyNameKryptonDataGridViewTextBoxColumn";
        this.friendlyNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.friendlyNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.friendlyNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // hasPrivateKeyKryptonDataGridViewTextBoxColumn
        // 
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.DataPropertyName = "HasPrivateKey";
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.NullValue = false;
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.FalseValue = null;
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.HeaderText = "Has Private Key";
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.IndeterminateValue = null;
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.Name = "hasPrivateKeyKryptonDataGridViewTextBoxColumn";
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.TrueValue = null;
        this.hasPrivateKeyKryptonDataGridViewTextBoxColumn.Visible = false;
        // 
        // issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn
        // 
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "IssuerDnsFromAlternativeName";
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer DNS From Alternative Name";
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.Name = "issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn";
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // issuerDnsNameKryptonDataGridViewTextBoxColumn
        // 
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "IssuerDnsName";
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer DNS Name";
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn.Name = "issuerDnsNameKryptonDataGridViewTextBoxColumn";
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.issuerDnsNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // issuerEmailNameKryptonDataGridViewTextBoxColumn
        // 
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "IssuerEmailName";
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer Email Name";
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn.Name = "issuerEmailNameKryptonDataGridViewTextBoxColumn";
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.issuerEmailNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // issuerUpnNameKryptonDataGridViewTextBoxColumn
        // 
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "IssuerUpnName";
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer UPN name";
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn.Name = "issuerUpnNameKryptonDataGridViewTextBoxColumn";
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.issuerUpnNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // issuerUrlNameKryptonDataGridViewTextBoxColumn
        // 
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "IssuerUrlName";
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn.HeaderText = "Issuer URL Name";
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn.Name = "issuerUrlNameKryptonDataGridViewTextBoxColumn";
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.issuerUrlNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // notAfterUtcKryptonDataGridViewTextBoxColumn
        // 
        this.notAfterUtcKryptonDataGridViewTextBoxColumn.DataPropertyName = "NotAfterUtc";
        this.notAfterUtcKryptonDataGridViewTextBoxColumn.HeaderText = "Not After UTC";
        this.notAfterUtcKryptonDataGridViewTextBoxColumn.Name = "notAfterUtcKryptonDataGridViewTextBoxColumn";
        this.notAfterUtcKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.notAfterUtcKryptonDataGridViewTextBoxColumn.Visible = false;
        this.notAfterUtcKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // notBeforeUtcKryptonDataGridViewTextBoxColumn
        // 
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn.DataPropertyName = "NotBeforeUtc";
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn.HeaderText = "Not Before UTC";
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn.Name = "notBeforeUtcKryptonDataGridViewTextBoxColumn";
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn.Visible = false;
        this.notBeforeUtcKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // publicKeySizeKryptonDataGridViewTextBoxColumn
        // 
        this.publicKeySizeKryptonDataGridViewTextBoxColumn.DataPropertyName = "PublicKeySize";
        this.publicKeySizeKryptonDataGridViewTextBoxColumn.HeaderText = "Public Key Size";
        this.publicKeySizeKryptonDataGridViewTextBoxColumn.Name = "publicKeySizeKryptonDataGridViewTextBoxColumn";
        this.publicKeySizeKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.publicKeySizeKryptonDataGridViewTextBoxColumn.Visible = false;
        this.publicKeySizeKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // rawDataStringKryptonDataGridViewTextBoxColumn
        // 
        this.rawDataStringKryptonDataGridViewTextBoxColumn.DataPropertyName = "RawDataString";
        this.rawDataStringKryptonDataGridViewTextBoxColumn.HeaderText = "Raw Data String";
        this.rawDataStringKryptonDataGridViewTextBoxColumn.Name = "rawDataStringKryptonDataGridViewTextBoxColumn";
        this.rawDataStringKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.rawDataStringKryptonDataGridViewTextBoxColumn.Visible = false;
        this.rawDataStringKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // signatureAlgorithmNameKryptonDataGridViewTextBoxColumn
        // 
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SignatureAlgorithmName";
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn.HeaderText = "Signature Algorithm Name";
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn.Name = "signatureAlgorithmNameKryptonDataGridViewTextBoxColumn";
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.signatureAlgorithmNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // signatureAlgorithmOidKryptonDataGridViewTextBoxColumn
        // 
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn.DataPropertyName = "SignatureAlgorithmOid";
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn.HeaderText = "Signature Algorithm OID";
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn.Name = "signatureAlgorithmOidKryptonDataGridViewTextBoxColumn";
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn.Visible = false;
        this.signatureAlgorithmOidKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn
        // 
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SubjectDnsFromAlternativeName";
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.HeaderText = "Subject DNS From Alternative Name";
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.Name = "subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn";
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // subjectDnsNameKryptonDataGridViewTextBoxColumn
        // 
        this.subjectDnsNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SubjectDnsName";
        this.subjectDnsNameKryptonDataGridViewTextBoxColumn.HeaderText = "DNS Name";
        this.subjectDnsNameKryptonDataGridViewTextBoxColumn.Name = "subjectDnsNameKryptonDataGridViewTextBoxColumn";
        this.subjectDnsNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectDnsNameKryptonDataGridViewTextBoxColumn.Width = 94;
        // 
        // subjectEmailNameKryptonDataGridViewTextBoxColumn
        // 
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SubjectEmailName";
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn.HeaderText = "Subject Email Name";
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn.Name = "subjectEmailNameKryptonDataGridViewTextBoxColumn";
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.subjectEmailNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // subjectUpnNameKryptonDataGridViewTextBoxColumn
        // 
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SubjectUpnName";
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn.HeaderText = "Subject UPN Name";
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn.Name = "subjectUpnNameKryptonDataGridViewTextBoxColumn";
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn.Visible = false;
        this.subjectUpnNameKryptonDataGridViewTextBoxColumn.Width = 100;
        // 
        // subjectUrlNameKryptonDataGridViewTextBoxColumn
        // 
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn.DataPropertyName = "SubjectUrlName";
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn.HeaderText = "Application URI";
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn.Name = "subjectUrlNameKryptonDataGridViewTextBoxColumn";
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
        this.subjectUrlNameKryptonDataGridViewTextBoxColumn.Width = 118;
        // 
        // serialNumberKryptonDataGridViewTextBoxColumn
        // 
        this.serialNumberKryptonDataGridViewTextBoxColumn.DataPropertyName = "SerialNumber";
        this.serialNumberKryptonDataGridViewTextBoxColumn.HeaderText = "Serial Number";
        this.serialNumberKryptonDataGridViewTextBoxColumn.Name = "serialNumberKryptonDataGridViewTextBoxColumn";
        this.serialNumberKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.serialNumberKryptonDataGridViewTextBoxColumn.Width = 111;
        // 
        // thumbprintKryptonDataGridViewTextBoxColumn
        // 
        this.thumbprintKryptonDataGridViewTextBoxColumn.DataPropertyName = "Thumbprint";
        dataGridViewCellStyle4.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        this.thumbprintKryptonDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
        this.thumbprintKryptonDataGridViewTextBoxColumn.HeaderText = "Thumbprint";
        this.thumbprintKryptonDataGridViewTextBoxColumn.Name = "thumbprintKryptonDataGridViewTextBoxColumn";
        this.thumbprintKryptonDataGridViewTextBoxColumn.ReadOnly = true;
        this.thumbprintKryptonDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
        this.thumbprintKryptonDataGridViewTextBoxColumn.Width = 99;
        // 
        // trustStatusDataGridViewTextBoxAndImageColumn
        // 
        this.trustStatusDataGridViewTextBoxAndImageColumn.DataPropertyName = "TrustStatus";
        this.trustStatusDataGridViewTextBoxAndImageColumn.HeaderText = "Trust Status";
        this.trustStatusDataGridViewTextBoxAndImageColumn.Image = null;
        this.trustStatusDataGridViewTextBoxAndImageColumn.MinimumWidth = 25;
        this.trustStatusDataGridViewTextBoxAndImageColumn.Name = "trustStatusDataGridViewTextBoxAndImageColumn";
        this.trustStatusDataGridViewTextBoxAndImageColumn.ReadOnly = true;
        this.trustStatusDataGridViewTextBoxAndImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
        this.trustStatusDataGridViewTextBoxAndImageColumn.Width = 110;
        // 
        // trustedCertificateInfoBindingSource1
        // 
        this.trustedCertificateInfoBindingSource1.AllowNew = false;
        this.trustedCertificateInfoBindingSource1.Sort = "";
        // 
        // rightPanel
        // 
        this.rightPanel.Controls.Add(this.statusPanel);
        this.rightPanel.Controls.Add(this.menuPanel);
        this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.rightPanel.Location = new System.Drawing.Point(650, 0);
        this.rightPanel.Name = "rightPanel";
        this.rightPanel.Size = new System.Drawing.Size(150, 387);
        this.rightPanel.TabIndex = 1;
        // 
        // statusPanel
        // 
        this.statusPanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
        this.statusPanel.Controls.Add(this.moreKryptonButton);
        this.statusPanel.Controls.Add(this.sharedStoresValueLabel);
        this.statusPanel.Controls.Add(this.label1);
        this.statusPanel.Controls.Add(this.refreshViewButton);
        this.statusPanel.Location = new System.Drawing.Point(0, 334);
        this.statusPanel.Name = "statusPanel";
        this.statusPanel.Size = new System.Drawing.Size(150, 53);
        this.statusPanel.TabIndex = 5;
        // 
        // moreKryptonButton
        // 
        this.moreKryptonButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.moreKryptonButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        this.moreKryptonButton.Location = new System.Drawing.Point(54, 30);
        this.moreKryptonButton.Name = "moreKryptonButton";
        this.moreKryptonButton.Size = new System.Drawing.Size(53, 22);
        this.moreKryptonButton.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        this.moreKryptonButton.StateCommon.Content.ShortText.ImageStyle = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteImageStyle.Inherit;
        this.moreKryptonButton.StateCommon.Content.ShortText.Trim = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteTextTrim.Inherit;
        this.moreKryptonButton.TabIndex = 6;
        this.staticToolTip.SetToolTip(this.moreKryptonButton, "Show more information about the error.");
        this.moreKryptonButton.Values.Text = "&More...";
        this.moreKryptonButton.Visible = false;
        this.moreKryptonButton.Click += new System.EventHandler(this.moreKryptonButton_Click);
        // 
        // sharedStoresValueLabel
        // 
        this.sharedStoresValueLabel.BackColor = System.Drawing.SystemColors.Info;
        this.sharedStoresValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.sharedStoresValueLabel.Location = new System.Drawing.Point(110, 5);
        this.sharedStoresValueLabel.Name = "sharedStoresValueLabel";
        this.sharedStoresValueLabel.Size = new System.Drawing.Size(40, 17);
        this.sharedStoresValueLabel.TabIndex = 5;
        this.sharedStoresValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(32, 7);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(75, 13);
        this.label1.TabIndex = 4;
        this.label1.Text = "Shared stores:";
        // 
        // refreshViewButton
        // 
        this.refreshViewButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.refreshViewButton.Image = global::BriviNex.EasyOpc.Properties.Resources.refreshView;
        this.refreshViewButton.Location = new System.Drawing.Point(127, 30);
        this.refreshViewButton.Name = "refreshViewButton";
        this.refreshViewButton.Size = new System.Drawing.Size(23, 23);
        this.refreshViewButton.TabIndex = 3;
        this.staticToolTip.SetToolTip(this.refreshViewButton, "Refresh View");
        this.refreshViewButton.UseVisualStyleBackColor = true;
        this.refreshViewButton.Click += new System.EventHandler(this.refreshViewButton_Click);
        // 
        // menuPanel
        // 
        this.menuPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.menuPanel.Location = new System.Drawing.Point(0, 3);
        this.menuPanel.Name = "menuPanel";
        this.menuPanel.Size = new System.Drawing.Size(150, 312);
        this.menuPanel.TabIndex = 4;
        // 
        // gridPanel
        // 
        this.gridPanel.Controls.Add(this.kryptonDataGridView1);
        this.gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridPanel.Location = new System.Drawing.Point(0, 0);
        this.gridPanel.Name = "gridPanel";
        this.gridPanel.Padding = new System.Windows.Forms.Padding(3);
        this.gridPanel.Size = new System.Drawing.Size(650, 387);
        this.gridPanel.TabIndex = 2;
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList1.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "tick-nostem.bmp");
        this.imageList1.Images.SetKeyName(1, "tick-circle-nostem.bmp");
        this.imageList1.Images.SetKeyName(2, "Terminate.ico");
        this.imageList1.Images.SetKeyName(3, "slash-nostem.bmp");
        this.imageList1.Images.SetKeyName(4, "tick-button.png");
        // 
        // balloonToolTip
        // 
        this.balloonToolTip.AutomaticDelay = 100;
        this.balloonToolTip.AutoPopDelay = 0;
        this.balloonToolTip.InitialDelay = 100;
        this.balloonToolTip.IsBalloon = true;
        this.balloonToolTip.ReshowDelay = 20;
        // 
        // errorProvider
        // 
        this.errorProvider.ContainerControl = this;
        // 
        // UAManageTrustedCertificatesControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gridPanel);
        this.Controls.Add(this.rightPanel);
        this.Name = "UAManageTrustedCertificatesControl";
        this.Size = new System.Drawing.Size(800, 387);
        ((System.ComponentModel.ISupportInitialize) (this.kryptonDataGridView1)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.trustedCertificateInfoBindingSource1)).EndInit();
        this.rightPanel.ResumeLayout(false);
        this.statusPanel.ResumeLayout(false);
        this.statusPanel.PerformLayout();
        this.gridPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize) (this.errorProvider)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    [JetBrains.Annotations.CanBeNull] private System.ComponentModel.IContainer? components;
    /// <summary>
    /// Bound to trustedCertificateInfoBindingSource1 with AutoGenerateColumns off, so only the
    /// designer columns appear, most of them hidden.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
    /// <summary>
    /// Its TrustedCertificateInfoBindingList is the list handed to the presenter. Its Current and
    /// indexer give the certificates for selection, formatting and menus.
    /// </summary>
    [JetBrains.Annotations.NotNull] [JetBrains.Annotations.ItemNotNull] private UATrustedCertificateInfoBindingSource trustedCertificateInfoBindingSource1;
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Panel rightPanel;
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Panel gridPanel;
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Button refreshViewButton;
    /// <summary>
    /// Holds the fixed tooltips of the More and Refresh View buttons.
    /// </summary>
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.ToolTip staticToolTip;
    /// <summary>
    /// Five images in the order the trust status column uses: 0 Trusted, 1 Issuer, 2 Revoked, 3
    /// Rejected, 4 Trusted with Issuer.
    /// </summary>
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.ImageList imageList1;
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Panel menuPanel;
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Panel statusPanel;
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Label label1;
    /// <summary>
    /// Text set through SharedStores, and tooltip set through SharedStoresInstruction on
    /// balloonToolTip.
    /// </summary>
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.Label sharedStoresValueLabel;
    /// <summary>
    /// A balloon tooltip used only for the shared stores instruction.
    /// </summary>
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.ToolTip balloonToolTip;
    /// <summary>
    /// Its ContainerControl is this control. It shows the RefreshViewError text beside
    /// refreshViewButton.
    /// </summary>
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.ErrorProvider errorProvider;
    /// <summary>
    /// Hidden at start. Shown or hidden only through the MoreVisible view member.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonButton moreKryptonButton;
    /// <summary>
    /// Bound to TrustStatus and given its image per cell in CellFormatting. RefreshControlsOnShow
    /// leaves its width unchanged.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Common.DataGridViewTextBoxAndImageColumn trustStatusDataGridViewTextBoxAndImageColumn;
    /// <summary>
    /// The Name column that RefreshControlsOnShow sorts on ascending.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectSimpleNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn publicKeyTypeStringKryptonDataGridViewTextBoxColumn;
    /// <summary>
    /// Valid From in local time, colored dark orange when the certificate is not yet valid.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn notBeforeKryptonDataGridViewTextBoxColumn;
    /// <summary>
    /// Valid To in local time, colored by how close NotAfter is to the current time.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn notAfterKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerSimpleNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn organizationKryptonDataGridViewTextBoxColumn;
    /// <summary>
    /// One of the four columns sized without their header, so that short values keep them narrow.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn organizationalUnitKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn localityKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn stateKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn countryKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn archivedKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn certificateAuthorityKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn friendlyNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn hasPrivateKeyKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerDnsNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerEmailNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerUpnNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn issuerUrlNameKryptonDataGridViewTextBoxColumn;
    /// <summary>
    /// Hidden by default. When shown, it gets the same Valid To coloring as the local column.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn notAfterUtcKryptonDataGridViewTextBoxColumn;
    /// <summary>
    /// Hidden by default. When shown, it gets the same Valid From coloring as the local column.
    /// </summary>
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn notBeforeUtcKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn publicKeySizeKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn rawDataStringKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn signatureAlgorithmNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn signatureAlgorithmOidKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectDnsFromAlternativeNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectDnsNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectEmailNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectUpnNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn subjectUrlNameKryptonDataGridViewTextBoxColumn;
    [JetBrains.Annotations.NotNull] private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn serialNumberKryptonDataGridViewTextBoxColumn;
    /// <summary>
    /// A plain DataGridViewTextBoxColumn with a Consolas font, unlike the Krypton columns around
    /// it.
    /// </summary>
    [JetBrains.Annotations.NotNull] private System.Windows.Forms.DataGridViewTextBoxColumn thumbprintKryptonDataGridViewTextBoxColumn;

    #endregion
}
