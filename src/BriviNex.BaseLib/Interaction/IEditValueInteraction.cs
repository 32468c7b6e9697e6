using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which editing a value object can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IEditValueInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Requests editing a given object <paramref name="value"/> and returns
        /// the resulting object <paramref name="newValue"/>.
        /// Returns <strong>true</strong> if editing was successful, <strong>false</strong> if not.
        /// </summary>
        bool EditValue([NotNull] IServiceProvider serviceProvider, [CanBeNull] Object value,
            [CanBeNull] Type showType, [NotNull] string title, [CanBeNull] out Object newValue);
    }
}
