/*
 * Declares, for the Code Contracts tooling, the conditions of _DAItemGroupArguments. Through
 * ContractUtils, Clone and the GroupParameters getter are marked as returning non-null, and its
 * setter as requiring non-null.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAItemGroupArguments))]
    internal abstract class DAItemGroupArgumentsContract : _DAItemGroupArguments
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        /// <summary>
        /// ServerDescriptor and ItemDescriptor stay abstract here, so this class adds no null rule
        /// for them, unlike DAItemArgumentsContract.
        /// </summary>
        public abstract ServerDescriptor ServerDescriptor { get; set; }

        public abstract DAItemDescriptor ItemDescriptor { get; set; }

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
        /// Forwards to Object.GetType.
        /// </summary>
        Type _DAItemGroupArguments.GetType()
        {
            return GetType();
        }
    }
}
