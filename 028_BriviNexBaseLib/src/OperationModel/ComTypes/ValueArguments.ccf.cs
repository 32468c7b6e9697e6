/*
 * Uses the Code Contracts contract-class pattern to state the rules every implementer of
 * _ValueArguments must keep; being abstract, the class is never a working implementation. Its one
 * rule is that Clone returns a non-null object. Every other member only throws
 * NotImplementedException, which completes the interface without adding a contract.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region COM Interfaces

    [ContractClassFor(typeof(_ValueArguments))]
    internal abstract class _ValueArgumentsContract : _ValueArguments
    {
        #region _OperationArguments Members

        public string DisplayString
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            // Postcondition for all implementers: a clone is never null. The null returned below
            // only lets the method compile.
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

        #region _ValueArguments Members

        public object Value
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public Type ValueType
        {
            get { throw new NotImplementedException(); }
        }

        public void SetValue(object value)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    #endregion
}
