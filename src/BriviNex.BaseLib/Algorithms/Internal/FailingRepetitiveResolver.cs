using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// A repetitive resolver that cannot resolve anything: each value given to it fails at once, with the exception that
    /// a function makes for the value.
    /// </summary>
    /// <typeparam name="TValue">The type of the values resolved.</typeparam>
    [ComVisible(false)]
    public class FailingRepetitiveResolver<TValue> : IRepetitiveResolver<TValue>
    {
        /// <summary>
        /// Creates the resolver.
        /// </summary>
        /// <param name="createExceptionFunction">Makes the exception that tells why the value cannot be resolved.</param>
        public FailingRepetitiveResolver([NotNull] Func<TValue, Exception> createExceptionFunction)
        {
            Always.RequiresNotNull(createExceptionFunction, nameof(createExceptionFunction));
            _createExceptionFunction = createExceptionFunction;
        }

        /// <summary>
        /// Reports the failure of the value through <see cref="Access"/> and to the resolved action, and returns a handle
        /// for <see cref="EndResolving"/>.
        /// </summary>
        public object BeginResolving(TValue value, Action<ValueResult<TValue>> resolvedAction)
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(resolvedAction, nameof(resolvedAction));

            Exception exception = _createExceptionFunction(value);
            Access?.Invoke(this, new ExceptionEventArgs(exception));
            resolvedAction(ValueResult.Failure<TValue>(exception));
            return new object();
        }

        /// <summary>
        /// Nothing is in progress, so there is nothing to end.
        /// </summary>
        public void EndResolving(object handle)
        {
            Always.RequiresNotNull(handle, nameof(handle));
        }

        /// <inheritdoc/>
        [field: NonSerialized]
        public event ExceptionEventHandler Access;

        [NotNull]
        private readonly Func<TValue, Exception> _createExceptionFunction;
    }
}
