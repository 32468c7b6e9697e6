using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// An UA data type definition provider that provides no data.
/// </summary>
internal sealed class UAEmptyDataTypeDefinitionProvider : IUADataTypeDefinitionProvider
{
    #region Public Static Fields

    /// <summary>
    /// A singleton static instance of the empty data type definition provider.
    /// </summary>
    [NotNull]
    public static readonly UAEmptyDataTypeDefinitionProvider Instance = new();

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAEmptyDataTypeDefinitionProvider()
    {
    }

    #endregion

    #region Private Methods

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion

    #region Private Static Readonly Fields

    /// <summary>
    /// One frozen exception instance is shared by every failure result instead of creating a new
    /// one per call.
    /// </summary>
    [NotNull]
    private static readonly NotSupportedException NotSupportedException = new NotSupportedException(
            "The empty data type definition provider does not support any operations.")
        .SetErrorId("BriviNex.{9AD90EDD}").Freeze();

    #endregion

    #region Private Static Methods

    [NotNull]
    [ItemNotNull]
    private static ValueResult<TValue>[] MakeNotSupportedResultArray<TValue>(int count)
    {
        // The result array has exactly one failure per requested identifier; an empty list gives
        // an empty array.
        return ArrayUtilities.Repeat(ValueResult.Failure<TValue>(NotSupportedException), count);
    }

    #endregion

    #region IUADataTypeDefinitionProvider members

    /// <summary>
    /// Returns information about data types identified by their data type identifiers.
    /// </summary>
    /// <param name="dataTypeIdList">A list of data type identifiers.</param>
    /// <param name="searchSupertypes">A value indicating whether to search supertypes if needed.</param>
    /// <param name="requireBaseDataTypes">A value indicating whether to require base data types.</param>
    /// <returns>
    /// An array of operation result values that indicate success or failure of the operation on the individual items
    /// of <paramref name="dataTypeIdList"/>; when successful, they also contain the corresponding
    /// <see cref="UADataTypeInfo"/> objects.
    /// </returns>
    public ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList, bool searchSupertypes, bool requireBaseDataTypes)
    {
        // The two flags are ignored, since every item fails the same way.
        return MakeNotSupportedResultArray<UADataTypeInfo>(dataTypeIdList.Count);
    }

    #endregion
}
