using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.OperationModel.Internal
{
    /// <summary>
    /// Extensions for reading attributes of nodes that may be absent; not exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public static class UAAttributeDataResultExtension
    {
        /// <summary>
        /// Converts an attribute data result to a value result, treating a nonexistent node as a successful default value.
        /// </summary>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="attributeDataResult">Attribute data result.</param>
        /// <param name="exceptionTransformingFunction">Function that transforms the exception.</param>
        /// <returns>The value result.</returns>
        [NotNull]
        [ThrowsNothing]
        public static ValueResult<TValue> ToOptionalNodeValueResult<TValue>(
            [NotNull] this UAAttributeDataResult attributeDataResult,
            [NotNull] Func<Exception, Exception> exceptionTransformingFunction)
        {
            Always.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            Always.RequiresNotNull(exceptionTransformingFunction, nameof(exceptionTransformingFunction));

            // Only a failure that indicates a nonexistent node is replaced; every other failure
            // passes through to the conversion below.
            if (!attributeDataResult.Succeeded && UAInternalUtilities.IndicatesNonexistentNode(attributeDataResult.Exception))
            {
                // A missing node becomes a success holding default(TValue), which is null for
                // reference types, so callers cannot tell it apart from a real default value.
                return ValueResult.Success<TValue>(default!);
            }

            // Existing nodes, and failures other than a missing node, go through the normal
            // conversion with the exception transform applied.
            return attributeDataResult.ToGoodValueResult<TValue>(exceptionTransformingFunction);
        } // ToOptionalNodeValueResult
    } // class UAAttributeDataResultExtension
}
