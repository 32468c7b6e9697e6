/*
 * Tied to the _HostElement interface by ContractClassFor, so its conditions apply to every
 * implementer, such as HostElement; Clone and the HostName getter declare non-null results through
 * ContractUtils.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Network.ComTypes
{
    [ContractClassFor(typeof(_HostElement))]
    internal abstract class _HostElementContract : _HostElement
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public string HostName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            // No precondition on the value; HostElement's explicit setter discards it.
            set
            {
            }
        }

        public abstract bool IsLocal { get; }

        Type _HostElement.GetType()
        {
            return GetType();
        }
    }
}
