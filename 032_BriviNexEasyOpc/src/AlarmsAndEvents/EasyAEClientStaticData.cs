/*
 * An internal subclass of EasyAEClientStaticDataBase that adds no fields or behaviour of its own.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains data used by <see cref="ObjectUsingStaticDataClient{T}"/>.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    internal class EasyAEClientStaticData: EasyAEClientStaticDataBase
    {
        /// <summary>
        /// The invariant is empty because this class declares no state of its own, so there is
        /// nothing to check.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitlyAttribute]
        void ObjectInvariant()
        {
        }
    }
}
