/*
 * Declares what a binary intrinsic data type dictionary offers, keyed by type name: a CLR type
 * lookup, an ordinal bit array for a value, and processing of primitive or raw generic data.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

internal interface IUABinaryIntrinsicDataTypeDictionary
{
    [NotNull]
    string Location { get; }

    [CanBeNull]
    ValueResult<BitArray> GetOrdinalBitArray([NotNull] string typeName, [NotNull] object value);

    [CanBeNull]
    ValueResult<GenericData> ProcessPrimitiveData([NotNull] string typeName, [NotNull] PrimitiveData primitiveData);

    /// <summary>
    /// Unlike the other lookups, this is annotated never to return null, so callers need no null
    /// check here.
    /// </summary>
    [NotNull]
    ValueResult<GenericData> ProcessRawData([NotNull] string typeName, [NotNull] GenericData rawGenericData);

    [CanBeNull]
    Type TypeFromTypeName([NotNull] string typeName);
}
