using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class LinkingTargetContract

    /// <summary>
    /// Contract class for <see cref="AbstractLinkingTarget"/>.
    /// </summary>
    [ContractClassFor(typeof(AbstractLinkingTarget))]
    abstract class AbstractLinkingTargetContract : AbstractLinkingTarget
    {
        #region Implementation

        /// <summary>
        /// Returns target as a value.
        /// </summary>
        /// <param name="dataType">Type of the requested value.</param>
        /// <returns>The value corresponding to the target.</returns>
        [CanBeNull]
        public override object? GetValue([NotNull] Type dataType)
        {
            // Every override must keep this precondition: a null data type is rejected before any
            // access to the target is tried.
            ContractUtils.RequiresNotNull(dataType, nameof(dataType));
            // The contract class only declares the conditions, and its return value is never used
            // as a result.
            return default!;
        }

        /// <summary>
        /// Sets target from a value.
        /// </summary>
        /// <param name="dataType">Type of the value.</param>
        /// <param name="value">Value to be set into the target.</param>
        public override void SetValue([NotNull] Type dataType, [CanBeNull] object? value)
        {
            // The value itself may be null, so only the data type is checked here.
            ContractUtils.RequiresNotNull(dataType, nameof(dataType));
        }

        #endregion
    }
    #endregion
}
