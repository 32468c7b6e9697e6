/*
 * Holds the Code Contracts rules for _ConnectedConditionChangedEventArgs in an abstract class that
 * is never instantiated. Clone is the only member with a rule: its result must not be null.
 * Connected, ConnectionState, RetrialDelay and StatusInfo only throw NotImplementedException, so
 * implementers face no rule on them.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Formatting;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region COM Interfaces

    [ContractClassFor(typeof(_ConnectedConditionChangedEventArgs))]
    abstract class _ConnectedConditionChangedEventArgsContract : _ConnectedConditionChangedEventArgs
    {
        /// <summary>
        /// The first nine members stay abstract. Implementing them this way satisfies the interface
        /// and attaches no contract to any of them.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract ExceptionCollection Diagnostics { get; set; }

        public abstract int DiagnosticsCount { get; }

        public abstract string DiagnosticsSummary { get; }

        public abstract int ErrorCode { get; set; }

        public abstract string ErrorMessage { get; set; }

        public abstract string ErrorMessageBrief { get; }

        public abstract Exception Exception { get; set; }

        public abstract bool Succeeded { get; }

        public bool Connected
        {
            get { throw new NotImplementedException(); }
        }

        public ConnectionState ConnectionState
        {
            get { throw new NotImplementedException(); }
        }

        public int RetrialDelay
        {
            get { throw new NotImplementedException(); }
        }

        public StatusInfo StatusInfo
        {
            get { throw new NotImplementedException(); }
        }

        public object Clone()
        {
            // Implementers must return a non-null clone; the null below exists only so the method
            // compiles.
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }
    }
    #endregion
}
