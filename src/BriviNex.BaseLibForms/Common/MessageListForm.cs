/*
 * Shows a list of messages in which each row keeps an arbitrary object in its Tag, with buttons
 * for details, copy, clear and close. The designer part builds the controls and wires their
 * events. The constructor captures the resulting caption so that ResetText and ShouldSerializeText
 * can treat it as the default. Add fills the list, and its object overload derives the row text
 * from ToString.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Utilities;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{

[Designable]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal partial class MessageListForm : Form
{
    /// <summary>
    /// Caption as set by InitializeComponent from resources, used as the baseline for reset and
    /// serialization.
    /// </summary>
    [CanBeNull]
    private readonly string _initialText;

    public MessageListForm()
    {
        // Must run before Text is read; otherwise the baseline would be the caption from before
        // resources were applied.
        this.InitializeComponent();
        _initialText = this.Text;
    }




    // Messages

    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.ListViewItem.#ctor(System.String)")]
    public void Add([CanBeNull] string message, [CanBeNull] object value)
    {
        // A null message shows the placeholder while the value is still kept in Tag. Example:
        // Add(null, 5) shows "(none)" with Tag 5.
        this.messagesListView.Items.Add(new ListViewItem(message ?? "(none)") { Tag = value });
    }


    public void Add([CanBeNull] object value)
    {
        // A null value becomes a null message, so the row shows "(none)" with a null Tag;
        // otherwise the text comes from ToString().
        this.Add((value != null) ? value.ToString() : null, value);
    }


    /// <summary>
    /// Restores the caption captured in the constructor.
    /// </summary>
    protected void ResetText()
    {
        Text = _initialText;
    }


    /// <summary>
    /// The caption is serialized only when it differs from the constructor baseline. The ResetXxx
    /// and ShouldSerializeXxx naming is the pattern that designers look for.
    /// </summary>
    protected bool ShouldSerializeText()
    {
        return (Text != _initialText);
    }


    // Event Handling

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private void detailsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }


    private void copyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }



    private void clearButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }


    private void closeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }


    private void messagesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    
    /// <summary>
    /// With contract runtime checking, every designer-created control field must stay non-null
    /// after construction.
    /// </summary>
    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(this.messagesListView != null);
        Contract.Invariant(this.detailsButton != null);
        Contract.Invariant(this.copyButton != null);
        Contract.Invariant(this.clearButton != null);
        Contract.Invariant(this.closeButton != null);
        Contract.Invariant(this.messageColumnHeader != null);
    }
}

}
