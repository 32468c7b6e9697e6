/*
 * Expresses the IEasyDAClientSettings contract. Both parameter objects must be non-null when read
 * and when assigned, so code holding the settings can use them without null checks. The Isolated
 * flag has no condition.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.Engine;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(IEasyDAClientSettings))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class IEasyDAClientSettingsContract : IEasyDAClientSettings
    {
        #region // Constructors and Destructor

        /// <summary>
        /// Protected, because the class is abstract and only exists to carry conditions.
        /// </summary>
        protected IEasyDAClientSettingsContract()
        {
        }
        #endregion // Constructors and Destructor

        #region // Properties

        public EasyDAInstanceParameters InstanceParameters
        {
            get
            {
                // Reading the instance parameters must never yield null, and assigning null is a
                // precondition failure.
                ContractUtils.EnsuresNotNullResult<EasyDAInstanceParameters>();
                return default(EasyDAInstanceParameters);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        #endregion // Properties

        public EasyDAAdaptableParameters IsolatedParameters
        {
            get
            {
                // The same non-null rule as for the instance parameters applies to the isolated
                // parameters.
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                return default(EasyDAAdaptableParameters);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        
        /// <summary>
        /// An auto-property, so no condition applies to the flag.
        /// </summary>
        public bool Isolated { get; set; }
    }
}
