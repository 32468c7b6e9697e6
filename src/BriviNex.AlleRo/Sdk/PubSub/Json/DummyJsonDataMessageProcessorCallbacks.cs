using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of JSON messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DummyJsonDataMessageProcessorCallbacks : IJsonDataMessageProcessorCallbacks
    {
        #region Private constructors
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        protected DummyJsonDataMessageProcessorCallbacks()
        {
        }
        #endregion

        /// <summary>
        /// The singleton instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), JetBrains.Annotations.NotNull]
        public static readonly DummyJsonDataMessageProcessorCallbacks Instance = new DummyJsonDataMessageProcessorCallbacks();

        #region IJsonDataMessageProcessorCallbacks members

        /// <summary>
        /// Both settings are 0, so no reordering area and no restart threshold are configured.
        /// </summary>
        public int ReorderingAreaSize => 0;

        public int SequenceRestartThreshold => 0;

        /// <summary>
        /// This callback does nothing with the message. It still rejects null message arguments so
        /// that callers behave the same as with a real processor. dataSetFieldsData is not checked.
        /// </summary>
        public void OnDataMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)
        {
            Always.RequiresNotNull(jsonDataMessage, nameof(jsonDataMessage));
            Always.RequiresNotNull(jsonDataSetMessage, nameof(jsonDataSetMessage));
        }

        public void OnKeepAliveMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage)
        {
            Always.RequiresNotNull(jsonDataMessage, nameof(jsonDataMessage));
            Always.RequiresNotNull(jsonDataSetMessage, nameof(jsonDataSetMessage));
        }
        #endregion
    }
}
