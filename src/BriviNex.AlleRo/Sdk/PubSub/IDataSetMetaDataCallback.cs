using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for supplying metadata to <see cref="DataSetMessage"/> parsing.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IDataSetMetaDataCallback
{
    /// <summary>
    /// Returns a Result with extra data.
    /// </summary>
    [NotNull]
    ValueResult<DataSetMetaDataType> ObtainDataSetMetaData(
        [NotNull] object origin, [NotNull] PubSubLocators pubSubLocators, Guid dataSetClassId,
        ConfigurationVersionDataSelector configurationVersionDataSelector, bool preferMoreFields);
}
