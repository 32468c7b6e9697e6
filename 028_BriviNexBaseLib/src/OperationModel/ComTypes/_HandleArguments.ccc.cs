/*
 * Code Contracts rule set for _HandleArguments, kept in an abstract class that is never
 * instantiated. Only Clone carries a rule, a non-null result. DisplayString, State, SetState and
 * Handle throw NotImplementedException purely to complete the interface, so Handle may take any
 * int.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region COM Interfaces

    [ContractClassFor(typeof(_HandleArguments))]
    abstract class _HandleArgumentsContract : _HandleArguments
    {
        #region _OperationArguments Members

        public string DisplayString
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            // Every implementer's Clone must return non-null; returning null here only satisfies
            // the compiler.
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

        #region _HandleArguments Members

        public int Handle
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        #endregion
    }

    #endregion
}
