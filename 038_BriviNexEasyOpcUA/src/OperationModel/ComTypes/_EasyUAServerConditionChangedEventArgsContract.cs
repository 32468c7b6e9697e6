namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Data;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains contract assertions for <see cref="_EasyUAServerConditionChangedEventArgs"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAServerConditionChangedEventArgs))]
    internal abstract class _EasyUAServerConditionChangedEventArgsContract : _EasyUAServerConditionChangedEventArgs
    {
        #region _OperationResult Members

        /// <summary>
        /// Contract: Clone never returns null.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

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

        #region _EasyUAServerConditionChangedEventArgs Members

        /// <summary>
        /// Connection flags and state declare no conditions.
        /// </summary>
        public abstract Boolean Connected { get; }

        public abstract BriviNex.BaseLib.ConnectionState ConnectionState { get; }

        /// <summary>
        /// The endpoint descriptor of the changed server is never null, on read or assign.
        /// </summary>
        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                // Every implementation must return a non-null descriptor.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();

                return default(UAEndpointDescriptor);
            }
            set
            {
                // Assigning null breaks the precondition.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// No range is declared for the retrial delay; zero or negative values are not excluded
        /// here.
        /// </summary>
        public abstract Int32 RetrialDelay { get; }

        /// <summary>
        /// No null rule is declared for the status info.
        /// </summary>
        public abstract StatusInfo StatusInfo { get; }

        #endregion
        #endregion
    }
}
