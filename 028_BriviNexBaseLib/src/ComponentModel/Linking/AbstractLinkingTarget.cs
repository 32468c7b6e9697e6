using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class AbstractLinkingTarget

    /// <summary>
    /// Represents an abstract linking target.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ContractClass(typeof(AbstractLinkingTargetContract))]
    [Designable]
    public abstract class AbstractLinkingTarget
    {
        /// <summary>
        /// Returns target as a value.
        /// </summary>
        /// <param name="dataType">Type of the requested value.</param>
        /// <returns>The value corresponding to the target.</returns>
        [CanBeNull]
        public abstract object? GetValue([NotNull] Type dataType);

        /// <summary>
        /// Sets target from a value.
        /// </summary>
        /// <param name="dataType">Type of the value.</param>
        /// <param name="value">Value to be set into the target.</param>
        public abstract void SetValue([NotNull] Type dataType, [CanBeNull] object? value);
    }
    #endregion
}
