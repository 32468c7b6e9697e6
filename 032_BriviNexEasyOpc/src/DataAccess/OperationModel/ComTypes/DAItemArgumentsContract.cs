/*
 * Declares, for the Code Contracts tooling, the conditions of _DAItemArguments. Through
 * ContractUtils, Clone and the getters of ServerDescriptor and ItemDescriptor are marked as
 * returning non-null, and both setters as requiring non-null values. DisplayString, State and
 * SetState stay abstract and carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAItemArguments))]
    internal abstract class DAItemArgumentsContract : _DAItemArguments
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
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

        /// <summary>
        /// Same non-null rule in both directions as ServerDescriptor above.
        /// </summary>
        public DAItemDescriptor ItemDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Forwards the interface's GetType member to Object.GetType.
        /// </summary>
        Type _DAItemArguments.GetType()
        {
            return GetType();
        }
    }
}
