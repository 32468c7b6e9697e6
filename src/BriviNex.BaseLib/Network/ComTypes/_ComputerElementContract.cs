/*
 * Tied to the _ComputerElement interface by ContractClassFor, so its conditions apply to every
 * implementer, such as ComputerElement; Clone and the MachineName getter declare non-null results
 * through ContractUtils.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Network.ComTypes
{
    [ContractClassFor(typeof(_ComputerElement))]
    internal abstract class _ComputerElementContract : _ComputerElement
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public string MachineName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            // No precondition on the value; ComputerElement's explicit setter turns null into an
            // empty string.
            set
            {
            }
        }

        public abstract bool IsLocal { get; }

        Type _ComputerElement.GetType()
        {
            return GetType();
        }
    }
}
