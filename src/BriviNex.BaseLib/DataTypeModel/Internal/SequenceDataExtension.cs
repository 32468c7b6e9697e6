using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.DataTypeModel.Internal
{
    #region Extension class

    /// <summary>
    /// Extension methods for the <see cref="SequenceData"/> class.
    /// </summary>
    [ComVisible(false)]
    // ReSharper disable once ClassNeverInstantiated.Global
    public static class SequenceDataExtension
    {
        #region Extension methods

        /// <summary>
        /// Returns a collection of primitive data values in place of the corresponding <see cref="PrimitiveData.Value"/>
        /// properties.
        /// </summary>
        /// <param name="sequenceData">
        /// A sequence data object.
        /// </param>
        /// <returns>
        /// The equivalent collection, with values flattened from the provided sequence.
        /// </returns>
        [NotNull]
        public static IEnumerable<object> GetPrimitiveDataValues([NotNull] this SequenceData sequenceData)
        {
            // Every element must be PrimitiveData, or Cast throws when the result is enumerated;
            // null elements yield null values.
            return Always.PassThroughNonNull(sequenceData, nameof(sequenceData)).Cast<PrimitiveData>()
                .Select(data => data?.Value);
        }
        #endregion
    }
    #endregion
}
