/*
 * Contract for command-routing targets: report enablement, execute commands, refresh UI and
 * optionally expose a control to observe.
 */
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IUICommandRoutingTarget
    {
        /// <summary>
        /// isEnabled is passed by ref, so the target may keep or overwrite the incoming value.
        /// </summary>
        [NotNull]
        UICommandResultInformation CheckCommandEnabled(ref bool isEnabled, [NotNull] UICommand command, [NotNull] UICommandEventArgs args);
        [NotNull]
        UICommandResultInformation ExecuteCommand([NotNull] UICommand command, [NotNull] UICommandEventArgs args);
        void UpdateUI();
        [CanBeNull]
        Control ObservableControl { get; }
    }
}
