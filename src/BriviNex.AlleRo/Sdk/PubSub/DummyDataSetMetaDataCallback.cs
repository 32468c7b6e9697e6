using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Implements a callback that has default behavior of replying that the operation is not available.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DummyDataSetMetaDataCallback : IDataSetMetaDataCallback
    {
        /// <summary>
        /// A dummy instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly DummyDataSetMetaDataCallback Instance = new DummyDataSetMetaDataCallback();

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyDataSetMetaDataCallback" /> class or a derived type.
        /// </summary>
        protected DummyDataSetMetaDataCallback()
        {
        }

        #region 'IDataSetMetaDataCallback' Members

        /// <summary>
        /// Called to obtain DataSetMetaData.
        /// </summary>
        /// <param name="origin">The origin of the message.</param>
        /// <param name="pubSubLocators">
        /// The PubSub locators.<br />
        /// </param>
        /// <param name="dataSetClassId">Dataset Class ID.</param>
        /// <param name="configurationVersionDataSelector">
        /// The Configuration Version Data Selector.<br />
        /// determines how optional Configuration Version data is set, if present.
        /// </param>
        /// <param name="preferMoreFields">Specifies whether more fields should be preferred.</param>
        /// <returns>
        /// A <see cref="ValueResult{T}" /> object.
        /// </returns>
        public virtual ValueResult<DataSetMetaDataType> ObtainDataSetMetaData(object origin, PubSubLocators pubSubLocators, Guid dataSetClassId, ConfigurationVersionDataSelector configurationVersionDataSelector, bool preferMoreFields)
        {
            // The arguments are validated even though they are unused, so that null misuse
            // surfaces here as it would in a real implementation.
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
            // This always fails with code 25001, so any caller relying on this default receives no
            // metadata. Derived classes override the method to supply it.
            return ValueResult.Failure<DataSetMetaDataType>(new UAEngineException(UAPubSubEngineErrorCodes.NetworkMessageDataSetMetaDataNotSupported,
                "The default NetworkMessage processor does not support obtaining DataSetMetaData."));
        }

        #endregion
    }
}
