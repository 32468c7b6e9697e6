using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Provides a method to transform an exception thrown by an API client method or event.
    /// </summary>
    [ComVisible(false), CLSCompliant(true)]
    public interface ITransformExceptions
    {
        /// <summary>
        /// Transforms the specified exception.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>Note to Callers: </b> This method will always return an exception object. If the caller does not have anything
        /// more meaningful to do, then it may simply throw the transformation result.
        /// </para>
        /// </remarks>
        /// <param name="exception">The exception to be transformed.</param>
        /// <param name="getDataItemFunction">The function that retrieves relevant data items. It takes one argument, the expression number.
        /// An expression of number zero denotes the current expression being transformed into exception. Other expression numbers shall
        /// be one-based and positive; in this case the function returns the operand value for the expression.
        /// </param>
        /// <param name="operandCount">The operand count of the current expression.</param>
        /// <param name="methodOrEventName">The name of the API client method or event where the exception was thrown. It can be any descriptive name,
        /// not necessarily corresponding to any actual method or event name. This information appears in the exception text.</param>
        /// <returns>
        /// An exception object.
        /// </returns>
        [NotNull]
        Exception TransformException
        (
            [NotNull] Exception exception,
            [NotNull] Func<object, object> getDataItemFunction,
            int operandCount,
            [CallerMemberName, NotNull] string methodOrEventName = ""
        );
    }
}
