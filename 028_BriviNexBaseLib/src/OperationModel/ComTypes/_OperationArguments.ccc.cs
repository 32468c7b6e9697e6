/*
 * Abstract Code Contracts class for _OperationArguments whose single rule is that Clone never
 * returns null; the throwing bodies of the other members add no contract.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region COM Interfaces

    [ContractClassFor(typeof(_OperationArguments))]
    internal abstract class _OperationArgumentsContract : _OperationArguments
    {
        #region _OperationArguments Members

        public string DisplayString
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            // Postcondition on implementers; the null return only makes the method compile.
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public object State
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public void SetState(object state)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    #endregion
}
