/*
 * Describes a PanelSuite pane and converts client-area sizes into panel sizes. A requested size is
 * grown by Padding and, when LabelEnabled is set, by the Label's height. The result is applied to
 * the pane's own Size, then passed to Owner when one is set.
 */
using JetBrains.Annotations;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// Descriptor of a single pane that can be added to <see cref="PanelSuite"/>.
/// </summary>
internal class PaneDescriptor : BasePaneDescriptor
{
#region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public PaneDescriptor([NotNull] string name, [NotNull] Panel panel, bool currentPanelVisible,
        [CanBeNull] Label label) : base(Check.PassThroughNonNull(name, nameof(name)),
            Check.PassThroughNonNull(panel, nameof(panel)), currentPanelVisible)
    {
        Label = label;
    }

#endregion

#region Public Properties

    /// <summary>
    /// Label indicating changes after the node operation.
    /// </summary>
    [CanBeNull]
    public Label Label { get; }

    /// <summary>
    /// True - label is enabled.
    /// </summary>
    public bool LabelEnabled { get; set; }

#endregion

#region Public Methods

    /// <summary>
    /// A zero width or height keeps the current dimension. For example, with Padding 4 on every
    /// side, an enabled 20-pixel label and a size of 100 by 50, the panel becomes 108 by 78.
    /// </summary>
    public void SetClientAreaSize(Size size)
    {
        var newPanelSize = new Size(
            size.Width == 0
                ? Width
                : Padding.Left + size.Width + Padding.Right,
            size.Height == 0
                ? Height
                : Padding.Top + LabelHeight() + size.Height + Padding.Bottom);
        // An unchanged size returns early, so Owner is not called.
        if (newPanelSize == Size)
            return;

        Size = newPanelSize;

        if (newPanelSize == Size)
            return;

        // When Owner is null, only the pane's own Size changes.
        Owner?.SetSize(this, newPanelSize);
    }

    public void SetMinimumClientAreaSize(Size size)
    {
        // An empty size clears the minimum without touching the current size.
        if (size.IsEmpty)
        {
            MinimumSize = Size.Empty;
            return;
        }

        var newPanelSize = new Size(
            size.Width == 0
                ? Width
                : Padding.Left + size.Width + Padding.Right,
            size.Height == 0
                ? Height
                : Padding.Top + LabelHeight() + size.Height + Padding.Bottom);

        // The current size only grows here: it changes only when the new minimum exceeds the
        // present width or height.
        if ((newPanelSize.Width > Width) || (newPanelSize.Height > Height))
            Size = newPanelSize;

        if ((newPanelSize.Width > Width) || (newPanelSize.Height > Height))
            Owner?.SetSize(this, newPanelSize);

        // The minimum is applied in every non-empty case, whether or not the size grew.
        MinimumSize = newPanelSize;
    }

#endregion

#region Private Methods

    private int LabelHeight()
    {
        // The label counts only when LabelEnabled is set and a Label exists; otherwise it adds 0.
        return LabelEnabled
            ? Label?.Height ?? 0
            : 0;
    }

#endregion
}

}
