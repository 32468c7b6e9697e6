using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IMetaDataProvider
    {
        /// <summary>
        /// Never returns null; failure is carried inside the result. preferMoreFields guides the
        /// choice when several metadata candidates match.
        /// </summary>
        [NotNull]
        ValueResult<DataSetMetaDataType> GetDataSetMetaData([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] PubSubLocators pubSubLocators, Guid dataSetClassId,
            ConfigurationVersionDataSelector configurationVersionDataSelector, bool preferMoreFields);
    }
}
