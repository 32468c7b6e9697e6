/*
 * Fills a UAPubSubComponentElement from loose SDK values: the name and properties go through
 * UAPubSubObjectElementUtilities with the converter and namespace table, then Enabled is set from
 * the SDK flag.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPubSubComponentElementUtilities
    {
        public static void AssignFrom([NotNull] UAPubSubComponentElement uaPubSubComponentElement,
            [CanBeNull] string sdkName, [CanBeNull] [ItemCanBeNull] KeyValuePairCollection sdkProperties,
            [NotNull] UAConverter converter, [NotNull] StringTable sdkNamespaceTable, bool sdkEnabled)
        {
            UAPubSubObjectElementUtilities.AssignFrom(uaPubSubComponentElement, sdkName, sdkProperties,
                converter, sdkNamespaceTable);
            uaPubSubComponentElement.Enabled = sdkEnabled;
        }
    }
}
