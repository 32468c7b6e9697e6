/*
 * Converts an SDK PubSubConnectionDataType into a UAPubSubConnectionData. The connection-level
 * fields (name, properties, Enabled, address, publisher ID, transport) are filled by
 * UAPubSubConnectionElementUtilities. Each non-null writer group is then converted with the same
 * converter and namespace table and added to WriterGroups. Null entries are skipped, and a null
 * WriterGroups list adds nothing.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPubSubConnectionDataUtilities
    {
        public static void AssignFrom([NotNull] UAPubSubConnectionData uaPubSubConnectionData,
            [NotNull] PubSubConnectionDataType sdkPubSubConnectionData, [NotNull] UAConverter converter,
            [NotNull] StringTable sdkNamespaceTable)
        {
            // Use base class functionality
            UAPubSubConnectionElementUtilities.AssignFrom(uaPubSubConnectionData, sdkPubSubConnectionData, converter,
                sdkNamespaceTable);

            // Specific functionality
            sdkPubSubConnectionData.WriterGroups?.ForEach(data =>
            {
                if (data is not null)
                {
                    uaPubSubConnectionData.WriterGroups.WeakAdd(UAWriterGroupDataUtilities.CreateFrom(data, converter, sdkNamespaceTable));
                }
            });
        }

        /// <summary>
        /// The namespace table is handed unchanged to element and writer group conversion, so all
        /// parts of one connection use the same table.
        /// </summary>
        [NotNull]
        public static UAPubSubConnectionData CreateFrom([NotNull] PubSubConnectionDataType sdkPubSubConnectionData,
            [NotNull] UAConverter converter, [NotNull] StringTable sdkNamespaceTable)
        {
            var uaPubSubConnectionData = new UAPubSubConnectionData();
            AssignFrom(uaPubSubConnectionData, sdkPubSubConnectionData, converter, sdkNamespaceTable);
            return uaPubSubConnectionData;
        }
    }
}
