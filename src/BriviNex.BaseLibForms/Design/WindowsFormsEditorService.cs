/*
 * Minimal IWindowsFormsEditorService that shows modal dialogs over the owner window given at
 * construction. Drop-down requests only check their argument and display nothing, and
 * CloseDropDown does nothing.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Provides a user-interface way to select values from a list.
/// </summary>
[ComVisible(false)]
public class WindowsFormsEditorService : IWindowsFormsEditorService
{
    [CanBeNull]
    private IWin32Window Owner { get; }

    public WindowsFormsEditorService([CanBeNull] IWin32Window owner)
    {
        Owner = owner;
    }

    public void DropDownControl([NotNull] Control control)
    {
        Always.RequiresNotNull(control, nameof(control));
    }

    public void CloseDropDown()
    {
    }

    public DialogResult ShowDialog([NotNull] Form dialog)
    {
        Always.RequiresNotNull(dialog, nameof(dialog));

        // A null Owner lets Form.ShowDialog use the currently active window as owner.
        return dialog.ShowDialog(Owner);
    }
}

}
