/*
 * Carries one invocation's argument values and result, as the object that
 * MethodBaseWithParameters.Invoke1 returns and its Save method takes.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Holds parameters and returned value.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodParametersAndReturnedValue
    {
        #region Public methodss

        /// <summary>
        /// The array length is fixed here with every slot null; a negative count throws
        /// OverflowException.
        /// </summary>
        public MethodParametersAndReturnedValue(int parametersCount)
        {
            // The private setter fixes only the array reference; its elements stay writable by any
            // caller.
            Parameters = new object?[parametersCount];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Parameters.
        /// </summary>
        [NotNull]
        public object?[] Parameters { get; private set; }

        /// <summary>
        /// Returned value.
        /// </summary>
        [CanBeNull]
        public object? ReturnedValue { get; set; }

        #endregion

        #region ObjectInvariant

        [global::System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitlyAttribute]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(Parameters != null);
        }

        #endregion
    }
}
