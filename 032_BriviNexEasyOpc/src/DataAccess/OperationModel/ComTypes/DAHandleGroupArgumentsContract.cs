/*
 * Declares, for the Code Contracts tooling, the conditions of the _DAHandleGroupArguments
 * interface. Through ContractUtils, Clone and the GroupParameters getter are marked as returning
 * non-null, and the GroupParameters setter as requiring a non-null value. Members kept abstract
 * carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAHandleGroupArguments))]
    internal abstract class DAHandleGroupArgumentsContract : _DAHandleGroupArguments
    {
        public abstract string DisplayString { get; }

        public abstract void SetState(object state);

        public abstract int Handle { get; set; }

        public abstract object State { get; set; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public DAGroupParameters GroupParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Explicit implementation of the interface's own GetType member, forwarding to
        /// Object.GetType for the runtime type.
        /// </summary>
        Type _DAHandleGroupArguments.GetType()
        {
            return GetType();
        }
    }
}
