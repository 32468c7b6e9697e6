/*
 * Gathers the Code Contracts rules for _OperationEventArgs in an abstract class that is never
 * instantiated. Every rule is a null guarantee. Clone, the Diagnostics getter, DiagnosticsSummary
 * and ErrorMessageBrief must return non-null, and the Diagnostics setter rejects null.
 * DisplayString and DiagnosticsCount stay abstract and the rest throw NotImplementedException, so
 * none of them adds a rule.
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

    [ContractClassFor(typeof(_OperationEventArgs))]
    abstract class _OperationEventArgsContract : _OperationEventArgs
    {
        public abstract string DisplayString { get; }

        public abstract int DiagnosticsCount { get; }

        public ExceptionCollection Diagnostics
        {
            get
            {
                // Getter and setter together keep Diagnostics non-null: an implementer may hand
                // back an empty collection but never null, and assigning null breaks the setter's
                // precondition.
                ContractUtils.EnsuresNotNullResult<ExceptionCollection>();
                return null;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public string DiagnosticsSummary
        {
            get
            {
                // Callers may use the summary, and the brief message below, without null checks.
                // The null returns here exist only to compile.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        public int ErrorCode
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string ErrorMessage
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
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
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool Succeeded
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }
    }
    #endregion
}
