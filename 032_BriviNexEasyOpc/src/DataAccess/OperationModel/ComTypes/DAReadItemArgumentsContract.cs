/*
 * Declares, for the Code Contracts tooling, the conditions of _DAReadItemArguments. Through
 * ContractUtils, Clone and the ReadParameters getter are marked as returning non-null, and the
 * ReadParameters setter as requiring non-null.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAReadItemArguments))]
    internal abstract class DAReadItemArgumentsContract : _DAReadItemArguments
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        /// <summary>
        /// Server and item descriptors stay abstract, so no null rule is declared for them here.
        /// </summary>
        public abstract ServerDescriptor ServerDescriptor { get; set; }

        public abstract DAItemDescriptor ItemDescriptor { get; set; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public DAReadParameters ReadParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAReadParameters>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Forwards to Object.GetType.
        /// </summary>
        Type _DAReadItemArguments.GetType()
        {
            return GetType();
        }
    }
}
