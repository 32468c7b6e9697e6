namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains contract assertions for <see cref="_EasyUAEventNotificationEventArgs"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAEventNotificationEventArgs))]
    internal abstract class _EasyUAEventNotificationEventArgsContract : _EasyUAEventNotificationEventArgs
    {
        #region _OperationResult Members

        /// <summary>
        /// Contract: Clone never returns null.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            // Contract bodies are never run for their result; the return only satisfies the
            // compiler.
            return default(object);
        }

        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets a collection of exceptions which concern this <see cref="_OperationResult"/> instance, and its
        /// operand(s).
        /// </summary>
        /// <remarks>
        /// Any exceptions regarding the overall state of the operation are (usually) also accessible via
        /// the <see cref="Exception"/> property.
        /// </remarks>
        /// <value>
        /// A collection of exceptions which concern this <see cref="_OperationResult"/> instance.
        /// </value>
        /// <seealso cref="Exception"/>
        public abstract BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { get; set; }

        /// <summary>
        /// Gets the number of exceptions in the <see cref="_OperationResult.Diagnostics"/> collection.
        /// </summary>
        /// <value>
        /// The number of exceptions in the <see cref="_OperationResult.Diagnostics"/> collection.
        /// </value>
        public abstract int DiagnosticsCount { get; }

        /// <summary>
        /// Gets a summary of exceptions in the <see cref="_OperationResult.Diagnostics"/> collection.
        /// </summary>
        /// <value>
        /// A summary of exceptions in the <see cref="_OperationResult.Diagnostics"/> collection;
        /// <see langword="null"/> if the collection has no contents.
        /// </value>
        /// <seealso cref="Diagnostics"/>
        public abstract string DiagnosticsSummary { get; }

        /// <summary>
        /// Gets or sets an error code reported by the underlying implementation
        /// for this <see cref="_OperationResult"/> instance.
        /// </summary>
        /// <value>
        /// An error code reported by the underlying implementation for this <see cref="_OperationResult"/> instance.
        /// </value>
        /// <seealso cref="ErrorMessage"/>
        public abstract int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets an error description reported by the underlying implementation
        /// for this <see cref="_OperationResult"/> instance.
        /// </summary>
        /// <value>
        /// An error description reported by the underlying implementation for this <see cref="_OperationResult"/>
        /// instance, or <see langword="null"/> if no error information is available.
        /// </value>
        /// <seealso cref="ErrorCode"/>
        /// <seealso cref="Diagnostics"/>
        public abstract string ErrorMessage { get; set; }

        /// <summary>
        /// Gets the brief form of the error description reported by the underlying implementation
        /// for this <see cref="_OperationResult"/> instance.
        /// </summary>
        /// <value>
        /// The brief form of the error description reported by the underlying implementation
        /// for this <see cref="_OperationResult"/> instance.
        /// </value>
        /// <seealso cref="ErrorMessage"/>
        public abstract string ErrorMessageBrief { get; }

        /// <summary>
        /// Gets or sets an exception which reports that the operation failed.
        /// </summary>
        /// <value>
        /// If the operation failed and the information is available, an exception which reports the failure of
        /// the operation; <see langword="null"/> otherwise.
        /// </value>
        /// <seealso cref="Succeeded"/>
        public abstract Exception Exception { get; set; }

        /// <summary>
        /// Gets a value which reports whether the operation succeeded.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the operation succeeded; <see langword="false"/> if it failed.
        /// </value>
        public abstract bool Succeeded { get; }

        #endregion

        #region _EasyUAMonitoredItemChangedEventArgs Members

        /// <summary>
        /// No null rule is declared for attribute data here.
        /// </summary>
        public abstract UAAttributeData AttributeData { get; set; }

        /// <summary>
        /// Contract: the monitored item arguments are never null, on read or on write.
        /// </summary>
        public EasyUAMonitoredItemArguments Arguments
        {
            get
            {
                // Postcondition checked against every implementing class.
                ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

                return default(EasyUAMonitoredItemArguments);
            }
            set
            {
                // Setting null violates the precondition.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract BriviNex.BaseLib.Data.StatusInfo StatusInfo { get; }

        #endregion

        #region _EasyUAEventNotificationEventArgs Members

        /// <summary>
        /// Auto-property with no contract; event data may be null.
        /// </summary>
        public UAEventData EventData
        {
            get;
            set;
        }

        /// <summary>
        /// The refresh flags carry no declared conditions.
        /// </summary>
        public abstract bool Refresh { get; set; }

        public abstract bool RefreshComplete { get; set; }

        public abstract bool RefreshInitiated { get; set; }

        #endregion
    }
}
