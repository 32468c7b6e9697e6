/*
 * Contract class for IAEComponentBackEnd; its getter postcondition requires every implementation
 * to return a non-null root area back end.
 */
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    using JetBrains.Annotations;

    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(IAEComponentBackEnd))]
    abstract class IAEComponentBackEndContract : IAEComponentBackEnd
    {
        IAEAreaBackEnd IAEComponentBackEnd.RootBackEnd
        {
            [Pure]
            [NotNull]
            get
            {
                Contract.Ensures(Contract.Result<IAEAreaBackEnd>() != null);
                return default(IAEAreaBackEnd);
            }
        }

        /// <summary>
        /// Dispose carries no contract and stays abstract.
        /// </summary>
        public abstract void Dispose();
    }
}
