using System;
using System.Collections;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    /// <summary>
    /// Maps intrinsic type names of one OPC UA/Binary type dictionary to values and CLR types.
    /// Lookups that return null mean this dictionary does not handle the type name, so a caller can
    /// try another dictionary.
    /// </summary>
    internal interface IUABinaryIntrinsicDataTypeDictionary
    {
        /// <summary>
        /// The identification of the location of this dictionary.
        /// </summary>
        [NotNull]
        string Location { get; }

        /// <summary>
        /// Returns null when the dictionary has no ordinal bit representation for the given type
        /// name; otherwise the result carries either the bits or an error.
        /// </summary>
        [CanBeNull]
        ValueResult<BitArray> GetOrdinalBitArray([NotNull] string typeName, [NotNull] object value);

        /// <summary>
        /// Creates a generic data from primitive data.
        /// </summary>
        /// <remarks>
        /// Returns <c>null</c> if the dictionary cannot produce result for given type name.
        /// </remarks>
        [CanBeNull]
        ValueResult<GenericData> ProcessPrimitiveData([NotNull] string typeName,
            [NotNull] PrimitiveData primitiveData);

        /// <summary>
        /// Creates a generic data from raw data.
        /// </summary>
        [NotNull]
        ValueResult<GenericData> ProcessRawData([NotNull] string typeName, [NotNull] GenericData rawGenericData);

        /// <summary>
        /// Gets a <see cref="System.Type"/> from a string type name.
        /// </summary>
        [CanBeNull]
        Type TypeFromTypeName([NotNull] string typeName);
    }
}
