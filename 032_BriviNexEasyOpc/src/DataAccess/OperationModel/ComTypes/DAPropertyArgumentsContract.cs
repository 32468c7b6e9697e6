/*
 * Declares, for the Code Contracts tooling, the conditions of _DAPropertyArguments. Through
 * ContractUtils, Clone is marked as returning non-null. Each of NodeDescriptor, ServerDescriptor
 * and PropertyDescriptor gets a non-null result from its getter and a non-null requirement on its
 * setter. DisplayString, State and SetState stay abstract without conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAPropertyArguments))]
    internal abstract class DAPropertyArgumentsContract : _DAPropertyArguments
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        /// <summary>
        /// Unlike the item-based argument contracts, these arguments carry a node descriptor and a
        /// property descriptor rather than an item descriptor.
        /// </summary>
        public DANodeDescriptor NodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public DAPropertyDescriptor PropertyDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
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
        Type _DAPropertyArguments.GetType()
        {
            return GetType();
        }
    }
}
