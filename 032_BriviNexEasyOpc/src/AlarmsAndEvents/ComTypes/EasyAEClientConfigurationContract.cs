/*
 * Code Contracts class for _EasyAEClientConfiguration, attached through ContractClassFor. Clone,
 * AdaptableParameters, SharedInstance and SharedParameters must always yield non-null objects, and
 * the two parameter setters reject null. Implementations and callers can therefore rely on these
 * configuration objects being present. CustomReference is left abstract and has no contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_EasyAEClientConfiguration))]
    internal abstract class EasyAEClientConfigurationContract : _EasyAEClientConfiguration
    {
        #region _EasyAEClientConfiguration Members

        public object Clone()
        {
            // Clone must produce a non-null object.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string CustomReference
        {
            get;
            set;
        }

        /// <inheritdoc />
        public EasyAEAdaptableParameters AdaptableParameters
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters);
            }
            set
            {
                // Assigning null adaptable parameters violates this precondition. Together with
                // the getter's postcondition, this keeps the property non-null.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <inheritdoc />
        public EasyAEClient SharedInstance
        {
            get
            {
                // SharedInstance is read-only here and promises a non-null client on every read.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyAEClient>();
                return default(EasyAEClient);
            }
        }

        /// <inheritdoc />
        public EasyAESharedParameters SharedParameters
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAESharedParameters>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAESharedParameters);
            }
            set
            {
                // Shared parameters follow the same non-null rule as adaptable parameters.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        #region _EasyAEClientConfiguration Members

        /// <summary>
        /// Forwards to System.Object.GetType, not to this member itself.
        /// </summary>
        System.Type _EasyAEClientConfiguration.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
