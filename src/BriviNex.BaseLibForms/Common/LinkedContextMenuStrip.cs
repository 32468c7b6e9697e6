using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A <see cref="ContextMenuStrip" /> that is linked to the specified control (instead of to its parent as
/// it would normally be the case).
/// </summary>
/// 
/// <remarks>
/// It is useful especially when working with tree views, where the tree views construct its own menu.
/// Later, one can customize the tree view menu in its event, and the linked context menu appears.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[Designable]
[Designer("")]
[DisplayName("Linked Context Menu Strip")]
[ToolboxItem(false)]
public class LinkedContextMenuStrip: ContextMenuStrip
{
    // ReSharper disable once InconsistentNaming
    [NotNull]
    private readonly Control _linkedControl;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="LinkedContextMenuStrip" /> class.
    /// </summary>
    /// <param name="linkedControl">The linked control.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public LinkedContextMenuStrip([NotNull] Control linkedControl)
    {
        // The linked control is fixed at construction and never replaced, so it must be present
        // from the start.
        Diagnostics.Always.RequiresNotNull(linkedControl, nameof(linkedControl));

        _linkedControl = linkedControl;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Raises the Opening event.
    /// </summary>
    /// <param name="e"> A CancelEventArgs that contains the event data.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void OnOpening([NotNull] CancelEventArgs e)
    {
        Diagnostics.Always.RequiresNotNull(e, nameof(e));

        // The base handler runs first so Opening subscribers can still act on or cancel this menu
        // before the linked menu is shown.
        base.OnOpening(e);
        if (e.Cancel)
            return;

        // The linked menu is read on every opening, so a menu assigned to the control later is
        // still picked up; with no menu, nothing extra is shown.
        ContextMenuStrip linkedControlContextMenuStrip = _linkedControl.ContextMenuStrip;
        if (linkedControlContextMenuStrip != null)
            linkedControlContextMenuStrip.Show(_linkedControl, _linkedControl.PointToClient(Location));
    }
}

}
