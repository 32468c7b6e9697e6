/*
 * Contract class for _EasyDAClientConfiguration. Clone, the SharedInstance getter and both
 * parameter-object getters must return results. AdaptableParameters and SharedParameters
 * assignments must supply a value. DisplayString and CustomReference are abstract and unchecked.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.Engine;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_EasyDAClientConfiguration))]
    internal abstract class EasyDAClientConfigurationContract : _EasyDAClientConfiguration
    {
        /// <summary>
        /// GetType binds to Object.GetType, since the explicit interface member isn't reachable by
        /// its simple name.
        /// </summary>
        Type _EasyDAClientConfiguration.GetType()
        {
            return GetType();
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        /// <summary>
        /// The adaptable parameters may be replaced, but only with a value, and reads must always
        /// produce one.
        /// </summary>
        public EasyDAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                return default(EasyDAAdaptableParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract string CustomReference { get; set; }

        /// <summary>
        /// SharedInstance has only a getter, and the contract asks ContractUtils to ensure a client
        /// on every read.
        /// </summary>
        public EasyDAClient SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClient>();
                return default(EasyDAClient);
            }
        }

        /// <summary>
        /// SharedParameters follows the AdaptableParameters pattern. CustomReference has no
        /// condition.
        /// </summary>
        public EasyDASharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
                return default(EasyDASharedParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
    }
}
