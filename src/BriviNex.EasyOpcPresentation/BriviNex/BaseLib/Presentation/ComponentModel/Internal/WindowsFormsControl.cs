using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms.Integration;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// A WPF element that hosts a Windows Forms control of the given type, created with the element (used by the WPF
    /// browse controls).
    /// </summary>
    /// <typeparam name="TControl">The type of the hosted Windows Forms control.</typeparam>
    [ComVisible(false)]
    public class WindowsFormsControl<TControl> : WindowsFormsHost
        where TControl : System.Windows.Forms.Control, new()
    {
        /// <summary>
        /// Creates the hosted control and places it in this element.
        /// </summary>
        public WindowsFormsControl()
        {
            Child = new TControl();
        }

        /// <summary>
        /// The hosted Windows Forms control, through which its properties are set.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TControl Control => (TControl)Child;
    }
}
