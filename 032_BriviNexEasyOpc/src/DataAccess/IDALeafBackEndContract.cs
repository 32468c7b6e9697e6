/*
 * Carries the Code Contracts conditions for IDALeafBackEnd. The AccessRights and CanonicalDataType
 * getters promise a non-null result, and their setters require a non-null value. Name and Dispose
 * stay abstract, and the two events are declared only to complete the interface.
 */
using System;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess
{
    [System.Diagnostics.Contracts.ContractClassFor(typeof(IDALeafBackEnd))]
    internal abstract class IDALeafBackEndContract : IDALeafBackEnd
    {
        public DAAccessRight AccessRights
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                // The null return only satisfies the compiler; the contract call above is what
                // counts.
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public VarType CanonicalDataType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public event EventHandler<DALeafReadEventArgs> Read;

        public event EventHandler<DALeafWriteEventArgs> Write;

        public abstract string Name
        {
            get;
        }

        public abstract void Dispose();
    }
}
