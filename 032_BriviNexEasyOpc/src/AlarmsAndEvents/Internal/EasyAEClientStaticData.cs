using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using JetBrains.Annotations;
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    /// <summary>
    /// Describes alarms and events client-side engine parameters, controlling the functions of the OPC client calls.
    /// </summary>
    internal class EasyAEClientStaticData : EasyAEClientStaticDataBase
    {
        #region Object invariant

        /// <summary>
        /// Adds no invariant beyond those inherited from EasyAEClientStaticDataBase.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
