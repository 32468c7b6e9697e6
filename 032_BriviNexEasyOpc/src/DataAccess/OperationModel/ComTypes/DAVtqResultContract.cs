/*
 * Declares, for the Code Contracts tooling, the conditions of _DAVtqResult; the only one is a
 * non-null result for Clone, stated through ContractUtils. The result, error and diagnostics
 * members, StatusInfo and Vtq all stay abstract without conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [ContractClassFor(typeof(_DAVtqResult))]
    internal abstract class DAVtqResultContract : _DAVtqResult
    {
        public abstract string DisplayString { get; }

        public abstract ExceptionCollection Diagnostics { get; set; }

        public abstract int DiagnosticsCount { get; }

        public abstract string DiagnosticsSummary { get; }

        public abstract int ErrorCode { get; set; }

        public abstract string ErrorMessage { get; set; }

        public abstract string ErrorMessageBrief { get; }

        public abstract Exception Exception { get; set; }

        public abstract object State { get; set; }

        public abstract bool Succeeded { get; }

        public abstract void SetState(object state);

        public abstract void ThrowIfFailed();

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public abstract StatusInfo StatusInfo { get; }

        /// <summary>
        /// No non-null rule on Vtq: DAVtqResult keeps a null Vtq when built with its state,
        /// exception and error-code constructor.
        /// </summary>
        public abstract DAVtq Vtq { get; set; }

        /// <summary>
        /// Forwards to Object.GetType.
        /// </summary>
        Type _DAVtqResult.GetType()
        {
            return GetType();
        }
    }
}
