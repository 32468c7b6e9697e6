/*
 * Stands in for a server tables service that can do nothing: every call returns a failure.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData;

internal class UAEmptyServerTables : IUAServerTables
{
    [NotNull]
    public static readonly UAEmptyServerTables Instance = new UAEmptyServerTables();

    /// <summary>
    /// One exception with its error ID is built once and shared by every failure result.
    /// </summary>
    [NotNull]
    private static readonly NotSupportedException NotSupportedException = new NotSupportedException("The empty server tables service does not support any operations.")
        .SetErrorId("BriviNex.{45C1F7F1}")
        .Freeze();

    #region IUAServerTables Members

    /// <summary>
    /// The endpoint is ignored, even when it is null.
    /// </summary>
    public ValueResult<string[]> GetNamespaceTable(UAEndpointDescriptor endpointDescriptor)
    {
        return ValueResult.Failure<string[]>(NotSupportedException);
    }

    #endregion
}
