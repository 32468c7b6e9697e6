/*
 * Declares, for the Code Contracts tooling, the conditions of _DAItemVtqArguments. Through
 * ContractUtils, Clone and the Vtq getter are marked as returning non-null, and the Vtq setter as
 * requiring non-null.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAItemVtqArguments))]
    internal abstract class DAItemVtqArgumentsContract : _DAItemVtqArguments
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        /// <summary>
        /// The server and item descriptors stay abstract here, so no null rule is added for them.
        /// </summary>
        public abstract ServerDescriptor ServerDescriptor { get; set; }

        public abstract DAItemDescriptor ItemDescriptor { get; set; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public DAVtq Vtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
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
        Type _DAItemVtqArguments.GetType()
        {
            return GetType();
        }
    }
}
