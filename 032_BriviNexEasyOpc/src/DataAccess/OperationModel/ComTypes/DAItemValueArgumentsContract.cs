/*
 * Declares, for the Code Contracts tooling, the conditions of _DAItemValueArguments; the only one
 * is a non-null result for Clone, stated through ContractUtils.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAItemValueArguments))]
    internal abstract class DAItemValueArgumentsContract : _DAItemValueArguments
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        public abstract ServerDescriptor ServerDescriptor { get; set; }

        public abstract DAItemDescriptor ItemDescriptor { get; set; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        /// <summary>
        /// Value and SetValue stay abstract, so this class declares no null rule for the value.
        /// </summary>
        public abstract object Value { get; set; }

        public abstract void SetValue(object value);

        /// <summary>
        /// Forwards to Object.GetType.
        /// </summary>
        Type _DAItemValueArguments.GetType()
        {
            return GetType();
        }
    }
}
