/*
 * Abstract Code Contracts class stating the rules every _OperationResult implementer must keep.
 * Clone, DiagnosticsSummary and ErrorMessageBrief must return non-null values. All other members
 * throw NotImplementedException and add no rule, so ThrowIfFailed, Succeeded and State are
 * unconstrained here. ErrorCode, ErrorMessage and Exception are implemented with setters only.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.Utilities;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Formatting;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region COM Interfaces

    [ContractClassFor(typeof(_OperationResult))]
    abstract class _OperationResultContract : _OperationResult
    {
        #region _OperationResult Members

        public string DisplayString
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            // Implementers must return a non-null clone; the null return only compiles.
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public string DiagnosticsSummary
        {
            get
            {
                // The rule holds unconditionally: even a result with no diagnostics must supply a
                // non-null summary string.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        public int ErrorCode
        {
            // Only a setter is implemented for ErrorCode, as for ErrorMessage and Exception below,
            // and none of the three carries a rule.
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

        /// <summary>
        /// No contract here, so nothing limits when an implementer's ThrowIfFailed throws.
        /// </summary>
        public void ThrowIfFailed()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion
}
