/*
 * Abstract Code Contracts class holding the implementer rules for _ValueArrayResult. It carries
 * the same three non-null postconditions as _OperationResultContract: Clone, DiagnosticsSummary
 * and ErrorMessageBrief. The value-array members only throw NotImplementedException, so this rule
 * set constrains neither the array nor its elements.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Formatting;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region COM Interfaces

    [ContractClassFor(typeof(_ValueArrayResult))]
    abstract class _ValueArrayResultContract : _ValueArrayResult
    {
        public string DisplayString
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            // Non-null clone required of every implementer; the null return only compiles.
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public string DiagnosticsSummary
        {
            get
            {
                // Required non-null whether or not the result holds any diagnostics.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        public int ErrorCode
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ErrorMessage
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ErrorMessageBrief
        {
            get
            {
                // The brief message must be non-null for every implementer, including successful
                // results.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        public Exception Exception
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public object State
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool Succeeded
        {
            get { throw new NotImplementedException(); }
        }

        public void SetState(object state)
        {
            throw new NotImplementedException();
        }

        public void ThrowIfFailed()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// ValueArray has no rule, so a null array is not excluded by this contract.
        /// </summary>
        public object[] ValueArray
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The array is passed by ref, so an implementation can replace the caller's reference;
        /// this contract places no limit on doing so.
        /// </summary>
        public void SetValueArray(ref object[] valueArray)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
