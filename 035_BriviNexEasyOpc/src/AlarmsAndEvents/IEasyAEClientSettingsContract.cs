/*
 * Declares Code Contracts conditions for IEasyAEClientSettings: the InstanceParameters and
 * IsolatedParameters getters promise a non-null result, their setters require a non-null value,
 * and Isolated carries no condition.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ContractClassFor(typeof(IEasyAEClientSettings))]
    internal abstract class IEasyAEClientSettingsContract : IEasyAEClientSettings
    {
        public EasyAEInstanceParameters InstanceParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEInstanceParameters>();
                return default(EasyAEInstanceParameters);
            }
            set
            {
                // Setting InstanceParameters to null fails this precondition in every
                // implementation; this body only checks and does not store the value.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public EasyAEAdaptableParameters IsolatedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
                return default(EasyAEAdaptableParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public bool Isolated { get; set; }
    }
}
