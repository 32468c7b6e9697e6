using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    ///   A specialized interaction for User Interface Windows controls.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IControlInteraction<TControl> : IInteraction, ICloneable
        where TControl : class
    {
        /// <summary>
        /// Displays the specified control as a dialog.
        /// </summary>
        bool ShowInDialog([NotNull] IServiceProvider serviceProvider, [NotNull] TControl control,
            [NotNull] string title, [CanBeNull] Type iconType, bool allowCancel);
    }
}
