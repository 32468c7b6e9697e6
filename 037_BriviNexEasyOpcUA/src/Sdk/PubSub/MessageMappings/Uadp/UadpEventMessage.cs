/*
 * Wraps an event message's field values as an array of DataValue. The array is stored as passed,
 * so the caller and this object share it.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpEventMessage
    {
        public UadpEventMessage([NotNull] DataValue[] dataSetFields)
        {
            DataSetFields = dataSetFields;
        }

        [NotNull]
        public DataValue[] DataSetFields { get; }
    }
}
